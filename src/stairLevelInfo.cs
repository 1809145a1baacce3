using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stair image for one floor of a quest's dungeon theme.
/// </summary>
public class stairLevelInfo : MonoBehaviour
{

    public Image floorImage;
    public Image treasureImage;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void loadFloor(int floor, Quest quest)
    {
        int selectedTheme = quest.dungeon.theme;
        // Path uses the theme number and floor number, e.g. theme 2 floor 3 loads theme_2/Floor3.
        floorImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + selectedTheme + "/Floor" + floor);
    }
}
