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
        return DevUtils.IS_DRM_FREE ? "DRM FREE" : "DEMO";
    }

    public bool hasBoughtTheGame()
    {
        return false;
    }

    public void openTheReviewWindow()
    {
        Application.OpenURL("https://store.steampowered.com/recommended/recommendgame/429620");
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
        progression.progression = value;
        callback.success(progression.progression);
    }

    public void IncreaseGameState(string gameStat, int increment, SetGameStatCallback callback)
    {
        ConsoleAchievementProgression progression = PlayerModel.Instance.player.GetAchievementProgression("DR_" + gameStat);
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

    public string LoadFromCloud(string fileName)
    {
        return string.Empty;
    }

    public void SaveInCloud(string data, string fileName)
    {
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
        Debug.Log("demo share on : " + socialNetwork);
    }
}
