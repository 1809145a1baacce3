// Stand-in for the Steamworks.NET SDK (SteamAPI, handles, call results): Steam starts locally, with no network.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        static readonly Dictionary<ulong, object> finished = new Dictionary<ulong, object>();
        internal static readonly List<CallResult> waiting = new List<CallResult>();
        static ulong nextCall = 1;
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// Init always returns true without a running Steam client, unlike Steamworks, where
        /// SteamAPI.Init returns false when Steam is not running.
        /// </summary>
        public static bool Init() { IsInitialized = true; UnityEngine.Debug.Log("[Steam] API started, signed in as " + SteamFriends.GetPersonaName()); return true; }
        public static void Shutdown() { IsInitialized = false; }

        /// <summary>Hands the finished asynchronous calls to their CallResult (SteamManager calls this every frame).</summary>
        public static void RunCallbacks()
        {
            foreach (CallResult r in waiting.ToArray())
            {
                object result;
                if (!finished.TryGetValue(r.handle, out result)) continue;
                waiting.Remove(r);
                finished.Remove(r.handle);
                r.Dispatch(result);
            }
        }
        /// <summary>An asynchronous call whose result is ready at the next RunCallbacks.</summary>
        internal static SteamAPICall_t Answer(object result)
        {
            var call = new SteamAPICall_t(nextCall++);
            finished[call.m_SteamAPICall] = result;
            return call;
        }
    }

    public abstract class CallResult
    {
        internal ulong handle;
        internal abstract void Dispatch(object result);
    }

    public sealed class CallResult<T> : CallResult
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);
        APIDispatchDelegate func;

        public static CallResult<T> Create(APIDispatchDelegate func = null) { return new CallResult<T> { func = func }; }
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null) this.func = func;
            SteamAPI.waiting.Remove(this);
            handle = hAPICall.m_SteamAPICall;
            if (handle != 0) SteamAPI.waiting.Add(this);
        }
        public bool IsActive() { return SteamAPI.waiting.Contains(this); }
        public void Cancel() { SteamAPI.waiting.Remove(this); }
        /// <summary>
        /// The bIOFailure argument is always false in this stub, while the real CallResult passes
        /// true when the call failed.
        /// </summary>
        internal override void Dispatch(object result) { if (func != null) func((T)result, false); }
    }

    public struct SteamAPICall_t
    {
        public ulong m_SteamAPICall;
        public SteamAPICall_t(ulong value) { m_SteamAPICall = value; }
    }
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
        public override string ToString() { return m_AppId.ToString(); }
    }
    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public override string ToString() { return m_SteamID.ToString(); }
    }
    public struct SteamLeaderboard_t
    {
        public ulong m_SteamLeaderboard;
        public SteamLeaderboard_t(ulong value) { m_SteamLeaderboard = value; }
    }
    public struct LeaderboardFindResult_t
    {
        public SteamLeaderboard_t m_hSteamLeaderboard;
        public byte m_bLeaderboardFound;
    }

    public enum EFriendFlags { k_EFriendFlagNone = 0, k_EFriendFlagImmediate = 4, k_EFriendFlagAll = 0xFFFF }
    public enum EPersonaState { k_EPersonaStateOffline = 0, k_EPersonaStateOnline = 1 }
    public enum EOverlayToStoreFlag { k_EOverlayToStoreFlag_None = 0, k_EOverlayToStoreFlag_AddToCart = 1, k_EOverlayToStoreFlag_AddToCartAndShow = 2 }
    public enum ELeaderboardSortMethod { k_ELeaderboardSortMethodNone = 0, k_ELeaderboardSortMethodAscending = 1, k_ELeaderboardSortMethodDescending = 2 }
    public enum ELeaderboardDisplayType { k_ELeaderboardDisplayTypeNone = 0, k_ELeaderboardDisplayTypeNumeric = 1 }
    public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodNone = 0, k_ELeaderboardUploadScoreMethodKeepBest = 1, k_ELeaderboardUploadScoreMethodForceUpdate = 2 }
}
