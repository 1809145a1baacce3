// Stand-in for Stan's Assets iOS Native (Game Center, saved games, pop-ups, utility): nobody is signed in to Game Center, so there is no cloud save.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public class GK_Player
{
    public string Id;
    public string Alias;
}

public static class GameCenterManager
{
    public static bool IsInitialized { get; private set; }
    public static GK_Player Player { get; private set; }
    public static readonly Dictionary<string, float> achievements = new Dictionary<string, float>();
    public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    /// <summary>There is no Game Center on this machine: the player stays signed out.</summary>
    public static void Init()
    {
        if (!IsInitialized) Debug.Log("[Game Center] authentication failed: no player signed in");
    }

    /// <summary>Test hook: a player is signed in. No game code calls this.</summary>
    public static void TestSignIn(string playerId, string alias)
    {
        Player = new GK_Player { Id = playerId, Alias = alias };
        IsInitialized = true;
    }

    public static void SubmitAchievement(float percent, string achievementId)
    {
        if (!IsInitialized) return;
        float before;
        achievements.TryGetValue(achievementId, out before);
        achievements[achievementId] = Math.Max(before, percent);
        Debug.Log("[Game Center] achievement " + achievementId + ": " + percent + "%");
    }
    public static void ReportScore(long score, string leaderboardId)
    {
        if (!IsInitialized) return;
        long best;
        // Keeps the highest score in this stub; a Game Center leaderboard can sort low to high and
        // then keeps the lowest.
        if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
        Debug.Log("[Game Center] leaderboard " + leaderboardId + ": score " + score);
    }
    public static void ShowLeaderboard(string leaderboardId) { Debug.Log("[Game Center] show leaderboard " + leaderboardId); }
}

public class GK_SavedGame
{
    public string Name;
    public byte[] Data;
    public event Action<GK_SaveDataLoaded> ActionDataLoaded;

    public void LoadData()
    {
        EngineLoop.Schedule(0f, () => { if (ActionDataLoaded != null) ActionDataLoaded(new GK_SaveDataLoaded { SavedGame = this }); });
    }
}

public class GK_FetchResult : Result
{
    public List<GK_SavedGame> SavedGames = new List<GK_SavedGame>();
    public GK_FetchResult(Error error) : base(error) { }
}
public class GK_SaveDataLoaded : Result
{
    public GK_SavedGame SavedGame;
}
public class GK_SavesResolveResult : Result
{
    public List<GK_SavedGame> SavedGames = new List<GK_SavedGame>();
}

/// <summary>Game Center saved games of the signed-in player, in memory; each call answers on a later frame.</summary>
public class ISN_GameSaves : Singleton<ISN_GameSaves>
{
    public static event Action<GK_FetchResult> ActionSavesFetched;
    /// <summary>
    /// Kept only in memory, so saves are gone when the app quits; Game Center stores saved games in
    /// the player's iCloud.
    /// </summary>
    static readonly Dictionary<string, GK_SavedGame> saves = new Dictionary<string, GK_SavedGame>();

    public void FetchSavedGames()
    {
        var result = new GK_FetchResult(GameCenterManager.IsInitialized ? null : new Error(6, "The local player is not authenticated"));
        if (result.IsSucceeded) result.SavedGames.AddRange(saves.Values);
        EngineLoop.Schedule(0f, () => { if (ActionSavesFetched != null) ActionSavesFetched(result); });
    }

    public void SaveGame(byte[] data, string name)
    {
        if (!GameCenterManager.IsInitialized) return;
        saves[name] = new GK_SavedGame { Name = name, Data = data };
        Debug.Log("[Game Center] saved game " + name + " (" + data.Length + " bytes)");
    }
}

public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message) { Debug.Log("[iOS pop-up] " + title + ": " + message); }
}
