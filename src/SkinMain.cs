/*
 * Runs a Unity scene for choosing a character and viewing, buying or restoring that character's
 * skins. Start registers the scene on the player model, connects to the in-app purchase client and
 * shows the unlock-button container that matches the number of released DLC packs. The next and
 * previous buttons step through character faces, skipping locked ones. LoadSkinPanelForWarrior
 * fills a grid with one selector per skin, reusing existing children and hiding any extras.
 * Purchase and restore requests subscribe OnPurchaseFlowFinishedAction, which unlocks the bought
 * theme or skin and reloads the panel for the last warrior shown.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
	
	
	
	
	
public class SkinMain : SceneWithBack
{

	public SkinSelectorPanel mySkinSelectorPanel;

	public int selectedCharacter;

	public SpriteImageCaching imageCaching;

	public List<CharacterFace> characterFaceList;

	public Text characterName;

	public List<GameObject> characterBackgroundList;

	public GameObject skinSelectorGrid;

	public GameObject unlockButtonsContainer1Skin;

	public GameObject unlockButtonsContainer2Skins;

	public Button unlockAllSkinButton;

	public Button unlockPack1Button;

	public Button unlockPack2Button;

	public Button restorePurchase;

	public InfoContainer infoContainer;

	private Warrior warrior;

	private bool isConnected;

	public int currentCharSelected;

	private bool isRestoring;
	
	void Start()
	{
		PlayerModel.Instance.currentScene = "SkinScene";
		PlayerModel.Instance.skinScene = this;
		imageCaching = new SpriteImageCaching();
		// The handler is subscribed before Connect so the connection result is not missed, and it
		// removes itself once it runs.
		UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
		UM_InAppPurchaseManager.Client.Connect();
		// With zero released packs neither branch runs, and both containers keep their state from
		// the scene.
		if (DevUtils.numberOfDLCReleased == 1)
		{
			unlockButtonsContainer1Skin.SetActive(!DevUtils.IS_ALL_SKINS_AVAILABLE);
			unlockButtonsContainer2Skins.SetActive(false);
		}
		else if (DevUtils.numberOfDLCReleased >= 2)
		{
			unlockButtonsContainer1Skin.SetActive(false);
			unlockButtonsContainer2Skins.SetActive(!DevUtils.IS_ALL_SKINS_AVAILABLE);
		}
		restorePurchase.gameObject.SetActive(DevUtils.isMobile());
		RefreshCharFace();
	}

	void Update()
	{
	}
	
	public void RefreshCharFace()
	{
		Debug.Log("currentCharSelected = " + currentCharSelected);
		// Each face's index is reset from its list position before loading. currentCharSelected
		// must be a valid index into the list, or the Select call fails.
		for (int i = 0; i < characterFaceList.Count; i++)
		{
			characterFaceList[i].characterIndex = i;
			characterFaceList[i].Load();
		}
		characterFaceList[currentCharSelected].Select();
	}

	public void SelectNextCharacter()
	{
		// The scan starts after selectedCharacter and wraps around. For example, with 5 faces,
		// selectedCharacter 3 and face 4 locked, it wraps to face 0. If every other face is
		// locked, nothing changes.
		for (int i = selectedCharacter + 1; i < characterFaceList.Count; i++)
		{
			if (!characterFaceList[i].locked)
			{
				currentCharSelected = i;
				RefreshCharFace();
				return;
			}
		}
		for (int j = 0; j < selectedCharacter; j++)
		{
			if (!characterFaceList[j].locked)
			{
				currentCharSelected = j;
				RefreshCharFace();
				break;
			}
		}
	}

	public void SelectPreviousCharacter()
	{
		// Mirrors SelectNextCharacter: it scans downward from selectedCharacter, then wraps from
		// the last face back toward it.
		for (int i = selectedCharacter - 1; i > -1; i--)
		{
			if (!characterFaceList[i].locked)
			{
				currentCharSelected = i;
				RefreshCharFace();
				return;
			}
		}
		for (int i = characterFaceList.Count - 1; i > selectedCharacter; i--)
		{
			if (!characterFaceList[i].locked)
			{
				currentCharSelected = i;
				RefreshCharFace();
				break;
			}
		}
	}
	
	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
	{
		if (result.isSuccess)
		{
			Debug.Log("Connected, number of inApp : " + UM_InAppPurchaseManager.InAppProducts.Count);
			isConnected = true;
		}
		else
		{
			Debug.Log("Failed to connect");
			utils.DebugUtils.displayMessage("Failed to connect", result.ToString());
		}
		UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
	}

	/// <summary>
	/// Reuses the warrior stored by the last LoadSkinPanelForWarrior call.
	/// </summary>
	public void RefreshCurrentWarriorSkins()
	{
		LoadSkinPanelForWarrior(warrior);
	}
	
	public void LoadSkinPanelForWarrior(Warrior warrior)
	{
		this.warrior = warrior;
		int lockedSkinCount = 0;
		int skinCountOffset = 0;
		// Builds numberOfDLCReleased + 1 selectors, or one fewer for characters other than 0, 2
		// and 4 once three packs exist. For example, with 3 packs, character 1 gets indices 0 to 2
		// and character 0 gets 0 to 3.
		if (DevUtils.numberOfDLCReleased >= 3 && selectedCharacter != 0 && selectedCharacter != 2 && selectedCharacter != 4)
		{
			skinCountOffset = -1;
		}
		int i = 0;
		for (; i <= DevUtils.numberOfDLCReleased + skinCountOffset; i++)
		{
			GameObject gameObject = null;
			// Child i is reused when the grid already has it; otherwise a new selector is
			// instantiated from the prefab and parented below.
			if (skinSelectorGrid.transform.childCount >= i + 1)
			{
				gameObject = skinSelectorGrid.transform.GetChild(i).gameObject;
				if (!gameObject.activeSelf)
				{
					gameObject.SetActive(true);
				}
			}
			else
			{
				gameObject = (GameObject)Object.Instantiate(Resources.Load("prefabs/skin/skinSceneSelector"));
			}
			gameObject.GetComponent<SkinSceneSelector>().LoadSkin(warrior, i);
			if (!PlayerModel.Instance.player.GetSkinManager().HasUnlockSkin(gameObject.GetComponent<SkinSceneSelector>().GetProductId()))
			{
				lockedSkinCount++;
			}
			gameObject.transform.SetParent(skinSelectorGrid.transform);
			gameObject.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
		}
		// i carries on from the build loop, so only the children past the last used index are
		// hidden.
		for (; skinSelectorGrid.transform.childCount > i; i++)
		{
			skinSelectorGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
		// At most one analytics event is sent per load, and only when at least one shown skin is
		// still locked.
		if (lockedSkinCount > 0)
		{
			DRAnalyticsUtils.SendAnalytics("IN_APP_PROCESS", new Dictionary<string, object> { 
			{
				"step",
				"ON_PAGE"
			} });
		}
		if (DevUtils.numberOfDLCReleased == 1)
		{
			unlockAllSkinButton.interactable = !PlayerModel.Instance.player.GetSkinManager().hasUnlockAllSkin;
		}
		else if (DevUtils.numberOfDLCReleased >= 2)
		{
			unlockPack1Button.interactable = !PlayerModel.Instance.player.GetSkinManager().hasUnlockAllSkin;
			unlockPack2Button.interactable = !PlayerModel.Instance.player.GetSkinManager().hasUnlockedPack2;
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void UnlockAllSkins()
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.Client.Purchase("unlock_all_skins");
	}

	public void UnlockPack2Skins()
	{
		UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.Client.Purchase("unlock_pack_2_skins");
	}

	/// <summary>
	/// On Android, purchases are restored locally and the panel is reloaded right away. On other
	/// platforms, each restored item arrives through OnPurchaseFlowFinishedAction, and the message
	/// is shown as soon as the request is made.
	/// </summary>
	public void RestorePurchases()
	{
		Debug.Log("InAppPurchase: Restore purchase ###");
		if (DevUtils.isAndroid())
		{
			PlayerModel.Instance.player.GetSkinManager().RestorePurchaseAndroid();
			infoContainer.showInfo(Strings.Get("PURCHASES_RESTORED"));
			RefreshCurrentWarriorSkins();
			LoadSkinPanelForWarrior(warrior);
		}
		else
		{
			// Marks later purchase callbacks as restores so they are not reported as sales.
			isRestoring = true;
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
			UM_InAppPurchaseManager.Client.RestorePurchases();
			infoContainer.showInfo(Strings.Get("PURCHASES_RESTORED"));
			RefreshCurrentWarriorSkins();
		}
	}
	
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		Debug.Log("Buy success");
		if (result.isSuccess)
		{
			// An id such as "extension_act_3" unlocks theme 3. int.Parse throws if the suffix is
			// not a number.
			if (result.product.id.Contains("extension_act_"))
			{
				string s = result.product.id.Replace("extension_act_", string.Empty);
				int num = int.Parse(s);
				Debug.Log("has bought theme : " + num);
				PlayerModel.Instance.player.themeUnlockedList.Add(num);
			}
			else
			{
				Debug.Log("Product restored / buy " + result.product.id);
				PlayerModel.Instance.player.GetSkinManager().UnlockSkin(result.product.id);
			}
			if (!isRestoring)
			{
				DRAnalyticsUtils.SendAnalytics("INAPP_SOLD_" + PlatformIntegrationManager.Instance.platformService.GetPlatformName(), new Dictionary<string, object> { 
				{
					"product",
					result.product.id
				} });
			}
			LoadSkinPanelForWarrior(warrior);
		}
		else
		{
			Debug.LogError("purchase Failed : " + JsonMapper.ToJson(result));
		}
	}
}
