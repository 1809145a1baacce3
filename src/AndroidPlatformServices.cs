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

    private static bool IsConnected()
    {
        return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
    }

    public string GetPlatformName()
    {
        return DevUtils.IS_F2P ? "ANDROID_FREE" : "ANDROID";
    }

    public bool hasBoughtTheGame()
    {
        return false;
    }

    public void openTheReviewWindow()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void RefreshAndCheckStatut()
    {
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
        if (IsConnected() && GooglePlayManager.Instance.player != null)
        {
            playerInfos.name = GooglePlayManager.Instance.player.name;
            playerInfos.platformId = GooglePlayManager.Instance.player.playerId;
        }
        else
        {
            playerInfos.name = "Player";
            playerInfos.platformId = UUIDGenerator.GetUniqueID();
        }
        callback.success(playerInfos);
    }

    public Sprite GetPlayerIcon(string platformId)
    {
        return null;
    }

    public void GetFriendList(PlayerFriendListCallback callback)
    {
        callback.success(new List<PlatformFriend>());
    }

    public void GetGameStat(string gameStat, GetGameStatCallback callback)
    {
        callback.success(PlayerModel.Instance.player.GetProgressionOfAchievement("DR_" + gameStat));
    }

    public void SetGameStat(string gameStat, int value, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        int increment = value - progression.progression;
        progression.progression = value;
        ReportAchievements(gameStat, progression, increment);
        callback.success(value);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        progression.progression += increment;
        ReportAchievements(gameStat, progression, increment);
        callback.success(progression.progression);
    }

    /// <summary>
    /// Incremental achievements take the steps; one-shot ones are unlocked once the target is reached.
    /// </summary>
    private void ReportAchievements(string gameStat, ConsoleAchievementProgression progression, int increment)
    {
        if (!IsConnected() || increment <= 0)
        {
            return;
        }
        foreach (string id in MobileAchievementsMapper.getAndroidAchievementIdForGameStat(gameStat))
        {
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

    /// <summary>
    /// The saved game is read asynchronously by MobileCloudManager.LoadFromCloud; nothing is returned here.
    /// </summary>
    public string LoadFromCloud(string fileName)
    {
        return string.Empty;
    }

    public void SaveInCloud(string data, string fileName)
    {
        MobileCloudManager.SaveInCloudAndroid();
    }

    public string ReadFromFile(string filename, StorageCallback storageCallback)
    {
        return string.Empty;
    }

    public void SaveInFile(string json, string fileName, StorageCallback storageCallback)
    {
    }

    public void CreateItem(CreateItemCallback callback)
    {
    }

    public void UpdateItem(UpdateItemCallback callback, ulong itemId, string patchNotes, string content, string preview, string title, string description, List<string> tagList, string language)
    {
    }

    public void QueryItems(UpdateItemCallback callback)
    {
    }

    public List<ulong> GetItemsSubscribed()
    {
        return new List<ulong>();
    }

    public InstallInfos GetInstallInfosForItem(ulong itemId)
    {
        return new InstallInfos();
    }

    public void VoteForItem(ulong itemId, bool voteUp)
    {
    }

    public void GetVoteForItem(ulong itemId, GetUserVoteCallback callback)
    {
    }

    public void InvitePeopleOnFacebook()
    {
    }

    public bool IsScreenshotAvailableOnSocialNetwork(SocialNetworkType socialNetwork)
    {
        return false;
    }

    public void ShareOnSocialNetwork(SocialNetworkType socialNetwork, string text, string url, Texture2D texture)
    {
        Debug.Log("share on : " + socialNetwork);
    }
}
