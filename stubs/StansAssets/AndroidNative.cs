// Stand-in for Stan's Assets Android Native (AN_LicenseManager, AndroidNativeSettings): the licence server always refuses.
using System;
using SA.Common.Pattern;
using UnityEngine;

public enum AN_LicenseStatusCode { Allow, Dont_Allow, Error }
public enum AN_LicenseErrorCode { NONE, INVALID_PACKAGE_NAME, NON_MATCHING_UID, NOT_MARKET_MANAGED, CHECK_IN_PROGRESS, INVALID_PUBLIC_KEY, MISSING_PERMISSION }

public class AN_LicenseRequestResult
{
    public AN_LicenseStatusCode Status;
    public AN_LicenseErrorCode Error;
}

public class AN_LicenseManager : Singleton<AN_LicenseManager>
{
    public static event Action<AN_LicenseRequestResult> OnLicenseRequestResult;

    /// <summary>Answers on a later frame, as the licence service does: the licence is refused (no key, no bypass).</summary>
    public void StartLicenseRequest(string base64PublicKey)
    {
        EngineLoop.Schedule(0f, () =>
        {
            Debug.Log("[Android licence] the licence server refuses this copy");
            if (OnLicenseRequestResult != null)
                OnLicenseRequestResult(new AN_LicenseRequestResult { Status = AN_LicenseStatusCode.Dont_Allow, Error = AN_LicenseErrorCode.NONE });
        });
    }
}

public class AndroidNativeSettings
{
    public static readonly AndroidNativeSettings Instance = new AndroidNativeSettings();
    public string base64EncodedPublicKey = "";
}
