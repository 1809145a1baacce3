using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dungeon run in progress: the dungeon, its kind, the team, the current room, the quest or
/// manor/endless floor it belongs to, and the effects put on monster groups before their fight.
/// </summary>
public class DungeonModel
{
    private static DungeonModel instance;

    public static DungeonModel Instance
    {
        get
        {
            if (instance == null) instance = new DungeonModel();
            return instance;
        }
    }

    public Dungeon dungeon;
    public DungeonType dungeonType = DungeonType.NORMAL;
    public Team team;
    public Quest currentQuest;
    public Quest manorSelected;
    public int currentRoomId;
    public int infiniteDungeonLevel;
    public int manorLevel;
    public bool isHeroic;
    public bool isArenaDungeon;
    public bool heroicKeyObtained;
    public OnlineMatch match;

    /// <summary>
    /// Effects put on a monster group during exploration (traps, spells), applied when its fight
    /// starts.
    /// </summary>
    public Dictionary<Group, List<Effect>> effectListByGroup = new Dictionary<Group, List<Effect>>();

    /// <summary>
    /// Makes the dungeon the current run: normal kind, the player's team, at the start room, with
    /// no floor or pending effect left from an earlier run (heroic, arena and match are set by the
    /// caller and cleared on exit).
    /// </summary>
    public void createDungeonInstance(Dungeon newDungeon)
    {
        dungeon = newDungeon;
        dungeonType = DungeonType.NORMAL;
        team = PlayerModel.Instance.team;
        currentRoomId = newDungeon.startRoomId;
        infiniteDungeonLevel = 0;
        manorLevel = 0;
        heroicKeyObtained = false;
        effectListByGroup.Clear();
        Debug.Log("dungeon instance created : " + newDungeon);
    }

    /// <summary>
    /// Never null, so a fight without a dungeon (the fight scene's own test fight) still has a room.
    /// </summary>
    public Room getCurrentRoom()
    {
        Room room = dungeon != null ? dungeon.getRoom(currentRoomId) : null;
        return room != null ? room : new Room();
    }

    public List<Effect> getEffectListForGroup(Group group)
    {
        List<Effect> effectList;
        if (group != null && effectListByGroup.TryGetValue(group, out effectList))
        {
            return effectList;
        }
        return new List<Effect>();
    }

    public void addEffectOnGroup(Group group, Effect effect)
    {
        if (!effectListByGroup.ContainsKey(group)) effectListByGroup[group] = new List<Effect>();
        effectListByGroup[group].Add(effect);
    }

    /// <summary>
    /// A run tied to an online match sends its result before leaving, once.
    /// </summary>
    public void checkNeedSaveBeforeExit(SaveGameResultService saveGameResultService)
    {
        if (match != null && !match.alreadySaved)
        {
            saveGameResultService.Start();
        }
    }

    /// <summary>
    /// Forgets what the current room's fight had been given (effects put on its group).
    /// </summary>
    public void cleanRoomInformations()
    {
        effectListByGroup.Clear();
    }

    /// <summary>
    /// Ends the run: the dungeon in progress is cleared and saved, and the player goes back to the
    /// menu after an arena or match run, else to the world map.
    /// </summary>
    public void exitDungeon()
    {
        string nextScene = (isArenaDungeon || match != null) ? "MenuScene" : "CampaignScene";
        if (PlayerModel.Instance.dungeonInProgress != null)
        {
            PlayerModel.Instance.dungeonInProgress.dungeon = null;
            PlayerModel.Instance.dungeonInProgress.Save();
        }
        dungeon = null;
        team = null;
        match = null;
        isHeroic = false;
        isArenaDungeon = false;
        dungeonType = DungeonType.NORMAL;
        effectListByGroup.Clear();
        SceneTransition.LoadScene(nextScene);
    }
}
