using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gamepad highlight over the quest window's buttons; selectedIndex is the highlighted one.
/// </summary>
public class CampaignButtonsForGamePad : MonoBehaviour
{
    public int selectedIndex;
    public List<GameObject> buttonSelectorList;

    public void refreshSelection()
    {
        for (int i = 0; i < buttonSelectorList.Count; i++)
        {
            buttonSelectorList[i].SetActive(DevUtils.hasAGamePad() && i == selectedIndex);
        }
    }
}
