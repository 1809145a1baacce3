/// <summary>
/// The fade used between scenes; nothing is drawn without a screen, only the choice is kept.
/// </summary>
public class Fader {

    public static bool isDefaultFader;

    public static void SetupAsDefaultFader() {
        isDefaultFader = true;
    }
}
