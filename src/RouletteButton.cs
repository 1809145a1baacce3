using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bet tier of the roulette. Its click bets the tier's price, unless the tier is locked, the
/// wheel is still turning or the player lacks the gold.
/// </summary>
public class RouletteButton : MonoBehaviour
{
    public bool isLocked = true;
    public Text priceText;
    public GameObject lockContainer;
    public Button button;
    public int price;
    public int betLevel;

    void LateUpdate()
    {
        lockContainer.SetActive(isLocked);
        button.interactable = !isLocked && PlayerModel.Instance.player.gold >= price;
    }

    public void LoadButtonForPrice(int price, int betLevel)
    {
        this.price = price;
        this.betLevel = betLevel;
        priceText.text = "" + price;
        lockContainer.SetActive(isLocked);
    }

    public void bet()
    {
        RouletteMain rouletteMain = PlayerModel.Instance.rouletteScene;
        if (isLocked || rouletteMain.rouletteAnimation.isSpinning)
        {
            Debug.Log("bet refused : locked or spinning");
            return;
        }
        if (PlayerModel.Instance.player.gold < price)
        {
            Debug.Log("bet refused : " + PlayerModel.Instance.player.gold + " gold for a price of " + price);
            rouletteMain.DisplayInformation(Strings.Get("NOT_ENOUGHT_GOLD"), 3f);
            return;
        }
        Debug.Log("bet " + price + " of " + PlayerModel.Instance.player.gold + " gold");
        rouletteMain.Bet(price, betLevel);
    }
}
