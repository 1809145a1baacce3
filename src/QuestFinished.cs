/// <summary>
/// A quest the player has finished, with the share of the dungeon achieved (manor floors).
/// </summary>
public class QuestFinished
{
    public int questId;
    public int pourcentAchieved;
    public bool heroicKeyObtained;
}
