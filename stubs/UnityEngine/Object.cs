// Stand-in for the Unity engine: UnityEngine.Object, its copy (Instantiate) and destruction, and the engine's attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int id = nextId++;
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }
        public override int GetHashCode() { return id; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static void Destroy(Object obj) { if (!IsNull(obj)) EngineLoop.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root of the object's hierarchy, so a child keeps its whole tree. Unity
            // acts only on root objects and warns for any other.
            if (go != null) go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An object that is neither a GameObject nor a Component comes back as the same
            // instance here. Unity's Instantiate would return a new copy.
            if (source == null) return original;
            GameObject copy = Cloner.Clone(source);
            if (original is Component) return copy.components[source.components.IndexOf((Component)original)];
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
    }

    // Unity copies the fields that it serialises: public ones and those marked [SerializeField].
    static class Cloner
    {
        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), true))
                        yield return f;
        }

        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values) if (o is GameObject g) g.isAsset = false;
            EngineLoop.roots.Add(copy);
            foreach (var pair in map)
                if (pair.Key is Component original && !(original is Transform))
                    foreach (FieldInfo f in SerializedFields(original.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(original), map));
            EngineLoop.Activate(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true);
            map[source] = go;
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelf;
            RectTransform st = (RectTransform)source.transform, gt = (RectTransform)go.transform;
            // Only local position, scale, rotation and anchored position are copied. Unity's copy
            // of a RectTransform also keeps its size, anchors and pivot.
            gt.localPosition = st.localPosition; gt.localScale = st.localScale; gt.localRotation = st.localRotation;
            gt.anchoredPosition = st.anchoredPosition;
            map[st] = gt;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)cc).enabledValue = b.enabled;
                go.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToList())
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Events.UnityEvent ev) return ev.Copy();
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return value;
        }

        // What Unity's serialiser gives a new component: empty strings, lists and arrays, and serialisable objects.
        internal static void InitSerializedFields(object target, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (depth < 3 && t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
                         && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    // Nested serialisable classes are created here only while depth is below 3.
                    // Unity's serialiser goes down to a depth of ten.
                    object v = Activator.CreateInstance(t);
                    InitSerializedFields(v, depth + 1);
                    f.SetValue(target, v);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
