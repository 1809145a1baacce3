using UnityEngine;

/// <summary>
/// A friend known to the backend: a player whose platform account is among the player's platform friends.
/// </summary>
public class Friend
{
    public string deviceId;
    public Platform platform;
    public string platformId;
    public string playerName;
    public string iconName;

    public Sprite GetProfileImageSprite()
    {
        return Resources.Load<Sprite>("sprites/icons/" + iconName);
    }
}
