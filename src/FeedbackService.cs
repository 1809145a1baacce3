using UnityEngine;
using LitJson;
using System;
using SydatiaNewsEngine;

/// <summary>
/// Sends feedback to /feedback and stamps it with the player's credentials just before encoding.
/// </summary>
public class FeedbackService : AbstractService
{
    private FeedbackRequest feedbackRequest;

    public FeedbackService(Action _done, Action _error, FeedbackRequest feedbackRequest) : base(_done, _error)
    {
        this.feedbackRequest = feedbackRequest;
    }

    public override string GetServerPage()
    {
        return "/feedback";
    }

    public override string JSONEncode()
    {
        // Credentials are filled at encode time, so they are the ones current when the request is
        // sent.
        // A player without an online profile sends empty credentials.
        if (PlayerModel.Instance.player.onlineProfile != null)
            this.feedbackRequest.fillWithOnlineProfile(PlayerModel.Instance.player.onlineProfile);

        Debug.Log("push feedback for device : " + this.feedbackRequest.deviceId);

        return JsonMapper.ToJson(this.feedbackRequest);
    }
}
