/*
 * Decides at startup whether the Steam component stays active. On mobile, console or builds where
 * DevUtils says Steam is not wanted, it destroys the required SteamManager. Otherwise it enables
 * the SteamManager and asks the platform service for the player's details and friend list, only
 * logging errors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add a SteamManager with this component, so the GetComponent calls
/// below find one when it is added in the editor.
/// </summary>
[RequireComponent(typeof(SteamManager))]
public class DRSteamManager : MonoBehaviour
{
    public DRSteamManager()
    {
    }

    private void Awake()
    {
        Debug.Log("buildTypeParams = " + DevUtils.buildTypeParams);
        if (DevUtils.isMobile() || DevUtils.isConsole() || !DevUtils.shouldUseSteam())
        {
            Debug.Log("no steam, destroy");
            // Destroy takes effect at the end of the frame, so the SteamManager is gone only after
            // this Awake finishes.
            UnityEngine.Object.Destroy(base.GetComponent<SteamManager>());
        }
        else
        {
            Debug.Log("we need to use steam");
            SteamManager steamManager = base.GetComponent<SteamManager>();
            // Enabling must come before the platform calls. The first use of
            // PlatformIntegrationManager.Instance builds the service lazily.
            steamManager.enabled = true;
            // Success callbacks are empty, so these requests only trigger the fetch; the results
            // are not kept here.
            PlatformIntegrationManager.Instance.platformService.GetPlayerInfos(new PlayerInfosCallback((PlayerInfos playerInfos) => {
                return;
            }, (string msg) => {
                Debug.Log(string.Concat("Error : ", msg));
                return;
            }));
            PlatformIntegrationManager.Instance.platformService.GetFriendList(new PlayerFriendListCallback((List<PlatformFriend> friendList) => {
                return;
            }, (string msg) => {
                Debug.Log(string.Concat("Error : ", msg));
                return;
            }));
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
