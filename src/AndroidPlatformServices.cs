/*
 * Implements IPlatformServices for Android through Google Play Games. Achievement counters live in
 * the player's save and are stored even when offline, while achievement reports, score submissions
 * and leaderboard display happen only when connected. SetGameStat and IncreaseGameState update the
 * stored counter and pass the increase on to ReportAchievements. The callbacks shown are answered
 * at once with success.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Platform service of Android builds, over Google Play Games (Stan's Assets): the signed-in player,
/// achievements from MobileAchievementsMapper, leaderboards by name and saved games through
/// MobileCloudManager. Stat counts are kept in the player's save ("DR_" + stat).
/// </summary>
public class AndroidPlatformServices : IPlatformServices
{
    public AndroidPlatformServices()
    {
    }

    /// <summary>
    /// Guards every Google Play call below.
    /// </summary>
    private static bool IsConnected()
    {
        return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
    }

    public string GetPlatformName()
    {
        // DevUtils.IS_F2P selects the free build's platform name.
        return DevUtils.IS_F2P ? "ANDROID_FREE" : "ANDROID";
    }

    public void RefreshAndCheckStatut()
    {
        // Starts a connection only when not already connected.
        if (!IsConnected())
        {
            GooglePlayConnection.Instance.Connect();
        }
    }

    /// <summary>
    /// The Google Play player when signed in; otherwise a player of this install.
    /// </summary>
    public void GetPlayerInfos(PlayerInfosCallback callback)
    {
        PlayerInfos playerInfos = new PlayerInfos();
        // Falls back when not connected, or when the player object is still null.
        if (IsConnected() && GooglePlayManager.Instance.player != null)
        {
            playerInfos.name = GooglePlayManager.Instance.player.name;
            playerInfos.platformId = GooglePlayManager.Instance.player.playerId;
        }
        else
        {
            playerInfos.name = "Player";
            // The platformId then comes from UUIDGenerator, not from Google Play.
            playerInfos.platformId = UUIDGenerator.GetUniqueID();
        }
        callback.success(playerInfos);
    }

    public void GetFriendList(PlayerFriendListCallback callback)
    {
        callback.success(new List<PlatformFriend>());
    }

    public void SetGameStat(string gameStat, int value, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        // The step is the difference from the stored count: stored 3 and value 5 reports 2. A
        // lower value is stored, but since the increment is then at most 0, nothing is reported.
        int increment = value - progression.progression;
        progression.progression = value;
        ReportAchievements(gameStat, progression, increment);
        callback.success(value);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        // Progress is saved before reporting, so it is kept even when offline.
        progression.progression += increment;
        ReportAchievements(gameStat, progression, increment);
        callback.success(progression.progression);
    }

    /// <summary>
    /// Incremental achievements take the steps; one-shot ones are unlocked once the target is reached.
    /// </summary>
    private void ReportAchievements(string gameStat, ConsoleAchievementProgression progression, int increment)
    {
        // Nothing is reported when offline or when the step isn't positive; the saved counter is
        // already updated.
        if (!IsConnected() || increment <= 0)
        {
            return;
        }
        foreach (string id in MobileAchievementsMapper.getAndroidAchievementIdForGameStat(gameStat))
        {
            // Incremental achievements receive the step itself, e.g. +2 steps.
            if (MobileAchievementsMapper.isIncremental(gameStat))
            {
                GooglePlayManager.Instance.IncrementAchievementById(id, increment);
            }
            else if (progression.progression >= AchievementsMapper.getMaxNumberForAchievement(progression.achievement))
            {
                GooglePlayManager.Instance.UnlockAchievementById(id);
            }
        }
    }

    public void SubmitScore(string leaderboard, int highScore)
    {
        if (IsConnected())
        {
            GooglePlayManager.Instance.SubmitScore(leaderboard, highScore);
        }
    }

    public void ShowLeaderboard(string leaderboard)
    {
        if (IsConnected())
        {
            GooglePlayManager.Instance.ShowLeaderBoard(leaderboard);
        }
    }

    public void SaveInCloud(string data, string fileName)
    {
        MobileCloudManager.SaveInCloudAndroid();
    }

    public string ReadFromFile(string filename, StorageCallback storageCallback)
    {
        return string.Empty;
    }

}
