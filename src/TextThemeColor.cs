/// <summary>
/// Colour themes for texts; TextWithColorTheme maps each value but NONE to a ColorsUtil colour.
/// </summary>
public enum TextThemeColor {
    NONE,
    DARK_YELLOW_TEXT,
    BLUE_TEXT
}
