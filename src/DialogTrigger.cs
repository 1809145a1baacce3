/// <summary>
/// When a group's dialog shows in its fight: at the start, at the first hero's turn, or on a win.
/// </summary>
public enum DialogTrigger
{
    NONE,
    BEGINFIGHT,
    BEGINTURN,
    ENDFIGHT
}
