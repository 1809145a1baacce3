using System.Collections.Generic;

/// <summary>
/// One quest of the world map. Its number is also its index in the quest list; a manor quest has
/// manor levels, the endless dungeon is flagged.
/// </summary>
public class Quest
{
    public int number;
    public Dungeon dungeon = new Dungeon();
    public bool isInfiniteDungeon;
    public bool previousQuestIsOptional;
    public List<ManorLevel> manorLevelList = new List<ManorLevel>();

    public bool isManor()
    {
        return manorLevelList != null && manorLevelList.Count > 0;
    }

    public string getNameKey()
    {
        return "QUEST_" + number + "_NAME";
    }
}
