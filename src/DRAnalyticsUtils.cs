using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Custom analytics events. Nothing leaves the machine: each event is written to the log.
/// </summary>
public class DRAnalyticsUtils
{
    public static void SendAnalytics(string eventName, Dictionary<string, object> data)
    {
        Debug.Log("analytics event : " + eventName + " " + (data == null ? "{}" : LitJson.JsonMapper.ToJson(data)));
    }
}
