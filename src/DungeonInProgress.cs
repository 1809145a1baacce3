using System.Linq;

/// <summary>
/// The dungeon run the player has left unfinished (dungeon null = none). Saved as dungeonInProgress.json.
/// </summary>
public class DungeonInProgress : LocalDataObject
{
    public string STORAGE_FILE = "dungeonInProgress.json";
    public Dungeon dungeon;
    public DungeonType dungeonType;
    public int questNumber = -1;
    public int currentRoomId;
    public bool isHeroic;
    public int infiniteDungeonLevel;
    public int manorLevel;

    // keeps the current run of the dungeon model
    public void fillWithDungeonModel(DungeonModel dungeonModel)
    {
        dungeon = dungeonModel.dungeon;
        dungeonType = dungeonModel.dungeonType;
        questNumber = dungeonModel.currentQuest != null ? dungeonModel.currentQuest.number : -1;
        currentRoomId = dungeonModel.currentRoomId;
        isHeroic = dungeonModel.isHeroic;
        infiniteDungeonLevel = dungeonModel.infiniteDungeonLevel;
        manorLevel = dungeonModel.manorLevel;
    }

    // puts the saved run back into the dungeon model
    public void fillDungeonModelWithInstance(DungeonModel dungeonModel)
    {
        dungeonModel.dungeon = dungeon;
        dungeonModel.dungeonType = dungeonType;
        dungeonModel.team = PlayerModel.Instance.team;
        if (questNumber >= 0)
        {
            dungeonModel.currentQuest = GameModel.Instance.GetQuestList().ElementAt(questNumber);
        }
        dungeonModel.currentRoomId = currentRoomId;
        dungeonModel.isHeroic = isHeroic;
        dungeonModel.infiniteDungeonLevel = infiniteDungeonLevel;
        dungeonModel.manorLevel = manorLevel;
    }
}
