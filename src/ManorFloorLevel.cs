using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One floor of a manor: each floor is a fifth of the manor, so floor f opens once the manor is
/// achieved to (f-1)*20 percent and shows its own share of that progress.
/// </summary>
public class ManorFloorLevel : ButtonMenuSelectable
{
    public Image floorImage;
    public Text floorText;
    public Text percentText;
    public GameObject lockContainer;
    public Button enterButton;

    public int theme = 1;
    int floor = 1;

    public void loadFloor(int floor, int pourcentAchieved)
    {
        this.floor = floor;
        floorImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + theme + "/Floor" + floor);
        floorText.text = Strings.Get("FLOOR") + " " + floor;
        percentText.text = Mathf.Clamp((pourcentAchieved - (floor - 1) * 20) * 5, 0, 100) + "%";
        isLocked = pourcentAchieved < (floor - 1) * 20;
        lockContainer.SetActive(isLocked);
        enterButton.gameObject.SetActive(!isLocked);
    }

    public override void validateAction()
    {
        loadLevel();
    }

    public void loadLevel()
    {
        if (isLocked)
        {
            Debug.Log("floor " + floor + " locked");
            return;
        }
        PlayerModel.Instance.manorMain.launchLevel(floor);
    }
}
