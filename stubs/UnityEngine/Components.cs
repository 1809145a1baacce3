// Stand-in for the Unity engine: Animator, AudioSource, Camera, Canvas, CanvasGroup and renderers (state only, nothing drawn or heard).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        public bool IsName(string name) { return name == stateName; }
    }

    /// <summary>Keeps the parameters and triggers that the code sets; the last trigger is the current state.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        /// <summary>
        /// The current state is just the last trigger set, or null before any; Unity reports the
        /// state its controller is in, which triggers only move through transitions.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = triggers.Count > 0 ? triggers[triggers.Count - 1] : null }; }
    }

    public class AudioSource : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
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
    }

    public sealed class Canvas : Behaviour { }
    public sealed class CanvasGroup : Behaviour { public bool blocksRaycasts = true; }
    public class CanvasRenderer : Component { }

    public class Renderer : Component { public Material material = new Material(); }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
}
