/// <summary>
/// Outcome of a match: a win, a loss or a draw.
/// </summary>
public enum MatchResultEnum
{
    WIN,
    LOSE,
    EQUALITY
}
