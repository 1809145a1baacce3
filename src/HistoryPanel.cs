/*
 * Rebuilds the text from the fight's turn list on each loadHistory call, one line per turn in list
 * order, and logs it. An empty list gives an empty text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The history of the fight's turns, newest last.
/// </summary>
public class HistoryPanel : MonoBehaviour
{
    public Text historyText;

    public void loadHistory()
    {
        List<string> lines = new List<string>();
        foreach (FightHistoryTurn turn in FightModel.Instance.historyTurnList)
        {
            lines.Add(turn.getText());
        }
        historyText.text = string.Join("\n", lines);
        Debug.Log("history :\n" + historyText.text);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
