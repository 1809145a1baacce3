using System.Collections.Generic;

/// <summary>
/// The fight in progress, for the whole game: its screen, the turn order and index, the history,
/// and what the exploration sets before it loads the fight (monster group, event, damage already
/// dealt to the group in percent, empty fight).
/// </summary>
public class FightModel
{
    private static FightModel instance;

    public static FightModel Instance
    {
        get
        {
            if (instance == null) instance = new FightModel();
            return instance;
        }
    }

    public FightMain fightMain;
    public List<FightHistoryTurn> historyTurnList = new List<FightHistoryTurn>();
    public List<Fighter> turnList = new List<Fighter>();
    public int currentTurnIndex;
    public int turnCycleNumber;
    public bool emptyFight;
    // set by the exploration before it loads the fight; unset, the group and event of the room the team is in
    public Group group;
    public FightEventType? eventType;
    public Group monsterGroup { get { return group ?? DungeonModel.Instance.getCurrentRoom().group; } set { group = value; } }
    public FightEventType fightEventType { get { return eventType ?? DungeonModel.Instance.getCurrentRoom().fightEventType; } set { eventType = value; } }
    public int damagePercentOnMonsterGroup;
    public bool showAllLifeBar;
}
