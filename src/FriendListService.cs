using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks /friends/list which of the player's platform friends have an online profile; the answer is a
/// FriendListObjects.
/// </summary>
public class FriendListService : AbstractService
{
    private List<string> platformIdList;

    public FriendListService(Action _done, Action _error, List<string> platformIdList) : base(_done, _error)
    {
        this.platformIdList = platformIdList;
    }

    public override string GetServerPage()
    {
        return "/friends/list";
    }

    public override string JSONEncode()
    {
        OnlineProfile profile = PlayerModel.Instance.player.onlineProfile;
        Debug.Log("friend list for " + platformIdList.Count + " platform friends");
        return LitJson.JsonMapper.ToJson(new { deviceId = profile.deviceId, secretKey = profile.secretKey, platform = profile.platform, platformIdList = platformIdList });
    }
}
