// Stand-in for the Unity engine: Time, Input, Debug, PlayerPrefs, Resources, coroutine yields and
// Application.LoadLevel.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Each host frame lasts 1/60 s times timeScale.</summary>
public static class Time
{
    internal static double now;

    public static float time => (float)now;
    public static float deltaTime { get; internal set; }
    /// <summary>The frame's length whatever timeScale is: 1/60 s.</summary>
    public static float unscaledDeltaTime => 1f / 60;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount { get; internal set; }
}

/// <summary>Axes and keys the host sets.</summary>
public static class Input
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static HashSet<string> keysNow = new HashSet<string>(), keysNext = new HashSet<string>();

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
    /// <summary>True during the frame after the host's SetKeyDown.</summary>
    public static bool GetKeyDown(string name) => keysNow.Contains(name);
}

/// <summary>Prints to standard output and keeps every line in Host.Log.</summary>
public static class Debug
{
    public static void Log(object message) => Write("", message);
    public static void LogWarning(object message) => Write("WARNING: ", message);
    public static void LogError(object message) => Write("ERROR: ", message);

    static void Write(string prefix, object message)
    {
        string line = prefix + (message?.ToString() ?? "Null");
        Host.Log.Add(line);
        Console.Out.WriteLine(line);
    }
}

/// <summary>Saved values, kept in memory.</summary>
public static class PlayerPrefs
{
    internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
    public static bool HasKey(string key) => ints.ContainsKey(key);
    public static void Save() { }
    public static void DeleteAll() => ints.Clear();
}

/// <summary>Loads the prefabs the host registered with Host.RegisterPrefab.</summary>
public static class Resources
{
    internal static readonly List<(string path, GameObject prefab)> prefabs = new List<(string, GameObject)>();

    public static Object Load(string path)
    {
        foreach (var (p, go) in prefabs)
            if (p == path) return go;
        return null;
    }

    public static Object Load(string path, Type systemTypeInstance)
    {
        Object found = Load(path);
        return found != null && systemTypeInstance.IsInstanceOfType(found) ? found : null;
    }

    /// <summary>Every prefab under the folder, in registration order.</summary>
    public static Object[] LoadAll(string path)
    {
        string prefix = path.TrimEnd('/');
        prefix = prefix.Length == 0 ? "" : prefix + "/";
        var found = new List<Object>();
        foreach (var (p, go) in prefabs)
            if (p.StartsWith(prefix, StringComparison.Ordinal)) found.Add(go);
        return found.ToArray();
    }
}

/// <summary>Waits the given seconds of scaled time.</summary>
public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

/// <summary>A running coroutine; yielding it waits for it to finish.</summary>
public sealed class Coroutine
{
    internal readonly MonoBehaviour owner;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;
    internal int wakeFrame;
    internal double wakeTime;
    internal Coroutine waitFor;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        stack.Push(routine);
    }
}

public static class Application
{
    /// <summary>The old name of SceneManager.LoadScene.</summary>
    public static void LoadLevel(string name) => Host.RequestLoad(name);
}
