/// <summary>
/// A finished friend match; winner holds the winner's device id, empty for a draw.
/// </summary>
public class FriendMatchResult
{
    public int matchId;
    public string deviceId1;
    public string deviceId2;
    public GameMode gameMode;
    public string winner;

    public string getYourFriendId(string myDeviceId)
    {
        return myDeviceId == deviceId1 ? deviceId2 : deviceId1;
    }

    public MatchResultEnum getMatchResultForYou(string myDeviceId)
    {
        if (string.IsNullOrEmpty(winner))
        {
            return MatchResultEnum.EQUALITY;
        }
        return winner == myDeviceId ? MatchResultEnum.WIN : MatchResultEnum.LOSE;
    }
}
