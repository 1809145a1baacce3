/// <summary>
/// One implementation per platform, chosen in PlatformIntegrationManager; results come back through
/// the callback objects rather than return values.
/// </summary>
public interface IPlatformServices
{
    void GetPlayerInfos(PlayerInfosCallback cb);

    void GetFriendList(PlayerFriendListCallback cb);

    string GetPlatformName();

    bool hasBoughtTheGame();

    void openTheReviewWindow();

    void RefreshAndCheckStatut();

    UnityEngine.Sprite GetPlayerIcon(string platformId);

    void GetGameStat(string gameStat, GetGameStatCallback cb);

    void SetGameStat(string gameStat, int value, SetGameStatCallback cb);

    void IncreaseGameState(string gameStat, int increment, SetGameStatCallback cb);

    void SubmitScore(string leaderboard, int highScore);

    void ShowLeaderboard(string leaderboard);

    string LoadFromCloud(string fileName);

    void SaveInCloud(string data, string fileName);

    string ReadFromFile(string filename, StorageCallback storageCallback);

    void SaveInFile(string json, string fileName, StorageCallback storageCallback);

    void CreateItem(CreateItemCallback cb);

    void UpdateItem(UpdateItemCallback cb, ulong itemId, string patchNotes, string content, string preview, string title, string description, System.Collections.Generic.List<string> tagList, string language);

    void QueryItems(UpdateItemCallback cb);

    System.Collections.Generic.List<ulong> GetItemsSubscribed();

    InstallInfos GetInstallInfosForItem(ulong itemId);

    void VoteForItem(ulong itemId, bool voteUp);

    void GetVoteForItem(ulong itemId, GetUserVoteCallback cb);

    void InvitePeopleOnFacebook();

    bool IsScreenshotAvailableOnSocialNetwork(SocialNetworkType socialNetwork);

    void ShareOnSocialNetwork(SocialNetworkType socialNetwork, string text, string url, UnityEngine.Texture2D texture);
}
