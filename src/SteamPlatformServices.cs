/*
 * Maps the IPlatformServices calls onto Steamworks. Most methods first check
 * SteamManager.Initialized; without it they call the callback's error, log, or return an empty
 * string. IncreaseGameState reads a stat and hands the sum to SetGameStat, which writes the stat,
 * may unlock its achievement, then stores. A score submission waits for Steam, and the CallResult
 * is kept in a field until the answer comes.
 */
using System.Collections.Generic;
using System.Text;
using Steamworks;
using UnityEngine;

/// <summary>
/// Platform service of the desktop build, over Steamworks: the Steam user and friends, user stats and
/// achievements ("DR_" + stat), leaderboards, Steam Cloud files and the overlay. Every call needs
/// the Steam API started by SteamManager; without it the callbacks answer an error.
/// </summary>
public class SteamPlatformServices : IPlatformServices
{
    /// <summary>
    /// Error text that several methods send to callbacks or the log when Steam is not running.
    /// </summary>
    private const string NOT_INITIALIZED = "Steam not initialized";

    /// <summary>
    /// Holds the pending leaderboard search so its callback can run later; each new SubmitScore
    /// replaces it.
    /// </summary>
    private CallResult<LeaderboardFindResult_t> leaderboardFound;

    public SteamPlatformServices()
    {
    }

    public string GetPlatformName()
    {
        return "STEAM";
    }

    private void OpenPage(string url)
    {
        // Uses the Steam overlay when available and falls back to the system browser.
        if (SteamManager.Initialized)
        {
            SteamFriends.ActivateGameOverlayToWebPage(url);
        }
        else
        {
            Application.OpenURL(url);
        }
    }

    public void RefreshAndCheckStatut()
    {
        if (!SteamManager.Initialized)
        {
            Debug.LogError(NOT_INITIALIZED);
            return;
        }
        // Only sends the request; the stats arrive later through Steam callbacks.
        SteamUserStats.RequestCurrentStats();
    }

    public void GetPlayerInfos(PlayerInfosCallback callback)
    {
        if (!SteamManager.Initialized)
        {
            callback.error(NOT_INITIALIZED);
            return;
        }
        PlayerInfos playerInfos = new PlayerInfos();
        playerInfos.name = SteamFriends.GetPersonaName();
        // The 64-bit Steam id, written as a decimal string.
        playerInfos.platformId = SteamUser.GetSteamID().m_SteamID.ToString();
        callback.success(playerInfos);
    }

    public void GetFriendList(PlayerFriendListCallback callback)
    {
        if (!SteamManager.Initialized)
        {
            callback.error(NOT_INITIALIZED);
            return;
        }
        List<PlatformFriend> friends = new List<PlatformFriend>();
        // The immediate flag limits the count and the indexes to the user's regular friends, and
        // both calls must use the same flag.
        int count = SteamFriends.GetFriendCount(EFriendFlags.k_EFriendFlagImmediate);
        for (int i = 0; i < count; i++)
        {
            CSteamID id = SteamFriends.GetFriendByIndex(i, EFriendFlags.k_EFriendFlagImmediate);
            PlatformFriend friend = new PlatformFriend(id.m_SteamID.ToString());
            friend.name = SteamFriends.GetFriendPersonaName(id);
            // Any state other than offline, such as away or busy, counts as online.
            friend.status = SteamFriends.GetFriendPersonaState(id) == EPersonaState.k_EPersonaStateOffline ? PlatformFriend.StatusEnum.OFFLINE : PlatformFriend.StatusEnum.ONLINE;
            friends.Add(friend);
        }
        callback.success(friends);
    }

    public void SetGameStat(string gameStat, int value, SetGameStatCallback callback)
    {
        // SetStat returns false for a stat name Steam does not know.
        if (!SteamManager.Initialized || !SteamUserStats.SetStat(gameStat, value))
        {
            callback.error("can't write stat " + gameStat);
            return;
        }
        // The achievement of the stat is unlocked once the stat reaches its target.
        string achievement = "DR_" + gameStat;
        bool achieved;
        // Example: setting a stat to 50 when its achievement's target is 50 unlocks it. An
        // achievement that is already unlocked, or one Steam can't read, is skipped.
        if (value >= AchievementsMapper.getMaxNumberForAchievement(achievement) && SteamUserStats.GetAchievement(achievement, out achieved) && !achieved)
        {
            Debug.Log("unlock achievement : " + achievement);
            SteamUserStats.SetAchievement(achievement);
        }
        // StoreStats sends the new stat and any unlocked achievement to Steam.
        SteamUserStats.StoreStats();
        callback.success(value);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        int value;
        if (!SteamManager.Initialized || !SteamUserStats.GetStat(gameStat, out value))
        {
            callback.error("can't read stat " + gameStat);
            return;
        }
        // Read, add, then write: a stored 7 plus an increment of 3 writes 10.
        SetGameStat(gameStat, value + increment, callback);
    }

    /// <summary>
    /// The board is found (or created) by name, then the score is kept if it is the player's best.
    /// </summary>
    public void SubmitScore(string leaderboard, int highScore)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }
        // The board is created if it does not exist yet: sorted descending, shown as plain
        // numbers.
        SteamAPICall_t call = SteamUserStats.FindOrCreateLeaderboard(leaderboard, ELeaderboardSortMethod.k_ELeaderboardSortMethodDescending, ELeaderboardDisplayType.k_ELeaderboardDisplayTypeNumeric);
        leaderboardFound = CallResult<LeaderboardFindResult_t>.Create((LeaderboardFindResult_t result, bool failure) =>
        {
            if (failure || result.m_bLeaderboardFound == 0)
            {
                Debug.LogError("leaderboard not found : " + leaderboard);
                return;
            }
            Debug.Log("submit score " + leaderboard + " : " + highScore);
            // KeepBest leaves a higher score already stored unchanged.
            SteamUserStats.UploadLeaderboardScore(result.m_hSteamLeaderboard, ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest, highScore, null, 0);
        });
        leaderboardFound.Set(call);
    }

    public void ShowLeaderboard(string leaderboard)
    {
        // Opens the game's leaderboards page in the overlay or the browser.
        OpenPage("https://steamcommunity.com/stats/" + OwnershipChecker.APP_ID + "/leaderboards/");
    }

    public string LoadFromCloud(string fileName)
    {
        if (!SteamManager.Initialized || !SteamRemoteStorage.FileExists(fileName))
        {
            return string.Empty;
        }
        // The buffer is sized from the file size, and only the bytes actually read are decoded as
        // UTF-8.
        byte[] data = new byte[SteamRemoteStorage.GetFileSize(fileName)];
        int read = SteamRemoteStorage.FileRead(fileName, data, data.Length);
        return Encoding.UTF8.GetString(data, 0, read);
    }

    public void SaveInCloud(string data, string fileName)
    {
        if (SteamManager.Initialized)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            // Does nothing when Steam is not running.
            SteamRemoteStorage.FileWrite(fileName, bytes, bytes.Length);
        }
    }

    public string ReadFromFile(string filename, StorageCallback storageCallback)
    {
        string json = LoadFromCloud(filename);
        // Empty text counts as failure, whether Steam is not running, the file is missing or the
        // file is empty. The error callback may be null and is then skipped.
        if (json.Length > 0)
        {
            storageCallback.success();
        }
        else if (storageCallback.error != null)
        {
            storageCallback.error();
        }
        return json;
    }

}
