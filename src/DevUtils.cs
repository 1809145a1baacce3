/*
 * Holds the build switches and the platform checks. The build flags are compile-time constants
 * derived from buildType and buildTypeParams, so changing one of those two changes every flag at
 * once. The platform checks run at runtime from Application.platform, the connected input devices,
 * the screen size, the processor count and the current language. getCurrentPlatform combines both
 * kinds of check in a fixed order of priority.
 */
using System.Text;
using InControl;
using UnityEngine;

/// <summary>
/// Build constants (this is the production desktop build) and platform queries.
/// </summary>
public class DevUtils
{
    public const BuildType buildType = BuildType.PROD;
    public const BuildTypeParams buildTypeParams = BuildTypeParams.DEFAULT;

    /// <summary>
    /// Each IS_ flag is true only for its own build type, so with PROD all of them are false here.
    /// </summary>
    public const bool IS_DEBUG = buildType == BuildType.DEBUG;
    public const bool IS_DEMO = buildType == BuildType.DEMO;
    public const bool IS_DEMO_EVENT = buildType == BuildType.DEMO_EVENT;
    public const bool IS_BETA = buildType == BuildType.BETA;
    public const bool IS_SCREENSHOT = buildType == BuildType.SCREENSHOT;
    public const bool IS_DUNGEON_CREATOR_ONLY = buildType == BuildType.DUNGEON_CREATOR_TESTING;
    public const bool TESTFAIRY_VERSION = IS_BETA;

    public const bool IS_C2M_BUILD = buildTypeParams == BuildTypeParams.CONNECT_2_MEDIA;
    public const bool IS_F2P = buildTypeParams == BuildTypeParams.F2P;
    /// <summary>
    /// Two parameter values count as DRM-free, but only the Android one without network also
    /// restricts the network.
    /// </summary>
    public const bool IS_DRM_FREE = buildTypeParams == BuildTypeParams.DRM_FREE_HUMBLE || buildTypeParams == BuildTypeParams.DRM_FREE_ANDROID_NO_NETWORK;
    public const bool IS_NETWORK_RESTRICTED = buildTypeParams == BuildTypeParams.DRM_FREE_ANDROID_NO_NETWORK;
    public const bool IS_SOCIAL_NETWORK_RESTRICTED = buildTypeParams == BuildTypeParams.TAPTAP || buildTypeParams == BuildTypeParams.SNAIL_STONES;

    public const bool IS_ALL_SKINS_AVAILABLE = false;
    public const bool isPirateEnabled = true;
    public const bool isInfiniteDungeonEnabled = true;
    public const int numberOfDLCReleased = 3;
    public const bool CLOUD_ENABLED_ON_MOBILE = true;
    public const string DR_CLOUD_SAVE_NAME = "dr_cloud_save";
    public const string currentVersionNumber = "2.0.0";

    // client keys sent in the hashVersion header
    public const string STEAM_HASH = "steam-client";
    public const string WEB_HASH = "web-client";
    public const string DRM_FREE_HASH = "drm-free-client";
    public const string ANDROID_HASH = "android-client";
    public const string ANDROID_FREE_HASH = "android-free-client";
    public const string IOS_HASH = "ios-client";

    // the paid Android build checks its licence
    public static bool NEED_CHECK_LICENCE
    {
        // This is a property rather than a const because isAndroid is only known at runtime.
        get { return isAndroid() && !IS_F2P && !IS_DRM_FREE; }
    }

    public static bool isAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static bool isIOS()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public static bool isWeb()
    {
        return Application.platform == RuntimePlatform.WebGLPlayer;
    }

    public static bool isStandAlone()
    {
        // The editors count as standalone, so play mode in the editor takes the desktop branches.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.LinuxPlayer:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.LinuxEditor:
                return true;
        }
        return false;
    }

    public static bool isPS4()
    {
        return Application.platform == RuntimePlatform.PS4;
    }

    public static bool isXBOXONE()
    {
        return Application.platform == RuntimePlatform.XboxOne;
    }

    public static bool isSwitch()
    {
        return Application.platform == RuntimePlatform.Switch;
    }

    public static bool isMobile()
    {
        return isAndroid() || isIOS();
    }

    public static bool isConsole()
    {
        return isPS4() || isXBOXONE() || isSwitch();
    }

    // tablets have a squarer screen than phones
    public static bool isTablet()
    {
        float longSide = Mathf.Max(Screen.width, Screen.height);
        // The short side is floored at 1 to avoid a division by zero on a zero-sized screen.
        float shortSide = Mathf.Max(1, Mathf.Min(Screen.width, Screen.height));
        // Example: 2048 by 1536 gives about 1.33, which counts as a tablet, while 1920 by 1080
        // gives about 1.78, which counts as a phone.
        return isMobile() && longSide / shortSide < 1.6f;
    }

    public static bool isPowerfulDevice()
    {
        // Every non-mobile device counts as powerful; a mobile device needs at least 4 processors.
        return !isMobile() || SystemInfo.processorCount >= 4;
    }

    public static bool shouldUseSteam()
    {
        // This needs a desktop or editor player that is not a demo, debug, screenshot or DRM-free
        // build, and not the one excluded parameter value.
        return isStandAlone() && !IS_DEMO && !IS_DEBUG && !IS_SCREENSHOT && !IS_DRM_FREE && buildTypeParams != BuildTypeParams.SNAIL_STONES;
    }

    public static Platform getCurrentPlatform()
    {
        // The order matters: web comes first, and DRM-free is checked before standalone and
        // Android, so DRM-free desktop and Android builds both report DRM_FREE.
        if (isWeb()) return Platform.WEB;
        if (IS_DRM_FREE) return Platform.DRM_FREE;
        if (isStandAlone()) return Platform.STEAM;
        if (isAndroid()) return IS_F2P ? Platform.ANDROID_FREE : Platform.ANDROID;
        if (isIOS()) return Platform.IOS;
        return Platform.UNKNOWN;
    }

    public static bool hasAGamePad()
    {
        // Any device the InControl InputManager lists counts as a gamepad.
        return InputManager.Devices.Count > 0;
    }

    public static bool isInChinese()
    {
        // Matching on a substring covers any language name that contains "Chinese".
        return Strings.getCurrentLanguage().Contains("Chinese");
    }

    public static bool hasAnyHelpModalOpen()
    {
        // FindObjectOfType skips inactive objects by default, so a hidden HelpWindow does not
        // count.
        return Object.FindObjectOfType<HelpWindow>() != null;
    }

    // hides the item tooltips that are open
    public static void closeAllTooltips()
    {
        // Every ItemObject in the loaded scenes is searched on each call.
        foreach (ItemObject itemObject in Object.FindObjectsOfType<ItemObject>())
        {
            if (itemObject.itemDetailContainer != null)
            {
                itemObject.itemDetailContainer.SetActive(false);
            }
        }
    }

    // keeps letters, digits, spaces, '-' and '_'
    public static string RemoveSpecialCharacters(string text)
    {
        StringBuilder result = new StringBuilder();
        // A null text gives an empty string. char.IsLetterOrDigit keeps accented and non-Latin
        // letters. Example: "Hé!#1" becomes "Hé1".
        foreach (char c in text ?? "")
        {
            if (char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '_')
            {
                result.Append(c);
            }
        }
        return result.ToString();
    }
}
