/*
 * Runs a turn-based fight scene between a team of characters and a group of monsters, from setup
 * through turn order, targeting and spell launch to the end of the fight. Start staggers
 * initializeTeam, initializeMonsters and DelayedInit with Invoke, and DelayedInit sorts
 * FightModel.turnList and schedules the first playTurn. Each turn goes through playTurn, then
 * letHimPlay (the AI for monsters, player input for characters), then launchSpell, then nextTurn,
 * which advances FightModel.currentTurnIndex, wraps into a new cycle and schedules the next
 * playTurn. Player targeting fills targetListStored through selectSpellForChar, and launchSpell
 * reads it. checkIfFightIsFinished ends the loop through the win or game-over window, both guarded
 * by fightIsOver.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine.UI;
using InControl;

public class FightMain : SceneWithHelpWindow {

    /**
     * Public variable 
     **/
    public GameObject loadingMask;
    /// <summary>
    /// Sprite cache read by LoadBackgroundFight; CleanScene sets it to null during teardown.
    /// </summary>
    public SpriteImageCaching imageCaching;
    /// <summary>
    /// Character slots indexed by warrior position: initializeTeam picks the slot with
    /// ElementAt(warrior.position), and the mobile and default layouts address entries 0 to 4.
    /// </summary>
    public List<GameObject> characterObjectList;
    /// <summary>
    /// Monster slots indexed by MonsterInPosition.pos; the mobile and default layouts address six
    /// entries, 0 to 5.
    /// </summary>
    public List<GameObject> monsterObjectList;
    /// <summary>
    /// One background object per dungeon theme, in theme order: theme n uses element n - 1, so
    /// theme 4 selects element 3.
    /// </summary>
    public List<GameObject> themeObjectList;
    public GameObject startMenu;
    public SpellAnimation currentSpellAnimation;
    public GameObject fightDetailGameObject;
    /// <summary>
    /// Set to true by LoadFighterDetail once fighterFullDetail exists, about one second after
    /// Start; code that needs the details window can test this flag first.
    /// </summary>
    public bool detailLoaded = false;
    public FighterFullDetailsWindow fighterFullDetail;
    public GameObject infoFighter;
    public TurnContainer turnContainer;
    public List<GameObject> projectileList;
    public GameObject aoeMonsterObject;
    public GameObject aoeCharacterObject;
    /// <summary>
    /// Spell chosen by the active character, or null when none is chosen. nextTurn and
    /// unselectSpell clear it, and launchSpell(Fighter, TargetType) falls back to the dragged spell
    /// when it is null.
    /// </summary>
    public Spell selectedSpell;
    /// <summary>
    /// Fighter whose turn it is. playTurn sets it from turnList at currentTurnIndex, and
    /// launchSpell, LateUpdate and nextTurn read it.
    /// </summary>
    public Fighter launcher;
    /// <summary>
    /// Captured from FightModel.Instance when the component is created; the class uses both this
    /// field and FightModel.Instance directly.
    /// </summary>
    public FightModel model = FightModel.Instance;
    /// <summary>
    /// Targets that selectSpellForChar builds for the selected spell; gamepad navigation,
    /// refreshPreselection and launchSpell all read this list, and launchSpell may append to it or
    /// replace it.
    /// </summary>
    public List<GameObject> targetListStored;
    /// <summary>
    /// launchSpell clears it for any spell other than a form switch, and nextTurn sets it again;
    /// LateUpdate handles number-key shortcuts only while it is true.
    /// </summary>
    public bool canSelectSpell = true;
    /// <summary>
    /// Holds a fighter position, not an index into targetListStored; refreshPreselection marks the
    /// stored target whose position equals it.
    /// </summary>
    private int currentPreselectedTarget;
    /// <summary>
    /// Throttle for number-key shortcuts: useShortcut clears it and letHimSpamAgain sets it back
    /// 0.3 seconds later.
    /// </summary>
    private bool canUseShortcut = true;
    /// <summary>
    /// Static, so every FightMain instance shares it; launchSpell reads its SpellBehaviour spellId
    /// when no spell is selected.
    /// </summary>
    public static GameObject draggedSpell;
    public static Fighter fighterFocused;
    public SupportSpellContainer supportSpellContainer;
    public FightEventImage fightEventImage;
    public GameObject fogAnimation;
    public GameObject stormAnimation;
    public GameObject endFightWindow;
    public GameObject gameOverWindow;
    public HistoryPanel historyPanel;
    public PotionsPanel potionsPanel;
    public InfoContainer infoContainer;
    public DialogModal dialogModal;
    public ConfirmDialog exitDialog;
    public GameObject potionLocker;
    /// <summary>
    /// Set by the win window, the game-over window and CleanScene. Once it is true, LateUpdate
    /// stops handling input, and both window methods return at once on any later call.
    /// </summary>
    public bool fightIsOver = false;
    public GameObject potionHelp;
    public GameObject gamePadHelpNoSpellSelected;
    public GameObject gamePadHelpSpellSelected;
    public SpellUnlockAnimation spellUnlockAnimation;
    public FightDialogBoxRaycast fightDialogBoxRaycast;
    public GameObject rightBottomButtons;
    public GameObject tutoHistoryGiveUp;
    public GameObject tutoFighterDetails;
    public GameObject tutoAttackMobile;


    /// <summary>
    /// Created by exitDungeon and polled each frame by Update, which drops it once its Update call
    /// returns true.
    /// </summary>
    public SaveGameResultService saveGameService;
    /// <summary>
    /// Polled the same way as saveGameService; it is created when the mobile layout throws or when
    /// a save fails.
    /// </summary>
    private FeedbackService feedbackService;


    /**
     * Debug variable
     **/
    public const bool debugWinWindow = false;

    /**
     * Private variable
     **/
    private bool removeMask = false;

    /**
     * Public method
     **/

    void Start() {
        // The shared model gets a fresh history list and a fresh turn list before anything is
        // loaded, so turn data from earlier use of the model does not carry into this fight.
        FightModel.Instance.fightMain = this;
        FightModel.Instance.historyTurnList = new List<FightHistoryTurn>();
        imageCaching = new SpriteImageCaching();
        model.turnList = new List<Fighter>();
        isBackEnabled = false;

        // With no team loaded, a fixed quest, dungeon, team and monster group are built here, so
        // that the rest of Start and the delayed initializers find the data they read.
        if (DungeonModel.Instance.team == null)
        {
            Debug.Log("### FAKE FIGHT ###");

            DungeonModel.Instance.currentQuest = new Quest();
            DungeonModel.Instance.currentQuest.number = 2;

            DungeonModel.Instance.dungeon = new Dungeon();
            DungeonModel.Instance.dungeon.theme = 4;
            PlayerModel.Instance.team = LevelDesignTestHelper.fakeTeamWithElvireAnemAndRose();

            DungeonModel.Instance.team = PlayerModel.Instance.team;
            PlayerModel.Instance.player.currentQuestNumber = 30;

            FightModel.Instance.monsterGroup = GameModel.Instance.groupList.ElementAt(35);
        }
        /** ADD THIS LINE TO TEST A DIRECT LVL 2 FIGHT IN FIGHT LAB.*/
        if (DungeonModel.Instance.dungeon == null && DevUtils.IS_DEBUG)
        {
            // A dungeon with default fields is created when none exists and DevUtils.IS_DEBUG is
            // set, because the theme lookup below dereferences it.
            DungeonModel.Instance.dungeon = new Dungeon();
        }

        // show which background the theme has
        foreach (GameObject go in themeObjectList) {
            go.SetActive(false);
        }
        // Themes are numbered from 1, so a theme of 0, or one above the list size, makes ElementAt
        // throw here.
        GameObject currentTheme = this.themeObjectList.ElementAt(DungeonModel.Instance.dungeon.theme - 1);
        currentTheme.SetActive(true);
        // Only themes above 1 get a background sprite, and it is loaded half a second later
        // through LoadBackgroundFight.
        if (DungeonModel.Instance.dungeon.theme > 1)
        {
            StartCoroutine(LoadBackgroundFight(currentTheme.GetComponent<SpriteRenderer>()));
        }

        // The details window is created after a one second wait, so fighterFullDetail stays null
        // until then.
        StartCoroutine(LoadFighterDetail());

        // on 5 on 4 screen we need to zoom in
        if (ScreenUtil.isOn5on4Screen()) {
            RectTransform theme = themeObjectList.ElementAt(DungeonModel.Instance.dungeon.theme - 1).GetComponent<RectTransform>();
            theme.localScale = new Vector3(120, 120, 1);
        }

        // remove all objects
        foreach (GameObject go in this.characterObjectList) {
            // Every slot starts hidden; initializeMonsters activates again the monster slots that
            // its group uses.
            go.SetActive(false);
        }
        foreach (GameObject go in this.monsterObjectList) {
            go.SetActive(false);
        }
        // The layout and the visibility of buttons and hints are applied at the end of the frame
        // by SetTheView.
        StartCoroutine(SetTheView());

        // The three calls run in this order: characters at 0.1 s, monsters at 0.2 s, then
        // DelayedInit at 0.25 s, which sorts the turn list filled by initializeTeam and starts the
        // first turn.
        Invoke("initializeTeam", 0.1f);
        Invoke("initializeMonsters", 0.2f);
        Invoke("DelayedInit", 0.25f);
    }

    public IEnumerator LoadBackgroundFight(SpriteRenderer spriteRenderer) {
        yield return new WaitForSeconds(0.5f);
        // The resource path is built from the theme number, e.g. theme 3 gives
        // sprites/fight/themes/theme_3/theme_3_background.
        string backgroundSpriteName = "sprites/fight/themes/theme_" + DungeonModel.Instance.dungeon.theme + "/theme_" + DungeonModel.Instance.dungeon.theme + "_background";
        // The cache is reached through FightModel.Instance.fightMain, which Start set to this
        // component.
        spriteRenderer.sprite = FightModel.Instance.fightMain.imageCaching.GetSprite(backgroundSpriteName);
    }

    public IEnumerator LoadFighterDetail()
    {
        yield return new WaitForSeconds(1f);
        // The window is created inactive, parented to this object's Canvas, centred and scaled to
        // 0.9.
        GameObject fighterPrefab = Instantiate(fightDetailGameObject) as GameObject;
        fighterPrefab.SetActive(false);
        fighterPrefab.gameObject.transform.SetParent(GetComponent<Canvas>().transform);
        fighterPrefab.transform.localPosition = new Vector3(0, 0, 0);
        fighterPrefab.transform.localScale = new Vector3(0.9f, 0.9f, 1);
        fighterFullDetail = fighterPrefab.GetComponent<FighterFullDetailsWindow>();
        detailLoaded = true;
    }

    public IEnumerator SetTheView() {
        // Waiting for the end of the frame lets the current frame finish before objects are hidden
        // and moved.
        yield return new WaitForEndOfFrame();
        infoFighter.SetActive(false);
        // With a gamepad, the bottom-right buttons and the history and give-up hint are hidden;
        // the fighter-details hint also needs a device that is not mobile.
        this.rightBottomButtons.SetActive(!DevUtils.hasAGamePad());
        this.tutoHistoryGiveUp.SetActive(!DevUtils.hasAGamePad());
        this.tutoFighterDetails.SetActive(!DevUtils.hasAGamePad() && !DevUtils.isMobile());
        this.tutoAttackMobile.SetActive(DevUtils.isMobile());

        if (DevUtils.isMobile())
        {
            // A failure in the mobile layout does not stop the scene: the exception text is sent
            // as automatic feedback through feedbackService, which Update then polls.
            try
            {
                this.adaptFightForMobile();
            }
            catch (Exception e)
            {
                FeedbackRequest request = new FeedbackRequest("Impossible to adapt fight for mobile : " + e.ToString(), 0, PlayerModel.Instance.player.onlineProfile.playerName, "automatic_feedback");
                this.feedbackService = new FeedbackService(null, null, request);
                this.feedbackService.Start();
            }
        }
        else
        {
            // Devices that are not mobile get the default layout at scale 95.
            this.setFightDefaultPosition();
        }
    }
    public void DelayedInit() {

        // Turn order comes from CharComparator over every fighter in turnList; refreshTurnList
        // sorts once more before it updates the turn container.
        model.turnList.Sort(new CharComparator());
        refreshTurnList();
        model.currentTurnIndex = 0;
        // Potions are locked in heroic and arena dungeons.
        potionLocker.SetActive(DungeonModel.Instance.isHeroic || DungeonModel.Instance.isArenaDungeon);

        DialogManager.checkAndLaunchRequiredDialogInBeginOfFight(this);

        refreshFightEvent();
        // In an empty fight the first turn waits five seconds, no music starts, and the method
        // returns before the loading mask is hidden.
        if (FightModel.Instance != null && FightModel.Instance.emptyFight)
        {
            // wait for a screenshot of fight
            Invoke("playTurn", 5f);
            return;
        }
        else
        {
            // On the first visit the help opens and the first turn comes 0.5 s later; the help is
            // then marked as read, so later fights wait 1.5 s instead.
            if (!HelpService.hasReadHelp("fight")) {
                Invoke("playTurn", 0.5f);
                openHelp();
                HelpService.setHelpAsRead("fight");
            } else {
                Invoke("playTurn", 1.5f);
            }
            // The boss track plays when the group has a boss, and the fight track otherwise, both
            // chosen for the current theme.
            if (FightModel.Instance.monsterGroup.hasABoss())
            {
                MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.BOSS, DungeonModel.Instance.dungeon.theme));
            }
            else
            {
                MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.FIGHT, DungeonModel.Instance.dungeon.theme));
            }
        }
        loadingMask.SetActive(false);
    }

    void Update() {
        base.Update();
        // Each service is polled once per frame; when its Update returns true it has finished, and
        // the reference is dropped so it is not polled again.
        if (this.saveGameService != null && this.saveGameService.Update())
        {
            this.saveGameService = null;
        }
        if (this.feedbackService != null && this.feedbackService.Update())
        {
            this.feedbackService = null;
        }
        // A garbage collection is forced on every 60th frame, e.g. frames 60, 120 and 180.
        if (Time.frameCount % 60 == 0) GC.Collect();
    }

    void LateUpdate () {

        base.LateUpdate();

        // Once the fight has ended, no shortcut or gamepad input is processed.
        if (this.fightIsOver)
        {
            return;
        }

        // Input is handled only on a character's turn; on a monster's turn or with no launcher,
        // the else branch hides both gamepad hints.
        if (this.launcher != null && !this.launcher.isAMonster())
        {
            CharInFight launcherChar = null;
            // The character object is found by matching its position with the launcher's; the loop
            // does not stop early, so if several match, the last one wins.
            foreach (GameObject go in this.characterObjectList)
            {
                if (go.GetComponent<Fighter>().position.Equals(this.launcher.position))
                {
                    launcherChar = (CharInFight)go.GetComponent<Fighter>();
                }
            }

            if (launcherChar != null && canSelectSpell)
            {
                // Keys 1 to 3 also accept the keypad, while 4 to 6 accept only the main row.
                if (Input.GetKeyUp(KeyCode.Alpha1) || Input.GetKeyUp(KeyCode.Keypad1))
                {
                    this.useShortcut(1, launcherChar);
                }
                if (Input.GetKeyUp(KeyCode.Alpha2) || Input.GetKeyUp(KeyCode.Keypad2))
                {
                    this.useShortcut(2, launcherChar);

                }
                if (Input.GetKeyUp(KeyCode.Alpha3) || Input.GetKeyUp(KeyCode.Keypad3))
                {
                    this.useShortcut(3, launcherChar);
                }
                if (Input.GetKeyUp(KeyCode.Alpha4))
                {
                    this.useShortcut(4, launcherChar);
                }
                if (Input.GetKeyUp(KeyCode.Alpha5))
                {
                    this.useShortcut(5, launcherChar);
                }
                if (Input.GetKeyUp(KeyCode.Alpha6))
                {
                    this.useShortcut(6, launcherChar);
                }
            }

            // Gamepad actions below work only while no focused popup is open.
            if (DevUtils.hasAGamePad())
            {
                bool isAnyPopupOpened = RaycastDetector.isAnyPopupWithFocusOpened();
                // With a spell selected, B cancels it and the stick moves the preselection: up and
                // down pass -2 and 2 to moveToTarget, and left and right pass -1 and 1.
                if (this.selectedSpell != null && !isAnyPopupOpened)
                {
                    if (PlayerBindings.Instance.bindings.B.WasPressed)
                    {
                        this.unselectSpell();
                    }

                    if (PlayerBindings.Instance.bindings.move.Down.WasPressed)
                    {
                        this.moveToTarget(2);
                    }
                    if (PlayerBindings.Instance.bindings.move.Up.WasPressed)
                    {
                        this.moveToTarget(-2);
                    }
                    if (PlayerBindings.Instance.bindings.move.Right.WasPressed)
                    {
                        this.moveToTarget(1);
                    }
                    if (PlayerBindings.Instance.bindings.move.Left.WasPressed)
                    {
                        this.moveToTarget(-1);
                    }
                }

                // The no-spell hint appears only while no spell is selected and the launcher has
                // not yet played this turn.
                this.gamePadHelpNoSpellSelected.SetActive(this.selectedSpell == null && !isAnyPopupOpened && !this.launcher.hasPlayedThisTurn);
                this.gamePadHelpSpellSelected.SetActive(this.selectedSpell != null && !isAnyPopupOpened);

                // Start opens the pause menu, and isInPause reports the pause from the menu's
                // active state.
                if (PlayerBindings.Instance.bindings.start.WasPressed && !isAnyPopupOpened)
                {
                    this.startMenu.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            this.gamePadHelpNoSpellSelected.SetActive(false);
            this.gamePadHelpSpellSelected.SetActive(false);
        }
    }

    public bool isInPause()
    {
        // activeInHierarchy counts the menu as open only when it and all its parents are active.
        return this.startMenu.activeInHierarchy;
    }

    public void moveToTarget(int direction)
    {
        int newSelection = -1;
        bool isForMonsters = false;
        // The stored list is treated as a monster list if any of its objects is one of the monster
        // slots; otherwise the character selector is used.
        for (int i=0; i< this.targetListStored.Count; i++)
        {
            for (int j = 0; j < this.monsterObjectList.Count; j++)
            {
                if (this.targetListStored[i] == this.monsterObjectList[j])
                {
                    isForMonsters = true;
                }
            }
        }
                
        if (isForMonsters)
        {
            Debug.Log("Select target for monsters");

            // Both selectors take the current cursor position, the direction and the stored list,
            // and return a new position.
            newSelection = fight.TargetSelector.getNextTarget(this.currentPreselectedTarget, direction, this.targetListStored);
        }
        else
        {
            Debug.Log("Select target for characters");

            newSelection = fight.TargetSelector.getNextCharacterTarget(this.currentPreselectedTarget, direction, this.targetListStored);
        }

        // A result of -1 leaves the cursor where it was and nothing is refreshed.
        if (newSelection != -1)
        {
            this.currentPreselectedTarget = newSelection;
            this.refreshPreselection();
        }
        
    }

    public void preSelectGameObject(GameObject go)
    {
        // Mouse or touch preselection stores the fighter's position as the cursor, the same unit
        // that moveToTarget uses.
        this.currentPreselectedTarget = go.GetComponent<Fighter>().position;
        this.refreshPreselection();
    }

    /// <summary>
    /// The cursor is a fighter position; a cursor of -1 falls back to 0. The selection is then
    /// matched on fighter.position.
    /// </summary>
    public void refreshPreselection()
    {
        if (this.currentPreselectedTarget == -1)
        {
            this.currentPreselectedTarget = 0;
        }

        foreach(GameObject go in this.targetListStored)
        {
            Fighter fighter = go.GetComponent<Fighter>();
            // Every stored target is first reset with OnMouseExit and deselected, so after the
            // loop only the fighters at the cursor position are selected.
            fighter.OnMouseExit();
            fighter.isSelected = false;

            if (fighter.position == this.currentPreselectedTarget)
            {
                fighter.isSelected = true;
            }
        }
    }

    public void useShortcut(int shortcut, CharInFight launcherObject)
    {
        // A shortcut that arrives within 0.3 s of the previous one is dropped.
        if (!this.canUseShortcut)
        {
            return;
        }
        this.canUseShortcut = false;
        Invoke("letHimSpamAgain", 0.3f);
        // Keys 4, 5 and 6 trigger the same spells as 1, 2 and 3, the first three entries of
        // spellList; keys 3 and 6 need spellList to have at least three entries, or ElementAt
        // throws.
        switch (shortcut)
        {
            case 1:
                launcherObject.spellList.ElementAt(0).GetComponent<SpellBehaviour>().keyShortcutPressed();
                break;

            case 2:
                launcherObject.spellList.ElementAt(1).GetComponent<SpellBehaviour>().keyShortcutPressed();
                break;

            case 3:
                launcherObject.spellList.ElementAt(2).GetComponent<SpellBehaviour>().keyShortcutPressed();
                break;

            case 4:
                launcherObject.spellList.ElementAt(0).GetComponent<SpellBehaviour>().keyShortcutPressed();
                break;

            case 5:
                launcherObject.spellList.ElementAt(1).GetComponent<SpellBehaviour>().keyShortcutPressed();
                break;

            case 6:
                launcherObject.spellList.ElementAt(2).GetComponent<SpellBehaviour>().keyShortcutPressed();
                break;
        }
    }

    public void letHimSpamAgain()
    {
        this.canUseShortcut = true;
    }

    public void initializeTeam()
    {
        // Each warrior loads into the slot at its own position, e.g. a warrior at position 3 loads
        // characterObjectList[3].
        foreach (Warrior warrior in DungeonModel.Instance.team.warriorList)
        {
            GameObject go = this.characterObjectList.ElementAt(warrior.position);
            CharInFight charInFight = go.GetComponent<CharInFight>();
            charInFight.loadWithWarrior(warrior);

            // apply each permanent effect linked to talent
            foreach (TalentLevel talentLevel in warrior.talentLevelList)
            {
                Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);
                // A talent with an event effect gives that effect at level 1 when the fight has an
                // event and removes it otherwise, so the effect is present only in fights with an
                // event.
                if (talent.effectWhenFightWithEvent > 0)
                {
                    if (FightModel.Instance.fightEventType != FightEventType.NONE)
                    {
                        warrior.effectManager.addEffect(talent.effectWhenFightWithEvent, 1);
                    }
                    else
                    {
                        warrior.effectManager.removeEffect(talent.effectWhenFightWithEvent);
                    }
                }
            }

            // In an empty fight the characters are hidden but are still added to turnList.
            if (FightModel.Instance.emptyFight)
            {
                charInFight.gameObject.SetActive(false);
            }

            // Characters enter turnList in warrior order; DelayedInit sorts the list later.
            model.turnList.Add(charInFight);
        }
    }

    public void initializeMonsters()
    {
        // Only the monsters of this group are collected, so the damage and effect passes below
        // leave unused slots alone.
        List<MonsterInFight> monsterInFightList = new List<MonsterInFight>();

        Group group = FightModel.Instance.monsterGroup;
        foreach (MonsterInPosition monsterInPosition in group.monsterInPositionList)
        {
            GameObject go = this.monsterObjectList.ElementAt(monsterInPosition.pos);
            go.SetActive(true);
            MonsterInFight monsterInFight = go.GetComponent<MonsterInFight>();
            monsterInFight.initialize(monsterInPosition, true);
            monsterInFightList.Add(monsterInFight);
        }

        // Pre-damage, e.g. life 80 with a percentage of 25 gives (80 * 25) / 100 = 20 damage,
        // truncated to an int, after which the monster's sliders are refreshed.
        if (FightModel.Instance.damagePercentOnMonsterGroup > 0)
        {
            Debug.Log("we have to damage "+FightModel.Instance.damagePercentOnMonsterGroup + "% life on monsters");

            foreach (MonsterInFight monsterInFight in monsterInFightList)
            {
                int damage = (int) ((monsterInFight.getFighter().life * FightModel.Instance.damagePercentOnMonsterGroup) / 100);
                Debug.Log(monsterInFight.getFaceName() + " took "+damage +" damage");
                monsterInFight.getFighter().getDamaged(damage);
                monsterInFight.refreshSliders();
            }
        }

        // Effects from passive spells are rebuilt before the dungeon effects below are applied.
        this.refreshAllEffectsOnMonsters();

        // handle effects on monsters
        List<Effect> effectList = DungeonModel.Instance.getEffectListForGroup(group);
        // Each group effect is tried on each monster, and a monster that cannot take it gets a
        // history entry instead.
        if (effectList.Count > 0)
        {
            foreach (Effect effect in effectList)
            {
                foreach (MonsterInFight monsterInFight in monsterInFightList)
                {
                    if (monsterInFight.monster.canApplyEffect(effect))
                    {
                        // Effects 10, 43 and 41 each need a roll: dice runs from 0 to 99, and the
                        // effect lands when dice is at most 60 plus the matching team talent
                        // bonus, e.g. 61 of 100 values with no bonus and 71 with a bonus of 10. A
                        // failed roll skips this monster with continue.
                        if (10.Equals(effect.effectId))
                        {
                            int dice = UnityEngine.Random.Range(0, 100);
                            int waitingToSucess = 60 + TalentsUtil.getBonusValueOfSpecialTalentInTeam(PlayerModel.Instance.team.warriorList, "IMPROVE_LULLABY");
                            Debug.Log("success to sleep if : " + waitingToSucess + "% <= to dice (" + dice + ")");
                            Debug.Log("bonus from talent : " + TalentsUtil.getBonusValueOfSpecialTalentInTeam(PlayerModel.Instance.team.warriorList, "IMPROVE_LULLABY"));
                            if (dice > waitingToSucess)
                            {
                                continue;
                            }

                        }


                        // For effect 12, the team talent percentage gives an extra chance to add
                        // effect 4 at level 1: at 30 percent, dice values 0 to 30 succeed, 31 of
                        // 100. Effect 12 itself is then applied as usual.
                        if (12.Equals(effect.effectId))
                        {
                            int percentPoison = TalentsUtil.getPourcentOfSpecialTalentInTeam(PlayerModel.Instance.team.warriorList, "CREEPER_PRISON_POISON");
                            if (percentPoison > 0)
                            {
                                int dice = UnityEngine.Random.Range(0, 100);
                                Debug.Log("chance to poison : " + percentPoison + "% when use creeper prison");
                                if (dice <= percentPoison)
                                {
                                    monsterInFight.getEffectManager().addEffect(4, 1);
                                }
                            }
                        }

                        if (43.Equals(effect.effectId))
                        {
                            int dice = UnityEngine.Random.Range(0, 100);
                            int waitingToSucess = 60 + TalentsUtil.getBonusValueOfSpecialTalentInTeam(PlayerModel.Instance.team.warriorList, "IMPROVE_SHROUD");
                            Debug.Log("chance to sleep : " + waitingToSucess + " and dice " + dice);
                            if (dice > waitingToSucess)
                            {
                                continue;
                            }

                        }

                        if (41.Equals(effect.effectId))
                        {
                            int dice = UnityEngine.Random.Range(0, 100);
                            int waitingToSucess = 60 + TalentsUtil.getBonusValueOfSpecialTalentInTeam(PlayerModel.Instance.team.warriorList, "IMPROVE_CONTAMINATION");
                            Debug.Log("chance to sleep : " + waitingToSucess + " and dice " + dice);
                            if (dice > waitingToSucess)
                            {
                                continue;
                            }
                        }

                        // The level starts at 1 and adds each warrior's talent bonus for this
                        // effect, e.g. bonuses of 1, 0 and 2 give level 4.
                        int effectLevel = 1;
                        foreach (Warrior warrior in PlayerModel.Instance.team.warriorList)
                        {
                            effectLevel = effectLevel + TalentsUtil.getEffectLevelBonus(warrior.talentLevelList, effect.effectId);
                        }

                        Debug.Log("monster "+monsterInFight.monsterId + " took"+ effect.effectId + " with level "+ effectLevel);
                        monsterInFight.getEffectManager().addEffect(effect, effectLevel);
                    } else
                    {
                        Debug.Log("boss or monstre resist to effect : "+effect.name);
                        // Resisted effects are recorded in historyTurnList so they appear in the
                        // fight history.
                        FightModel.Instance.historyTurnList.Add(new FightHistoryTurn(monsterInFight, effect));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the effects that monsters give each other. Each monster first drops the effects it
    /// received from other monsters, then each one adds its passive-spell effects using the full
    /// slot list. All removals finish before any addition, and slots without a monster are skipped
    /// in both passes.
    /// </summary>
    public void refreshAllEffectsOnMonsters()
    {
        // from effectList of itself
        List<MonsterInFight> monsterInFightList = new List<MonsterInFight>();
        foreach (GameObject go in this.monsterObjectList)
        {
            MonsterInFight monsterInFight = go.GetComponent<MonsterInFight>();
            monsterInFightList.Add(monsterInFight);
        }
        foreach (MonsterInFight monsterInFight in monsterInFightList)
        {
            if (monsterInFight.monster == null)
            {
                continue;
            }
            monsterInFight.removeAllEffectFromAnotherMonster();
        }

        foreach (MonsterInFight monsterInFight in monsterInFightList)
        {
            if (monsterInFight.monster == null)
            {
                continue;
            }

            monsterInFight.addEffectFromPassiveSpell(monsterInFightList);
        }
    }

    public void refreshFightEvent()
    {
        // Fog is hidden on every call and shown again only for FOG.
        this.fogAnimation.SetActive(false);

        switch (FightModel.Instance.fightEventType)
        { 
            case FightEventType.NONE:
                // With no event the method returns before the event image is loaded.
                return;

            case FightEventType.FOG:
                this.fogAnimation.SetActive(true);
                break;

            case FightEventType.CRUMBLING:
                // Crumbling picks its targets now; nextTurn damages them at the end of each cycle
                // and then picks new ones.
                FightEventManager.chooseTheTargetsForCrumbling();
                break;

            case FightEventType.CAMOUFLAGE:
                foreach (GameObject go in this.monsterObjectList)
                {
                    // Only slots that hold a fighter are set as undiscovered; playTurn reveals
                    // each one on its first turn.
                    if (go.GetComponent<MonsterInFight>().getFighter() != null)
                    {
                        go.GetComponent<MonsterInFight>().setAsUndiscovered();
                    }
                }
                break;

            case FightEventType.SAND_STORM:
                this.stormAnimation.SetActive(true);

                break;
        }

        this.fightEventImage.LoadForEventType(FightModel.Instance.fightEventType);
    }

    public void refreshTurnList()
    {
        // The sort comes first, so the turn container shows the new order.
        model.turnList.Sort(new CharComparator());
        turnContainer.refreshTurnList();
    }


    public void checkIfNeedToPlaySwitchOrPotionTuto()
    {		
		// Reads the fighter at currentTurnIndex, so it must run after that index is set for the
		// turn.
		Fighter fighter = model.turnList.ElementAt(model.currentTurnIndex);

		if (fighter.isAMonster())
        {
            return;
        }

        // The threshold is maxLife / 2.5 truncated, e.g. maxLife 100 gives 40, so the tutorial
        // plays at life 40 or less; it is marked as read right after, so it plays once.
        if (fighter.getFighter().life <= (int) ((((float)fighter.getFighter().maxLife) / 2.5 )) && !HelpService.hasReadHelp("tutoPotionInFight"))
        {
            int classeId = ((CharInFight)fighter).classeId;
            Debug.Log("should play take potion with " + classeId);
			// showPotionTutoArrow runs as the dialog callback and shows the potion arrow.
			DialogManager.SpeakWithChar(classeId, "ELIAN_SHOULD_TAKE_POTION", showPotionTutoArrow);
            HelpService.setHelpAsRead("tutoPotionInFight");
        }
    }

    public void showPotionTutoArrow()
	{
		this.potionHelp.SetActive(true);
	}

    public void playTurn()
    {
        
        // Dead fighters and obstacles are skipped: nextTurn advances after 0.2 s without any
        // effect processing.
        this.launcher = model.turnList.ElementAt(model.currentTurnIndex);
        if (this.launcher.getFighter().life <= 0 || this.launcher.isAnObstacle() )
        {
            this.nextTurn(0.2f);
            return;
        }
        this.launcher.permaEffectAnimator.SetBool("specialEffect", false);

        // The count of animated effects is kept because it also sets the delay further down.
        int nbrAnimatedEffects = this.launcher.getEffectManager().getNumberOfEffectWhichNeedAnimations(); 
        if ( nbrAnimatedEffects > 0)
        {
            this.launcher.getEffectManager().displayAllEffectOnFighter(this.launcher);
        }
        

        // Life is checked again after the effects are shown; at 0 or below the method returns here
        // without scheduling another turn.
        if (this.launcher.getFighter().life <= 0)
        {
            Debug.Log("life < 0");
            return;
        }

        // For a character, the potion tutorial is checked and the spell bar is reset to its
        // preselected spell.
        if (!launcher.isAMonster())
        {
            checkIfNeedToPlaySwitchOrPotionTuto();
            this.launcher.GetComponent<CharInFight>().resetCurrentSelectedSpell();
            this.launcher.GetComponent<CharInFight>().displayPreSelectedSpell();
        }

		// small delay to let spellContainer load
		float delay = 0.2f;

        // when the monster is discoverd, we wait a few secondes
        if (!launcher.isDiscovered)
        {
            // The first turn of an undiscovered fighter reveals it and waits 1.5 s.
            this.launcher.discoverIt();
            delay = 1.5f;
        }

        // Animated effects replace the earlier delay instead of adding to it, e.g. two effects
        // give 0.75 * 2 = 1.5 s, even for a fighter that was just revealed.
        if (nbrAnimatedEffects > 0)
        {
            delay = 0.75f * nbrAnimatedEffects;
        }

        if (!this.launcher.isBlockedForThisTurn())
        {

            // A channeling monster casts the stored spell instead of taking a normal turn; a
            // character with a stored spell logs an error and returns.
            if (this.launcher.spellChanneling > 0)
            {
                Debug.Log("### play spell channeling ###");
                Spell spellSelected = GameModel.Instance.spellList.ElementAt(this.launcher.spellChanneling);
                if (!this.launcher.isAMonster())
                {
                    Debug.LogError("no channeling on character atm");

                    return;
                }
                // If we are a monster we need to choose the target :
                if (model.currentTurnIndex == model.turnList.Count - 1 && FightModel.Instance.fightEventType != FightEventType.NONE)
                {
                    delay = delay + 2;
                }
                StartCoroutine(this.launchChannelAfterDelay(delay, spellSelected));
                return;
            }
            // letHimPlay runs after the delay chosen above.
            Invoke("letHimPlay", delay);
        }
        else
        {
            // Display effect who block for this turn
            FightModel.Instance.historyTurnList.Add(new FightHistoryTurn(this.launcher, this.launcher.getEffectManager().getEffectWhichBlocksTurn()));

			// A blocked fighter loses its turn: the blocking effect goes into the history and the
			// next turn follows through callNextTurn.
			this.forceNextTurnWithDelay(1f);
            this.launcher.permaEffectAnimator.SetBool("specialEffect", false);
			this.launcher.permaEffectAnimator.SetTrigger("wakeUp");
			// Show all lifeBar like this it's clearer
			FightModel.Instance.showAllLifeBar = true;
        }
        // Effect durations drop by one for any fighter that reaches this point, whether it plays
        // or is blocked.
        this.launcher.getEffectManager().decreaseTurnNumber();
        this.infoFighter.GetComponent<InfoFighter>().loadForFighter(this.launcher);
        this.infoFighter.SetActive(true);
        this.infoFighter.GetComponent<InfoFighter>().loadForFighter(this.launcher);

        
    }

    public IEnumerator launchChannelAfterDelay(float delay, Spell spellChanneling)
    {
        yield return new WaitForSeconds(delay);
        // After the delay the AI picks the targets, and the first of them becomes the main target
        // of the channeled spell.
        List<GameObject> targetSelected = IAManager.chooseTargets((MonsterInFight)this.launcher, spellChanneling, this.monsterObjectList);
        // spellChanneling is still not zero during this call, so launchSpell applies the spell
        // instead of storing it again; it is cleared only afterwards.
        FightModel.Instance.fightMain.launchSpell(
            spellChanneling,
            targetSelected.ElementAt(0).GetComponent<Fighter>(),
            targetSelected,
            spellChanneling.getTargetType(),
            this.monsterObjectList
        );
        this.launcher.spellChanneling = 0;
    }

    public void letHimPlay()
    {
        // The fighter is selected and any turn-start dialog is checked; monsters then act through
        // IAManager, while characters wait for player input.
        this.launcher.selectForTurn();
        DialogManager.checkAndLaunchRequiredDialogAtBeginOfTurn(this, this.launcher);
        if (this.launcher.isAMonster())
        {
            IAManager.playTurn((MonsterInFight)this.launcher, this.monsterObjectList);
        }
        else
        {
            GC.Collect();
        }
    }

    // use this to simulate soma killed monster waiting a few seconds to avoid
    public void forceNextTurnWithDelay(float delay)
    {
        // callNextTurn adds its own second, e.g. a delay of 1 means a monster's next turn starts
        // about 2 s later.
        Invoke("callNextTurn", delay);
    }

    public void callNextTurn()
    {
		this.nextTurn(1f);
    }

    public void nextTurn(float delay)
    {
        // Without forcing, the next character's turn starts at once.
        this.nextTurn(delay, false);
    }

    public void nextTurn(float delay, bool forceDelayForCharacter)
    {


        // A finished fight stops here, before any turn state changes.
        if (this.checkIfFightIsFinished())
        {
            return;
        }

        // Spell selection and the cursor are reset for the next fighter.
        this.selectedSpell = null;
        this.canSelectSpell = true;
        this.currentPreselectedTarget = 0;

        // launcher is still the outgoing fighter here, so on a gamepad that character's spell bar
        // returns to its preselected spell.
        if (DevUtils.hasAGamePad() && !this.launcher.isAMonster())
        {
            this.launcher.GetComponent<CharInFight>().displayPreSelectedSpell();
        }

        // Passing the last index starts a new cycle, e.g. with 8 fighters index 7 becomes 8, the
        // cycle number grows and the index goes back to 0.
        model.currentTurnIndex++;
        float tmpDelay = delay;


        if (model.currentTurnIndex > model.turnList.Count - 1)
        {
            // start a new turn cycle
            model.turnCycleNumber++;
            switch (FightModel.Instance.fightEventType)
            {

                // Crumbling adds 2 s and forces the delay even for characters, damages every
                // living targeted fighter on both sides, then picks new targets.
                case FightEventType.CRUMBLING:
                    // wait for the end of particule
                    tmpDelay += 2;
                    forceDelayForCharacter = true;
                    // play damages and recalculate targets
                    foreach (GameObject go in this.characterObjectList)
                    {
                        Fighter fighter = go.GetComponent<Fighter>();
                        if (fighter != null && fighter.isAlive() && fighter.targetedForCrumbling)
                        {
                            StartCoroutine(playCrumblingOnFighter(fighter));
                        }
                    }
                    foreach (GameObject go in this.monsterObjectList)
                    {
                        Fighter fighter = go.GetComponent<Fighter>();
                        if (fighter != null && fighter.isAlive() && fighter.targetedForCrumbling)
                        {
                            StartCoroutine(playCrumblingOnFighter(fighter));
                        }
                    }
                    FightEventManager.chooseTheTargetsForCrumbling();
                    break;

                // Sand storm adds 2 s and forces the delay; each fighter with debuffs takes 1 plus
                // its debuff count, e.g. 3 debuffs give 4 damage.
                case FightEventType.SAND_STORM:
                    // wait for the end of particule
                    tmpDelay += 2;
                    forceDelayForCharacter = true;
                    this.stormAnimation.GetComponent<Animator>().SetTrigger("switch_char");
                    SoundHelper.Instance.play("fight/events/sand_storm");
                    // The storm animation goes back to idle 2 s later through hideStormAnimation.
                    base.Invoke("hideStormAnimation", 2);

                    // play damages for char
                    foreach (GameObject go in this.characterObjectList)
                    {
                        CharInFight charInFight = go.GetComponent<CharInFight>();
                        int nbrDebuff = charInFight.getEffectManager().getNumberOfDebuff();
                        
                        if (nbrDebuff > 0)
                        {
                            int damage = 1 + nbrDebuff;
                            StartCoroutine(playSandDamage(charInFight, damage));
                        }
                    }

                    // play damages for monster
                    foreach (GameObject go in this.monsterObjectList)
                    {
                        MonsterInFight monsterInFight = go.GetComponent<MonsterInFight>();
                        int nbrDebuff = monsterInFight.getEffectManager().getNumberOfDebuff();
                        if (nbrDebuff > 0)
                        {
                            int damage = 1 + nbrDebuff;
                            StartCoroutine(playSandDamage(monsterInFight, damage));
                        }
                    }
                    break;
            }
            // Every fighter on both sides may act again in the new cycle.
            foreach (GameObject go in this.characterObjectList)
            {
                CharInFight charInFight = go.GetComponent<CharInFight>();
                charInFight.hasPlayedThisTurn = false;
            }
            foreach (GameObject go in this.monsterObjectList)
            {
                MonsterInFight monsterInFight = go.GetComponent<MonsterInFight>();
                monsterInFight.hasPlayedThisTurn = false;
            }
            model.currentTurnIndex = 0;
        }

        // The end of the fight is checked again once the cycle state has changed.
        if (this.checkIfFightIsFinished())
        {
            return;
        }


        // A living monster's turn is delayed, and so is a character's turn when an event forced
        // it; otherwise playTurn runs now, and playTurn itself skips a dead monster.
        if (model.turnList.ElementAt(model.currentTurnIndex).isAMonster() && model.turnList.ElementAt(model.currentTurnIndex).getFighter().life > 0)
        {
            Invoke("playTurn", tmpDelay);
        } else if (forceDelayForCharacter){
            Invoke("playTurn", tmpDelay);
        } else { 
            this.playTurn();
        }
    }

    public void hideStormAnimation() {
        this.stormAnimation.GetComponent<Animator>().SetTrigger("idle");
    }

    /// <summary>
    /// Static coroutine, so it works with any fighter; the damage lands 0.75 s after the sound.
    /// </summary>
    public static IEnumerator playCrumblingOnFighter(Fighter fighter)
    {
        SoundHelper.Instance.play("fight/events/crumbling");
        yield return new WaitForSeconds(0.75f);
        // Damage is 5, or 2 when the fighter defends or parries; dice runs from 0 to 100, so a
        // parade of 30 succeeds on 31 of 101 values.
        int damage = 5;
        bool parade = false;
        int dice = UnityEngine.Random.Range(0, 101);
        if (fighter.getEffectManager().isInDefendPosition() || dice <= fighter.getFighter().parade)
        {
            Debug.Log("Parade success!! char is in defend position or parade success with dice : " + dice + " parade <= chance :" + fighter.getFighter().parade + "%");
            damage = 2;
            parade = true;
        }


        fighter.prepareDisplayDamageAndEffect(damage, false, parade);
        fighter.getFighter().getDamaged(damage);
        fighter.getHittedWithDelay(DamageType.PHYSICAL);

        fighter.trapFXAnimator.SetInteger("secondaryAnimationId", 3);
        fighter.trapFXAnimator.SetTrigger("playFX");

        // Each hit checks for the end of the fight through the scene's main instance.
        FightModel.Instance.fightMain.checkIfFightIsFinished();
    }

    public static IEnumerator playSandDamage(Fighter fighter, int damage)
    {
        // The damage comes after 0.75 s, with no parade roll.
        yield return new WaitForSeconds(0.75f);

        // can't be cancelled by parade
        fighter.prepareDisplayDamageAndEffect(damage);
        fighter.getFighter().getDamaged(damage);
        fighter.getHittedWithDelay(DamageType.MAGICAL);
        if (FightModel.Instance.fightMain.checkIfFightIsFinished())
        {
            Debug.Log("fight over");
        }
    }

    /// <summary>
    /// Characters are checked first, so when both sides are empty the result is game over. Every
    /// call that returns true schedules its window again; only the first one opens.
    /// </summary>
    public bool checkIfFightIsFinished()
    {
        if (isAnyCharacterAlive())
        {
            if (isAnyMonsterAlive())
            {
                return false;
            }
            else
            {
                Invoke("displayYouWinFightWindow", 1.5f);
                return true;
            }
        }
        Invoke("displayGameOverWindow", 1.5f);
        return true;
    }

    public bool isAnyCharacterAlive()
    {
        foreach (Fighter fighter in model.turnList)
        {
            // A character counts only with a fighter and life above 0.
            if (!fighter.isAMonster() && fighter.getFighter() != null && fighter.getFighter().life > 0)
            {
                return true;
            }
        }
        return false;
    }

    public bool isAnyMonsterAlive()
    {
        foreach (Fighter fighter in model.turnList)
        {
            // Obstacles never count as living monsters.
            if (fighter.isAMonster() && fighter.getFighter().life > 0 && !fighter.isAnObstacle())
            {
                // This check activates again any living monster that is inactive, as a side
                // effect.
                if (!fighter.gameObject.activeSelf)
                {
                    fighter.gameObject.SetActive(true);
                }
                return true;
            }
        }
        return false;
    }

    public void displayGameOverWindow() {
        // Only the first call runs; later scheduled calls return here.
        if (fightIsOver) return;
        fightIsOver = true;
        MusicHelper.Instance.stop();
        gameOverWindow.SetActive(true);
        gameOverWindow.GetComponent<GameOverWindow>().beginShading();
        // The dungeon in progress is cleared and saved; the object named FighterDetail is then
        // found by name and hidden.
        PlayerModel.Instance.dungeonInProgress.dungeon = null;
        PlayerModel.Instance.dungeonInProgress.Save();
        GameObject.Find("FighterDetail").SetActive(false);
    }

    public void OpenExitDialog()
    {
        // The pause menu closes before the confirm dialog opens, and exitDungeon runs on confirm.
        this.startMenu.gameObject.SetActive(false);
        this.exitDialog.load("CONFIRM_EXIT", this.exitDungeon);
    }

    public void exitDungeon()
    {
        try
        {
            Debug.Log("#### exit dungeon from fight -> save the result ###");
            // The service's callbacks are saveSuccess and saveError, and Update polls the service
            // until it finishes.
            this.saveGameService = new SaveGameResultService(this.saveSuccess, this.saveError);
            DungeonModel.Instance.checkNeedSaveBeforeExit(this.saveGameService);
            DungeonModel.Instance.cleanRoomInformations();
            // confirmExit also runs 4 s later, whatever the save does.
            Invoke("confirmExit", 4f);
        }
        catch (Exception e) {
            // Any exception falls back to leaving the dungeon directly.
            ExitSecurity();
        }
        
    }

    public void ExitSecurity()
    {
        DungeonModel.Instance.exitDungeon();
    }

    public void saveSuccess()
    {
        Debug.Log("save success exit dungeon");
        // A match, when present, is marked as saved before the exit.
        if (DungeonModel.Instance.match != null)
        {
            DungeonModel.Instance.match.alreadySaved = true;
        }
        this.confirmExit();
    }

    public void saveError()
    {
        this.sendSaveError("match Id : '" + DungeonModel.Instance.match.matchId + "' error : " + this.saveGameService.serverError.ToString());
        this.confirmExit();
    }

    private void confirmExit()
    {
        try
        {
            gameOverWindow.SetActive(false);
            // The loading mask is made opaque and shown before the dungeon is left; any exception
            // falls back to ExitSecurity.
            this.ShowLoadingMask();
            DungeonModel.Instance.exitDungeon();
        }
        catch (Exception e) {
            ExitSecurity();
        }
        
    }

    public void sendSaveError(string message)
    {
        // The message is sent as automatic feedback under the player's online name, and Update
        // polls the service.
        FeedbackRequest request = new FeedbackRequest("Impossible save arena match : " + message, 0, PlayerModel.Instance.player.onlineProfile.playerName, "automatic_feedback");
        this.feedbackService = new FeedbackService(null, null, request);
        this.feedbackService.Start();
    }

    public void displayYouWinFightWindow() {

        // Only the first call runs; later scheduled calls return here.
        if (fightIsOver) return;
        fightIsOver = true;
        SoundHelper.Instance.play("fight/end_fight");
        Room room = DungeonModel.Instance.getCurrentRoom();
        // A group dialog with the ENDFIGHT trigger opens alongside the win window.
        if (room.group != null)
        {
            Dialog dialog = room.group.dialog;
            if (dialog != null && dialog.trigger == DialogTrigger.ENDFIGHT)
            {
                Debug.Log("need to show dialog : " + dialog.getDialogId() + "for trigger : " + dialog.trigger);
                dialogModal.loadDialog(dialog, this.infoContainer);
            }
        }
        // A window is instantiated from the prefab and parented to the Canvas; the field then
        // holds the instance, scaled to 1.7 on mobile and 1.3 elsewhere.
        this.endFightWindow = Instantiate(endFightWindow) as GameObject;
        this.endFightWindow.transform.SetParent(GetComponent<Canvas>().transform);

        if (DevUtils.isMobile())
        {
            this.endFightWindow.GetComponent<RectTransform>().localScale = new Vector2(1.7f, 1.7f);
        }
        else
        {
            this.endFightWindow.GetComponent<RectTransform>().localScale = new Vector2(1.3f, 1.3f);
        }
      
        this.endFightWindow.transform.localPosition = new Vector3(0, 0, 0);

        MusicHelper.Instance.stop();
        this.endFightWindow.SetActive(true);

        // A group with the heroic key grants it and shows it on the win window.
        if (FightModel.Instance.monsterGroup.hasHeroicKey)
        {
			Debug.Log ("this group had the heroic key ! Let's unlock treasure");
            DungeonService.obtainHeroicKey();
            this.endFightWindow.GetComponent<WinWindow>().displayHeroicKey();
        }

        // Rewards come from the group's monster list through applyWin.
        this.endFightWindow.GetComponent<WinWindow>().applyWin(FightModel.Instance.monsterGroup.monsterInPositionList);

    }

    public void openHistoryPanel()
    {
        this.startMenu.gameObject.SetActive(false);
        historyPanel.gameObject.SetActive(true);
        // The panel is shown before the history is loaded into it.
        historyPanel.loadHistory();
    }

    public void finishFight() {       
        DRButton.playSoundClick();
        // The mask is shown before the scene change to the exploration scene.
        this.ShowLoadingMask();
        SceneTransition.LoadScene("ExplorationScene");    
    }

    public void ShowLoadingMask()
    {
        // Black with alpha 1 makes the mask fully opaque.
        loadingMask.GetComponent<Image>().color = new Color(0, 0, 0, 1);
        loadingMask.SetActive(true);
    }

    public void CleanScene()
    {
        // Marking the fight as over first stops LateUpdate input during teardown.
        fightIsOver = true;
        foreach (Transform child in transform)
        {
            // A child is kept when it has a WinWindow or an EventSystem, or when its name contains
            // Helper or StaticCanvas; every other child is destroyed.
            if (child.GetComponent<WinWindow>() == null && child.GetComponent<UnityEngine.EventSystems.EventSystem>() == null &&
                !child.gameObject.name.Contains("Helper") && !child.gameObject.name.Contains("StaticCanvas"))
            {
                Destroy(child.gameObject);
            }
        }
        imageCaching = null;
        // After the cache reference is dropped, unused assets are unloaded and a collection is
        // forced.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Builds targetListStored for the target code from getSpellTarget and marks each target with a
    /// target type and bars; codes 0 to 4 pick monsters, codes 5 to 10 characters or the launcher,
    /// and any code without a case, such as 8, reaches default. Earlier targeting is cleared first.
    /// </summary>
    public void selectSpellForChar(Spell spellSelected, CharInFight launcher) {
        this.selectedSpell = spellSelected;
        this.cleanTargeting();
        this.targetListStored = new List<GameObject>();
        this.selectedSpell = spellSelected;
        int counter = 0;
        switch (spellSelected.getSpellTarget(launcher.getFighter()))
        {
            // MULTI TARGET ON ONE LINE
            case 0:
                // Only active, living monsters count; onlyOneLine lets launchSpell later keep only
                // the line of the clicked target.
                foreach (GameObject monster in this.monsterObjectList) {

                    if (!monster.activeSelf) {
                        continue;
                    }

                    if (monster.GetComponent<MonsterInFight>().getFighter().life > 0)
                    {
                        this.targetListStored.Add(monster);
                        monster.GetComponent<MonsterInFight>().targetType = TargetType.MULTI_TARGET;
                        monster.GetComponent<MonsterInFight>().onlyOneLine = true;

                        
                        monster.GetComponent<MonsterInFight>().loadBarsForSpell(spellSelected);
                        counter++;
                    }
                }
                // The message appears when no monster qualifies.
                if (counter == 0)
                {
                    this.infoContainer.showInfo(Strings.Get("NO_POSSIBLE_TARGET"));
                }
                break;

            // SINGLE TARGET
            case 1:
                // Every slot with a living fighter is used, whether the slot is active or not.
                foreach (GameObject monster in this.monsterObjectList)
                {
                    ObjectWithCaract caracts = monster.GetComponent<MonsterInFight>().getFighter();
                    if (caracts != null && caracts.life > 0)
                    {
                        this.targetListStored.Add(monster);
                        monster.GetComponent<MonsterInFight>().targetType = TargetType.SINGLE_TARGET;
                        monster.GetComponent<MonsterInFight>().loadBarsForSpell(spellSelected);

                        counter++;
                    }
                }
                break;

            // TARGET FRONT LINE THEN BACK LINE if there is no monster in front
            case 2:
                // front line
                foreach (GameObject monster in this.monsterObjectList) {
                    
                    if (!monster.activeSelf) {
                        continue;
                    }

                    int pos = monster.GetComponent<MonsterInFight>().position;
                    if (TargetingUtil.isFrontLinePosition(pos) && monster.GetComponent<MonsterInFight>().getFighter().life > 0) {
                        this.targetListStored.Add(monster);
                        monster.GetComponent<MonsterInFight>().targetType = TargetType.MULTI_TARGET;
                        monster.GetComponent<MonsterInFight>().loadBarsForSpell(spellSelected);
                        counter++;
                    }
                }
                // With no living front-line monster, the living back-line monsters become the
                // targets instead.
                if (counter == 0) { // back line
                    foreach (GameObject monster in this.monsterObjectList) {

                        if (!monster.activeSelf) {
                            continue;
                        }

                        int pos = monster.GetComponent<MonsterInFight>().position;
                        if (TargetingUtil.isBackLinePosition(pos) && monster.GetComponent<MonsterInFight>().getFighter().life > 0) {
                            this.targetListStored.Add(monster);
                            monster.GetComponent<MonsterInFight>().targetType = TargetType.MULTI_TARGET;
                            monster.GetComponent<MonsterInFight>().loadBarsForSpell(spellSelected);
                            counter++;
                        }
                    }

                } else {

                    // Otherwise each active back-line monster records the positions of all
                    // front-line targets in listOfMonsterWhichProtectHim.
                    foreach (GameObject monster in this.monsterObjectList) {
                        if (!monster.activeSelf) {
                            continue;
                        }

                        int pos = monster.GetComponent<MonsterInFight>().position;
                        if (TargetingUtil.isBackLinePosition(pos)) {
                            foreach(GameObject monsterStored in this.targetListStored)
                            {
                                monster.GetComponent<MonsterInFight>().listOfMonsterWhichProtectHim.Add(monsterStored.GetComponent<MonsterInFight>().position);
                            }
                        }
                    }
                }
                break;

            // REACH FRONT LINE // TOTEM SORE, bonebars
            case 3:
                // TargetingUtil decides which monsters the launcher can reach, and each one
                // becomes a single target.
                this.targetListStored = TargetingUtil.getPossibleTargetWithFrontCalculation(launcher, this.monsterObjectList);
                counter = this.targetListStored.Count;
                foreach (GameObject go in this.targetListStored) {
                    go.GetComponent<MonsterInFight>().targetType = TargetType.SINGLE_TARGET;
                    go.GetComponent<MonsterInFight>().loadBarsForSpell(spellSelected);
                }
                break;

            // ALL BUT NOT INVOQUEE
            case 4:
                // Every slot is added, with no check for being active or alive.
                foreach (GameObject monster in this.monsterObjectList)
                {
                    this.targetListStored.Add(monster);
                    monster.GetComponent<MonsterInFight>().targetType = TargetType.MULTI_TARGET;
                    monster.GetComponent<MonsterInFight>().onlyOneLine = false;
                    
                    monster.GetComponent<MonsterInFight>().loadBarsForSpell(spellSelected);
                    counter++;
                }
                break;

            /** CHARS **/
            // MULTI_TARGET
            case 6:
                // Dead characters are hidden while the list is built.
                foreach (GameObject character in this.characterObjectList)
                {
                    if (!character.activeSelf)
                    {
                        continue;
                    }

                    if (character.GetComponent<CharInFight>().getFighter().life > 0)
                    {
                        this.targetListStored.Add(character);
                        character.GetComponent<CharInFight>().targetType = TargetType.MULTI_TARGET;
                        character.GetComponent<CharInFight>().loadBarsForSpell(spellSelected);
                        counter++;
                    }
                    else
                    {
                        character.SetActive(false);
                    }
                }
                break;

            // SINGLE TARGET
            case 5:
                
                // Dead characters are skipped here but, unlike the multi-target cases, not hidden.
                foreach (GameObject character in this.characterObjectList)
                {
                    if (!character.activeSelf)
                    {
                        continue;
                    }

                    ObjectWithCaract warrior = character.GetComponent<CharInFight>().getFighter();
                    if (warrior != null && warrior.life > 0)
                    {
                        this.targetListStored.Add(character);
                        character.GetComponent<CharInFight>().targetType = TargetType.SINGLE_TARGET;
                        character.GetComponent<CharInFight>().loadBarsForSpell(spellSelected);
                        counter++;
                    }
                }
                break;

            // MULTI TARGET FRONT LINE
            case 7:
                foreach (GameObject character in this.characterObjectList)
                {
                    if (!character.activeSelf)
                    {
                        continue;
                    }

                    if (character.GetComponent<CharInFight>().getFighter().life > 0)
                    {
                        // Only living front-line characters are added; dead ones are hidden.
                        if (TargetingUtil.isFrontLinePosition(character.GetComponent<CharInFight>().position))
                        {
                            this.targetListStored.Add(character);
                            character.GetComponent<CharInFight>().targetType = TargetType.MULTI_TARGET;
                            character.GetComponent<CharInFight>().loadBarsForSpell(spellSelected);
                            counter++;
                        }
                    }
                    else
                    {
                        character.SetActive(false);
                    }
                }
                break;

            // SELF    
            case 9:
                // The launcher is the only target.
                launcher.targetType = TargetType.SINGLE_TARGET;
                this.targetListStored.Add(launcher.gameObject);
                break;

            //ALL CHARACTERS
            case 10:
                foreach (GameObject character in this.characterObjectList)
                {

                    if (!character.activeSelf)
                    {
                        continue;
                    }

                    if (character.GetComponent<CharInFight>().getFighter().life > 0)
                    {
                        this.targetListStored.Add(character);
                        character.GetComponent<CharInFight>().targetType = TargetType.SINGLE_TARGET;
                        character.GetComponent<CharInFight>().loadBarsForSpell(spellSelected);
                        counter++;
                    }
                    else
                    {
                        character.SetActive(false);
                    }
                }
                // The launcher is in characterObjectList, so its SINGLE_TARGET mark from the loop
                // is replaced by NO_TARGET while it stays in the stored list.
                launcher.targetType = TargetType.NO_TARGET;
                break;

            default:
                Debug.Log("ERROR : spellSelected.target " + spellSelected.getSpellTarget(launcher.getFighter()) + " NOT IMPLEMENTED");
                break;

        }
        // An empty list is logged as an error; only code 0 also shows a message to the player.
        if (this.targetListStored.Count == 0) {
            Debug.LogError("Target list store not filled for target type : " + spellSelected.getSpellTarget(launcher.getFighter()));
        }

        // On a gamepad, the first target, if any, is preselected and its position becomes the
        // cursor.
        if (DevUtils.hasAGamePad() && this.targetListStored.Count > 0)
        {
            this.targetListStored.ElementAt(0).GetComponent<Fighter>().isSelected = true;
            this.currentPreselectedTarget = this.targetListStored.ElementAt(0).GetComponent<Fighter>().position;
        }
    }

    public void cleanTargeting() {

        // Every slot on both sides goes back to unselected with no target type, and each monster
        // gets a fresh empty protector list.
        foreach (GameObject monster in this.monsterObjectList) {
            monster.GetComponent<MonsterInFight>().OnMouseExit();
            monster.GetComponent<MonsterInFight>().isSelected = false;
            monster.GetComponent<MonsterInFight>().targetType = TargetType.NO_TARGET;
            monster.GetComponent<MonsterInFight>().listOfMonsterWhichProtectHim = new List<int>();
        }

        foreach (GameObject character in this.characterObjectList) {
            character.GetComponent<CharInFight>().OnMouseExit();
            character.GetComponent<CharInFight>().isSelected = false;
            character.GetComponent<CharInFight>().targetType = TargetType.NO_TARGET;
        }
    }

    public void unselectSpell()
    {
        // Errors during this cleanup are logged with their stack trace and not rethrown.
        try
        {
            this.cleanTargeting();
            this.selectedSpell = null;
            this.launcher.GetComponent<CharInFight>().unselectAllSpells();
            if (DevUtils.hasAGamePad())
            {
                this.launcher.GetComponent<CharInFight>().displayPreSelectedSpell();
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Exception : " + e.StackTrace);
        }
    }

    public void launchSpell(Fighter targeted, TargetType targetType) {

        // if we are using potions
        if (this.selectedSpell == null)
        {
            // The dragged object's SpellBehaviour spellId indexes GameModel's spell list.
            Spell spellSelected = GameModel.Instance.spellList.ElementAt(FightMain.draggedSpell.GetComponent<SpellBehaviour>().spellId);
            this.selectedSpell = spellSelected;
        }

        // hide dialog
        foreach (GameObject go in this.characterObjectList)
        {
            // The speech of every fighter on both sides is hidden before the spell.
            go.GetComponent<CharInFight>().hideDialog();
        }
        
        foreach (GameObject go in this.monsterObjectList)
        {
            go.GetComponent<MonsterInFight>().hideDialog();
        }

        // A form switch leaves spell selection open.
        if (!this.selectedSpell.isFormSwitching)
        {
            this.canSelectSpell = false;
        }
        
        this.potionHelp.SetActive(false);

        if (this.selectedSpell.isFormSwitching)
        {
			// A form switch needs a character with two forms; otherwise it logs an error and
			// returns.
			if (!targeted.has2Form() || targeted.isAMonster()) {
				Debug.LogError ("Not 2 form on this char ??? Wtf are you doing");
				return;
			}

			// The form comes from the warrior, and the animator gets it before the switch trigger;
			// the cost is paid and the method returns without calling the other launchSpell, so
			// hasPlayedThisTurn is not set.
			Warrior warrior = (Warrior)targeted.getFighter ();
			int formSelected = warrior.getFormToReach ();
			targeted.getAnimator ().SetInteger ("formToReach", formSelected);
			targeted.getAnimator ().SetTrigger ("switchForm");
            targeted.getFighter().payCostOfSpell(this.selectedSpell);

            unselectSpell();
            this.infoFighter.GetComponent<InfoFighter>().loadForFighter(targeted);
            return;
        }

        launcher.hideAllBars();

        // if the ability can bounce and is an attack spell, we select all monsters based on right or left
        if (selectedSpell.canBounce(this.launcher.getFighter()))
        {
            foreach (GameObject ennemyGO in this.monsterObjectList)
            {
                if (ennemyGO.GetComponent<MonsterInFight>().isAlive())
                {
                    this.targetListStored.Add(ennemyGO);
                }
            }
        }

        // in case of multi target only one line, we need to remove imposible target
        if (targetType == TargetType.MULTI_TARGET && targeted.onlyOneLine)
        {
            // Keeps the targets on the same line as the clicked one, e.g. clicking a back-line
            // monster keeps only back-line targets.
            List<GameObject> newTargetListStored = new List<GameObject>();
            foreach (GameObject ennemySelected in this.targetListStored)
            {
                if (TargetingUtil.isBackLinePosition(ennemySelected.GetComponent<Fighter>().position) != TargetingUtil.isBackLinePosition(targeted.position)) 
                {
                    continue;
                }
                newTargetListStored.Add(ennemySelected);
            }
            this.targetListStored = newTargetListStored;
        }

        // Selection is cleared after the launch.
        this.launchSpell(this.selectedSpell, targeted, this.targetListStored, targetType, this.monsterObjectList);

        this.unselectSpell();
    }

    public void launchSpell(Spell spellSelected, Fighter targeted, List<GameObject> targetList, TargetType targetType, List<GameObject> ennemyList)
    {

        // case when the fighter is already dead
        if (this.launcher.hasPlayedThisTurn)
        {
            Debug.LogError("has already play this turn : " + this.launcher.gameObject.name);
            this.forceNextTurnWithDelay(1f);
            return;
        }
        this.launcher.hasPlayedThisTurn = true;

        // The first cast of a channeled spell only stores its id and passes the turn; playTurn
        // casts it on the launcher's next turn.
        if (spellSelected.channeling && this.launcher.spellChanneling == 0)
        {
            this.launcher.spellChanneling = spellSelected.spellId;
            // this spell will never reach SpellManager.applySpell in a convenient case
            Debug.LogError("channel, force next turn");
            this.forceNextTurnWithDelay(1f);
            return;
        }


        // Under fog, a character's single-target spell other than self (code 9) goes to a random
        // living monster when dice, 0 to 99, is at most 50: 51 of 100 values.
        if (!this.launcher.isAMonster() && spellSelected.isSingleTarget() && spellSelected.getSpellTarget(this.launcher.getFighter()) != 9 &&
            FightModel.Instance.fightEventType == FightEventType.FOG)
        {
            int dice = UnityEngine.Random.Range(0, 100);
            if (dice <= 50)
            {
                // Switch the target for a random monster alive
                List<GameObject> monstersAlive = new List<GameObject>();
                foreach (GameObject monster in this.monsterObjectList)
                {
                    if (monster.GetComponent<MonsterInFight>().isAlive())
                    {
                        monstersAlive.Add(monster);
                    }
                }
                targeted = monstersAlive.ElementAt(UnityEngine.Random.Range(0, monstersAlive.Count)).GetComponent<Fighter>();
            }
        }



        List<int> targetDefinitiveList = new List<int>();
        List<Fighter> fighterList = new List<Fighter>();

        // NO_TARGET returns here, after hasPlayedThisTurn has been set.
        if (targetType == TargetType.NO_TARGET)
        {

            Debug.LogError("no target");
            return;
        }

        // Some spells has bounce or increased target numbers

        // Single target : add bounce target in fighter list
        if (targetType == TargetType.SINGLE_TARGET)
        {
            // For a single target the chosen fighter comes first, then an optional additional
            // target, then bounce targets, with their positions added to targetDefinitiveList in
            // the same order.
            fighterList.Add(targeted);

            targetDefinitiveList.Add(targeted.position);


            // if the skill has more than one target like sea bomb => only useful when the target is an ennemy
            if (spellSelected.canHitAdditionnalTarget(this.launcher.getFighter()))
            {
                // The additional target is a random active, living enemy at another position.
                List<Fighter> ennemySelectableList = new List<Fighter>();

                foreach (GameObject ennemyGO in ennemyList)
                {
                    Fighter fighter = ennemyGO.GetComponent<Fighter>();

                    // fighterList cannot be null the objective is to throw the exception
                    // how a max target number of two
                    if (fighter.gameObject.activeSelf && fighter.getFighter() != null && fighter.getFighter().life > 0 && fighter.position != targeted.position)
                    {
                        ennemySelectableList.Add(fighter);
                    }
                }

                if (ennemySelectableList.Count > 0)
                {
                    Fighter ennemySelected = ennemySelectableList.ElementAt(UnityEngine.Random.Range(0, ennemySelectableList.Count));
                    fighterList.Add(ennemySelected);
                    targetDefinitiveList.Add(ennemySelected.position);
                }
                else
                {
                    Debug.Log("no more target available");
                }
            }

            // Choose additionnal target if bounce is available
            if (spellSelected.canBounce(this.launcher.getFighter()))
            {
                Debug.Log("this spell has a bounce, choose bouncing targets");
                int numberOfbounce = spellSelected.getNumberOfBounce(this.launcher.getFighter());
                List<Fighter> bounceCandidateList = new List<Fighter>();
                // Buff spells bounce to living characters other than the target, and other spells
                // to living enemies other than the target.
                if(spellSelected.isBuffSpell())
                {
                    Debug.Log("add bounce on ally :  target list count"+FightModel.Instance.fightMain.characterObjectList.Count);
                    // The bonus goes to characters
                    foreach (GameObject playerGO in FightModel.Instance.fightMain.characterObjectList)
                    {
                        Fighter fighter = playerGO.GetComponent<Fighter>();

                        if (fighter.getFighter() != null && fighter.getFighter().life > 0 && fighter.position != targeted.position)
                        {
                            bounceCandidateList.Add(fighter);
                        }
                    }
                }
                else
                {
                    Debug.Log("add bounce on ennemy :  target list count" + ennemyList.Count);
                    foreach (GameObject monsterGO in ennemyList)
                    {
                        Fighter fighter = monsterGO.GetComponent<Fighter>();
                        
                        if (fighter.getFighter() != null && fighter.getFighter().life > 0 && fighter.position != targeted.position)
                        {
                            bounceCandidateList.Add(fighter);
                        }
                    }
                }

                
                // Example: 3 bounces with 2 candidates; passes 1 and 2 add targets and pass 3
                // stops, because 2 < 3. j caps the loop at 10 passes.
                for (int i = 1, j = 0; i <= numberOfbounce && j < 10; i++, j++)
                {
                    if(bounceCandidateList.Count < i){
                        break;
                    }
                    Fighter selectedForBounce = bounceCandidateList.ElementAt(UnityEngine.Random.Range(0, bounceCandidateList.Count));
                    int k = 0;
                    // The pick is redrawn up to 50 times while it is already in fighterList.
                    while (fighterList.Contains(selectedForBounce) && k < 50)
                    {
                        selectedForBounce = bounceCandidateList.ElementAt(UnityEngine.Random.Range(0, bounceCandidateList.Count));
                        k++;
                    }
                    Debug.Log("bounce on : " + selectedForBounce.getFaceName() + " on position : " + selectedForBounce.position);
                    fighterList.Add(selectedForBounce);
                    targetDefinitiveList.Add(selectedForBounce.position);
                }
            }
        }
        else // multi target fill fighter and targetDefinitiveList correctly
        {
            // A multi-target spell takes the given list as it stands.
            foreach (GameObject go in targetList)
            {
                fighterList.Add(go.GetComponent<Fighter>());
                targetDefinitiveList.Add(go.GetComponent<Fighter>().position);
            }
        }

        // prepare the resultlist
        List<int> resultList = new List<int>();
        List<bool> isCriticalList = new List<bool>();
        List<bool> isParadedList = new List<bool>();
        List<bool> isBlockedList = new List<bool>();

        // The four result lists start empty; the same instances go to ApplySpell and then to
        // playAnimation, in that order.
        SpellManager.ApplySpell(spellSelected, this.launcher, fighterList, targetDefinitiveList, resultList, isCriticalList, isParadedList, isBlockedList);

        AnimationManager.playAnimation(spellSelected, this.launcher, targetDefinitiveList, resultList, isCriticalList, isParadedList, isBlockedList);
    }


    /// <summary>
    /// Hides the spells of every character whose class matches; empty slots are skipped.
    /// </summary>
    public void hideSpellsOfChar(int classeId) {
        foreach (GameObject character in this.characterObjectList)
        {
			Warrior warrior = character.GetComponent<CharInFight>().warrior;

			if (warrior == null) {
				continue;
			}

            if (warrior.getClasse().classeId == classeId) {
                character.GetComponent<CharInFight>().hideSpells();
            }
        }
    }

    public void unlockSpellOnChar(int spellId, int classeId) {
        this.spellUnlockAnimation.unlockSpell(spellId);
        foreach (GameObject go in this.characterObjectList) {
            Warrior warrior = go.GetComponent<CharInFight>().warrior;

            if (warrior == null) {
                continue;
            }

            if (warrior.getClasse().classeId == classeId) {
                // The unlock is added to the warrior and the team is saved right away.
                warrior.unlockedSpell.Add(spellId);
				PlayerModel.Instance.team.Save ();

                go.GetComponent<CharInFight>().initializeSpells();
                // The spell bar is shown again when there is no launcher or when the launcher has
                // this class.
                if (this.launcher == null || this.launcher.GetComponent<CharInFight>().warrior.getClasse().classeId.Equals(classeId)) {
                    go.GetComponent<CharInFight>().initializeSpells();
                    go.GetComponent<CharInFight>().showSpells();
                    go.GetComponent<CharInFight>().displayPreSelectedSpell();
                }
            }
        }
    }

    public void callTransformationDelayed(Spell spellSelected, List<GameObject> monsterObjectList, MonsterInFight launcher)
    {
		Debug.Log ("callTransformationDelayed ; "+ spellSelected.name);
        // The transformation is applied 1.2 s later by the coroutine.
        StartCoroutine(this.callTransformation(spellSelected, monsterObjectList, launcher));
    }

    public IEnumerator callTransformation(Spell spellSelected, List<GameObject> monsterObjectList, MonsterInFight launcher)
    {
        yield return new WaitForSeconds(1.2f);
		Debug.Log ("callTransformation ; "+ spellSelected.name);
        ReinforcementManager.applyTransformation(spellSelected, monsterObjectList, launcher);
    }

    public void adaptFightForMobile()
    {

        foreach (GameObject characterGo in this.characterObjectList)
        {
            // The mobile layout scales the slots to 120 and places them in two columns per side:
            // character slots 0, 2 and 4 near the centre at about x = -160, slots 1 and 3 further
            // out at about -360, and the monsters mirrored on positive x.
            characterGo.GetComponent<RectTransform>().localScale = new Vector3(120, 120, 1);

        }
        // first col char
        this.characterObjectList.ElementAt(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-160, 164);
        this.characterObjectList.ElementAt(2).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-155, 22);
        this.characterObjectList.ElementAt(4).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165, -120);

        //second col char
        this.characterObjectList.ElementAt(1).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-360, 103);
        this.characterObjectList.ElementAt(3).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-370, -49);

        // The stored start positions are reloaded after the move, for the 5 character slots and
        // the 6 monster slots.
        for (int i = 0; i < 5; i++) {
            this.characterObjectList.ElementAt(i).GetComponent<CharInFight>().ReloadInitialPosition();
        }


        foreach (GameObject monsterGo in this.monsterObjectList)
        {
            monsterGo.GetComponent<RectTransform>().localScale = new Vector3(120, 120, 1);
        }

        // first col monster
        this.monsterObjectList.ElementAt(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(160, 164);
        this.monsterObjectList.ElementAt(2).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(155, 22);
        this.monsterObjectList.ElementAt(4).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(165, -120);

        //second col monster
        this.monsterObjectList.ElementAt(1).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, 164);
        this.monsterObjectList.ElementAt(3).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(355, 22);
        this.monsterObjectList.ElementAt(5).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(365, -120);

        for (int i = 0; i < 6; i++) {
            this.monsterObjectList.ElementAt(i).GetComponent<MonsterInFight>().ReloadInitialPosition();
        }
        // move info container down
        this.infoContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    public void setFightDefaultPosition()
    {

        foreach (GameObject characterGo in this.characterObjectList)
        {
            // The default layout uses scale 95 with the same two-column arrangement, with the rows
            // placed lower than on mobile.
            characterGo.GetComponent<RectTransform>().localScale = new Vector3(95, 95, 1);
        }

        // first col char
        this.characterObjectList.ElementAt(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-160, 140);
        this.characterObjectList.ElementAt(2).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-155, -12);
        this.characterObjectList.ElementAt(4).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-165, -164);

        //second col char
        this.characterObjectList.ElementAt(1).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-360, 69);
        this.characterObjectList.ElementAt(3).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-370, -83);


        foreach (GameObject monsterGo in this.monsterObjectList)
        {
            monsterGo.GetComponent<RectTransform>().localScale = new Vector3(95, 95, 1);
        }

        // first col monster
        this.monsterObjectList.ElementAt(0).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(160, 140);
        this.monsterObjectList.ElementAt(2).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(155, -12);
        this.monsterObjectList.ElementAt(4).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(165, -164);

        //second col monster
        this.monsterObjectList.ElementAt(1).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, 140);
        this.monsterObjectList.ElementAt(3).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(355, -12);
        this.monsterObjectList.ElementAt(5).gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(365, -164);

        // move info container down
        this.infoContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);

    }
}
