/*
 * Shows one skin choice for a warrior: its theme background, name, character sprite, lock state
 * and a button that either buys or selects it. LoadSkin wires the button from the unlock state.
 * LateUpdate keeps the image pointed at the class and skin folder. Buying goes through the Steam
 * overlay and the in-app purchase client, and a successful purchase callback unlocks the skin and
 * reloads the view through LoadSkin.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SkinSelector : MonoBehaviour {

  public Text nameText;
  public Image skinImage;
  public Image shadow;
	public GameObject lockContainer;
  public Text priceText;
  public Image background;
  public Button selectButton;

  public Warrior selectedWarrior;
	public int skin;

	public void Start () {
	}

	/// <summary>
	/// Each frame the path is rebuilt from the current sprite name. It reads the one character
	/// after "char_" and swaps "char_" plus that character for "char_" plus classeId. Example:
	/// "char_1_idle", class 3, skin 2 gives "sprites/fight/characters/char_3/skin_2/char_3_idle".
	/// </summary>
	public void LateUpdate () {
        if (this.selectedWarrior == null)
        {
            return;
        }

        int classeId = selectedWarrior.classeId;
        string spriteSkinName = skinImage.sprite.name;
        int indexPattern = spriteSkinName.IndexOf("char_") + "char_".Length;
        string currentCharNumber = spriteSkinName.Substring(indexPattern, 1);
        string suffixeString = GetSkinString(skin);

        string spriteSkinUrl = "sprites/fight/characters/char_" 
                              + classeId 
                              + "/" 
                              + suffixeString 
                              + skinImage.sprite.name.Replace("char_" + currentCharNumber, "char_" + classeId);
        Sprite newSprite = SpriteCacheGetter.GetSpriteCache().GetSprite(spriteSkinUrl);
        if (newSprite == null)
        {
            Debug.LogError("missing sprite : " + spriteSkinUrl);
            return;
        }
        skinImage.sprite = newSprite;
        shadow.sprite = skinImage.sprite;
    }

    /// <summary>
    /// Skin 0 uses the class folder directly, with no skin subfolder.
    /// </summary>
    public string GetSkinString(int skin) {
        if (skin == 0) {
            return string.Empty;
        } else {
            return "skin_" + skin + "/";
        }
    }

		/// <summary>
		/// Skins 2 and 3 share one name key across classes. Other skins use the upper-cased class
		/// name, then "_SKIN_" and the number.
		/// </summary>
		public string GetName() {
			if(skin == 2) {
				return "SKIN_2";
			} else if(skin == 3) {
				return "SKIN_3";
			} else {
				return this.selectedWarrior.getClasse().name.ToUpper() + "_SKIN_" + skin;
			}
		}

    /// <summary>
    /// The same id is checked for unlock, sent to the purchase client and mapped to a Steam DLC.
    /// </summary>
    public string GetProductId() {
        return this.selectedWarrior.getClasse().name.ToLower() + "_skin_" + skin;
    }

    public void LoadSkin(Warrior warrior, int skinNumber) {
        selectedWarrior = warrior;
        skin = skinNumber;
        int theme = DRUtils.getThemeForSkin(warrior.getClasse().classeId, skinNumber);
        string backgroundUrl = "sprites/fight/themes/theme_" + theme + "/theme_" + theme + "_background";
        background.sprite = SpriteCacheGetter.GetSpriteCache().GetSprite(backgroundUrl);
        if (skinNumber == 0) {
            this.nameText.text = Strings.Get("CLASSIC");
        } else {
            this.nameText.text = Strings.Get(this.GetName());
        }
        // Listeners are cleared before rewiring so the button holds a single action. Locked paid
        // skins get BuySkin. Skin 0 and unlocked skins get SelectSkin and lose the lock overlay.
        selectButton.onClick.RemoveAllListeners();
        if (!PlayerModel.Instance.player.GetSkinManager().HasUnlockSkin(this.GetProductId()) && skin > 0) {
            selectButton.onClick.AddListener(delegate () {
                this.BuySkin();
            });
        } else {
            ChangeButtonToSelect();
            lockContainer.SetActive(false);
        }
        nameText.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.NONE;
        // Only the warrior's current skin is highlighted in dark yellow.
        if (skinNumber == warrior.skin) {
            nameText.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.DARK_YELLOW_TEXT;
        }
    }

    /// <summary>
    /// Adds without clearing. After a purchase, LoadSkin runs right after this and clears the
    /// button again before re-adding select.
    /// </summary>
    public void ChangeButtonToSelect() {
        selectButton.onClick.AddListener(delegate () {
            this.SelectSkin();
        });
    }

    public void ClickOnImage() {
        selectButton.onClick.Invoke();
    }

		public void SelectSkin() {
				selectedWarrior.skin = skin;
				PlayerModel.Instance.equipmentMain.skinSelectorPanel.Hide();
                PlayerModel.Instance.menusInstance.rightMenu.loadTeam();
		}

		/// <summary>
		/// On Steam, the store overlay opens for the skin's DLC in addition to the in-app flow. The
		/// lock overlay is shown, and exceptions from starting the purchase are only logged.
		/// </summary>
		public void BuySkin() {
            if (DevUtils.shouldUseSteam()) {
                Steamworks.SteamFriends.ActivateGameOverlayToStore(new Steamworks.AppId_t(SkinManager.GetDLCIDOfSkin(GetProductId())), Steamworks.EOverlayToStoreFlag.k_EOverlayToStoreFlag_AddToCartAndShow);
            }
            lockContainer.SetActive(true);
            try {
                BuyProductID(GetProductId());
            } catch (System.Exception e) {
                Debug.LogError("Error to buy inApp : " + e.ToString());
            }
		}

	private void BuyProductID(string productId)
	{
		// In the editor the skin unlocks at once, with no purchase callback and no LoadSkin
		// refresh.
		if (Application.isEditor)
		{
            Debug.Log("BuyProductID : " + productId);

			PlayerModel.Instance.player.GetSkinManager().UnlockSkin(productId);
			return;
		}
		
		if(!UM_InAppPurchaseManager.Client.IsConnected) {
			return;
		}
		
		// One subscription per purchase attempt; the callback removes itself at the end of its try
		// block.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		
		UM_InAppPurchaseManager.Client.Purchase(productId);

        DRAnalyticsUtils.SendAnalytics("IN_APP_FLOW", new Dictionary<string, object>{
            { "step", "BUY_CLICKED" }
        });
	}
	
	/// <summary>
	/// A success switches the button to select, unlocks the product id, reloads this view and sends
	/// both analytics events. Anything else only sends the cancel or error step.
	/// </summary>
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        Debug.Log("Purchase realized : " + JsonUtility.ToJson(result));
        try {
            if (result != null && result.isSuccess) {
                Debug.Log("Product " + result.product.id + " purchase Success");
                this.ChangeButtonToSelect();
                PlayerModel.Instance.player.GetSkinManager().UnlockSkin(result.product.id);
                this.LoadSkin(selectedWarrior, skin);

                DRAnalyticsUtils.SendAnalytics("IN_APP_FLOW", new Dictionary<string, object>{
                    { "step", "BUY_CONFIRMED" },
                    { "product", result.product.id }
                });
                DRAnalyticsUtils.SendAnalytics("INAPP_SOLD_" + PlatformIntegrationManager.Instance.platformService.GetPlatformName(), new Dictionary<string, object>{
                     { "product", result.product.id }
                });
            } else {
                DRAnalyticsUtils.SendAnalytics("IN_APP_FLOW", new Dictionary<string, object>{
                    { "step", "BUY_CANCEL_OR_ERROR" },
                    { "product", result.product.id }
                });
            }
            UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        } catch (System.Exception e) {
            Debug.LogError("exception : " + e.ToString());
        }
        Debug.Log("OnPurchaseFlowFinishedAction end");
    }
}
