/*
 * Asks the server for the friend match history; JSONEncode, called by the base class at start,
 * sends only the current online profile's credentials, so that profile must exist by then.
 */
using UnityEngine;
using LitJson;
using System;
using SydatiaNewsEngine;

public class FriendMatchHistoryService : AbstractService
{
    public FriendMatchHistoryService(Action _done, Action _error) : base(_done, _error)
    {
        
    }

    public override string GetServerPage()
    {
        return "/friends/match_history";
    }

    public override string JSONEncode()
    {
        PlayerRequest jsonData = new PlayerRequest();
        jsonData.fillWithOnlineProfile(PlayerModel.Instance.player.onlineProfile);

        Debug.Log("friend match result for device : " + jsonData.deviceId);

        return JsonMapper.ToJson(jsonData);
    }
}
