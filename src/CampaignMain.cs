/*
 * Drives the campaign map scene: on start it registers itself in the shared PlayerModel, saves,
 * derives the current quest from finished quests, builds the flags through FlagManager, places the
 * map and then shows at most one pending story dialog. Each frame it lets gamepad input pan the
 * map within fixed bounds or return to the menu. FlagManager calls loadQuestInfo while loading
 * flags, so campaignMain must be stored before loadFlags runs. questSelected, set in
 * loadQuestInfo, is the position FlagManager's next and previous navigation counts from.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

[ExecuteInEditMode()]
public class CampaignMain : SceneWithBack
{
    public QuestDetailWindow questDetail;
    public SpriteImageCaching imageCaching;
    public GameObject loadingMask;
    public FlagManager flagManager;
    public GameObject dialogModal;
    /// <summary>
    /// Number of the quest last shown in the detail window. FlagManager.showNext and showPrevious
    /// step from it and use the result as an index into their flag list.
    /// </summary>
    public int questSelected = 0;
    public InfoContainer infoContainer;
    public EndOfTheGame endOfTheGameContainer;
    public ScrollRect mapScroll;
    public GameObject pirateShip;
    public ConfirmDialog doYouWantToBuyExtension;

    // Use this for initialization
    void Start()
    {
        PlayerModel.Instance.currentScene = "CampaignScene";
        // Must happen before flagManager.loadFlags below, which reaches back through this
        // reference to load the current quest's details.
        PlayerModel.Instance.campaignMain = this;

        if (PlayerModel.Instance.dungeonInProgress != null)
        {
            PlayerModel.Instance.dungeonInProgress.dungeon = null;
        }

        if (DevUtils.IS_F2P)
        {
            // The handler unsubscribes itself after the first result, so each scene start logs a
            // single connection outcome.
            UM_InAppPurchaseManager.Client.OnServiceConnected += OnBillingConnectFinishedAction;
            UM_InAppPurchaseManager.Client.Connect();
        }

        PlayerModel.Instance.saveAll();

        imageCaching = new SpriteImageCaching();
        this.isBackEnabled = false;

        PlayerModel.Instance.shouldBackToCampaign = true;

        // Raises currentQuestNumber to the highest questId among finished quests and never lowers
        // it. Example: current 12 with finished ids 3, 15 and 9 ends at 15.
        for (int i = 0; i < PlayerModel.Instance.player.questFinishedList.Count; i++)
        {
            if (PlayerModel.Instance.player.questFinishedList[i].questId > PlayerModel.Instance.player.currentQuestNumber)
            {
                PlayerModel.Instance.player.currentQuestNumber = PlayerModel.Instance.player.questFinishedList[i].questId;
            }
        }

        // Order matters: the flags are built and the current one is selected before the camera is
        // placed from the updated currentQuestNumber.
        this.flagManager.loadFlags();
        this.flagManager.customMapForChinese();
        moveCameraToSelectedQuest();

        if (!MusicManager.doesCurrentMusicIsType(MusicType.MENU) && MusicHelper.Instance != null) MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.MENU));

        this.dialogModal.SetActive(false);

        if (DevUtils.isMobile())
        {
            adaptCampaignForMobile();
        }
        else
        {
            setCampaignDefaultPosition();
        }

        // The ship is shown only when the pirate option is on and the current quest id is past the
        // number of quests in theme 1.
        pirateShip.SetActive(DevUtils.isPirateEnabled && PlayerService.getCurrentQuestId() > DRUtils.getNumberOfQuestPerTheme(1));

        // The dialogs below are checked in priority order and each branch returns, so at most one
        // is shown. Only the epilogue is added to dialogAlreadyViewed here; the others are just
        // checked against it.
        if (PlayerModel.Instance.player.currentQuestNumber == 69 && !PlayerModel.Instance.player.dialogAlreadyViewed.Contains("EPILOGUE_DIALOG"))
        {
            Dialog d = OutOfExplorationDialogs.getDialogForEpilogue();
            dialogModal.GetComponent<DialogModal>().loadDialog(d, infoContainer);
            PlayerModel.Instance.player.dialogAlreadyViewed.Add("EPILOGUE_DIALOG");
            return;
        }
        // In the editor or in screenshot mode none of the later dialogs run, and the spell check
        // and memory cleanup at the end are skipped as well.
        if(Application.isEditor || DevUtils.IS_SCREENSHOT)
        {
            Debug.Log("in editor, don't run dialog in campaign");
            return;
        }
        Dialog dialog = OutOfExplorationDialogs.getDialogForWitch();
        if (MenuService.canAccessShop() && !PlayerModel.Instance.player.dialogAlreadyViewed.Contains(dialog.getDialogId()))
        {
            dialogModal.GetComponent<DialogModal>().loadDialog(dialog);
            return;
        }
        Dialog dialogBis = OutOfExplorationDialogs.getDialogForCrafting();
        if (MenuService.canAccessWorkshop() && !PlayerModel.Instance.player.dialogAlreadyViewed.Contains(dialogBis.getDialogId()))
        {
            dialogModal.GetComponent<DialogModal>().loadDialog(dialogBis);
            return;
        }
        Dialog dialogTer = OutOfExplorationDialogs.getDialogForDungeonBuilding();
        // Besides access and not being viewed yet, this dialog also needs a build that is neither
        // demo nor console.
        if (MenuService.canAccessMyDungeons() && !PlayerModel.Instance.player.dialogAlreadyViewed.Contains(dialogTer.getDialogId()) && !DevUtils.IS_DEMO && !DevUtils.isConsole())
        {
            dialogModal.GetComponent<DialogModal>().loadDialog(dialogTer);
            return;
        }

        Dialog dialogFour = OutOfExplorationDialogs.getDialogForRose();
        // Needs quest number 25 or later and the player not already having character 9.
        if (!PlayerModel.Instance.player.dialogAlreadyViewed.Contains(dialogFour.getDialogId()) && PlayerModel.Instance.player.currentQuestNumber >= 25 && !PlayerService.hasCharacter(9))
        {
            dialogModal.GetComponent<DialogModal>().loadDialog(dialogFour, infoContainer);
            return;
        }

        // Reached only when no dialog was opened above, so the spell check, asset unloading and
        // collection run only on entries to the map that show no dialog.
        EarlyAccessFixShortcut.checkUnlockedSpells();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    // Update is called once per frame
    void Update()
    {
    }


    void LateUpdate()
    {
        base.LateUpdate();
        // While a focused popup is open, neither Back nor map panning reacts.
        if(RaycastDetector.isAnyPopupWithFocusOpened())
        {
            return;
        }

        if (PlayerBindings.Instance.bindings.B.WasPressed)
        {
            Back();
        }

        RectTransform r = flagManager.GetComponent<RectTransform>();
        Vector2 p = r.anchoredPosition;
        // While held, the map pans 4 units per frame, clamped to y in [-477, -197] and x in [417,
        // 650]. Example: y at -199 with Up held gives -195, which is clamped to -197.
        float speed = 4;
        // Each branch reads the position p captured before any move; the horizontal branches keep
        // the y that a vertical branch set, so a diagonal press moves along both axes.
        if (PlayerBindings.Instance.bindings.rightMove.Up.IsPressed)
        {
            float newY = p.y + speed;
            if (newY > -197)
            {
                newY = -197;
            }
            r.anchoredPosition = new Vector2(p.x, newY);
        }
        if (PlayerBindings.Instance.bindings.rightMove.Down.IsPressed)
        {
            float newY = p.y - speed;
            if (newY < -477)
            {
                newY = -477;
            }
            r.anchoredPosition = new Vector2(p.x, newY);
        }
        // Left raises x and Right lowers it, so the map container shifts opposite to the pressed
        // direction.
        if (PlayerBindings.Instance.bindings.rightMove.Left.IsPressed)
        {
            float newX = p.x + speed;

            if (newX > 650)
            {
                newX = 650;
            }
            r.anchoredPosition = new Vector2(newX, r.anchoredPosition.y);
        }
        if (PlayerBindings.Instance.bindings.rightMove.Right.IsPressed)
        {
            float newX = p.x - speed;
            if (newX < 417f )
            {
                newX = 417;
            }
            r.anchoredPosition = new Vector2(newX, r.anchoredPosition.y);
        }
    }

    void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        if (result.isSuccess)
        {
            Debug.Log("Connected, number of inApp : " + UM_InAppPurchaseManager.InAppProducts.Count);
        }
        else
        {
            Debug.LogError("Failed to connect = " + result.ToString());
        }
        UM_InAppPurchaseManager.Client.OnServiceConnected -= OnBillingConnectFinishedAction;
    }

    public void Back()
    {
        SceneTransition.LoadScene("MenuScene");
    }


    /// <summary>
    /// Picks a fixed anchored position for the flag container by testing quest-number thresholds
    /// from the highest down; the first match wins. Example: quest 40 fails &gt;= 42 and matches
    /// &gt;= 37, giving (382, -260). Anything below 5 uses (720, -480).
    /// </summary>
    void moveCameraToSelectedQuest()
    {
        int currentQuestNumber = PlayerModel.Instance.player.currentQuestNumber;
        RectTransform r = flagManager.GetComponent<RectTransform>();
        if (currentQuestNumber >= 61)
        {	
            r.anchoredPosition = new Vector2(630, -255);
        }
        else if (currentQuestNumber >= 56)
        {
            r.anchoredPosition = new Vector2(510, -247);
        }
        else if (currentQuestNumber >= 53)
        {
            r.anchoredPosition = new Vector2(425, -440);
        }
        else if (currentQuestNumber >= 47)
        {
            r.anchoredPosition = new Vector2(417f, -416);
        }
        else if (currentQuestNumber >= 42)
        {
            r.anchoredPosition = new Vector2(417f, -150);
        }		
        else if (currentQuestNumber >= 37)
        {
            r.anchoredPosition = new Vector2(382, -260);
        }
        else if (currentQuestNumber >= 35)
        {
            r.anchoredPosition = new Vector2(417f, -150);
        }
        else if (currentQuestNumber >= 31)
        {
            r.anchoredPosition = new Vector2(417f, -300f);
        }	
        else if (currentQuestNumber >= 26)
        {
            r.anchoredPosition = new Vector2(417f, -410f);
        }
        else if (currentQuestNumber >= 11)
        {
            r.anchoredPosition = new Vector2(475, -480);
        }
        else if (currentQuestNumber >= 5)
        {
            r.anchoredPosition = new Vector2(565, -480);
        }
        else
        {
            r.anchoredPosition = new Vector2(720, -480);
        }
    }


    public void unselectAllFlag()
    {
        this.flagManager.unselectAll();
    }

    /// <summary>
    /// Opens the detail window for the quest and stores its number in questSelected, where
    /// FlagManager's navigation reads it.
    /// </summary>
    public void loadQuestInfo(Quest quest)
    {
        QuestDetailWindow qd = questDetail;
        qd.gameObject.SetActive(true);
        qd.gameObject.SetActive(true);
        questSelected = quest.number;
        qd.loadForQuest(quest);
    }

    public void launchIndividualEpilogues()
    {
        endOfTheGameContainer.gameObject.SetActive(true);    
    }

    /// <summary>
    /// Start calls either this or setCampaignDefaultPosition. Both set the scale and position of
    /// the detail window and the dialog modal, so each one fully overrides the other.
    /// </summary>
    public void adaptCampaignForMobile()
    {
        questDetail.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
        questDetail.GetComponent<RectTransform>().anchoredPosition = new Vector2(180, 20);
        dialogModal.GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
        dialogModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 61);
    }

    public void setCampaignDefaultPosition()
    {
        questDetail.GetComponent<RectTransform>().localScale = new Vector2(0.9f, 0.9f);
        questDetail.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 20);
        dialogModal.GetComponent<RectTransform>().localScale = new Vector2(1f, 1f);
        dialogModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 51);
    }
}
