/// <summary>
/// Music kinds; MusicManager uses each lowercased name in track paths.
/// </summary>
public enum MusicType {
    MENU,
    FIGHT,
    BOSS
}
