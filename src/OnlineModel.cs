using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Online state kept for the session: the friend list last answered by the backend.
/// </summary>
public class OnlineModel
{
    private static OnlineModel instance;

    private FriendListObjects friendListInCache;

    public static OnlineModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new OnlineModel();
            }
            return instance;
        }
    }

    public FriendListObjects GetFriendListInCache()
    {
        return friendListInCache;
    }

    public void SaveFriendListInCache(FriendListObjects friendListObjects)
    {
        friendListInCache = friendListObjects;
    }

    public int GetNumberOfFriends()
    {
        return (friendListInCache == null || friendListInCache.friendList == null) ? 0 : friendListInCache.friendList.Count;
    }

    /// <summary>
    /// The platform ids of the player's platform friends (the platform answers at once).
    /// </summary>
    public List<string> GetPlatformIdList()
    {
        List<string> ids = new List<string>();
        PlatformIntegrationManager.Instance.platformService.GetFriendList(new PlayerFriendListCallback(
            friends => { foreach (PlatformFriend friend in friends) ids.Add(friend.platformId); },
            msg => Debug.Log("Error : " + msg)));
        return ids;
    }

    public Friend GetFriendInformationsFromID(string deviceId)
    {
        if (friendListInCache == null || friendListInCache.friendList == null)
        {
            return null;
        }
        return friendListInCache.friendList.Find(friend => friend.deviceId == deviceId);
    }
}
