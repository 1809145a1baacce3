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

    public void GetFriendList(PlayerFriendListCallback callback)
    {
        callback.success(new List<PlatformFriend>());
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

}
