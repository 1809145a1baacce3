/*
 * Keeps numberSelected between 1 and maxNumber through increase, decrease and setNumber, and
 * refreshes the "n / max" text after each change. confirm hides the modal and passes the item and
 * count to the shop screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks how many of a stack to sell (1 to the stack size, all by default); confirm sells them
/// through the shop.
/// </summary>
public class SellMultipleItemModal : MonoBehaviour
{
    public Text itemNameText;
    public Text numberText;
    public Item item;
    public int maxNumber;
    public int numberSelected;

    public void LoadModal(Item item, int numberOfItem)
    {
        this.item = item;
        maxNumber = numberOfItem;
        numberSelected = numberOfItem;
        itemNameText.text = Strings.Get(item.name);
        gameObject.SetActive(true);
        refresh();
    }

    public void increase()
    {
        numberSelected = Mathf.Min(maxNumber, numberSelected + 1);
        refresh();
    }

    public void decrease()
    {
        numberSelected = Mathf.Max(1, numberSelected - 1);
        refresh();
    }

    public void setNumber(int number)
    {
        // With a stack of 5, setNumber(9) gives 5 and setNumber(0) gives 1.
        numberSelected = Mathf.Clamp(number, 1, maxNumber);
        refresh();
    }

    void refresh()
    {
        numberText.text = numberSelected + " / " + maxNumber;
    }

    public void confirm()
    {
        // The modal is hidden before the sale runs.
        gameObject.SetActive(false);
        PlayerModel.Instance.shopMain.sellSelectedItem(item, numberSelected);
    }

    public void cancel()
    {
        gameObject.SetActive(false);
    }
}
