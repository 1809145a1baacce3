// Stand-in for the Steamworks.NET SDK (SteamUser, SteamFriends, SteamApps): a local player with no friends who owns nothing.
using UnityEngine;

namespace Steamworks
{
    public static class SteamUser
    {
        /// <summary>The local player's fixed 64-bit id (an individual account in the public universe).</summary>
        public const ulong LOCAL_STEAM_ID = 76561197961265729UL;
        public static CSteamID GetSteamID() { return new CSteamID(LOCAL_STEAM_ID); }
    }

    public static class SteamFriends
    {
        public const string LOCAL_PERSONA = "Local Player";
        public static string GetPersonaName() { return LOCAL_PERSONA; }
        public static int GetFriendCount(EFriendFlags iFriendFlags) { return 0; }
        public static CSteamID GetFriendByIndex(int iFriend, EFriendFlags iFriendFlags) { return new CSteamID(0); }
        public static string GetFriendPersonaName(CSteamID steamIDFriend) { return ""; }
        public static EPersonaState GetFriendPersonaState(CSteamID steamIDFriend) { return EPersonaState.k_EPersonaStateOffline; }

        // The overlay only logs: nothing is shown and nothing is bought.
        public static void ActivateGameOverlayToStore(AppId_t nAppID, EOverlayToStoreFlag eFlag)
        {
            Debug.Log("[Steam] overlay to store page of app " + nAppID + " (" + eFlag + ")");
        }
        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            Debug.Log("[Steam] overlay to web page " + pchURL);
        }
    }
}
