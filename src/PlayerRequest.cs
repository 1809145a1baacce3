/*
 * Credentials sent by the services; fillWithOnlineProfile copies them from a profile, which must
 * be non-null.
 */
using UnityEngine;

public class PlayerRequest
{
    public string deviceId;
    public string secretKey;
    public Platform platform;

    public void fillWithOnlineProfile(OnlineProfile onlineProfile)
    {
        this.deviceId = onlineProfile.deviceId;
        this.secretKey = onlineProfile.secretKey;
        this.platform = onlineProfile.platform;
    }
}
