using UnityEngine;

/// <summary>
/// Music player. There is no audio device: it logs and keeps what plays (silent when music is off).
/// </summary>
public class MusicHelper {

    private static MusicHelper instance;
    public string currentMusic;
    public bool isPlaying;
    public bool loop;

    public static MusicHelper Instance {
        get {
            if (instance == null) {
                instance = new MusicHelper();
            }
            return instance;
        }
    }

    public void playWithLoop(string musicName) {
        currentMusic = musicName;
        loop = true;
        isPlaying = PlayerModel.Instance.settings == null || PlayerModel.Instance.settings.musicEnable;
        Debug.Log("music : " + musicName + (isPlaying ? "" : " (music off)"));
    }

    public void stop() {
        isPlaying = false;
    }
}
