/*
 * Holds the player's server account and fills in its credentials before a post.
 */
using System;
using UnityEngine;

/// <summary>
/// The player's account on the game server.
/// </summary>
public class OnlineProfile
{
    public string deviceId;
    public string secretKey;
    public Platform platform;
    public string playerName;
    public string iconName;
    public string platformId;
    public bool savedOnline;

    // fills the credentials sent with every request
    public void prepareOnlineProfileToPost()
    {
        // Each id is created only when empty and then kept, so the account stays the same across
        // posts as long as the profile is saved with the player.
        if (string.IsNullOrEmpty(deviceId))
        {
            deviceId = Guid.NewGuid().ToString();
        }
        if (string.IsNullOrEmpty(secretKey))
        {
            // Format "N" gives 32 hex digits with no hyphens.
            secretKey = Guid.NewGuid().ToString("N");
        }
        platform = DevUtils.getCurrentPlatform();
    }

    public string getPlatformId()
    {
        return platformId;
    }

    public Sprite GetProfileImageSprite()
    {
        return Resources.Load<Sprite>("sprites/icons/" + iconName);
    }
}
