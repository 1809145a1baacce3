/*
 * Accepts a friend's match: when the base class starts the request, JSONEncode sends the current
 * online profile's credentials together with the friend's id and platform given to the
 * constructor.
 */
using System;
using SydatiaNewsEngine;
using LitJson;
using UnityEngine;

public class MatchAcceptService : AbstractService {

    private string deviceId;
    /// <summary>
    /// The field has the same name as its type, so Platform inside JSONEncode reads this field.
    /// </summary>
    private Platform Platform;

    public MatchAcceptService(Action _done, Action _error, string _deviceId, Platform _platform) : base(_done, _error) {
        this.deviceId = _deviceId;
        this.Platform = _platform;
    }

    public override string GetServerPage() {
        return "/friends/match_accept";
    }

    public override string JSONEncode() {
        MatchResponseRequest jsonData = new MatchResponseRequest();
        jsonData.fillWithOnlineProfile(PlayerModel.Instance.player.onlineProfile);


        jsonData.friendId =this.deviceId;
        jsonData.friendPlatform = Platform;

        Debug.Log("accept friend match with friend : " + jsonData.friendId);

        return JsonMapper.ToJson(jsonData);
    }
}
