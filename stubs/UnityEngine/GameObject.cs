// Stand-in for the Unity engine: GameObject, its components and its place in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset, dontDestroy;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object here gets a RectTransform as its first component, where Unity gives a
            // plain Transform to objects outside the UI.
            Attach(new RectTransform());
            if (!asset) EngineLoop.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            if (!inScene || before == activeInHierarchy) return;
            if (value) EngineLoop.Activate(this); else EngineLoop.Deactivate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObjectValue = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (needed != null && GetComponent(needed) == null && !needed.IsAbstract) AddComponent(needed);
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.InitSerializedFields(c, 0);
            Attach(c);
            if (inScene && activeInHierarchy) EngineLoop.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, found);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// A message that no component has is silently ignored here. Unity's SendMessage requires a
        /// receiver by default and logs an error.
        /// </summary>
        public void SendMessage(string methodName) { foreach (Component c in components.ToList()) if (c is MonoBehaviour mb) EngineLoop.Message(mb, methodName, null); }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/") ? go.transform.Path().EndsWith(name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }
}
