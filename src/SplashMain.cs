/*
 * Runs the startup splash. Awake sets up a light game model and the frame rate, and on mobile
 * starts the Facebook SDK. Start shows the build's logos, loads the player save for the platform
 * with a backup fallback, and schedules StartWhenGameFinishLoad by timer or async callback. That
 * method either creates and posts an online profile, retrying on failure, or runs startup checks
 * for an existing one. The continue button appears after a timer or once animationIsFinished and
 * profileIsSaved both hold, and a click picks the next scene. Update polls pending network
 * services and two keyboard shortcuts.
 */
using Facebook.Unity;
using InControl;
using LitJson;
using Steamworks;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashMain : GenericScene
{
    public GameObject logo;
    public Canvas ui;
    public GameObject touchToContinueButton;
    public Text touchToContinueText;
    public GameObject imagesContainer;
    public InfoContainer infoContainer;
    public GameObject buyTheGamePanel;
    public GameObject studioSplashContainer;

    public GameObject soltemexStudioLogo;
    public GameObject valmeVelLogo;
    public GameObject galmeRoLogo;
    public GameObject madeWithUnityLogo;

    public ConfirmDialog confirmDialog;
    /// <summary>
    /// Together with animationIsFinished, this gates the continue button in LateUpdate; savedFailed
    /// forces both true after too many failures.
    /// </summary>
    public bool profileIsSaved;
    public bool animationIsFinished;

    private Animator logoAnimator;
    private bool end;
    /// <summary>
    /// Counts failed profile saves; the sixth failure stops retrying (see savedFailed).
    /// </summary>
    private int triesNumber;
    /// <summary>
    /// Set by forceResetHard so that a successful profile save goes straight to the menu.
    /// </summary>
    public bool isFullReseting;

    /// <summary>
    /// Update polls this until its Update returns true, then clears it.
    /// </summary>
    private SaveDungeonService saveDungeonRequest;
    private FeedbackService feedbackService;
    public UnityCachePrefab cachePrefab;

    /// <summary>
    /// Seconds. StartWhenGameFinishLoad adds 2.1 for the continue button and 2 for
    /// animationDidFinish, giving 5.1 s and 5 s.
    /// </summary>
    private float SYDATIA_STUDIO_SPLASH_DURATION = 3f;
    /// <summary>
    /// Reset in Awake; the delay logs in Awake and Start measure from it.
    /// </summary>
    DateTime timer = DateTime.Now;

    private CloudSave cloudSave;

    private static InitDelegate tf;

    /// <summary>
    /// Waits for the end of the current frame before the full GameModel load; animationDidFinish
    /// starts it.
    /// </summary>
    IEnumerator LoadGameModel()
    {
        yield return new WaitForEndOfFrame();
        GameModel.Instance.FullLoad();

    }

    void Awake()
    {
        timer = DateTime.Now;

        // Only the light model is set up here; the FullLoad happens later in LoadGameModel.
        GameModel.lightLoading = true;
        GameModel.Instance.Initialize();
        if (InputManager.Devices.Count > 0)
        {
            // Get the first "connected" device.
            InputManager.ActiveDevice = InputManager.Devices.ElementAt(0);
        }
        

        // Non-mobile builds return here at 60 fps, so the timing log at the end of Awake runs only
        // on mobile.
        if (!DevUtils.isMobile())
        {
            Application.targetFrameRate = 60;
            return;
        }
        else
        {
            Application.targetFrameRate = 30;
            DeviceAnalyticsManager.SendDeviceAnalytics();

            // FB.ActivateApp needs an initialized SDK, so when the SDK is not yet initialized it
            // runs in the Init callback.
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(
                () =>
                {
                    FB.ActivateApp();
                }
                );
            }
        }

        Debug.Log("delay Awake: " + (DateTime.Now - timer));
    }

    // Use this for initialization
    private void Start()
    {
        // A masterTextureLimit of 3 drops the top three mipmap levels, so weaker devices load
        // textures at one eighth of their size per side.
        if (!DevUtils.isPowerfulDevice())
            QualitySettings.masterTextureLimit = 3;

        PlayerModel.Instance.splashMain = this;
        Debug.Log("path = " + Application.persistentDataPath);
        // Each logo is tied to a build flavour: mobile split by the C2M flag, console without the
        // DRM-free flag, and PS4 for the Unity logo.
        soltemexStudioLogo.SetActive(DevUtils.isMobile() && !DevUtils.IS_C2M_BUILD);
        galmeRoLogo.SetActive(DevUtils.isMobile() && DevUtils.IS_C2M_BUILD);
        valmeVelLogo.SetActive(DevUtils.isConsole() && !DevUtils.IS_DRM_FREE);
        madeWithUnityLogo.SetActive(DevUtils.isPS4());

        PlatformIntegrationManager.Instance.platformService.RefreshAndCheckStatut();

        if (DevUtils.TESTFAIRY_VERSION)
        {
            TestFairyUnity.TestFairy.begin("YOUR_TESTFAIRY_APP_TOKEN");
        }

        // Invoke looks methods up by name, so renaming HideFirstSplash or the other invoked
        // methods breaks these calls.
        Invoke("HideFirstSplash", 3);
        Debug.Log("SetupAsDefaultFader");
        Fader.SetupAsDefaultFader();

        this.end = false;
        this.logoAnimator = this.logo.GetComponent<Animator>();
        // The button stays hidden until displayClickToContinueButton runs.
        this.touchToContinueButton.SetActive(false);

        if (DevUtils.isMobile())
        {
            this.touchToContinueText.text = Strings.Get("TOUCH_TO_CONTINUE_MOBILE");
            this.touchToContinueButton.GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 0);
            this.touchToContinueButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 60, -50);
        }
        else
        {
            this.touchToContinueText.text = Strings.Get("TOUCH_TO_CONTINUE_DESKTOP");
            this.touchToContinueButton.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 0);
            this.touchToContinueButton.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, -50);
        }

        customLogoForChinese();
        this.adaptAnimation();
        // && binds tighter than ||, so this reads as four alternatives: mobile, web, a demo event
        // with a gamepad, or a console outside the editor.
        if (DevUtils.isMobile()
             || DevUtils.isWeb()
             || DevUtils.IS_DEMO_EVENT && DevUtils.hasAGamePad()
             || DevUtils.isConsole() && !Application.isEditor)
        {
            Cursor.visible = false;
            Cursor.SetCursor(null, new Vector2(-2000, -2000), CursorMode.Auto);
        }

        Debug.Log("Get local saves");
        try
        {
            // Cleared first so that only a failed load with no usable backup marks the save as
            // corrupted below.
            PlayerModel.Instance.SAVE_CORRUPTED = false;

            // PS4 and web register StartWhenGameFinishLoad as an after-load callback. Demo events
            // start from a fresh profile on each launch. Everything else loads with
            // PlayerModel.Load.
            if (!Application.isEditor && DevUtils.isPS4())
            {
                PlayerModel.Instance.LoadOnPS4(this.StartWhenGameFinishLoad);
            }
            else if (DevUtils.isWeb())
            {
                PlayerModel.Instance.delegateAfterLoad = StartWhenGameFinishLoad;
            }
            else if (DevUtils.IS_DEMO_EVENT)
            {
                Debug.Log("reset the game !");
                PlayerModel.Instance.FirstInitialization();
                if (DevUtils.isMobile())
                {
                    DRAnalyticsUtils.SendAnalytics("DEMOEVENT_NEWUSER", new Dictionary<string, object> { { "platform", "mobile" } });
                }else{
                    DRAnalyticsUtils.SendAnalytics("DEMOEVENT_NEWUSER", new Dictionary<string, object> { { "platform", "pc" } });
                }
            }
            else
            {
                PlayerModel.Instance.Load();
            }

            if (DevUtils.isAndroid()
                && SA.Common.Pattern.Singleton<GooglePlayConnection>.Instance.IsConnected)
            {
                Debug.Log("launch Google Play cloud loading");
            }
        }
        catch (Exception ex)
        {
            // isError starts true when no valid backup exists; with one, it becomes true only if
            // restoring that backup also throws.
            bool isError = !PlayerModel.Instance.isBackupValid();

            if (PlayerModel.Instance.isBackupValid())
            {
                try
                {
                    PlayerModel.Instance.LoadFromBackup();
                }
                catch (Exception exx)
                {
                    Debug.LogError("impossible to load backup: " + exx.Message);
                    isError = true;
                }
            }

            // On error Start stops here, so StartWhenGameFinishLoad is not scheduled and the info
            // message stays on screen.
            if (isError)
            {
                this.infoContainer.showInfo("Impossible to load the local save, please contact the dev");
                PlayerModel.Instance.SAVE_CORRUPTED = true;
                BrireVo.ErrorLoadingManager.SendFailedReport(ex, feedbackService);
                return;
            }
        }

        Debug.Log("check backup");
        // A load that leaves at most one warrior is replaced by a valid backup; a failure during
        // that restore is ignored.
        if (PlayerModel.Instance.isBackupValid() && PlayerModel.Instance.team.warriorList.Count <= 1)
        {
            try
            {
                PlayerModel.Instance.LoadFromBackup();
            }
            catch (Exception)
            {
            }
        }

        // While loading continues asynchronously, the cloud manager's callback runs
        // StartWhenGameFinishLoad in place of the 2.5 s timer.
        if (PlayerModel.Instance.waitingAsyncLoad)
        {
            Debug.Log("set delegate after loading async");
            MobileCloudManager.afterCloudCallback = StartWhenGameFinishLoad;
            Debug.Log("wait game finish loading");
            return;
        }
        else
        {
            Invoke("StartWhenGameFinishLoad", 2.5f);
        }

        Debug.Log("delay Start: " + (DateTime.Now - timer));

    }

    /// <summary>
    /// Holding Left Ctrl, Left Shift and S, pressing R does a hard reset and pressing B restores
    /// the backup and quits. GetKeyDown makes each press fire once.
    /// </summary>
    public void Update()
    {
        // Force reset
        if (Input.GetKey(KeyCode.LeftControl)
             && Input.GetKey(KeyCode.LeftShift)
             && Input.GetKey(KeyCode.S)
             && Input.GetKeyDown(KeyCode.R))
        {
            forceResetHard();
        }

        // Restaure la backup
        if (Input.GetKey(KeyCode.LeftControl)
             && Input.GetKey(KeyCode.LeftShift)
             && Input.GetKey(KeyCode.S)
             && Input.GetKeyDown(KeyCode.B))
        {
            PlayerModel.Instance.LoadFromBackup();
            Application.Quit();
        }

        // Once a service's Update returns true, its reference is cleared and it is no longer
        // polled.
        if (saveDungeonRequest != null && saveDungeonRequest.Update())
        {
            saveDungeonRequest = null;
        }
        if (feedbackService != null && feedbackService.Update())
        {
            feedbackService = null;
        }
    }

    public void LateUpdate()
    {
        base.LateUpdate();

        if (this.logoAnimator != null)
        {
            // The flag check stops animationDidFinish, and with it LoadGameModel, from starting
            // again on each frame the animator stays in logo_end.
            if (this.logoAnimator.GetCurrentAnimatorStateInfo(0).IsName("logo_end") && !this.animationIsFinished)
            {
                this.animationDidFinish();
            }
        }

        // The prompt text shows only when no gamepad is detected; the button still accepts input
        // either way.
        this.touchToContinueText.gameObject.SetActive(!DevUtils.hasAGamePad());

        if (this.touchToContinueButton.activeSelf)
        {
            // While the button is visible, any mouse click or bound key continues, not only a
            // click on the button itself.
            if (Input.GetMouseButtonDown(0) || PlayerBindings.Instance.bindings.anyKey.WasPressed)
            {
                this.OnPlayButtonClick();
            }
        }

        // end is only assigned false, in Start, so once both flags hold this activates the button
        // every frame.
        if (this.animationIsFinished && this.profileIsSaved && !end)
        {
            this.displayClickToContinueButton();
        }
    }

    public void StartWhenGameFinishLoad()
    {
        UnityCachePrefab.instance = cachePrefab;
        MusicHelper.Instance.playWithLoop("splashscreen");
        Debug.Log("### StartWhenGameFinishLoad ###");
        Strings.forceReload();
        DRUtils.CheckIfNeedSpecialEvent();
        try
        {
            // Shows the continue button after 3 + 2.1 = 5.1 seconds, whatever the profile state.
            this.Invoke("displayClickToContinueButton", this.SYDATIA_STUDIO_SPLASH_DURATION + 2.1f);
        }
        catch (Exception)
        {
        }

        Debug.Log("path of saved files : " + Application.persistentDataPath);

        if (DevUtils.NEED_CHECK_LICENCE)
        {
            VelvaLix.LicenseChecking.CheckAndroidLicense();
        }

        // Network-restricted builds count the profile as saved. A profile never saved online goes
        // through platform creation. Otherwise the existing profile runs the startup checks below.
        if (DevUtils.IS_NETWORK_RESTRICTED)
        {
            this.profileIsSaved = true;
        }
        else if (PlayerModel.Instance.player.onlineProfile == null || !PlayerModel.Instance.player.onlineProfile.savedOnline)
        {
            Debug.Log("need to create profile first");
            this.LoadInformationFromPlatformAndCreateProfile();
        }
        else
        {
            this.profileIsSaved = true;
            try
            {
                // Five seconds after loading, the full model load starts even if the logo
                // animation has not reached logo_end.
                this.Invoke("animationDidFinish", this.SYDATIA_STUDIO_SPLASH_DURATION + 2f);
            }
            catch (Exception)
            {
            }

            Debug.Log("secret key set = " + (PlayerModel.Instance.player.onlineProfile.secretKey != null));
            Debug.Log("PlayerModel.Instance.player.onlineProfile = " + JsonMapper.ToJson(PlayerModel.Instance.player.onlineProfile));

            if (DevUtils.shouldUseSteam())
            {
                // When the Steam license check fails, it calls showBuyTheGame, whose panel then
                // blocks OnPlayButtonClick.
                VelvaLix.LicenseChecking.CheckSteamLicense(this, infoContainer, showBuyTheGame);
            }
            this.Invoke("checkAchievements", 2);
            DataCorrector.checkMaximumBuildingLevel();
            DataCorrector.migrateReadHelp();

            PlayerService.checkUnlockedIcons();

            // Converts any stored architectContract count into the same number of item 1058, then
            // zeroes the count and saves, so the conversion happens only once.
            if (PlayerModel.Instance.player.architectContract > 0)
            {
                InventoryService.AddNumberOfItem(1058, PlayerModel.Instance.player.architectContract);
                PlayerModel.Instance.player.architectContract = 0;
                PlayerModel.Instance.saveAll();
            }

            DataCorrector.CheckValidityOfInventory();

            Debug.Log("END START");
        }
    }

    public void HideFirstSplash()
    {
        studioSplashContainer.SetActive(false);
    }

    public void showBuyTheGame()
    {
        buyTheGamePanel.SetActive(true);
    }

    /// <summary>
    /// Resets the player to first-run state and creates the online profile again; isFullReseting
    /// makes saveSuccess continue to the menu.
    /// </summary>
    public void forceResetHard()
    {
        Debug.Log("--- Force reset hard --- ");
        isFullReseting = true;
        PlayerModel.Instance.FirstInitialization();
        LoadInformationFromPlatformAndCreateProfile();
    }

    public void checkAchievements()
    {
        // Consoles skip the achievement update entirely.
        if (DevUtils.isConsole())
        {
            return;
        }
        try
        {
            EarlyAccessFixShortcut.UpdateAchievements();
        }
        catch (Exception ex)
        {
            Debug.LogError("can't update achievements : " + ex.Message);
            if (DevUtils.TESTFAIRY_VERSION)
            {
                FeedbackRequest feedback = new FeedbackRequest("TEST FAIRY : problem achievements '" + ex.StackTrace + "'", 0, null, "automatic_feedback");
                FeedbackService feedbackService = new FeedbackService(null, null, feedback);
                feedbackService.Start();
            }
        }
    }

    /// <summary>
    /// Narrower screens get a larger scale. 16:9 (1.78) keeps 1, 16:10 (1.6) gets 1.1 and 3:2 gets
    /// 1.2. 4:3 (1.33) gets 1.35, and 5:4 (1.25) falls through to 1.4, which also scales z.
    /// </summary>
    public void adaptAnimation()
    {
        if (Camera.main.aspect >= 1.7f)
        {
            this.imagesContainer.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else if (Camera.main.aspect >= 1.6f)
        {
            this.imagesContainer.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
        }
        else if (Camera.main.aspect >= 1.5f)
        {
            Debug.Log("3:2");
            this.imagesContainer.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        else if (Camera.main.aspect >= 1.32f)
        {
            Debug.Log("4:3");
            this.imagesContainer.transform.localScale = new Vector3(1.35f, 1.35f, 1f);
        }
        else
        {
            Debug.Log("5:4");
            this.imagesContainer.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
        }
    }

    /// <summary>
    /// Reached from the animator reaching logo_end, from the 5 s timer, or from saveSuccess.
    /// </summary>
    public void animationDidFinish()
    {
        this.animationIsFinished = true;
        Debug.Log("Anim did finish, preload game model");
        StartCoroutine(LoadGameModel());
    }

    public void displayClickToContinueButton()
    {
        this.touchToContinueButton.SetActive(true);
    }

    public void OnPlayButtonClick()
    {
        // Clicks do nothing while the buy-the-game panel is open.
        if (this.buyTheGamePanel.activeSelf)
        {
            return;
        }

        // Unless the build is network restricted, a profile not yet saved online sends the player
        // to ProfileScene.
        if (!DevUtils.IS_NETWORK_RESTRICTED && (PlayerModel.Instance.player.onlineProfile == null || !PlayerModel.Instance.player.onlineProfile.savedOnline))
        {
            SceneTransition.LoadScene("ProfileScene");
        }
        else if (DevUtils.IS_DUNGEON_CREATOR_ONLY)
        {
            // Dungeon-creator-only builds load a demo team, a fake inventory and demo builder data
            // before opening the editor scene.
            LevelDesignTestHelper.fullTeamDemoDungeonBuilder();
            InventoryService.fakeInventory();
            PlayerModel.Instance.builderInformations.loadForDemo();
            PlayerModel.Instance.player.preloadWithQuests();
            SceneTransition.LoadScene("DungeonCreationScene");
        }
        else
        {
            Debug.Log("Check exploration in progress");
            // An unfinished dungeon is copied back into DungeonModel and resumes in
            // ExplorationScene.
            if (PlayerModel.Instance.dungeonInProgress != null && PlayerModel.Instance.dungeonInProgress.dungeon != null)
            {
                Debug.Log("dungeon not finish -> go to exploration");
                PlayerModel.Instance.dungeonInProgress.fillDungeonModelWithInstance(DungeonModel.Instance);
                PlayerModel.Instance.dungeonLoaded = true;
                SceneTransition.LoadScene("ExplorationScene");
            }
            else
            {
                if (PlayerModel.Instance.player != null && PlayerModel.Instance.player.onlineProfile != null)
                {
                    Debug.Log("profile saved : " + PlayerModel.Instance.player.onlineProfile.playerName);
                }

                ContinueToMenuScene();
            }
        }
    }
    /// <summary>
    /// Asks the platform service for the player's id and name and fills the online profile with a
    /// default icon and a cleaned name. It then posts the profile through SaveDungeonService, whose
    /// callbacks are saveSuccess and savedFailed, and Update polls it.
    /// </summary>
    public void LoadInformationFromPlatformAndCreateProfile()
    {
        Debug.Log("LoadInformationFromPlatformAndCreateProfile");
        PlatformIntegrationManager.Instance.platformService.GetPlayerInfos(new PlayerInfosCallback(
            playerInfos =>
            {
                try
                {
                    if (PlayerModel.Instance.player.onlineProfile == null)
                        PlayerModel.Instance.player.onlineProfile = new OnlineProfile();

                    PlayerModel.Instance.player.onlineProfile.prepareOnlineProfileToPost();
                    PlayerModel.Instance.player.onlineProfile.iconName = "icon1";
                    PlayerModel.Instance.player.onlineProfile.platformId = playerInfos.platformId;

                    PlayerModel.Instance.player.onlineProfile.playerName = DevUtils.RemoveSpecialCharacters(playerInfos.name);
                    saveDungeonRequest = new SaveDungeonService(saveSuccess, savedFailed);
                    saveDungeonRequest.Start();
                }
                catch (Exception ex)
                {
                    Debug.LogError("can't get player infos : " + ex.Message);
                    // Marking the profile unsaved means OnPlayButtonClick later routes to
                    // ProfileScene, unless the build is network restricted.
                    PlayerModel.Instance.player.onlineProfile.savedOnline = false;
                    if (DevUtils.TESTFAIRY_VERSION)
                    {
                        FeedbackRequest feedback = new FeedbackRequest("TEST FAIRY problem get profil : '" + ex.StackTrace + "'", 0, null, "automatic_feedback");
                        FeedbackService feedbackService = new FeedbackService(null, null, feedback);
                        feedbackService.Start();
                    }
                }
            },
            msg =>
            {
                // Only Steam builds show a message here; profileIsSaved is left unchanged.
                Debug.Log("Error : " + msg);
                if (DevUtils.shouldUseSteam())
                {
                    infoContainer.showInfo("DRM not initialized,  can't create profile !");
                }
            }
            ));
    }

    /// <summary>
    /// Marks the profile saved both in this scene and persistently, and starts the model load.
    /// After a hard reset it moves straight on to the menu.
    /// </summary>
    public void saveSuccess()
    {
        this.profileIsSaved = true;
        Debug.Log("serveur response for profile : " + saveDungeonRequest.response);
        this.Invoke("animationDidFinish", 0);
        PlayerModel.Instance.player.onlineProfile.savedOnline = true;
        PlayerModel.Instance.saveAll();

        if (isFullReseting)
        {
            ContinueToMenuScene();
        }
    }

    /// <summary>
    /// Every failure before the sixth is handled as a name clash. The sixth sets both flags so the
    /// continue button still appears, sends a feedback report and keeps savedOnline false.
    /// </summary>
    public void savedFailed()
    {
        this.triesNumber++;
        if (triesNumber > 5)
        {
            Debug.LogError("impossible to save this profile");
            this.profileIsSaved = true;
            this.animationIsFinished = true;
            this.infoContainer.showInfo("Impossible to save the profile, dev team was contacted");
            FeedbackRequest feedback = new FeedbackRequest("Impossible to save account on server for pseudo : " + PlayerModel.Instance.player.onlineProfile.playerName, 0, string.Empty, "automatic_feedback");
            feedbackService = new FeedbackService(null, null, feedback);
            feedbackService.Start();
            PlayerModel.Instance.player.onlineProfile.savedOnline = false;
            PlayerModel.Instance.saveAll();
        }
        else
        {
            // A name that already contains # is handed to ProfileScene instead of receiving
            // another suffix.
            if (PlayerModel.Instance.player.onlineProfile.playerName.Contains("#"))
            {
                //the player choose his palyerName
                PlayerModel.Instance.player.onlineProfile.savedOnline = false;
                SceneTransition.LoadScene("ProfileScene");
            }
            else
            {
                // Appends a random suffix from 1 to 9998, because the int maximum of Random.Range
                // is exclusive; for example, Hero becomes Hero#4711, and the save is posted again.
                PlayerModel.Instance.player.onlineProfile.playerName = (PlayerModel.Instance.player.onlineProfile.playerName + "#" + UnityEngine.Random.Range(1, 9999));
                Debug.Log("name already existed, try with : " + PlayerModel.Instance.player.onlineProfile.playerName);
                this.saveDungeonRequest = new SaveDungeonService(this.saveSuccess, this.savedFailed);
                this.saveDungeonRequest.Start();
            }

        }
    }

    /// <summary>
    /// Picks the logo sprite by language; both variants load from Resources.
    /// </summary>
    public void customLogoForChinese()
    {
        if (DevUtils.isInChinese())
        {
            this.logo.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/logo_artworks/logo_hd_CN");
        }
        else
        {
            this.logo.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/logo_artworks/logo_hd");
        }
    }

    /// <summary>
    /// Keeps the cloud save until the dialog's confirm callback loads it.
    /// </summary>
    public void ShowConfirmDialogForCloudSave(CloudSave cloudSaveToLoad)
    {
        this.cloudSave = cloudSaveToLoad;
        this.confirmDialog.load("DO_YOU_WANT_LOAD_FROM_CLOUD", ConfirmLoadFromCloudSave);
    }

    public void ConfirmLoadFromCloudSave()
    {
        // Enables mobile cloud saving in the chosen save's settings before PlayerModel loads it.
        this.cloudSave.settings.isCloudEnableOnMobile = true;
        PlayerModel.Instance.LoadFromCloudSave(this.cloudSave);
    }

    /// <summary>
    /// Demo events go to language selection instead of the main menu.
    /// </summary>
    public void ContinueToMenuScene()
    {
        if (DevUtils.IS_DEMO_EVENT)
        {
            SceneTransition.LoadScene("DemoLanguageSelection");
        }
        else
        {
            SceneTransition.LoadScene("MenuScene");
        }
    }
}
