// Stand-in for the Unity engine: the host's side of it (scenes, prefabs, the frame loop, script
// callbacks, coroutines and Destroy), driven by the example program and the tests. The example runs the
// pending Start calls (RunPendingStarts) before it hands a tap or a stick push to the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

/// <summary>Drives the engine: registers scenes and prefabs, loads scenes, runs frames and sets input.</summary>
public static class Host
{
    const double FixedStep = 0.02;

    /// <summary>Every line logged through Debug since the last Reset.</summary>
    public static List<string> Log { get; } = new List<string>();

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Object> pendingDestroy = new List<Object>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static string activeScene = "";
    internal static bool building;

    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
    static bool inFrame, loading;
    static string pendingScene;
    static double fixedClock;

    /// <summary>SceneManager.LoadScene(name) and Application.LoadLevel(name) will run build.</summary>
    public static void RegisterScene(string name, Action build) => scenes[name] = build;

    /// <summary>Loads the scene now: scene objects are destroyed (OnDestroy runs), coroutines dropped,
    /// build runs, then Awake runs for the objects active in the scene, in creation order.</summary>
    public static void LoadScene(string name)
    {
        pendingScene = name;
        if (!loading) RunLoads();
    }

    /// <summary>Takes go and its children out of the scene; Resources.Load(path) returns it.</summary>
    public static void RegisterPrefab(string path, GameObject go)
    {
        foreach (var g in go.Tree())
        {
            g.prefab = true;
            objects.Remove(g);
        }
        go.transform.parent = null;
        int i = Resources.prefabs.FindIndex(e => e.path == path);
        if (i >= 0) Resources.prefabs[i] = (path, go);
        else Resources.prefabs.Add((path, go));
    }

    /// <summary>Input.GetAxis(name) returns value until it is set again.</summary>
    public static void SetAxis(string name, float value) => Input.axes[name] = value;

    /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
    public static void SetKeyDown(string key) => Input.keysNext.Add(key);

    /// <summary>One frame of 1/60 s times Time.timeScale: Start, FixedUpdate steps each followed by a
    /// trigger check, NavMeshAgent moves, Update, coroutines, LateUpdate, then pending Destroys and
    /// a requested scene load.</summary>
    public static void Frame()
    {
        inFrame = true;
        try
        {
            Time.frameCount++;
            Input.keysNow = Input.keysNext;
            Input.keysNext = new HashSet<string>();
            double dt = 1.0 / 60 * Time.timeScale;
            Time.deltaTime = (float)dt;
            Time.now += dt;
            RunStarts();
            fixedClock += dt;
            while (dt > 0 && fixedClock >= FixedStep - 1e-9)
            {
                fixedClock -= FixedStep;
                Time.deltaTime = (float)FixedStep;
                RunAll("FixedUpdate");
                Physics.CheckTriggers();
                Time.deltaTime = (float)dt;
            }
            NavMeshAgent.StepAll(Time.deltaTime);
            RunAll("Update");
            RunCoroutines();
            RunAll("LateUpdate");
            ProcessDestroys();
        }
        finally
        {
            inFrame = false;
            Input.keysNow.Clear();
        }
        RunLoads();
    }

    /// <summary>A frame's first step alone, with no time passing: Start runs for the scripts that have not
    /// started. The host calls it before it hands a tap or a stick push to the scripts, since in Unity a
    /// scene's Start calls run before any input reaches it.</summary>
    public static void RunPendingStarts()
    {
        inFrame = true;
        try { RunStarts(); }
        finally { inFrame = false; }
        RunLoads();
    }

    /// <summary>For tests: removes every object, prefab and scene, clears PlayerPrefs, input and the
    /// log, zeroes the clock (timeScale 1) and reseeds Random with 0.</summary>
    public static void Reset()
    {
        foreach (var go in objects) MarkDead(go);
        foreach (var (_, prefab) in Resources.prefabs) prefab.Tree().ForEach(MarkDead);
        objects.Clear();
        Resources.prefabs.Clear();
        scenes.Clear();
        coroutines.Clear();
        pendingDestroy.Clear();
        Physics.touching.Clear();
        pendingScene = null;
        activeScene = "";
        building = inFrame = loading = false;
        fixedClock = Time.now = 0;
        Time.deltaTime = 0;
        Time.frameCount = 0;
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        Input.axes.Clear();
        Input.keysNow.Clear();
        Input.keysNext.Clear();
        Random.InitState(0);
        Log.Clear();
    }

    // ---- scenes ----

    internal static void RequestLoad(string name)
    {
        pendingScene = name;
        if (!inFrame && !loading) RunLoads();
    }

    static void RunLoads()
    {
        for (int guard = 0; pendingScene != null && guard < 100; guard++)
        {
            string name = pendingScene;
            pendingScene = null;
            if (scenes.TryGetValue(name, out var build)) DoLoad(name, build);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded: the host registered no such scene.");
        }
    }

    static void DoLoad(string name, Action build)
    {
        loading = true;
        try
        {
            foreach (var go in objects.ToArray()) CallOnDestroy(go);
            objects.ForEach(MarkDead);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Physics.touching.Clear();
            activeScene = name;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (var go in objects.ToArray()) AwakeObject(go);
            ProcessDestroys();
        }
        finally
        {
            loading = false;
        }
    }

    // ---- script callbacks ----

    /// <summary>An instance method (public or private) that a script class or its script base classes
    /// declare, taking no parameter or one of type arg.</summary>
    internal static MethodInfo FindMethod(Type type, string name, Type arg = null)
    {
        if (methods.TryGetValue((type, name, arg), out var found)) return found;
        var parameters = arg == null ? Type.EmptyTypes : new[] { arg };
        for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public |
                BindingFlags.NonPublic, null, parameters, null);
        return methods[(type, name, arg)] = found;
    }

    /// <summary>Calls a script's method if it has one; an exception is logged and play goes on. A
    /// returned IEnumerator runs as a coroutine.</summary>
    internal static void Call(MonoBehaviour mb, string method, Collider arg = null)
    {
        var m = FindMethod(mb.GetType(), method, arg == null ? null : typeof(Collider));
        if (m == null) return;
        try
        {
            object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new object[] { arg }, null);
            if (r is IEnumerator routine && mb.go.activeInHierarchy) mb.StartCoroutine(routine);
        }
        catch (Exception e)
        {
            Report(e, mb.GetType().Name + "." + method);
        }
    }

    static void Report(Exception e, string where) =>
        Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")");

    internal static void Awake(MonoBehaviour mb)
    {
        mb.awoken = true;
        Call(mb, "Awake");
    }

    /// <summary>Runs the pending Awakes of an object active in the scene.</summary>
    static void AwakeObject(GameObject go)
    {
        foreach (var c in go.comps.ToArray())
            if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && !go.destroyed && !go.prefab && go.activeInHierarchy)
                Awake(mb);
    }

    internal static void AwakeTree(GameObject root) => root.Tree().ForEach(AwakeObject);

    static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && !mb.go.destroyed && mb.go.activeInHierarchy;

    /// <summary>Enabled, awoken scripts of objects active in the scene, in creation order.</summary>
    static List<MonoBehaviour> Scripts(Func<MonoBehaviour, bool> filter)
    {
        var list = new List<MonoBehaviour>();
        foreach (var go in objects)
            if (!go.destroyed && go.activeInHierarchy)
                foreach (var c in go.comps)
                    if (c is MonoBehaviour mb && mb.enabled && mb.awoken && filter(mb)) list.Add(mb);
        return list;
    }

    /// <summary>Start for every script not started yet, repeated for the scripts those Starts create.</summary>
    static void RunStarts()
    {
        for (int pass = 0; pass < 10; pass++)
        {
            var list = Scripts(mb => !mb.started);
            if (list.Count == 0) return;
            foreach (var mb in list)
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
        }
    }

    static void RunAll(string method)
    {
        foreach (var mb in Scripts(mb => mb.started && FindMethod(mb.GetType(), method) != null))
            if (Live(mb)) Call(mb, method);
    }

    internal static void SendTrigger(GameObject go, bool enter, Collider other)
    {
        foreach (var c in go.comps.ToArray())
            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
    }

    // ---- coroutines ----

    /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds waits scaled
    /// time, a Coroutine waits for that one to end, an IEnumerator runs nested.</summary>
    internal static void Step(Coroutine co)
    {
        co.waitFor = null;
        co.wakeTime = 0;
        while (true)
        {
            var top = co.stack.Peek();
            bool more;
            try { more = top.MoveNext(); }
            catch (Exception e)
            {
                string n = top.GetType().Name;
                Report(e, co.owner.GetType().Name + "." + (n.Contains('>') ? n.Substring(1, n.IndexOf('>') - 1) : n));
                co.done = true;
                return;
            }
            if (!more)
            {
                co.stack.Pop();
                if (co.done = co.stack.Count == 0) return;
                continue;
            }
            if (top.Current is IEnumerator inner)
            {
                co.stack.Push(inner);
                continue;
            }
            co.wakeFrame = Time.frameCount + 1;
            if (top.Current is WaitForSeconds w) co.wakeTime = Time.now + w.seconds;
            co.waitFor = top.Current as Coroutine;
            return;
        }
    }

    static void RunCoroutines()
    {
        foreach (var co in coroutines.ToArray())
        {
            if (co.done) continue;
            if (co.owner.destroyed || co.owner.go.destroyed || !co.owner.go.activeInHierarchy) co.done = true;
            else if (Time.frameCount >= co.wakeFrame && Time.now + 1e-9 >= co.wakeTime && (co.waitFor == null || co.waitFor.done))
                Step(co);
        }
        coroutines.RemoveAll(c => c.done);
    }

    /// <summary>Stops the coroutines of scripts whose object is no longer active in the scene.</summary>
    internal static void StopInactiveCoroutines()
    {
        foreach (var co in coroutines)
            if (!co.owner.go.activeInHierarchy) co.done = true;
    }

    // ---- destruction ----

    static void CallOnDestroy(GameObject go)
    {
        foreach (var c in go.comps.ToArray())
            if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
    }

    static void MarkDead(GameObject go)
    {
        go.destroyed = true;
        foreach (var c in go.comps) c.destroyed = true;
    }

    /// <summary>Carries out the pending Destroys: objects with their children, or single components.</summary>
    static void ProcessDestroys()
    {
        for (int guard = 0; pendingDestroy.Count > 0 && guard < 100; guard++)
        {
            var batch = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var o in batch)
            {
                if (o.destroyed) continue;
                if (o is GameObject go)
                {
                    var tree = go.Tree();
                    tree.ForEach(CallOnDestroy);
                    go.tr.parentT?.kids.Remove(go.tr);
                    go.tr.parentT = null;
                    tree.ForEach(MarkDead);
                }
                else if (o is Component c)
                {
                    if (c is Transform) continue;
                    if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                    c.go.comps.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
        }
        objects.RemoveAll(g => g.destroyed);
    }
}
