/*
 * Black at 70 percent opacity, kept as one shared static colour.
 */
using UnityEngine;

public class ConstantsDR {

    public static Color blurColor = new Color(0f, 0f, 0f, 0.7f);
}
