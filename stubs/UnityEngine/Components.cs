// Stand-in for the Unity engine: plain holders for animation, audio, cameras, rendering and gizmos.
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Keeps its parameters and the state last played; it animates nothing.</summary>
public class Animator : Behaviour
{
    /// <summary>Parameter values by name: int, float or bool; a set trigger stays true.</summary>
    public Dictionary<string, object> parameters { get; private set; } = new Dictionary<string, object>();
    /// <summary>The state last passed to Play ("" before).</summary>
    public string state { get; private set; } = "";

    public void SetInteger(string name, int value) => parameters[name] = value;
    public void SetFloat(string name, float value) => parameters[name] = value;
    public void SetTrigger(string name) => parameters[name] = true;

    public int GetInteger(string name) => parameters.TryGetValue(name, out var v) && v is int i ? i : 0;
    public float GetFloat(string name) => parameters.TryGetValue(name, out var v) && v is float f ? f : 0f;
    /// <summary>True once the trigger has been set.</summary>
    public bool GetTrigger(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;

    public void Play(string stateName) => state = stateName;

    internal override void OnCloned() => parameters = new Dictionary<string, object>(parameters);
}

/// <summary>The legacy animation component; an empty holder.</summary>
public class Animation : Behaviour
{
}

public class AudioClip : Object
{
}

/// <summary>Keeps the clip and whether it is playing; it makes no sound.</summary>
public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) { }
}

public class Camera : Behaviour
{
    public float orthographicSize { get; set; } = 5f;
}

public class Material : Object
{
    readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public int renderQueue { get; set; } = 2000;

    public Material() { }

    public Material(Material source)
    {
        name = source.name;
        renderQueue = source.renderQueue;
        vectors = new Dictionary<string, Vector4>(source.vectors);
        floats = new Dictionary<string, float>(source.floats);
    }

    public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : default;
    public void SetVector(string name, Vector4 value) => vectors[name] = value;
    public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
    public void SetFloat(string name, float value) => floats[name] = value;
}

/// <summary>Holds materials. Reading material or materials first gives the renderer its own copies, as Unity does.</summary>
public class Renderer : Component
{
    Material[] mats = new Material[0];
    bool own;

    public bool enabled { get; set; } = true;

    public Material sharedMaterial
    {
        get => mats.Length > 0 ? mats[0] : null;
        set { mats = new[] { value }; own = false; }
    }

    public Material material
    {
        get { MakeOwn(); return sharedMaterial; }
        set { mats = new[] { value }; own = true; }
    }

    public Material[] materials
    {
        get { MakeOwn(); return (Material[])mats.Clone(); }
        set { mats = (Material[])value.Clone(); own = true; }
    }

    void MakeOwn()
    {
        if (own) return;
        own = true;
        for (int i = 0; i < mats.Length; i++)
            if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
    }
}

public class MeshRenderer : Renderer
{
}

public class SkinnedMeshRenderer : Renderer
{
}

public class MeshFilter : Component
{
}

public class Sprite : Object
{
}

/// <summary>Editor drawing; draws nothing here.</summary>
public static class Gizmos
{
    public static Color color { get; set; }

    public static void DrawLine(Vector3 from, Vector3 to) { }
}
