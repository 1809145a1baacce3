// Stand-in for the Unity engine: Application, Time, Debug, Screen, SystemInfo, PlayerPrefs, Cursor and settings.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type.ToString().ToUpperInvariant() + ": " + text);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
        LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27,
        tvOS = 31, Switch = 32
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>GAME_DATA_DIR, else save/ in the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>GAME_PLATFORM names a RuntimePlatform; default the desktop player.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                string name = Environment.GetEnvironmentVariable("GAME_PLATFORM");
                return !string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out p) ? p : RuntimePlatform.LinuxPlayer;
            }
        }
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate = -1;
        /// <summary>
        /// OpenURL and Quit only print a line to the console. Unity opens the address in the
        /// browser or closes the player.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[Application.OpenURL] " + url); }
        public static void Quit() { Console.WriteLine("[Application.Quit]"); }
    }

    public static class Time
    {
        static int frames;
        static float now;
        /// <summary>
        /// Each Advance call moves time by a fixed sixtieth of a second, so deltaTime never
        /// changes. Unity measures the real frame time instead.
        /// </summary>
        const float frameDuration = 1f / 60f;
        internal static void Advance() { frames++; now += frameDuration; }
        public static float deltaTime { get { return frameDuration; } }
        public static float time { get { return now; } }
        public static int frameCount { get { return frames; } }
    }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static bool fullScreen = true;
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
        public static Resolution[] resolutions
        {
            get
            {
                return new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1366, height = 768 },
                    new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } };
            }
        }
        public static void SetResolution(int w, int h, bool full)
        {
            width = w; height = h; fullScreen = full;
            Console.WriteLine("[Screen] " + w + "x" + h + (full ? " fullscreen" : " windowed"));
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// deviceModel, graphicsMemorySize, graphicsMultiThreaded and graphicsShaderLevel return
        /// fixed values here. Unity reads them from the hardware.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static bool graphicsMultiThreaded { get { return true; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    /// <summary>Kept in playerprefs.json under Application.persistentDataPath (strings only: what the code keeps).</summary>
    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, string> Values
        {
            get { return System.IO.File.Exists(File) ? JsonMapper.ToObject<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>(); }
        }
        public static void SetString(string key, string value)
        {
            Dictionary<string, string> values = Values;
            values[key] = value;
            System.IO.File.WriteAllText(File, JsonMapper.ToJson(values));
        }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Does nothing, because SetString already writes the file on every call. Unity keeps
        /// changes in memory until Save or quitting.
        /// </summary>
        public static void Save() { }
    }

    public enum CursorMode { Auto = 0 }
    public static class Cursor
    {
        public static bool visible = true;
        /// <summary>
        /// Empty, so the cursor image never changes, unlike Unity's SetCursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit;
    }
}
