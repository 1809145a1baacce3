// Stand-in for the PlayFab Unity SDK (PlayFab.ClientModels): the requests and results of the client calls the game makes.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
        public string TitleId;
    }
    /// <summary>
    /// The SDK's LoginResult also carries fields such as EntityToken and LastLoginTime; this stub
    /// has only these three.
    /// </summary>
    public class LoginResult
    {
        public string PlayFabId;
        public bool NewlyCreated;
        public string SessionTicket;
    }
    public class GetUserDataRequest
    {
        public string PlayFabId;
        public List<string> Keys;
    }
    public class UserDataRecord
    {
        public string Value;
    }
    public class GetUserDataResult
    {
        public Dictionary<string, UserDataRecord> Data;
    }
    public class UpdateUserDataRequest
    {
        public Dictionary<string, string> Data;
        public List<string> KeysToRemove;
    }
    public class UpdateUserDataResult { }
    public class StatisticUpdate
    {
        public string StatisticName;
        public int Value;
        public uint? Version;
    }
    public class UpdatePlayerStatisticsRequest
    {
        public List<StatisticUpdate> Statistics;
    }
    public class UpdatePlayerStatisticsResult { }
}
