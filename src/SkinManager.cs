using System.Collections.Generic;

/// <summary>
/// Skins and skin packs the player owns (product ids such as "monk_skin_1" or "unlock_pack_2_skins").
/// Pack 1 ("unlock_all_skins") holds the skins 1, pack 2 the skins 2, pack 3 the skins 3.
/// </summary>
public class SkinManager
{
    public List<string> unlockedSkinList = new List<string>();
    public bool hasUnlockAllSkin;
    public bool hasUnlockedPack2;

    public bool HasUnlockSkin(string productId)
    {
        if (DevUtils.IS_ALL_SKINS_AVAILABLE || unlockedSkinList.Contains(productId))
        {
            return true;
        }
        string pack = GetPackOfSkin(productId);
        return pack != null && unlockedSkinList.Contains(pack);
    }

    public void UnlockSkin(string productId)
    {
        if (!unlockedSkinList.Contains(productId))
        {
            unlockedSkinList.Add(productId);
        }
        hasUnlockAllSkin = unlockedSkinList.Contains("unlock_all_skins");
        hasUnlockedPack2 = unlockedSkinList.Contains("unlock_pack_2_skins");
        PlayerModel.Instance.player.Save();
    }

    // unlocks what the Android store says the player owns
    public void RestorePurchaseAndroid()
    {
        foreach (UM_InAppProduct product in UM_InAppPurchaseManager.InAppProducts)
        {
            if (UM_InAppPurchaseManager.Client.IsProductPurchased(product.id))
            {
                UnlockSkin(product.id);
            }
        }
    }

    static string GetPackOfSkin(string productId)
    {
        if (productId.EndsWith("_skin_1")) return "unlock_all_skins";
        if (productId.EndsWith("_skin_2")) return "unlock_pack_2_skins";
        if (productId.EndsWith("_skin_3")) return "unlock_pack_3_skins";
        return null;
    }

    // Steam DLC selling the pack of this skin
    public static uint GetDLCIDOfSkin(string productId)
    {
        switch (GetPackOfSkin(productId))
        {
            case "unlock_all_skins": return 600010;
            case "unlock_pack_2_skins": return 600020;
            case "unlock_pack_3_skins": return 600030;
        }
        return 0;
    }
}
