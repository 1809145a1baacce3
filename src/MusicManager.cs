/// <summary>
/// Music names: "music/menu", "music/fight_theme_N", "music/boss_theme_N".
/// </summary>
public class MusicManager {

    /// <summary>
    /// FIGHT with theme 2 gives "music/fight_theme_2"; MENU ignores the theme.
    /// </summary>
    public static string generateMusic(MusicType type, int theme = 1) {
        if (type == MusicType.MENU) {
            return "music/menu";
        }
        return "music/" + type.ToString().ToLower() + "_theme_" + theme;
    }

    public static bool doesCurrentMusicIsType(MusicType type) {
        string current = MusicHelper.Instance.currentMusic;
        // This is a prefix test, so FIGHT matches every fight theme; stopped or muted music never
        // counts, even while currentMusic still holds its name.
        return current != null && MusicHelper.Instance.isPlaying && current.StartsWith("music/" + type.ToString().ToLower());
    }
}
