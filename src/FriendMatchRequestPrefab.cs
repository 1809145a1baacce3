/*
 * Shows one pending friend match request as a selectable row. Load works out which side the local
 * player is on, whose turn it is and which buttons to show, then hides the row if the opponent is
 * not in the friend list. PlayTurn and RefuseMatch pass the stored friend, mode and match id back
 * to the FriendsMain controller. With a gamepad, the fight and refuse images show only on the
 * selected row.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using com.ootii.Cameras;
using ES2;
using LitJson;
using UnityEngine.UI;

public class FriendMatchRequestPrefab : ButtonMenuSelectable {
    FriendsMain delegateCtrl;
    Friend friend;
    GameMode gameMode;
    FriendMatchRequest friendMatchRequest;

    public Image iconFace;
    public Text EnnemyLabel;

    public Text stateValue;

    public Button fightButton;
    public Button refuseButton;
    public Button waitingButton;

    public Image fightButtonImage;
    public Image refuseButtonImage;

    private void Start() {
        base.Start();
    }

    private void Update() {
    }

    private void LateUpdate() {
        base.LateUpdate();

        if (DevUtils.hasAGamePad()) {
            // Both images follow the row's selection, so only the highlighted row shows them.
            fightButtonImage.enabled = this.isSelected;
            refuseButtonImage.enabled = this.isSelected;
        }
    }

    public void Load(FriendsMain friendsMain, FriendMatchRequest friendMatchRequest) {
        this.delegateCtrl = friendsMain;
        this.friendMatchRequest = friendMatchRequest;

        // The local player is the requester when deviceId1 equals their device id, and the
        // opponent is then deviceId2.
        bool isRequester = friendMatchRequest.deviceId1.Equals(PlayerModel.Instance.player.onlineProfile.deviceId);
        String opponentDeviceId = String.Empty;

        bool isYourTurn = false;

        //C'est toi qui as lancé l'invit
        if (isRequester) {
            opponentDeviceId = friendMatchRequest.deviceId2;
            // The requester plays when accepted is 1 and the invitee when it is 0. Any other value
            // leaves it as the opponent's turn, the same rule as
            // FriendMatchUtils.IsYourTurnToPlay.
            isYourTurn = friendMatchRequest.accepted == 1;
        }
        else {
            opponentDeviceId = friendMatchRequest.deviceId1;
            isYourTurn = friendMatchRequest.accepted == 0;
        }

        this.friend = OnlineModel.Instance.GetFriendInformationsFromID(opponentDeviceId);
        this.gameMode = friendMatchRequest.gameMode;

        if (isYourTurn) {
            stateValue.text = Strings.Get("YOUR_TURN");
            fightButton.gameObject.SetActive(true);
            refuseButton.gameObject.SetActive(true);
            waitingButton.gameObject.SetActive(false);
        }
        else {
            stateValue.text = Strings.Get("HIS_TURN");

            fightButton.gameObject.SetActive(false);
            refuseButton.gameObject.SetActive(false);
            waitingButton.gameObject.SetActive(true);
        }

        // The buttons above are set before this check, so a row for an unknown friend is hidden
        // but still configured.
        if (friend == null) {
            this.gameObject.SetActive(false);
            return;
        }

        Sprite img = friend.GetProfileImageSprite();
        if (img != null) {
            iconFace.sprite = img;
        }
        else {
            iconFace.sprite = Resources.Load<Sprite>("sprites/icons/icon1");
        }

        EnnemyLabel.text = Strings.Get("AGAINST") + " " + friend.playerName;
    }

    public void PlayTurn() {
        delegateCtrl.playMatch(friend, this.gameMode, this.friendMatchRequest.matchId);
    }

    public void RefuseMatch() {
        // Refusal is keyed by the friend's device id and platform, not by matchId.
        delegateCtrl.refuseMatch(this.friend.deviceId, this.friend.platform);
    }

    /// <summary>
    /// Gamepad confirm only plays a visible selected row on the player's turn, so hidden rows for
    /// unknown friends and rows waiting for the friend cannot be launched.
    /// </summary>
    public override void validateAction() {
        if (isSelected && this.gameObject.activeInHierarchy && FriendMatchUtils.IsYourTurnToPlay(this.friendMatchRequest)) {
            PlayTurn();
        }
    }
}
