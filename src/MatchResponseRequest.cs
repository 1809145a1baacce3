/// <summary>
/// The player's answer to a friend's match: the player's credentials and the friend's id and platform.
/// </summary>
public class MatchResponseRequest : PlayerRequest
{
    public string friendId;
    public Platform friendPlatform;
}
