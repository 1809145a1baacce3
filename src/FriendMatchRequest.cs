/// <summary>
/// A pending friend match. deviceId1 sent the invitation, deviceId2 is invited; accepted is 0 while
/// the invited player has to play, 1 when it is the sender's turn.
/// </summary>
public class FriendMatchRequest
{
    public int matchId;
    public string deviceId1;
    public string deviceId2;
    public GameMode gameMode;
    public int accepted;
}
