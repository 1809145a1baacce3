/*
 * On start the editor registers itself with the player model, makes sure a dungeon with rooms
 * exists, and selects its exit room; each selection refreshes the monster panel.
 */
using UnityEngine;

/// <summary>
/// The dungeon editor (DungeonCreationScene): the dungeon being built, its selected room, and the
/// monster panel of that room.
/// </summary>
public class DungeonCreationMain : SceneWithBack
{
    public GameObject monsterEditionPanel;
    public MonsterStockContainer monsterStockContainer;
    public Dungeon dungeon;
    public int selectedRoomId;

    void Start()
    {
        PlayerModel.Instance.currentScene = "DungeonCreationScene";
        PlayerModel.Instance.dungeonCreationMain = this;
        // Without a usable dungeon it builds one with a level-1 limit of 5 rooms, threat 20 and
        // one trap, in the player's current theme and with no monster restriction.
        if (dungeon == null || dungeon.roomList.Count == 0)
        {
            ManorLevel manorLevel = new ManorLevel();
            manorLevel.buildingLevel = 1;
            manorLevel.maxRooms = 5;
            manorLevel.maxThreat = 20;
            manorLevel.maxTrap = 1;
            dungeon = new DungeonGenerator(manorLevel, PlayerModel.Instance.player.getCurrentTheme(), 1).generateDungeon(null);
        }
        selectRoom(dungeon.exitRoomId);
    }

    public Room getRoomSelected()
    {
        return dungeon != null ? dungeon.getRoom(selectedRoomId) : null;
    }

    public void selectRoom(int roomId)
    {
        selectedRoomId = roomId;
        monsterEditionPanel.GetComponent<MonsterEditionPanel>().refresh();
    }
}
