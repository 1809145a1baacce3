/// <summary>
/// Generation limits of one endless dungeon floor, computed from the floor number.
/// </summary>
public class InfiniteDungeonLevel : ManorLevel
{
}
