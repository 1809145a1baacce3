using UnityEngine;

/// <summary>
/// The equipment screen's skin panel (SkinSelector cards); choosing a skin hides it.
/// </summary>
public class SkinSelectorPanel : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
