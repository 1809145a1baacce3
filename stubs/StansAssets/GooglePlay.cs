// Stand-in for Stan's Assets Android Native Google Play services (connection, player, achievements, saved games): nobody is signed in, so there is no cloud save.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_CONNECTED, STATE_CONNECTING, STATE_DISCONNECTED }

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
    public static GPConnectionState State = GPConnectionState.STATE_UNCONFIGURED;
    public bool IsConnected { get { return State == GPConnectionState.STATE_CONNECTED; } }

    /// <summary>There are no Google Play services on this machine: the sign-in does not happen.</summary>
    public void Connect()
    {
        if (IsConnected) return;
        State = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("[Google Play] sign-in unavailable: not connected");
    }

    /// <summary>Test hook: a player is signed in. No game code calls this.</summary>
    public static void TestSignIn(string playerId, string name)
    {
        GooglePlayManager.Instance.player = new GP_Player { playerId = playerId, name = name };
        State = GPConnectionState.STATE_CONNECTED;
    }
}

public class GP_Player
{
    public string playerId;
    public string name;
}

/// <summary>Achievements and scores of the signed-in player, kept in memory.</summary>
public class GooglePlayManager : Singleton<GooglePlayManager>
{
    public GP_Player player;
    public readonly HashSet<string> unlocked = new HashSet<string>();
    public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
    public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

    public void UnlockAchievementById(string achievementId)
    {
        if (!GooglePlayConnection.Instance.IsConnected) return;
        if (unlocked.Add(achievementId)) Debug.Log("[Google Play] achievement unlocked: " + achievementId);
    }
    public void IncrementAchievementById(string achievementId, int numsteps)
    {
        if (!GooglePlayConnection.Instance.IsConnected) return;
        int steps;
        achievementSteps.TryGetValue(achievementId, out steps);
        // Steps add up without limit and never unlock the achievement in this stub; Google Play
        // stops at the achievement's total steps and unlocks it on reaching them.
        achievementSteps[achievementId] = steps + numsteps;
        Debug.Log("[Google Play] achievement " + achievementId + " +" + numsteps);
    }
    public void SubmitScore(string leaderboardName, long score)
    {
        if (!GooglePlayConnection.Instance.IsConnected) return;
        long best;
        if (!scores.TryGetValue(leaderboardName, out best) || score > best) scores[leaderboardName] = score;
        Debug.Log("[Google Play] leaderboard " + leaderboardName + ": score " + score);
    }
    public void ShowLeaderBoard(string leaderboardName) { Debug.Log("[Google Play] show leaderboard " + leaderboardName); }
}

public class GP_SnapshotMeta
{
    public string Title;
    public string Description;
    public long PlayedTime;
}

public class GP_Snapshot
{
    public GP_SnapshotMeta meta = new GP_SnapshotMeta();
    public string stringData;
}

public class GP_SpanshotLoadResult : Result
{
    public GP_Snapshot Snapshot;
    public string Message;
    public GP_SpanshotLoadResult(GP_Snapshot snapshot, string failure) : base(failure == null ? null : new Error(4, failure))
    {
        Snapshot = snapshot;
        Message = failure ?? "Success";
    }
}

public class GP_SnapshotConflict
{
    public GP_Snapshot Snapshot, ConflictingSnapshot;
    public void Resolve(GP_Snapshot snapshot) { GooglePlaySavedGamesManager.Keep(snapshot); }
}

/// <summary>Saved games of the signed-in player, in memory; each call answers on a later frame through its event.</summary>
public class GooglePlaySavedGamesManager : Singleton<GooglePlaySavedGamesManager>
{
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded, ActionGameSaveResult;
    /// <summary>
    /// Nothing in this stub raises ActionConflict, whereas Google Play reports a conflict when two
    /// saves of one snapshot diverge.
    /// </summary>
    public static event Action<GP_SnapshotConflict> ActionConflict;
    /// <summary>
    /// Kept only in memory, so snapshots are gone when the app quits; Google Play keeps them on its
    /// servers.
    /// </summary>
    static readonly Dictionary<string, GP_Snapshot> snapshots = new Dictionary<string, GP_Snapshot>();

    internal static void Keep(GP_Snapshot snapshot) { snapshots[snapshot.meta.Title] = snapshot; }

    public void LoadSpanshotByName(string name)
    {
        GP_Snapshot snapshot = null;
        string failure = !GooglePlayConnection.Instance.IsConnected ? "not signed in" : snapshots.TryGetValue(name, out snapshot) ? null : "no snapshot named " + name;
        EngineLoop.Schedule(0f, () => { if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(new GP_SpanshotLoadResult(snapshot, failure)); });
    }

    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData, long PlayedTime)
    {
        GP_Snapshot snapshot = null;
        if (GooglePlayConnection.Instance.IsConnected)
        {
            snapshot = new GP_Snapshot { stringData = spanshotData, meta = new GP_SnapshotMeta { Title = name, Description = description, PlayedTime = PlayedTime } };
            Keep(snapshot);
        }
        EngineLoop.Schedule(0f, () => { if (ActionGameSaveResult != null) ActionGameSaveResult(new GP_SpanshotLoadResult(snapshot, snapshot == null ? "not signed in" : null)); });
    }
}
