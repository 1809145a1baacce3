/*
 * Shared RGBA colours with channels from 0 to 1. The fields are static but not readonly, so any
 * assignment changes them everywhere.
 */
using UnityEngine;

public class ColorsUtil {

    public static Color redColor = new Color(0.8f, 0.1f, 0.1f, 1f);
    public static Color darkOrangeText = new Color(0.8f, 0.45f, 0.1f, 1f);
    public static Color darkYellowText = new Color(0.75f, 0.6f, 0.1f, 1f);
    public static Color blueText = new Color(0.2f, 0.45f, 0.9f, 1f);
    public static Color blueColorForEffect = new Color(0.25f, 0.55f, 0.95f, 1f);
}
