// Stand-in for the Unity engine: Resources (JSON and text data, prefab files, blank art) and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        /// <summary>The Resources folder copied beside the program.</summary>
        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static string FileFor(string path, params string[] extensions)
        {
            return extensions.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found)) return found;
            Object asset = null;
            // Any Sprite path yields a new blank sprite even when no file exists, while Unity's
            // Resources.Load returns null for a missing asset.
            if (type == typeof(Sprite)) asset = new Sprite { name = Path.GetFileName(path), path = path };
            else
            {
                string prefab = type.IsAssignableFrom(typeof(GameObject)) ? FileFor(path, ".prefab") : null;
                string text = type.IsAssignableFrom(typeof(TextAsset)) ? FileFor(path, ".json", ".txt") : null;
                if (prefab != null) asset = BuildPrefab(path, File.ReadAllLines(prefab));
                else if (text != null) asset = new TextAsset(File.ReadAllText(text)) { name = Path.GetFileName(path) };
            }
            if (asset != null) cache[key] = asset;
            return asset;
        }
        static GameObject BuildPrefab(string path, string[] lines)
        {
            return EngineLoop.PrefabBuilder(path, lines.Select(l => l.Trim()).Where(l => l.Length > 0).ToArray());
        }
        /// <summary>A new GameObject that is an asset: it gets no messages until it is instantiated.</summary>
        public static GameObject NewAsset(string name) { return new GameObject(name, true); }
        /// <summary>
        /// Nothing is unloaded here: every loaded asset stays in the cache for the life of the
        /// process.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class Texture2D : Object
    {
        readonly int width;
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; pixels = new Color[width * height]; }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return block;
        }
        public void Apply() { }
    }

    /// <summary>A blank sprite: its name is its file's, as in Unity; <see cref="path"/> is where Resources loaded it from.</summary>
    public class Sprite : Object
    {
        public string path;
        public Texture2D texture = new Texture2D(1, 1);
        public Rect rect = new Rect(0, 0, 1, 1);
        public Rect textureRect { get { return rect; } }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }
}
