using UnityEngine;

/// <summary>
/// Sound effects. There is no audio device: it logs and keeps the last sound played (none when sound is off).
/// </summary>
public class SoundHelper {

    private static SoundHelper instance;
    public string lastSoundPlayed;

    public static SoundHelper Instance {
        get {
            if (instance == null) {
                instance = new SoundHelper();
            }
            return instance;
        }
    }

    public void play(string soundName) {
        if (PlayerModel.Instance.settings != null && !PlayerModel.Instance.settings.soundEnable) {
            return;
        }
        lastSoundPlayed = soundName;
        Debug.Log("sound : " + soundName);
    }
}
