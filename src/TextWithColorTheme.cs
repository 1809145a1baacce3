using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colours its Text by theme; NONE gives back the colour the Text had at first.
/// </summary>
[RequireComponent(typeof(Text))]
public class TextWithColorTheme : MonoBehaviour {

    private TextThemeColor color = TextThemeColor.NONE;
    private Color? defaultColor;

    public TextThemeColor themeColor {
        get { return color; }
        set {
            Text text = GetComponent<Text>();
            if (defaultColor == null) {
                defaultColor = text.color;
            }
            color = value;
            if (value == TextThemeColor.DARK_YELLOW_TEXT) {
                text.color = ColorsUtil.darkYellowText;
            } else if (value == TextThemeColor.BLUE_TEXT) {
                text.color = ColorsUtil.blueText;
            } else {
                text.color = defaultColor.Value;
            }
        }
    }
}
