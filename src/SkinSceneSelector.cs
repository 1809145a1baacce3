/*
 * Drives one skin card in the skin selection UI. LoadSkin binds a warrior and a skin number, sets
 * the themed background, name and pack badge, highlights the equipped skin and wires the button to
 * select or buy. LateUpdate rebuilds the portrait sprite path from the warrior's class and skin
 * every frame. Buying opens the Steam store overlay on Steam builds, then starts a purchase
 * through UM_InAppPurchaseManager. That manager's finish callback unlocks the product, reloads the
 * card and unsubscribes itself.
 */
using System;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

public class SkinSceneSelector : MonoBehaviour
{
    public Text nameText;
    public Image skinImage;
    public Image background;
    public GameObject lockContainer;
    public GameObject borderSelected;
    public Button selectButton;

    public GameObject pack;
    public GameObject packBorderSelected;
    public Text packText;

    /// <summary>
    /// Set by LoadSkin. Until then LateUpdate returns at once, and the name, product id and
    /// purchase paths all read it.
    /// </summary>
    public Warrior selectedWarrior;
    /// <summary>
    /// 0 is the classic skin: it has no skin_ folder and the select and buy checks treat it as
    /// owned.
    /// </summary>
    public int skin;

    public void Start()
    {
    }

    public void LateUpdate()
    {
        if (selectedWarrior == null) return;
        int classId = selectedWarrior.classeId;
        String spriteName = skinImage.sprite.name;
        // Takes the single character after char_ in the current sprite's name; for example,
        // char_3_idle gives index 5 and the substring 3.
        var DefautWarriorDefinitionIndex = spriteName.IndexOf("char_") + "char_".Length;
        var DefautWarriorDefinition = spriteName.Substring(DefautWarriorDefinitionIndex, 1);
        String skinStr = GetSkinString(skin);
        // For example, class 4, skin 2 and sprite char_3_idle give
        // sprites/fight/characters/char_4/skin_2/char_4_idle.
        string sprite = "sprites/fight/characters/char_" + classId + "/" + skinStr + skinImage.sprite.name.Replace("char_" + DefautWarriorDefinition, "char_" + classId);
        Sprite spriteCache = SpriteCacheGetter.GetSpriteCache().GetSprite(sprite);
        // On a cache miss the old sprite stays, and the same error is logged again on the next
        // frame.
        if (spriteCache == null)
        {
            Debug.LogError("missing sprite : " + sprite);
            return;
        }
        skinImage.sprite = spriteCache;
    }

    public String GetSkinString(int skin)
    {
        // Skin 0 adds no folder, so its sprites sit directly in the class folder; skin 2 adds
        // skin_2/.
        if (skin == 0) return string.Empty;
        return "skin_" + skin + "/";
    }

    /// <summary>
    /// Returns a key for Strings.Get. Skins 0, 2 and 3 have fixed keys; any other number uses the
    /// upper-cased class name, so a class named mage with skin 1 gives MAGE_SKIN_1.
    /// </summary>
    public string GetName()
    {
        if (skin == 0) return "CLASSIC";
        if (skin == 2) return "SKIN_2";
        if (skin == 3) return "SKIN_3";
        return selectedWarrior.getClasse().name.ToUpper() + "_SKIN_" + skin;
    }

    /// <summary>
    /// Builds the lower-cased class name plus _skin_ and the number, so MAGE with skin 4 gives
    /// mage_skin_4. It serves as the unlock key, the store product id and the input to
    /// SkinManager.GetDLCIDOfSkin.
    /// </summary>
    public string GetProductId()
    {
        return selectedWarrior.getClasse().name.ToLower() + "_skin_" + skin;
    }

    public void LoadSkin(Warrior warrior, int skinNumber)
    {
        selectedWarrior = warrior;
        skin = skinNumber;

        // DRUtils maps the class and skin to a theme; for example, theme 2 loads
        // sprites/fight/themes/theme_2/theme_2_background.
        int theme = DRUtils.getThemeForSkin(warrior.getClasse().classeId, skinNumber);
        string spriteThemeBackground = "sprites/fight/themes/theme_" + theme + "/theme_" + theme + "_background";
        background.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(spriteThemeBackground);

        // Skins 0 and 3 hide the pack badge; any other skin shows the localized PACK word with its
        // number, such as PACK 2.
        if (skinNumber == 0 || skinNumber == 3)
        {
            nameText.text = Strings.Get(GetName());
            pack.SetActive(false);
        }
        else
        {
            nameText.text = Strings.Get(GetName());
            pack.SetActive(true);
            packText.text = Strings.Get("PACK") + " " + (skinNumber);
        }

        selectButton.onClick.RemoveAllListeners();

        // Any skin above 0 that is not yet unlocked gets the buy action and the lock overlay;
        // every other skin gets select.
        if (!PlayerModel.Instance.player.GetSkinManager().HasUnlockSkin(GetProductId()) && skin > 0)
        {
            ChangeButtonToBuy();
        }
        else
        {
            ChangeButtonToSelect();
        }

        // Only the card matching the warrior's equipped skin gets both selected borders and the
        // lighter button sprite.
        if (skinNumber == warrior.skin)
        {
            borderSelected.SetActive(true);
            packBorderSelected.SetActive(true);
            selectButton.image.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/generic_button_blue_light");
        }
        else
        {
            borderSelected.SetActive(false);
            packBorderSelected.SetActive(false);
            selectButton.image.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/generic_button_blue");
        }

        // Asks Unity to release assets no longer referenced, such as sprites replaced above.
        Resources.UnloadUnusedAssets();
    }

    public void ChangeButtonToSelect()
    {
        selectButton.onClick.RemoveAllListeners();
        selectButton.onClick.AddListener(() => { SelectSkin(); });
        lockContainer.SetActive(false);
    }

    public void ChangeButtonToBuy()
    {
        selectButton.onClick.RemoveAllListeners();
        selectButton.onClick.AddListener(() =>
        {
            Debug.Log("buy skin");
            BuySkin();
        });
        lockContainer.SetActive(true);
    }

    public void ClickOnImage()
    {
        Debug.Log("ClickOnImage");
        selectButton.onClick.Invoke();
    }

    public void SelectSkin()
    {
        // Ownership is checked again at click time, so a locked skin still goes to purchase even
        // when reached through the select listener.
        if (!PlayerModel.Instance.player.GetSkinManager().HasUnlockSkin(GetProductId()) && skin > 0)
        {
            Debug.Log("InAppPurchase: buy skin");
            BuySkin();
        }
        else
        {
            // Equips and saves the skin, then closes the selector panel and refreshes the skin
            // scene where those exist.
            selectedWarrior.skin = skin;
            PlayerModel.Instance.saveAll();
            if (PlayerModel.Instance.equipmentMain != null && PlayerModel.Instance.equipmentMain.skinSelectorPanel != null)
                PlayerModel.Instance.equipmentMain.skinSelectorPanel.Hide();

            if (PlayerModel.Instance.skinScene != null)
            {
                PlayerModel.Instance.skinScene.RefreshCharFace();
                PlayerModel.Instance.skinScene.RefreshCurrentWarriorSkins();
            }
        }
    }

    public void BuySkin()
    {
        Debug.LogError("InAppPurchase: BUYYY");
        if (DevUtils.shouldUseSteam())
        {
            // On Steam the store overlay opens on the DLC mapped from the product id, and the
            // purchase call below still runs.
            SteamFriends.ActivateGameOverlayToStore(new Steamworks.AppId_t(SkinManager.GetDLCIDOfSkin(GetProductId())), EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow);
        }
        // The lock stays shown unless a successful purchase result reloads the card through
        // LoadSkin.
        lockContainer.SetActive(true);
        try
        {
            BuyProductID(GetProductId());
        }
        catch (Exception e)
        {
            Debug.LogError("InAppPurchase: Error to buy inApp : " + e.ToString());
        }
    }

    /// <summary>
    /// Subscribes before purchasing so the result reaches OnPurchaseFlowFinishedAction; a
    /// disconnected client returns before subscribing.
    /// </summary>
    private void BuyProductID(string productId)
    {
        Debug.LogError("InAppPurchase: BuyProductID : " + productId);
        //Stop if UM_InAppPurchaseManager is not connected;
        if (!UM_InAppPurchaseManager.Client.IsConnected)
            return;

        //settings flow callbacks
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(productId);
        DRAnalyticsUtils.SendAnalytics("IN_APP_FLOW", new System.Collections.Generic.Dictionary<string, object> { { "step", "BUY_CLICKED" } });
        if (PlayerModel.Instance.skinScene != null)
            PlayerModel.Instance.skinScene.RefreshCurrentWarriorSkins();
    }

    /// <summary>
    /// Handles a purchase result. An id containing extension_act_ unlocks the act theme whose
    /// number follows, so extension_act_2 adds 2 to themeUnlockedList; any other id is unlocked as
    /// a skin. Exceptions are logged rather than rethrown.
    /// </summary>
    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
        Debug.Log("InAppPurchase: Purchase realized : " + JsonUtility.ToJson(result));
        try
        {
            if (result != null && result.isSuccess)
            {
                Debug.Log("InAppPurchase: Product " + result.product.id + " purchase Success");
                // The result may belong to a product other than this card's; only a match switches
                // this button to select.
                if (GetProductId().Equals(result.product.id))
                {
                    ChangeButtonToSelect();
                }

                if (result.product.id.Contains("extension_act_"))
                {
                    var actNumber = result.product.id.Replace("extension_act_", string.Empty);
                    var actNumberInt = int.Parse(actNumber);
                    Debug.Log("has bought theme : " + actNumberInt);
                    PlayerModel.Instance.player.themeUnlockedList.Add(actNumberInt);
                }
                else
                {
                    Debug.Log("Product restored / buy " + result.product.id);
                    PlayerModel.Instance.player.GetSkinManager().UnlockSkin(result.product.id);
                }

                // Reloads this card so its name, lock, button and borders match the new ownership.
                LoadSkin(selectedWarrior, skin);
                DRAnalyticsUtils.SendAnalytics("IN_APP_FLOW", new System.Collections.Generic.Dictionary<string, object> { { "step", "BUY_CONFIRMED" }, { "product", result.product.id } });
                DRAnalyticsUtils.SendAnalytics("INAPP_SOLD_" + PlatformIntegrationManager.Instance.platformService.GetPlatformName(), new System.Collections.Generic.Dictionary<string, object> { { "product", result.product.id } });
            }
            else
            {
                DRAnalyticsUtils.SendAnalytics("IN_APP_FLOW", new System.Collections.Generic.Dictionary<string, object> { { "step", "BUY_CANCEL_OR_ERROR" }, { "product", result.product.id } });
            }

            if (PlayerModel.Instance.skinScene != null)
            {
                PlayerModel.Instance.skinScene.RefreshCharFace();
                PlayerModel.Instance.skinScene.RefreshCurrentWarriorSkins();
            }

            // Pairs with the += in BuyProductID.
            UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        }
        catch (Exception e)
        {
            Debug.LogError("exception : " + e.ToString());
        }

        Debug.Log("OnPurchaseFlowFinishedAction end");
    }
}
