/*
 * Lazy singleton that picks the IPlatformServices implementation from DevUtils build flags and
 * platform checks the first time Instance is read. Demo, debug, screenshot and DRM-free builds
 * always get DemoPlatformServices. Other builds pick Android, iOS, Web, Steam, demo or PlayStation
 * services by platform. Some branches leave platformService null: standalone builds whose
 * buildTypeParams is SNAIL_STONES, and Xbox One or Switch outside the editor. In those cases every
 * later read of Instance builds a new manager and logs again. checkStatutIsUp reports whether a
 * service was assigned.
 */
using UnityEngine;

public class PlatformIntegrationManager
{
    private static PlatformIntegrationManager instance;

    public IPlatformServices platformService;

    public PlatformIntegrationManager()
    {
    }

    public static PlatformIntegrationManager Instance
    {
        get
        {
            // A manager without a service is treated like a missing instance, so a null service is
            // retried on every access instead of being cached.
            if (PlatformIntegrationManager.instance == null || PlatformIntegrationManager.instance.platformService == null)
            {
                Debug.LogError("initialize platform integration manager");
                PlatformIntegrationManager.instance = new PlatformIntegrationManager();
                if (!DevUtils.IS_DEMO && !DevUtils.IS_DEBUG && !DevUtils.IS_SCREENSHOT && !DevUtils.IS_DRM_FREE)
                {
                    if (DevUtils.isAndroid())
                    {
                        PlatformIntegrationManager.instance.platformService = new AndroidPlatformServices();
                    }
                    else if (DevUtils.isIOS())
                    {
                        PlatformIntegrationManager.instance.platformService = new IOSPlatformServices();
                    }
                    else if (DevUtils.isWeb())
                    {
                        PlatformIntegrationManager.instance.platformService = new WebPlatformServices();
                    }
                    else if (!DevUtils.isStandAlone() || DevUtils.buildTypeParams != BuildTypeParams.SNAIL_STONES)
                    {
                        if (DevUtils.isStandAlone())
                        {
                            Debug.LogError("platformService steam");
                            PlatformIntegrationManager.instance.platformService = new SteamPlatformServices();
                        }
                        else if ((!DevUtils.isPS4() || Application.isEditor) && (!DevUtils.isXBOXONE() || Application.isEditor) && (!DevUtils.isSwitch() || Application.isEditor))
                        {
                            Debug.LogError("not managed platform (or console in editor)");
                            PlatformIntegrationManager.instance.platformService = new DemoPlatformServices();
                        }
                        else if (DevUtils.isPS4())
                            PlatformIntegrationManager.instance.platformService = new PlaystationPlatformServices();
                    }
                    else
                    {
                        Debug.LogError("platformService stones");
                    }
                }
                else
                {
                    Debug.Log("platform service demo");
                    PlatformIntegrationManager.instance.platformService = new DemoPlatformServices();
                }
            }
            return PlatformIntegrationManager.instance;
        }
    }

    /// <summary>
    /// True only when the platform chosen by Instance produced a service.
    /// </summary>
    public bool checkStatutIsUp()
    {
        return !(this.platformService == null);
    }
}
