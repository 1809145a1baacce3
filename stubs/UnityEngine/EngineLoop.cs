// Stand-in for the Unity engine: the player loop (messages by name, Start/Update/LateUpdate, Invoke, coroutines,
// destruction at the end of the frame, scene loads) that the host drives one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal class InvokeEntry { internal MonoBehaviour owner; internal string method; internal float at; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<KeyValuePair<float, Action>> scheduled = new List<KeyValuePair<float, Action>>();
        internal static readonly List<Task> pendingIO = new List<Task>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static string pendingScene;
        internal static string activeScene = "";

        /// <summary>Builds a scene's objects (set by the host, from its scene table).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Builds a prefab asset from its path and the component names of its file (set by the host).</summary>
        public static Func<string, string[], GameObject> PrefabBuilder;

        internal static IEnumerable<GameObject> SceneObjects()
        {
            var all = new List<GameObject>();
            foreach (GameObject r in roots.ToList()) Walk(r, all);
            return all;
        }
        static void Walk(GameObject go, List<GameObject> all)
        {
            if (go.destroyed) return;
            all.Add(go);
            foreach (Transform c in go.transform.children.ToList()) Walk(c.gameObject, all);
        }
        public static IEnumerable<GameObject> AllGameObjects() { return SceneObjects(); }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + "." + name + "/" + parameters;
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methodCache[key] = found;
        }

        /// <summary>Calls a message by name as Unity does; an exception is logged and the loop goes on.</summary>
        internal static void Message(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg == null ? null : FindMethod(mb.GetType(), name, 0));
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Message(mb, "Awake", null);
            }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Message(mb, "OnEnable", null);
        }
        internal static void Enable(MonoBehaviour mb) { if (!mb.awoken) Awaken(mb); else Message(mb, "OnEnable", null); }

        internal static void Activate(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList()) if (go.activeInHierarchy) Awaken(c);
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }
        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled) Message(mb, "OnDisable", null);
                    coroutines.ForEach(r => { if (r.owner == mb) r.stopped = true; });
                }
        }

        /// <summary>
        /// A Transform given here is only marked destroyed, while Unity refuses to destroy a
        /// Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.inScene && go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) Forget(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Message(mb, "OnDisable", null);
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void Forget(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Message(mb, "OnDestroy", null);
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.owner == mb);
                coroutines.ForEach(r => { if (r.owner == mb) r.stopped = true; });
            }
            c.destroyed = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + Math.Max(0f, delay) });
        }
        internal static void Schedule(float delay, Action action) { scheduled.Add(new KeyValuePair<float, Action>(Time.time + delay, action)); }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            c.waitingFor = null; c.resumeAt = 0f; c.endOfFrame = false;
            c.lastFrame = Time.frameCount;
            try
            {
                if (c.stopped || c.owner == null || !c.routine.MoveNext()) { c.finished = true; return; }
            }
            catch (Exception e) { Debug.LogException(e); c.finished = true; return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (y is WaitForEndOfFrame) c.endOfFrame = true;
            else if (y is Coroutine || y is AsyncOperation) c.waitingFor = y;
            else if (y is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested);
        }
        static bool Ready(Coroutine c)
        {
            if (c.endOfFrame) return false;
            if (c.waitingFor is Coroutine inner) return inner.finished || inner.stopped;
            if (c.waitingFor is AsyncOperation op) return op.isDone;
            if (c.resumeAt > 0f) return Time.time >= c.resumeAt;
            return c.lastFrame < Time.frameCount;
        }

        /// <summary>Runs one frame of 1/60 s of game time.</summary>
        public static void Frame()
        {
            // Unlike Unity's loop, no FixedUpdate, physics, OnGUI or drawing step runs. Each frame
            // runs Start, Update, scheduled and invoked calls, coroutines, LateUpdate,
            // end-of-frame coroutines, and then the pending destructions and scene load.
            Time.Advance();
            WaitForIO();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Message(mb, "Start", null); }
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Message(mb, "Update", null);
            foreach (var s in scheduled.Where(s => s.Key <= Time.time).ToList())
            {
                scheduled.Remove(s);
                try { s.Value(); } catch (Exception e) { Debug.LogException(e); }
            }
            foreach (InvokeEntry i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.owner.destroyed) continue;
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                try { m.Invoke(i.owner, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Message(mb, "LateUpdate", null);
            RunCoroutines(true);
            Input.EndFrame();
            ApplyPending();
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.finished) continue;
                if (c.stopped || c.owner.destroyed) { c.finished = true; continue; }
                if (endOfFrame ? c.endOfFrame : Ready(c)) Step(c);
            }
            coroutines.RemoveAll(c => c.finished);
        }
        static void WaitForIO()
        {
            Task[] io;
            lock (pendingIO) { io = pendingIO.ToArray(); pendingIO.Clear(); }
            // The frame blocks until the queued background tasks finish, for at most 30 seconds.
            // Unity's loop never waits for them.
            if (io.Length > 0) Task.WaitAll(io, TimeSpan.FromSeconds(30));
        }

        /// <summary>What Unity does at the end of a frame: pending destructions, then a pending scene load.</summary>
        public static void ApplyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in roots.ToList()) if (!go.dontDestroy) DestroyNow(go);
            activeScene = name;
            Console.WriteLine("[scene] " + name);
            if (SceneBuilder != null) SceneBuilder(name);
        }
        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Forgets every object and pending call (a new run of the player).</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); pendingDestroy.Clear(); coroutines.Clear(); invokes.Clear(); scheduled.Clear();
            pendingScene = null; activeScene = "";
            Resources.cache.Clear();
            Input.Release();
        }
    }
}
