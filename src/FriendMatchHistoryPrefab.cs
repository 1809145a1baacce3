/*
 * Fills one row of the friend match history from a FriendMatchResult. It finds the opponent with
 * the local device id and shows that friend's icon, falling back to a default. It then colors the
 * outcome text and names the opponent.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using com.ootii.Cameras;
using System.Collections.Generic;
using ES2;
using LitJson;
using UnityEngine.UI;

public class FriendMatchHistoryPrefab : MonoBehaviour {
    public Image iconPlayer;
    public Text victoryOrLose;
    public Text ennemy;
    public List<GameObject> teamFaces;

    private void Start() {
    }

    private void Update() {

    }

    public void load(FriendMatchResult matchResult) {
        //Load image
        String friendId = matchResult.getYourFriendId(PlayerModel.Instance.player.onlineProfile.deviceId);
        Friend friend = OnlineModel.Instance.GetFriendInformationsFromID(friendId);
        // An opponent no longer in the friend list hides the row, as for a pending match.
        if (friend == null) {
            this.gameObject.SetActive(false);
            return;
        }

        // Icons load from Resources/sprites/icons by the friend's iconName, and a missing sprite
        // falls back to icon1.
        Sprite profileSprite = Resources.Load<Sprite>("sprites/icons/" + friend.iconName);

        if (profileSprite != null) {
            iconPlayer.sprite = profileSprite;
        }
        else {
            iconPlayer.sprite = Resources.Load<Sprite>("sprites/icons/icon1");
        }

        MatchResultEnum resultEnum = matchResult.getMatchResultForYou(PlayerModel.Instance.player.onlineProfile.deviceId);

        // WIN shows green and LOSE red; every other result shows as an equality in dark orange.
        if (resultEnum == MatchResultEnum.WIN) {
            victoryOrLose.text = Strings.Get("VICTORY");
            victoryOrLose.color = Color.green;
        }
        else if (resultEnum == MatchResultEnum.LOSE) {
            victoryOrLose.text = Strings.Get("LOSE");
            victoryOrLose.color = ColorsUtil.redColor;
        }
        else {
            victoryOrLose.text = Strings.Get("EQUALITY");
            victoryOrLose.color = ColorsUtil.darkOrangeText;
        }

        ennemy.text = Strings.Get("AGAINST") + " " + friend.playerName;
    }
}
