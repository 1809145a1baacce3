/*
 * Treats the active device as a PlayStation controller when its name contains "PS"
 * (case-sensitive) or "playstation" (any case), or when the PS4 check holds.
 */
using UnityEngine;
using InControl;

public class InputHelper {

	public static bool isAPlayStationController () {
		if (InputManager.ActiveDevice.Name.Contains ("PS") || InputManager.ActiveDevice.Name.ToLower().Contains("playstation") || DevUtils.isPS4() ) {
			return true;
		}
		return false;
	}
}
