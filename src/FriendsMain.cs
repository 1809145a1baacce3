/*
 * On start, requests the finished friend matches, and when the request is done, adds one row per
 * result under historyContainer. playMatch sets a new OnlineMatch, with the friend as opponent, on
 * DungeonModel before sending the acceptance.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The friends screen: shows the finished friend matches, and plays or refuses a pending one.
/// </summary>
public class FriendsMain : MonoBehaviour
{
    public GameObject historyContainer;
    public FriendMatchHistoryPrefab historyRow;

    private FriendMatchHistoryService historyService;
    private MatchAcceptService matchAcceptService;

    private void Start()
    {
        historyService = new FriendMatchHistoryService(loadHistory, null);
        historyService.Start();
    }

    public void loadHistory()
    {
        // The service's response is parsed as a JSON list of finished matches.
        foreach (FriendMatchResult result in JsonMapper.ToObject<List<FriendMatchResult>>(historyService.response))
        {
            // Each row is a clone of the historyRow template, attached to the container and
            // activated.
            GameObject row = (GameObject)Instantiate(historyRow.gameObject);
            row.transform.SetParent(historyContainer.transform);
            row.SetActive(true);
            row.GetComponent<FriendMatchHistoryPrefab>().load(result);
        }
    }

    /// <summary>
    /// Accepts the friend's match and makes it the current online match.
    /// </summary>
    public void playMatch(Friend friend, GameMode gameMode, int matchId)
    {
        OnlineProfile opponent = new OnlineProfile();
        opponent.deviceId = friend.deviceId;
        opponent.platform = friend.platform;
        opponent.playerName = friend.playerName;
        DungeonModel.Instance.match = new OnlineMatch(matchId, gameMode, opponent);
        // Both callbacks are null, so nothing runs when the acceptance succeeds or fails.
        matchAcceptService = new MatchAcceptService(null, null, friend.deviceId, friend.platform);
        matchAcceptService.Start();
    }

    public void refuseMatch(string deviceId, Platform platform)
    {
        Debug.Log("refuse match of " + deviceId + " (" + platform + ")");
    }
}
