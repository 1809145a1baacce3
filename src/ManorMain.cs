/*
 * Manor floor-selection screen: Start loads the selected manor's floors, background and music,
 * launchLevel shows a loader, and two seconds later generateDungeon builds, validates and enters a
 * dungeon for the chosen floor. manorSelected and selectedLevel carry the choice from loading and
 * launchLevel into generateDungeon, and the loader window doubles as a busy flag so only one
 * generation is pending at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ManorMain : SceneWithBack
{

    private static int MAX_DUNGEON_CREATION_TRIES = 3;

    private Quest manorSelected;
    private int selectedLevel;
    public GameObject loaderWindow;
    public InfoContainer infoContainer;

    public List<ManorFloorLevel> manorFloorLevelList;
    public MenuWithSelectableElements menuWithSelectableElements;

    // Use this for initialization
    void Start()
    {
        // When run in the editor with no manor chosen, the quest at index 11 of the quest list is
        // used.
        if (Application.isEditor && DungeonModel.Instance.manorSelected == null)
        {
            DungeonModel.Instance.manorSelected = GameModel.Instance.GetQuestList().ElementAt(11);
        }

        PlayerModel.Instance.manorMain = this;
        // load music at the beginning
        if (!MusicManager.doesCurrentMusicIsType(MusicType.MENU) && MusicHelper.Instance != null)
        {
            MusicHelper.Instance.playWithLoop(MusicManager.generateMusic(MusicType.MENU));
        }

        loadInforForManor(DungeonModel.Instance.manorSelected);


        GetComponent<Image>().sprite = SpriteCacheGetter.GetSpriteCache().GetSprite("sprites/campaign/manor/floors/theme_" + DungeonModel.Instance.manorSelected.dungeon.theme + "/manor_background");

		menuWithSelectableElements.currentSelectedItem = 4;
		menuWithSelectableElements.refreshSelectedElement();

    }

    public void Back()
    {
        SceneTransition.LoadScene("CampaignScene");
    }

    public void loadInforForManor(Quest manor)
    {
        manorSelected = manor;
        QuestFinished questInformation = PlayerService.getQuestFinishedInformation(DungeonModel.Instance.manorSelected.number);
        int pourcentAchieved = 0;
        if (questInformation != null)
        {
            pourcentAchieved = questInformation.pourcentAchieved;
        }
        // Fills floors 1 to 5 from list entries 0 to 4, so manorFloorLevelList needs at least five
        // entries; each floor gets the same completion percentage, 0 when the quest has no
        // finished record.
        for (int currentFloorNumber = 1; currentFloorNumber < 6; currentFloorNumber++)
        {
            ManorFloorLevel manorFloorLevel = manorFloorLevelList.ElementAt(currentFloorNumber - 1);
            manorFloorLevel.theme = DungeonModel.Instance.manorSelected.dungeon.theme;
            manorFloorLevel.loadFloor(currentFloorNumber, pourcentAchieved);
        }
    }


    public void launchLevel(int level)
    {
		// An active loader means a generation is already scheduled, so repeated clicks are
		// ignored.
		if (loaderWindow.activeSelf) {
			return;
		}
		loaderWindow.SetActive(true);
        selectedLevel = level;
        // Invoke calls generateDungeon by name after 2 seconds, so renaming that method breaks the
        // launch.
        Invoke("generateDungeon", 2);
    }

    public void generateDungeon()
    {
        ManorLevel manorLevel = manorSelected.manorLevelList.ElementAt(0);
        DungeonGenerator dungeonGenerator = new DungeonGenerator(manorLevel, manorSelected.dungeon.theme, selectedLevel);
        Dungeon dungeon = dungeonGenerator.generateDungeon(manorSelected.dungeon.manorRestrictionList);
        dungeon.trapLevel = manorSelected.dungeon.theme;
        int testsDone = 0;
        // At most MAX_DUNGEON_CREATION_TRIES regenerations follow the first attempt, so with 3 up
        // to 4 dungeons are built; testsDone counts retries and stays 0 when the first dungeon is
        // valid.
        while (!DungeonValidator.isDungeonValid(dungeon) && testsDone < MAX_DUNGEON_CREATION_TRIES)
        {
            dungeon = dungeonGenerator.generateDungeon(manorSelected.dungeon.manorRestrictionList);
            dungeon.trapLevel = manorSelected.dungeon.theme;
            testsDone++;
        }
        Debug.Log("Dungeon valid in " + testsDone + " tries");

		dungeon.theme = manorSelected.dungeon.theme;
		Debug.LogError("launch with theme : "+dungeon.theme);
		// The loop can also end on its retry limit with an invalid dungeon, so validity is checked
		// again.
		if (!DungeonValidator.isDungeonValid(dungeon))
        {
            Debug.LogError("Can't create it");
            infoContainer.showInfo(Strings.Get("TECHNICAL_ERROR"));
			// The loader window is hidden again, so launchLevel accepts another click.
			loaderWindow.SetActive(false);
			return;
        }
        // The quest id and floor are stored along with the dungeon before the exploration scene
        // loads.
        DungeonModel.Instance.createDungeonInstance(dungeon);
        DungeonService.currentQuestId = manorSelected.number;
        DungeonModel.Instance.manorLevel = selectedLevel;
        SceneTransition.LoadScene("ExplorationScene");
    }
}
