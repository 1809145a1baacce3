using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Posts the result of the current online match (DungeonModel.match) to /friends/match_result.
/// Leaving the fight counts as a loss unless result is set.
/// </summary>
public class SaveGameResultService : AbstractService
{
    public MatchResultEnum result = MatchResultEnum.LOSE;

    public SaveGameResultService(Action _done, Action _error) : base(_done, _error)
    {
    }

    public override string GetServerPage()
    {
        return "/friends/match_result";
    }

    public override string JSONEncode()
    {
        OnlineProfile profile = PlayerModel.Instance.player.onlineProfile;
        OnlineMatch match = DungeonModel.Instance.match;
        JsonData json = new JsonData();
        json["deviceId"] = profile.deviceId;
        json["secretKey"] = profile.secretKey;
        json["platform"] = (int)profile.platform;
        json["matchId"] = match.matchId;
        json["gameMode"] = (int)match.gameMode;
        json["friendId"] = match.player == null ? string.Empty : match.player.deviceId;
        json["result"] = (int)result;
        Debug.Log("save match result : " + json.ToJson());
        return json.ToJson();
    }
}
