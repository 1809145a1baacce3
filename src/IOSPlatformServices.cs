using System.Collections.Generic;
using System.Text;
using SA.Common.Pattern;
using UnityEngine;

/// <summary>
/// Platform service of iOS builds, over Game Center (Stan's Assets): the signed-in player,
/// achievements reported in percent of their target (MobileAchievementsMapper), leaderboards and
/// Game Center saved games. Stat counts are kept in the player's save ("DR_" + stat).
/// </summary>
public class IOSPlatformServices : IPlatformServices
{
    public IOSPlatformServices()
    {
    }

    public string GetPlatformName()
    {
        return "IOS";
    }

    public bool hasBoughtTheGame()
    {
        return false;
    }

    public void openTheReviewWindow()
    {
        IOSNativeUtility.RedirectToAppStoreRatingPage();
    }

    public void RefreshAndCheckStatut()
    {
        if (!GameCenterManager.IsInitialized)
        {
            GameCenterManager.Init();
        }
    }

    /// <summary>
    /// The Game Center player when signed in; otherwise a player of this install.
    /// </summary>
    public void GetPlayerInfos(PlayerInfosCallback callback)
    {
        PlayerInfos playerInfos = new PlayerInfos();
        if (GameCenterManager.IsInitialized && GameCenterManager.Player != null)
        {
            playerInfos.name = GameCenterManager.Player.Alias;
            playerInfos.platformId = GameCenterManager.Player.Id;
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
        PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat).progression = value;
        ReportAchievements(gameStat, value);
        callback.success(value);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
        progression.progression += increment;
        ReportAchievements(gameStat, progression.progression);
        callback.success(progression.progression);
    }

    private void ReportAchievements(string gameStat, int value)
    {
        if (!GameCenterManager.IsInitialized)
        {
            return;
        }
        foreach (string id in MobileAchievementsMapper.getiOSAchievementIdForGameStat(gameStat))
        {
            GameCenterManager.SubmitAchievement(Mathf.Min(100f, value * 100f / MobileAchievementsMapper.getMaxNumberForAchievement(id)), id);
        }
    }

    public void SubmitScore(string leaderboard, int highScore)
    {
        if (GameCenterManager.IsInitialized)
        {
            GameCenterManager.ReportScore(highScore, leaderboard);
        }
    }

    public void ShowLeaderboard(string leaderboard)
    {
        if (GameCenterManager.IsInitialized)
        {
            GameCenterManager.ShowLeaderboard(leaderboard);
        }
    }

    /// <summary>
    /// The saved game is read asynchronously by MobileCloudManager.LoadFromCloud; nothing is returned here.
    /// </summary>
    public string LoadFromCloud(string fileName)
    {
        return string.Empty;
    }

    /// <summary>
    /// Writes the data as the Game Center saved game of that name (UTF-8, read back by MobileCloudManager).
    /// </summary>
    public void SaveInCloud(string data, string fileName)
    {
        if (GameCenterManager.IsInitialized)
        {
            Singleton<ISN_GameSaves>.Instance.SaveGame(Encoding.UTF8.GetBytes(data), fileName);
        }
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
