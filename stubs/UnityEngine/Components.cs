// Stand-in for the Unity engine: Animator, AudioSource, Camera, Canvas, CanvasGroup and renderers (state only, nothing drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time;
        public float normalizedTime { get { return time; } }
        public float length { get { return 1f; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return name == stateName; }
        public bool IsTag(string tag) { return false; }
        public int shortNameHash { get { return stateName == null ? 0 : stateName.GetHashCode(); } }
        public int fullPathHash { get { return shortNameHash; } }
    }

    /// <summary>Keeps the parameters and triggers that the code sets; the last state played or triggered is the current one.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> triggers = new List<string>();
        string state;
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public void SetTrigger(string name) { triggers.Add(name); state = name; }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void Play(string stateName) { state = stateName; }
        public void Play(string stateName, int layer) { state = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void Rebind() { parameters.Clear(); triggers.Clear(); state = null; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state, time = 1f }; }
        public bool IsInTransition(int layerIndex) { return false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get { return false; } }
        public bool Play() { return true; }
        public bool Play(string name) { return true; }
        public void Stop() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
        public void UnPause() { playing = true; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f, fieldOfView = 60f, depth;
        public bool orthographic = true;
        public Color backgroundColor = Color.black;
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
    }

    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float scaleFactor = 1f;
        public int sortingOrder;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public static void ForceUpdateCanvases() { }
    }
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
    }
    public class CanvasRenderer : Component { public void SetAlpha(float alpha) { } }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool isVisible { get { return enabled; } }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }
    public class MeshRenderer : Renderer { }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one, offset; }
    public class Rigidbody2D : Component { public Vector2 velocity; }
}
