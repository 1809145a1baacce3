/// <summary>
/// Platform-neutral contract for player identity, friends, stats, leaderboards and cloud storage.
/// Results come back through the callback objects rather than return values, except the platform
/// name and file reads.
/// </summary>
public interface IPlatformServices
{
    void GetPlayerInfos(PlayerInfosCallback cb);

    void GetFriendList(PlayerFriendListCallback cb);

    string GetPlatformName();

    void RefreshAndCheckStatut();

    void SetGameStat(string gameStat, int value, SetGameStatCallback cb);

    void IncreaseGameState(string gameStat, int increment, SetGameStatCallback cb);

    void SubmitScore(string leaderboard, int highScore);

    void ShowLeaderboard(string leaderboard);

    void SaveInCloud(string data, string fileName);

    string ReadFromFile(string filename, StorageCallback storageCallback);
}
