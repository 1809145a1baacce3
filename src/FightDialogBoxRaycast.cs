using UnityEngine;

/// <summary>
/// The area over the fighters' speech bubbles; a click on it closes them.
/// </summary>
public class FightDialogBoxRaycast : MonoBehaviour
{
    public void hideAllDialogs()
    {
        foreach (Fighter fighter in FightModel.Instance.turnList) fighter.hideDialog();
    }
}
