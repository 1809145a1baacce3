/*
 * Implements IPlatformServices without any network. Player info and the empty friend list are
 * answered at once through their callbacks. Stats live in the player's achievement progressions
 * under "DR_" plus the stat name. Scores, leaderboards and cloud saves do nothing beyond one log
 * line, and ReadFromFile returns an empty string.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Offline platform service of demo, debug, screenshot and DRM-free builds: a fixed "Demo" player, no
/// friends, stats kept in the player's save, and no store, leaderboard, cloud or shared content.
/// </summary>
public class DemoPlatformServices : IPlatformServices
{
    public DemoPlatformServices()
    {
    }

    public string GetPlatformName()
    {
        // DRM-free builds report their own name; every other build using this service reports
        // itself as the demo.
        return DevUtils.IS_DRM_FREE ? "DRM FREE" : "DEMO";
    }

    public void RefreshAndCheckStatut()
    {
    }

    public void GetPlayerInfos(PlayerInfosCallback callback)
    {
        PlayerInfos playerInfos = new PlayerInfos();
        playerInfos.name = "Demo";
        playerInfos.platformId = "Demo";
        callback.success(playerInfos);
    }

    public void GetFriendList(PlayerFriendListCallback callback)
    {
        callback.success(new List<PlatformFriend>());
    }

    public void SetGameStat(string gameStat, int value, SetGameStatCallback callback)
    {
        // The stored value is overwritten, and the player is changed in memory only; nothing is
        // saved here.
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        progression.progression = value;
        callback.success(progression.progression);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        // The increment is added to the stored value. Example: a progression of 3 with an
        // increment of 2 passes 5 to the callback.
        progression.progression += increment;
        callback.success(progression.progression);
    }

    public void SubmitScore(string leaderboard, int highScore)
    {
        Debug.Log("demo score " + leaderboard + " : " + highScore);
    }

    public void ShowLeaderboard(string leaderboard)
    {
    }

    public void SaveInCloud(string data, string fileName)
    {
    }

    public string ReadFromFile(string filename, StorageCallback storageCallback)
    {
        // The storage callback is never called; the caller only gets the empty return value.
        return string.Empty;
    }

}
