/*
 * Runs license and ownership checks for Android and Steam. CheckAndroidLicense registers
 * LicenseRequestResult and starts a request using the public key from the native settings. The
 * result handler clears the player's isOnHackedVersion flag when the license is allowed or the
 * build is DRM-free; other outcomes are reported to analytics. The Steam check gets the player's
 * id from the platform service and queries the owned-games API in a coroutine.
 */
using System;
using UnityEngine;
using SA.Common.Models;

namespace VelvaLix {
    public class LicenseChecking
    {
        public static void CheckAndroidLicense()
        {
            Debug.Log("let's check licence");
            try
            {
                AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
                AN_LicenseManager.Instance.StartLicenseRequest(AndroidNativeSettings.Instance.base64EncodedPublicKey);
            }
            catch (Exception)
            {
                // If starting the request throws, the player is treated as not being on a hacked
                // version.
                PlayerModel.Instance.player.isOnHackedVersion = false;
            }
        }
        static void LicenseRequestResult(AN_LicenseRequestResult result)
        {
            Debug.Log("LicenseRequestResult = " + result.Status + " error : " + result.Error);
            if (result.Status == AN_LicenseStatusCode.Allow || DevUtils.IS_DRM_FREE)
            {
                if (result.Status == AN_LicenseStatusCode.Allow)
                {
                    DRAnalyticsUtils.SendAnalytics("ANDROID_LICENSE_VALIDATED", new System.Collections.Generic.Dictionary<string, object> () { { "result","Application license is allow : " } });
                }
                PlayerModel.Instance.player.isOnHackedVersion = false;
            }
            else
            {
                // These two error codes send a warning event and clear the flag, just as an
                // allowed license does.
                if (result.Error == AN_LicenseErrorCode.NOT_MARKET_MANAGED || result.Error == AN_LicenseErrorCode.INVALID_PACKAGE_NAME)
                {
                    DRAnalyticsUtils.SendAnalytics("ANDROID_LICENSE_WARNING", new System.Collections.Generic.Dictionary<string, object> () { { "result","Application license don't allow : " + result.Error } });
                    PlayerModel.Instance.player.isOnHackedVersion = false;
                }
                else
                {
                    // In a build that is not DRM-free, a refused or failed check saves the player
                    // and sends an error event, leaving isOnHackedVersion as it was. Any other
                    // status does nothing.
                    if (result.Status == AN_LicenseStatusCode.Dont_Allow)
                    {
                        if (!DevUtils.IS_DRM_FREE)
                        {
                            Debug.Log("define has hacked");
                            PlayerModel.Instance.player.Save();
                            DRAnalyticsUtils.SendAnalytics("ANDROID_LICENSE_ERROR_2", new System.Collections.Generic.Dictionary<string, object> () { { "result","Application license don't allow : " + result.Error } });
                        }
                    }
                    else
                    {
                        if (result.Status == AN_LicenseStatusCode.Error)
                        {
                            if (!DevUtils.IS_DRM_FREE)
                            {
                                PlayerModel.Instance.player.Save();
                                DRAnalyticsUtils.SendAnalytics("ANDROID_LICENSE_ERROR_2", new System.Collections.Generic.Dictionary<string, object> () { { "result","Application license error : " + result.Error } });
                            }
                        }
                    }

                }

            }
        }

		public static void CheckSteamLicense(MonoBehaviour monoBehaviour, InfoContainer infoContainer, Action showBuyTheGame)
		{
			PlatformIntegrationManager.Instance.platformService.GetPlayerInfos(new PlayerInfosCallback( 
				delegate(PlayerInfos playerInfos) {
					// Only teams with more than one warrior are checked, so a team of one skips
					// the query.
					if(PlayerModel.Instance.team.warriorList.Count > 1)
					{
						string steamID = playerInfos.platformId;
						string url = "https://api.steampowered.com/IPlayerService/GetOwnedGames/v0001/?key=YOUR_STEAM_WEB_API_KEY&steamid=" + steamID;
						Debug.LogError("check if player has bought the game : " + steamID);
						WWW www = new WWW(url);
						// The coroutine runs on the caller's MonoBehaviour, and showBuyTheGame is
						// passed on to OwnershipChecker.
						monoBehaviour.StartCoroutine(OwnershipChecker.checkHasTheGameInPublicProfile(www, showBuyTheGame));
					}
				},
				delegate(string msg) {
					Debug.Log("Error : " + msg);
					// The failure notice is shown only in builds that use Steam.
					if(DevUtils.shouldUseSteam())
					{
						infoContainer.showInfo("Steam not initialized !");
					}
				}));
		}


    }
}
