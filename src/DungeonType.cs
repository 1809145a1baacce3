/// <summary>
/// Kind of the dungeon being explored; NORMAL is the default that createDungeonInstance restores.
/// </summary>
public enum DungeonType
{
    NORMAL,
    INFINITE,
    PIRATE
}
