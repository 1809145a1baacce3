public enum BuildType
{
    DEBUG,
    DEMO,
    DEMO_EVENT,
    BETA,
    SCREENSHOT,
    DUNGEON_CREATOR_TESTING,
    PROD
}

public enum BuildTypeParams
{
    DEFAULT,
    CONNECT_2_MEDIA,
    DRM_FREE_ANDROID_NO_NETWORK,
    F2P,
    VANILLA,
    TAPTAP,
    SNAIL_STONES,
    DRM_FREE_HUMBLE
}

/// <summary>
/// Numbers are set explicitly, so reordering members keeps each platform's value.
/// </summary>
public enum Platform
{
    UNKNOWN = 0,
    STEAM = 1,
    ANDROID = 2, //Used for PAID Android Build
    IOS = 3,
    WP = 4,
    ANDROID_FREE = 5, //Used for FREE Android builds
    WEB = 6,
    DRM_FREE = 10,
}
