// Stand-in for the Steamworks.NET SDK (SteamUserStats, SteamRemoteStorage): stats, achievements and leaderboards in memory, cloud files on disk.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static readonly Dictionary<string, int> stats = new Dictionary<string, int>();
        static readonly HashSet<string> achievements = new HashSet<string>();
        static readonly List<string> boards = new List<string>();
        static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        /// <summary>
        /// Stats come from no server and no UserStatsReceived_t callback follows, unlike
        /// Steamworks; the return value only reflects whether SteamAPI.Init has run.
        /// </summary>
        public static bool RequestCurrentStats() { return SteamAPI.IsInitialized; }
        public static bool GetStat(string pchName, out int pData)
        {
            stats.TryGetValue(pchName, out pData);
            return SteamAPI.IsInitialized;
        }
        public static bool SetStat(string pchName, int nData)
        {
            if (!SteamAPI.IsInitialized) return false;
            stats[pchName] = nData;
            return true;
        }
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achievements.Contains(pchName);
            return SteamAPI.IsInitialized;
        }
        public static bool SetAchievement(string pchName)
        {
            if (!SteamAPI.IsInitialized) return false;
            if (achievements.Add(pchName)) Debug.Log("[Steam] achievement unlocked: " + pchName);
            return true;
        }
        /// <summary>
        /// Nothing is uploaded and no UserStatsStored_t callback is raised here, so stats and
        /// achievements last only until the process ends.
        /// </summary>
        public static bool StoreStats() { return SteamAPI.IsInitialized; }

        public static SteamAPICall_t FindOrCreateLeaderboard(string pchLeaderboardName, ELeaderboardSortMethod eLeaderboardSortMethod, ELeaderboardDisplayType eLeaderboardDisplayType)
        {
            if (!boards.Contains(pchLeaderboardName)) boards.Add(pchLeaderboardName);
            var found = new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t((ulong)boards.IndexOf(pchLeaderboardName) + 1), m_bLeaderboardFound = 1 };
            return SteamAPI.Answer(found);
        }
        public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
        {
            int index = (int)hSteamLeaderboard.m_SteamLeaderboard - 1;
            if (index < 0 || index >= boards.Count) return new SteamAPICall_t(0);
            string board = boards[index];
            int best;
            if (eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate || !scores.TryGetValue(board, out best) || nScore > best)
                scores[board] = nScore;
            Debug.Log("[Steam] leaderboard " + board + ": score " + scores[board]);
            // The call result carries null rather than a LeaderboardScoreUploaded_t as Steamworks
            // sends.
            return SteamAPI.Answer(null);
        }
    }

    /// <summary>Steam Cloud files of the local player, kept in a folder under persistentDataPath.</summary>
    public static class SteamRemoteStorage
    {
        static string PathOf(string file)
        {
            string dir = Path.Combine(Application.persistentDataPath, "steamcloud", SteamUser.LOCAL_STEAM_ID.ToString());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, Path.GetFileName(file));
        }
        public static bool FileExists(string pchFile) { return File.Exists(PathOf(pchFile)); }
        public static int GetFileSize(string pchFile) { return FileExists(pchFile) ? (int)new FileInfo(PathOf(pchFile)).Length : 0; }
        public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
        {
            if (!FileExists(pchFile)) return 0;
            byte[] bytes = File.ReadAllBytes(PathOf(pchFile));
            int n = System.Math.Min(System.Math.Min(bytes.Length, cubDataToRead), pvData.Length);
            System.Array.Copy(bytes, pvData, n);
            return n;
        }
        public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
        {
            if (!SteamAPI.IsInitialized || cubData < 0 || cubData > pvData.Length) return false;
            byte[] bytes = new byte[cubData];
            System.Array.Copy(pvData, bytes, cubData);
            File.WriteAllBytes(PathOf(pchFile), bytes);
            return true;
        }
    }
}
