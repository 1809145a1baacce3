/// <summary>
/// Kind of online match: against a friend, or ranked.
/// </summary>
public enum GameMode
{
    FRIEND,
    RANKED
}
