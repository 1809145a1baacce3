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
        public static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        static string FileFor(string path, params string[] extensions)
        {
            return extensions.Select(e => Path.Combine(Folder, path + e)).FirstOrDefault(File.Exists);
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object found)) return found;
            Object asset = null;
            string file = Path.GetFileName(path);
            if (type == typeof(Sprite)) asset = new Sprite { name = file, path = path };
            else if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(1, 1) { name = file };
            else if (type == typeof(AudioClip)) asset = new AudioClip { name = file };
            else if (type == typeof(Material)) asset = new Material { name = file };
            else if (type == typeof(Font)) asset = new Font { name = file };
            else if (type == typeof(RuntimeAnimatorController)) asset = new RuntimeAnimatorController { name = file };
            else
            {
                string prefab = type.IsAssignableFrom(typeof(GameObject)) ? FileFor(path, ".prefab") : null;
                string text = type.IsAssignableFrom(typeof(TextAsset)) ? FileFor(path, ".json", ".txt", ".xml", ".csv", ".bytes") : null;
                if (prefab != null) asset = BuildPrefab(path, File.ReadAllLines(prefab));
                else if (text != null) asset = new TextAsset(File.ReadAllText(text)) { name = Path.GetFileName(path) };
            }
            if (asset != null) cache[key] = asset;
            return asset;
        }
        static GameObject BuildPrefab(string path, string[] lines)
        {
            string[] names = lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray();
            if (EngineLoop.PrefabBuilder != null) return EngineLoop.PrefabBuilder(path, names);
            var go = new GameObject(Path.GetFileName(path), true);
            foreach (string n in names)
            {
                Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(n)).FirstOrDefault(x => x != null);
                if (t != null) go.AddComponent(t);
            }
            return go;
        }
        /// <summary>A new GameObject that is an asset: it gets no messages until it is instantiated.</summary>
        public static GameObject NewAsset(string name) { return new GameObject(name, true); }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object asset) { }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }
    }

    public class Texture : Object
    {
        public int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) block[j * blockWidth + i] = GetPixel(x + i, y + j);
            return block;
        }
        public void Apply() { }
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return new byte[0]; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
    }

    public class Sprite : Object
    {
        /// <summary>Where Resources loaded this blank sprite from (its name is the file's, as in Unity).</summary>
        public string path;
        public Texture2D texture = new Texture2D(1, 1);
        public Rect rect = new Rect(0, 0, 1, 1);
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material() { }
        public Material(Material source) { color = source.color; shader = source.shader; }
        public Material(Shader shader) { this.shader = shader; }
        public void SetColor(string name, Color value) { color = value; }
        public void SetFloat(string name, float value) { }
    }
    public class AudioClip : Object { public float length; }
    public class Font : Object { }
    public class RuntimeAnimatorController : Object { }
}
