// The driver of the engine stand-in (no Unity counterpart): scenes and prefabs registered by the
// host, the frame loop, the lifecycle messages (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI,
// OnDisable) found by name on the class chain, deferred destruction and scene loading.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
    internal static readonly Dictionary<string, System.Func<GameObject>> prefabs = new Dictionary<string, System.Func<GameObject>>();
    internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

    internal static readonly List<GameObject> objects = new List<GameObject>();     // scene objects, creation order
    internal static readonly List<Component> components = new List<Component>();    // their components except Transform
    static readonly List<Component> pendingAwake = new List<Component>();           // added while Building
    static readonly List<Object> pendingDestroy = new List<Object>();
    static readonly List<KeyValuePair<Object, double>> timedDestroy = new List<KeyValuePair<Object, double>>();
    internal static readonly List<Exception> Exceptions = new List<Exception>();     // exceptions thrown by game code

    internal static int buildDepth, prefabDepth;
    static bool inFrame, anyDestroyed;
    static bool quitPending;   // Application.Quit during a frame: the app quits once the frame is over, as Unity does
    static string pendingScene;
    static double fixedAccumulator;

    public static float FrameTime = 1f / 30f;
    public static string CurrentScene { get; private set; }
    public static bool QuitRequested { get; internal set; }
    public static bool Building { get { return buildDepth > 0; } }

    public static void RegisterScene(string name, System.Action build) { scenes[name] = build; }

    public static void RegisterPrefab(string path, System.Func<GameObject> build)
    {
        prefabs[path] = build;
        resources.Remove(path);
    }

    public static void LoadScene(string name)
    {
        if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene not registered: " + name);
        if (inFrame || Building) { pendingScene = name; return; }
        DoLoadScene(name);
    }

    static void DoLoadScene(string name)
    {
        foreach (GameObject go in objects.ToArray())
            if (!go.destroyed && go.m_Transform.m_Parent == null && !go.dontDestroy) DestroyNow(go);
        Compact();
        CurrentScene = name;
        buildDepth++;
        try { scenes[name](); }
        finally { buildDepth--; }
        Component[] wake = pendingAwake.ToArray();
        pendingAwake.Clear();
        foreach (Component c in wake)
            if (!c.destroyed && !c.awoken && c.m_GO.activeInHierarchy) Wake(c);
        if (pendingScene != null && !inFrame)
        {
            string next = pendingScene;
            pendingScene = null;
            DoLoadScene(next);
        }
    }

    // Builds a registered prefab (or blank placeholder) as an asset: no lifecycle, outside the scene.
    internal static GameObject BuildAsset(System.Func<GameObject> build)
    {
        buildDepth++;
        prefabDepth++;
        GameObject go;
        try { go = build(); }
        finally { buildDepth--; prefabDepth--; }
        if (go != null) MarkAsset(go);
        return go;
    }

    static void MarkAsset(GameObject go)
    {
        if (!go.asset)
        {
            go.asset = true;
            objects.Remove(go);
            components.RemoveAll(c => ReferenceEquals(c.m_GO, go));
            pendingAwake.RemoveAll(c => ReferenceEquals(c.m_GO, go));
        }
        go.placeholder = true;
        foreach (Transform t in go.m_Transform.children) MarkAsset(t.m_GO);
    }

    public static void Frame()
    {
        if (inFrame) throw new InvalidOperationException("Engine.Frame called during a frame");
        inFrame = true;
        try
        {
            // Time moves by the fixed FrameTime each frame, unlike Unity, where deltaTime is the
            // measured length of the previous frame.
            Time.Advance(FrameTime);
            StartPass();
            fixedAccumulator += Time.s_DeltaTime;
            float fdt = Time.fixedDeltaTime;
            while (fdt > 0f && fixedAccumulator >= fdt - 1e-6)
            {
                fixedAccumulator -= fdt;
                Time.s_InFixed = true;
                try
                {
                    Pass(2);
                    Physics.Simulate(fdt);
                }
                finally { Time.s_InFixed = false; }
                StartPass();
            }
            Pass(1);
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines();
            // OnGUI runs once per frame here, unlike Unity, which calls it once per GUI event,
            // such as layout and repaint, and so usually several times a frame.
            Pass(3);
            for (int i = 0; i < timedDestroy.Count; i++)
                if (Time.s_Time >= timedDestroy[i].Value)
                {
                    pendingDestroy.Add(timedDestroy[i].Key);
                    timedDestroy.RemoveAt(i--);
                }
            ProcessDestroys();
        }
        finally { inFrame = false; }
        if (quitPending) { quitPending = false; SendAll("OnApplicationQuit"); return; }
        if (pendingScene != null)
        {
            string next = pendingScene;
            pendingScene = null;
            DoLoadScene(next);
        }
    }

    public static void Run(float seconds)
    {
        int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
        for (int i = 0; i < frames && !QuitRequested; i++) Frame();
    }

    /// <summary>
    /// A name without '/' matches only a root object, and inactive objects are found too. Unity's
    /// GameObject.Find searches the whole hierarchy for such a name and skips inactive objects.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return null;
        foreach (GameObject root in objects)
        {
            if (root.destroyed || root.m_Transform.m_Parent != null || root.m_Name != parts[0]) continue;
            Transform t = root.m_Transform;
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.m_GO.m_Name == parts[i]) { next = c; break; }
                t = next;
            }
            if (t != null) return t.m_GO;
        }
        return null;
    }

    public static IEnumerable<GameObject> Roots
    {
        get
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in objects)
                if (!go.destroyed && go.m_Transform.m_Parent == null) list.Add(go);
            return list;
        }
    }

    public static void Reset()
    {
        foreach (GameObject go in objects) Kill(go);
        foreach (Object o in resources.Values) if (o is GameObject go) Kill(go);
        objects.Clear();
        components.Clear();
        pendingAwake.Clear();
        pendingDestroy.Clear();
        timedDestroy.Clear();
        Scheduler.Clear();
        scenes.Clear();
        prefabs.Clear();
        resources.Clear();
        Exceptions.Clear();
        buildDepth = prefabDepth = 0;
        inFrame = anyDestroyed = quitPending = false;
        pendingScene = null;
        CurrentScene = null;
        QuitRequested = false;
        fixedAccumulator = 0;
        Time.Reset();
        Input.Reset();
        HUDText.log.Clear();
        AndroidInAppPurchaseManager.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
    }

    // ---- components in the scene ----

    internal static IEnumerable<Object> FindScene(Type type)
    {
        if (type == typeof(GameObject))
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy) yield return go;
            yield break;
        }
        foreach (Component c in components.ToArray())
            if (!c.destroyed && type.IsInstanceOfType(c) && c.m_GO.activeInHierarchy) yield return c;
    }

    internal static void ComponentAdded(Component c)
    {
        if (c.m_GO.asset) return;
        components.Add(c);
        if (Building) pendingAwake.Add(c);
        else if (c.m_GO.activeInHierarchy) Wake(c);
    }

    // Registers the components of a fresh clone and wakes them (Awake, OnEnable per component).
    internal static void CloneAdded(List<Component> added)
    {
        if (added.Count == 0 || added[0].m_GO.asset) return;
        components.AddRange(added);
        if (Building) { pendingAwake.AddRange(added); return; }
        foreach (Component c in added)
            if (!c.destroyed && !c.awoken && c.m_GO.activeInHierarchy) Wake(c);
    }

    static void Wake(Component c)
    {
        c.awoken = true;
        if (!(c is MonoBehaviour)) return;
        Send(c, "Awake");
        if (!c.destroyed && ((Behaviour)c).m_Enabled && !c.onEnabled && c.m_GO.activeInHierarchy)
        {
            c.onEnabled = true;
            Send(c, "OnEnable");
        }
    }

    static void Disable(Component c)
    {
        if (!c.onEnabled) return;
        c.onEnabled = false;
        Send(c, "OnDisable");
    }

    internal static void ActiveChanged(GameObject go, bool was)
    {
        bool now = go.activeInHierarchy;
        if (was == now || go.asset || Building) return;
        if (now) Activate(go); else Deactivate(go);
    }

    static void Activate(GameObject go)
    {
        foreach (Component c in go.components.ToArray())
        {
            if (c.destroyed || !go.activeInHierarchy) continue;
            if (!c.awoken) Wake(c);
            else if (c is MonoBehaviour m && m.m_Enabled && !c.onEnabled) { c.onEnabled = true; Send(c, "OnEnable"); }
        }
        foreach (Transform t in go.m_Transform.children.ToArray())
            if (t.m_GO.m_Active && t.m_GO.activeInHierarchy) Activate(t.m_GO);
    }

    static void Deactivate(GameObject go)
    {
        foreach (Component c in go.components.ToArray())
        {
            if (c is MonoBehaviour m) m.epoch++;
            Disable(c);
        }
        foreach (Transform t in go.m_Transform.children.ToArray())
            if (t.m_GO.m_Active) Deactivate(t.m_GO);
    }

    internal static void EnabledChanged(Behaviour b)
    {
        if (!b.awoken || b.destroyed || b.m_GO.asset || Building || !b.m_GO.activeInHierarchy || !(b is MonoBehaviour)) return;
        if (b.m_Enabled && !b.onEnabled) { b.onEnabled = true; Send(b, "OnEnable"); }
        else if (!b.m_Enabled) Disable(b);
    }

    // ---- frame passes: 1 Update, 2 FixedUpdate, 3 OnGUI ----

    static void StartPass()
    {
        int n = components.Count;
        for (int i = 0; i < n; i++)
        {
            if (!(components[i] is MonoBehaviour m) || m.started || !m.awoken || m.destroyed || !m.m_Enabled || !m.m_GO.activeInHierarchy) continue;
            m.started = true;
            MethodInfo start = Messages(m.GetType()).Start;
            if (start == null) continue;
            if (Call(m, start, null) is System.Collections.IEnumerator e) m.StartCoroutine(e);
        }
    }

    static void Pass(int which)
    {
        int n = components.Count;
        for (int i = 0; i < n; i++)
        {
            if (!(components[i] is MonoBehaviour m) || !m.started || m.destroyed || !m.m_Enabled) continue;
            MessageSet set = Messages(m.GetType());
            MethodInfo mi = which == 1 ? set.Update : which == 2 ? set.FixedUpdate : set.OnGUI;
            if (which == 3) GUI.s_Owner = m;
            if (mi != null && m.m_GO.activeInHierarchy) Call(m, mi, null);
        }
    }

    // ---- messages by name ----

    sealed class MessageSet { public MethodInfo Start, Update, FixedUpdate, OnGUI; }

    static readonly Dictionary<Type, MessageSet> messageSets = new Dictionary<Type, MessageSet>();
    static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

    static MessageSet Messages(Type t)
    {
        if (!messageSets.TryGetValue(t, out MessageSet s))
        {
            // Only these four messages run from the frame loop. LateUpdate is never called, unlike
            // Unity, which calls it after every Update.
            s = new MessageSet
            {
                Start = FindMethod(t, "Start", false), Update = FindMethod(t, "Update", false),
                FixedUpdate = FindMethod(t, "FixedUpdate", false), OnGUI = FindMethod(t, "OnGUI", false)
            };
            messageSets[t] = s;
        }
        return s;
    }

    // The most-derived method of that name (any visibility) below MonoBehaviour; with an argument
    // a one-parameter overload is preferred, else a parameterless one.
    internal static MethodInfo FindMethod(Type type, string name, bool withArg)
    {
        if (methods.TryGetValue((type, name, withArg), out MethodInfo found)) return found;
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name != name || m.IsGenericMethodDefinition) continue;
                int n = m.GetParameters().Length;
                if (n > 1) continue;
                if (best == null || n == (withArg ? 1 : 0)) best = m;
            }
            if (best != null) { found = best; break; }
        }
        methods[(type, name, withArg)] = found;
        return found;
    }

    // Calls the message on the component if its class declares it; returns whether it did.
    internal static bool Send(Component c, string message, object arg = null)
    {
        if (!(c is MonoBehaviour)) return false;
        MethodInfo m = FindMethod(c.GetType(), message, arg != null);
        if (m == null) return false;
        Call(c, m, arg);
        return true;
    }

    internal static object Call(Component c, MethodInfo m, object arg)
    {
        try
        {
            return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
        catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
        catch (ArgumentException e) { Report(e); }
        return null;
    }

    internal static void Report(Exception e)
    {
        Exceptions.Add(e);
        Console.Error.WriteLine("Exception: " + e);
    }

    internal static void Quit()
    {
        if (inFrame) quitPending = true;
        else SendAll("OnApplicationQuit");
    }

    internal static void SendAll(string message)
    {
        foreach (Component c in components.ToArray())
            if (!c.destroyed && c.awoken && c.m_GO.activeInHierarchy) Send(c, message);
    }

    // ---- destruction ----

    internal static void DestroyLater(Object obj, float t)
    {
        if ((object)obj == null || obj.destroyed) return;
        if (t > 0f) timedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
        else pendingDestroy.Add(obj);
    }

    static void ProcessDestroys()
    {
        while (pendingDestroy.Count > 0)
        {
            Object[] list = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in list) DestroyNow(o);
        }
        Compact();
    }

    /// <summary>
    /// Destroying sends OnDisable, through Deactivate or Disable, but never OnDestroy. Unity calls
    /// OnDestroy on each awoken MonoBehaviour it destroys.
    /// </summary>
    static void DestroyNow(Object o)
    {
        if (o.destroyed) return;
        GameObject go = o as GameObject ?? (o as Component)?.m_GO;
        if (go != null && go.asset) { Debug.LogError("Destroying assets is not permitted: " + o.name); return; }
        anyDestroyed = true;
        if (o is GameObject g)
        {
            if (g.activeInHierarchy) Deactivate(g);
            if (g.destroyed) return;
            if (g.m_Transform.m_Parent != null) g.m_Transform.m_Parent.children.Remove(g.m_Transform);
            Kill(g);
        }
        else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
        else if (o is Component c)
        {
            if (c is MonoBehaviour m) m.epoch++;
            Disable(c);
            c.destroyed = true;
            c.m_GO.components.Remove(c);
        }
        else o.destroyed = true;
    }

    static void Kill(GameObject go)
    {
        go.destroyed = true;
        foreach (Component c in go.components)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m) m.epoch++;
        }
        foreach (Transform t in go.m_Transform.children) Kill(t.m_GO);
    }

    static void Compact()
    {
        if (!anyDestroyed) return;
        anyDestroyed = false;
        objects.RemoveAll(x => x.destroyed);
        components.RemoveAll(x => x.destroyed);
    }
}
