/*
 * Sends two analytics events for the device. The first gives its type as Tablet or Phone, and the
 * second gives hardware details whose event name and fields depend on the platform.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeviceAnalyticsManager
{

	public static void SendDeviceAnalytics()
	{
		if (DevUtils.isTablet ()) {
			DRAnalyticsUtils.SendAnalytics("DEVICE_TYPE", new Dictionary<string, object> () { { "type","Tablet" } });
		} else {
			DRAnalyticsUtils.SendAnalytics("DEVICE_TYPE", new Dictionary<string, object> () { { "type","Phone" } });
		}

		// Any device that is not Android falls into the else branch and is reported as iOS. That
		// branch adds the operating system string, the only field the Android event lacks.
		if (DevUtils.isAndroid ()) {
			DRAnalyticsUtils.SendAnalytics ("ANDROID_DEVICE_INFOS", new Dictionary<string, object> () { 
				{ "model", SystemInfo.deviceModel }, 
				{ "name", SystemInfo.deviceName }, 
				{ "core", SystemInfo.processorCount }, 
				{ "shaderLevel", SystemInfo.graphicsShaderLevel },
				{ "graphicMemory", SystemInfo.graphicsMemorySize },
				{ "graphicMultiThreaded", SystemInfo.graphicsMultiThreaded}
			});
		} else {
			DRAnalyticsUtils.SendAnalytics ("IOS_DEVICE_INFOS", new Dictionary<string, object> () { 
				{ "iosVersion", SystemInfo.operatingSystem }, 
				{ "model", SystemInfo.deviceModel }, 
				{ "name", SystemInfo.deviceName }, 
				{ "core", SystemInfo.processorCount }, 
				{ "shaderLevel", SystemInfo.graphicsShaderLevel },
				{ "graphicMemory", SystemInfo.graphicsMemorySize },
				{ "graphicMultiThreaded", SystemInfo.graphicsMultiThreaded}
			});
		}
	}
}
