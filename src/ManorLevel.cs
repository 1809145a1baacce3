/// <summary>
/// Generation limits of a dungeon: the most rooms, the total threat of its monster groups and the
/// number of traps.
/// </summary>
public class ManorLevel
{
    public int buildingLevel;
    public int maxRooms;
    public int maxThreat;
    public int maxTrap;
}
