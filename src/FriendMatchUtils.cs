/*
 * Decides whether the local player must play next in a friend match. It uses the same rule as
 * FriendMatchRequestPrefab.Load: the requester, whose device id is deviceId1, plays when accepted
 * is 1, and the other player plays when it is 0.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using com.ootii.Cameras;
using ES2;

public class FriendMatchUtils {
    public static bool IsYourTurnToPlay(FriendMatchRequest friendMatchRequest) {
        bool isRequester = friendMatchRequest.deviceId1.Equals(PlayerModel.Instance.player.onlineProfile.deviceId);
        bool isYourTurn = false;

        //C'est toi qui as lancé l'invit
        if (isRequester) {
            isYourTurn = friendMatchRequest.accepted == 1;
        }
        else {
            // With accepted at 1 the requester gets true and the invitee false; a value such as 2
            // gives false for both.
            isYourTurn = friendMatchRequest.accepted == 0;
        }

        return isYourTurn;
    }
}
