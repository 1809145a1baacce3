using UnityEngine;

/// <summary>
/// The best resolution is the largest one the screen offers that fits in its current resolution.
/// </summary>
public class SupportedResolutionUtils {

    public static SupportedResolution GetTheBestResolution() {
        Resolution current = Screen.currentResolution;
        SupportedResolution best = new SupportedResolution(current.width, current.height);
        int bestArea = 0;
        foreach (Resolution resolution in Screen.resolutions) {
            int area = resolution.width * resolution.height;
            if (resolution.width <= current.width && resolution.height <= current.height && area > bestArea) {
                bestArea = area;
                best = new SupportedResolution(resolution.width, resolution.height);
            }
        }
        return best;
    }
}
