/*
 * Writes each drop as one line of name and count into dropText.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The items won, with their numbers.
/// </summary>
public class DropContainer : MonoBehaviour
{
    public Text dropText;

    public void loadDrops(List<Drop> dropList)
    {
        List<string> lines = new List<string>();
        foreach (Drop drop in dropList)
        {
            Item item = GameModel.Instance.getItem(drop.itemId);
            // An id with no item shows the raw id, so id 12 and number 3 give 12 x3.
            lines.Add((item != null ? Strings.Get(item.name) : drop.itemId.ToString()) + " x" + drop.number);
        }
        dropText.text = string.Join("\n", lines);
    }
}
