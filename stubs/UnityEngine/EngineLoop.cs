// Stand-in for the Unity engine: the frame loop that the Launcher drives (lifecycle messages, Invoke timers, coroutines, end-of-frame destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop. Init(resourcesRoot, dataRoot) points Resources and Application's folders;
    /// RunFrame() runs one frame: Start for components not yet started, FixedUpdate, Update, Invoke timers,
    /// coroutines, LateUpdate, end-of-frame coroutines, then the destroys that are due. Time advances 1/30 s a frame.
    /// Awake and OnEnable run at once when a component comes alive (as in Unity); OnDisable when it stops being alive.
    /// Quit() sends OnApplicationQuit to all, then destroys every object (OnDisable, OnDestroy).
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Every frame advances time by this fixed step in this stub, unlike Unity, where
        /// Time.deltaTime is the measured length of the frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();

        class InvokeEntry { public MonoBehaviour Target; public string Method; public double Due; public float Repeat; public bool Cancelled; }

        internal static string ResourcesRoot { get; private set; } = "Resources";
        internal static string DataRoot { get; private set; } = "Data";
        internal static bool IsQuitting { get; private set; }

        public static void Init(string resourcesRoot, string dataRoot)
        {
            ResourcesRoot = System.IO.Path.GetFullPath(resourcesRoot);
            DataRoot = System.IO.Path.GetFullPath(dataRoot);
            System.IO.Directory.CreateDirectory(DataRoot);
            Resources.ClearCache();
            PlayerPrefs.Reload();
            IsQuitting = false;
            s_NextScene = null;
        }

        // ---- registry ----
        internal static void Register(GameObject go) { s_Objects.Add(go); }
        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject g in s_Objects.ToArray()) if (g.IsLive) yield return g;
        }
        internal static List<Object> FindAll(Type type, bool includeInactive)
        {
            var res = new List<Object>();
            foreach (GameObject g in s_Objects.ToArray())
            {
                if (g.m_Destroyed || !(includeInactive || g.IsLive)) continue;
                if (type.IsInstanceOfType(g)) { res.Add(g); continue; }
                foreach (Component c in g.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) res.Add(c);
            }
            return res;
        }
        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in s_Objects.ToArray())
            {
                if (!g.IsLive) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.m_Parent; i--; }
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }

        // ---- lifecycle ----
        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
                foreach (Component c in t.gameObject.m_Components.ToArray()) Refresh(c);
        }

        internal static void Refresh(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_Destroyed) return;
            GameObject go = mb.gameObject;
            if (go == null || go.m_IsTemplate) return;
            bool live = go.IsLive;
            if (live && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Send(mb, "Awake", null);
                live = go.IsLive && !mb.m_Destroyed;
            }
            bool alive = live && mb.enabled;
            if (alive && !mb.m_OnEnableSent)
            {
                mb.m_OnEnableSent = true;
                Messages.Send(mb, "OnEnable", null);
            }
            else if (!alive && mb.m_OnEnableSent)
            {
                mb.m_OnEnableSent = false;
                Messages.Send(mb, "OnDisable", null);
            }
            if (!live) StopCoroutines(mb, co => true);
        }

        // ---- the frame ----
        public static void RunFrame()
        {
            Time.Advance(FrameTime);
            MonoBehaviour[] all = s_Behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
            {
                if (mb.m_Started || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                object r = Messages.Call(mb, "Start", null, out bool _);
                if (r is IEnumerator e) StartCoroutine(mb, e, "Start");
            }
            all = s_Behaviours.ToArray();
            // FixedUpdate runs exactly once per frame in this stub, unlike Unity, which runs it
            // zero or more times per frame to keep pace with its fixed timestep.
            Broadcast(all, "FixedUpdate");
            Broadcast(all, "Update");
            RunInvokes();
            StepCoroutines(false);
            Broadcast(s_Behaviours.ToArray(), "LateUpdate");
            StepCoroutines(true);
            RunDestroys(false);
            SwitchScene();
        }

        static void Broadcast(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour mb in all)
                if (mb.m_Started && mb.isActiveAndEnabled) Messages.Send(mb, message, null);
        }

        public static void Quit()
        {
            IsQuitting = true;
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken) Messages.Send(mb, "OnApplicationQuit", null);
            foreach (GameObject g in s_Objects.ToArray())
                if (!g.m_Destroyed && g.transform.m_Parent == null) DestroyNow(g);
            s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            PlayerPrefs.Save();
            Time.timeScale = 1f;
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { Target = mb, Method = method, Due = Time.s_Time + Math.Max(0f, time), Repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes) if (e.Target == (object)mb && (method == null || e.Method == method)) e.Cancelled = true;
            s_Invokes.RemoveAll(e => e.Cancelled);
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            foreach (InvokeEntry e in s_Invokes) if (!e.Cancelled && e.Target == (object)mb && (method == null || e.Method == method)) return true;
            return false;
        }
        static void RunInvokes()
        {
            double now = Time.s_Time + 1e-6;
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.Cancelled || e.Due > now) continue;
                if (e.Target.m_Destroyed) { e.Cancelled = true; continue; }
                if (e.Repeat > 0f) e.Due += e.Repeat; else e.Cancelled = true;
                Messages.Send(e.Target, e.Method, null);
            }
            s_Invokes.RemoveAll(e => e.Cancelled);
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine(owner, routine, methodName);
            if (owner.gameObject != null && !owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                co.Done = true;
                return co;
            }
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in s_Coroutines) if (co.Owner == (object)owner && which(co)) co.Done = true;
            s_Coroutines.RemoveAll(c => c.Done);
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.Done) continue;
                if (co.Owner.m_Destroyed) { co.Done = true; continue; }
                if ((co.Waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.YieldFrame == Time.frameCount) continue;
                if (!Ready(co)) continue;
                Step(co);
            }
            s_Coroutines.RemoveAll(c => c.Done);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.Waiting;
            if (w is WaitForSeconds) return Time.s_Time + 1e-6 >= co.ResumeAt;
            if (w is Coroutine other) return other.Done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        // Runs the coroutine until its next yield.
        static void Step(Coroutine co)
        {
            while (!co.Done)
            {
                if (co.Stack.Count == 0) { co.Done = true; return; }
                IEnumerator top = co.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); co.Done = true; return; }
                if (co.Done) return;
                if (!more) { co.Stack.Pop(); co.Waiting = null; continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.Stack.Push(nested); continue; }
                co.Waiting = cur;
                co.YieldFrame = Time.frameCount;
                if (cur is WaitForSeconds w) co.ResumeAt = Time.s_Time + w.Seconds;
                if (cur is Coroutine other && other.Done) continue;
                return;
            }
        }

        // ---- destroys ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
        }
        static void RunDestroys(bool all)
        {
            double now = Time.s_Time + 1e-6;
            var due = s_Destroys.FindAll(p => all || p.Value <= now);
            s_Destroys.RemoveAll(p => all || p.Value <= now);
            foreach (var p in due) if (!p.Key.m_Destroyed) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Component c in go.m_Components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                foreach (Transform ch in go.transform.m_Children.ToArray()) DestroyNow(ch.gameObject);
                Transform tr = go.transform;
                if (tr.m_Parent != null) tr.m_Parent.m_Children.Remove(tr);
                tr.m_Parent = null;
                tr.m_Destroyed = true;
                go.m_Destroyed = true;
                s_Objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    if (mb.m_OnEnableSent) { mb.m_OnEnableSent = false; Messages.Send(mb, "OnDisable", null); }
                    StopCoroutines(mb, co => true);
                    CancelInvoke(mb, null);
                    if (mb.m_Awoken) Messages.Send(mb, "OnDestroy", null);
                    s_Behaviours.Remove(mb);
                }
                comp.m_Destroyed = true;
                comp.gameObject?.m_Components.Remove(comp);
            }
            else obj.OnDestroyedByEngine();
        }

        static string s_NextScene;
        static AsyncOperation s_SceneOp;
        internal static AsyncOperation RequestScene(string name)
        {
            s_NextScene = name;
            return s_SceneOp = new AsyncOperation { isDone = false };
        }
        static void SwitchScene()
        {
            if (s_NextScene == null) return;
            string name = s_NextScene; s_NextScene = null;
            UnloadScene();
            PutUpScene(name);
            if (s_SceneOp != null) { s_SceneOp.isDone = true; s_SceneOp = null; }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.isActiveAndEnabled) Messages.Send(mb, "OnLevelWasLoaded", s_SceneNames.IndexOf(name));
        }

        /// <summary>The scenes by the order they were first loaded: their index is the level that OnLevelWasLoaded gets.</summary>
        static readonly List<string> s_SceneNames = new List<string>();

        /// <summary>
        /// Makes the scene the loaded one and puts up its objects: those of the view Scenes/&lt;name&gt; under the
        /// resources root, each child of the view's root one root object of the scene (a scene with no view has none).
        /// </summary>
        public static void PutUpScene(string name)
        {
            Application.SetLoadedLevel(name);
            if (!s_SceneNames.Contains(name)) s_SceneNames.Add(name);
            GameObject view = Resources.Load("Scenes/" + name) as GameObject;
            for (int i = 0; view != null && i < view.transform.childCount; i++)
            {
                GameObject template = view.transform.GetChild(i).gameObject;
                Object.Instantiate(template).name = template.name;
            }
        }

        /// <summary>Unloads the scene: destroys every root object not kept by DontDestroyOnLoad.</summary>
        static void UnloadScene()
        {
            foreach (GameObject g in s_Objects.ToArray())
                if (!g.m_Destroyed && g.transform.m_Parent == null && !g.m_DontDestroy) DestroyNow(g);
        }
    }

    /// <summary>Unity messages found by reflection (any access level, base classes too), cached per type and name.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_Cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            lock (s_Cache)
            {
                if (s_Cache.TryGetValue((type, name), out MethodInfo m)) return m;
                m = null;
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; if (mi.GetParameters().Length == 0) break; }
                s_Cache[(type, name)] = m;
                return m;
            }
        }

        internal static bool Send(MonoBehaviour target, string name, object arg)
        {
            Call(target, name, arg, out bool found);
            return found;
        }

        internal static object Call(MonoBehaviour target, string name, object arg, out bool found)
        {
            MethodInfo m = Find(target.GetType(), name);
            found = m != null;
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
            catch (ArgumentException ex) { Debug.LogException(ex); return null; }
        }
    }
}
