/*
 * Runs the endless dungeon floor list. Start fills the player header, adds rows until there are
 * floorAchieved + dungeonFloorLoaded, and registers itself on PlayerModel so rows can call back.
 * It then gives each row a theme and lock state and scrolls to the reached floor after half a
 * second. A row's launchLevel shows the loader, and two seconds later generateDungeon builds and
 * validates a dungeon sized by the floor number. A valid dungeon switches to ExplorationScene;
 * otherwise an error shows and the loader hides. With a gamepad, LateUpdate keeps the selected row
 * in view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityEngine.SceneManagement;

public class InfiniteDungeonMain : SceneWithBack {
    /// <summary>
    /// Counts regenerations after the first attempt, so up to four dungeons are generated per
    /// launch.
    /// </summary>
    static int MAX_DUNGEON_CREATION_TRIES = 3;

    Dungeon infiniteDungeonSelected;
    public int selectedLevel;
    public List<int> restrictionList;
    public GameObject loaderWindow;
    public InfoContainer infoContainer;

    public RectTransform listRectTransform;

    /// <summary>
    /// Number of floors loaded beyond floorAchieved; ScrollOnTheAchievedFloor also selects the item
    /// at this index.
    /// </summary>
    public int dungeonFloorLoaded = 20;
    public List<InfiniteDungeonFloorLevel> infiniteDungeonFloorLevelList;
    public MenuWithSelectableElements menuWithSelectableElements;
    public Text playerNameText;
    public Image PlayerProfile;
    public Text floorAchievedText;
    Vector3 localPosition;

    public Button rankingButton;

    private void Start() {
        this.playerNameText.text = PlayerModel.Instance.player.onlineProfile.playerName;
        this.PlayerProfile.sprite = PlayerModel.Instance.player.onlineProfile.GetProfileImageSprite();
        floorAchievedText.text = Strings.Get("FLOOR") + " " + PlayerModel.Instance.player.floorAchieved;

        // With floorAchieved 8, 20 extra floors and 5 existing rows, 23 rows are added for 28 in
        // all. A longer list is left as it is.
        if (infiniteDungeonFloorLevelList.Count < PlayerModel.Instance.player.floorAchieved + dungeonFloorLoaded) {
            AddDungeonFloorLevel((PlayerModel.Instance.player.floorAchieved + dungeonFloorLoaded - infiniteDungeonFloorLevelList.Count));
        }

        if (Application.isEditor && DungeonModel.Instance.dungeon == null) {
            DungeonModel.Instance.dungeon = GameModel.Instance.GetQuestList().ElementAt(11).dungeon;
        }

        // Guarantees a Dungeon object, since launches read its theme and manorRestrictionList.
        if (DungeonModel.Instance.dungeon == null) {
            DungeonModel.Instance.dungeon = new Dungeon();
        }

        PlayerModel.Instance.infiniteDungeonMain = this;

        if (!MusicManager.doesCurrentMusicIsType(MusicType.MENU) && MusicHelper.Instance != null) {
            MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.MENU));
        }

        loadInforForInfiniteDungeon(DungeonModel.Instance.dungeon);

        // Integer division runs before RoundToInt, so the background changes every 5 reached
        // floors and cycles through 1 to 4: floorAchieved 12 gives 12/5=2, which is theme 3.
        this.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + (Mathf.RoundToInt((PlayerModel.Instance.player.floorAchieved / 5) % 4) + 1) + "/manor_background");

        this.Invoke("ScrollOnTheAchievedFloor", 0.5f);
    }

    private void LateUpdate() {
        base.LateUpdate();

        if (DevUtils.hasAGamePad()) {
            ScrollOnSelectedIndex();
        }
    }

    public void Back() {
        SceneTransition.LoadScene("CampaignScene");
    }

    public void ShowLeaderboard() {
        PlatformIntegrationManager.Instance.platformService.ShowLeaderboard("endless_dungeon");
    }

    public void loadInforForInfiniteDungeon(Dungeon infiniteDungeon) {
        infiniteDungeonSelected = infiniteDungeon;

        for (int i = 1; i < infiniteDungeonFloorLevelList.Count + 1; i++) {
            InfiniteDungeonFloorLevel infiniteDungeonFloorLevel = infiniteDungeonFloorLevelList.ElementAt(i - 1);
            // Rows are floors numbered from 1, and themes advance every 5 floors and wrap after 4:
            // floors 1-5 get theme 1, 16-20 get theme 4 and floor 21 returns to 1.
            int theme = (((i - 1) / 5) % 4 + 1);
            infiniteDungeonFloorLevel.theme = theme;
            infiniteDungeonFloorLevel.loadFloor(i, PlayerModel.Instance.player.floorAchieved);
        }
    }


    public void launchLevel(int level) {
        // The active loader doubles as a re-entry guard, so a second launch during the delay is
        // ignored.
        if (this.loaderWindow.activeSelf) {
            return;
        }

        this.loaderWindow.SetActive(true);
        this.selectedLevel = level;

        // level is 1-based, so floor n reads row n-1.
        infiniteDungeonSelected.theme = infiniteDungeonFloorLevelList[level - 1].theme;

        Invoke("generateDungeon", 2);
    }

    public void generateDungeon() {
        ManorLevel manorLevel = new InfiniteDungeonLevel();

        manorLevel.buildingLevel = -1;
        // Sizes grow with the floor using integer division: floor 10 gives 39 rooms, threat 115
        // and 6 traps.
        manorLevel.maxRooms = 34 + (selectedLevel / 2);
        manorLevel.maxThreat = 45 + (selectedLevel * 7);
        manorLevel.maxTrap = 4 + (selectedLevel / 5);

        DungeonGenerator dungeonGenerator = new DungeonGenerator(manorLevel, -PlayerModel.Instance.player.getCurrentTheme(), selectedLevel);
        Dungeon dungeonResult = dungeonGenerator.generateDungeon(infiniteDungeonSelected.manorRestrictionList);

        // trapLevel is set again on every retry because each retry replaces dungeonResult.
        dungeonResult.trapLevel = infiniteDungeonSelected.theme;

        //Try max 3x if fail
        int i = 0;
        // i counts regenerations and stays 0 when the first dungeon is valid. The loop stops at
        // MAX_DUNGEON_CREATION_TRIES even if the last result is invalid, and the check below
        // handles that case.
        for (; !DungeonValidator.isDungeonValid(dungeonResult) && i < MAX_DUNGEON_CREATION_TRIES; i++) {
            dungeonResult = dungeonGenerator.generateDungeon(infiniteDungeonSelected.manorRestrictionList);
            dungeonResult.trapLevel = infiniteDungeonSelected.theme;
        }

        Debug.Log("Dungeon valid in " + i + " tries");

        dungeonResult.theme = this.infiniteDungeonSelected.theme;
        Debug.Log("launch with theme : " + dungeonResult.theme);
        //Show an error if no valid dungeon could be created
        if (!DungeonValidator.isDungeonValid(dungeonResult)) {
            Debug.LogError("Can't create it");
            infoContainer.showInfo(Strings.Get("TECHNICAL_ERROR"));
            this.loaderWindow.SetActive(false);
            return;
        }

        // The dungeon, its type and the floor number are stored on DungeonModel before the scene
        // switch.
        DungeonModel.Instance.createDungeonInstance(dungeonResult);
        DungeonModel.Instance.dungeonType = DungeonType.INFINITE;
        DungeonModel.Instance.infiniteDungeonLevel = this.selectedLevel;
        SceneTransition.LoadScene("ExplorationScene");
    }

    //Add more
    public void AddDungeonFloorLevel(int numberOfFloorAdded = 1) {
        for (int i = 0; i < numberOfFloorAdded; i++) {
            // Needs at least one existing row, because its parent receives the new rows.
            GameObject newElement = (GameObject)GameObject.Instantiate(Resources.Load("prefabs/infiniteDungeon/DungeonFloorLevel"));
            newElement.transform.parent = infiniteDungeonFloorLevelList[0].gameObject.transform.parent;
            // Each new row becomes the first sibling, while it is appended at the end of the list.
            newElement.transform.SetSiblingIndex(0);
            // Setting transform.parent keeps the world scale, so the local scale is reset to 1
            // under the new parent.
            newElement.transform.localScale = Vector3.one;

            infiniteDungeonFloorLevelList.Add(newElement.GetComponent<InfiniteDungeonFloorLevel>());
        }
    }

    public void ScrollOnTheAchievedFloor() {
        Vector3 scrollContainerPos = menuWithSelectableElements.gameObject.transform.localPosition;
        // Moves the content up 110 for each of dungeonFloorLoaded - 4 steps: with 20 floors, that
        // is 1760.
        scrollContainerPos.y += 110 * (dungeonFloorLoaded - 5 + 1);
        menuWithSelectableElements.gameObject.transform.localPosition = scrollContainerPos;

        this.menuWithSelectableElements.currentSelectedItem = dungeonFloorLoaded;
        this.menuWithSelectableElements.refreshSelectedElement();
    }

    public void ScrollOnSelectedIndex() {
        // Keeps the content y within a band around the selected item. With item 10, a y above 1390
        // snaps to 1385 and a y below 940 snaps to 945; values in between stay.
        if (menuWithSelectableElements.gameObject.transform.localPosition.y > 70 + (110 * (this.menuWithSelectableElements.currentSelectedItem + 2))) {
            Vector3 contentPos = this.menuWithSelectableElements.gameObject.transform.localPosition;
            contentPos.y = 65 + (110 * (this.menuWithSelectableElements.currentSelectedItem + 2));
            this.menuWithSelectableElements.gameObject.transform.localPosition = contentPos;
        }
        else if (menuWithSelectableElements.gameObject.transform.localPosition.y < 60 + (110 * (this.menuWithSelectableElements.currentSelectedItem - 2))) {
            Vector3 contentPos = this.menuWithSelectableElements.gameObject.transform.localPosition;
            contentPos.y = 65 + (110 * (this.menuWithSelectableElements.currentSelectedItem - 2));
            this.menuWithSelectableElements.gameObject.transform.localPosition = contentPos;
        }
    }
}
