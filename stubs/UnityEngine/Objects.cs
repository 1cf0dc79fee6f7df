// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour), Instantiate and Destroy, and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

/// <summary>Base of everything the engine owns. A destroyed object equals null and is false.</summary>
public class Object
{
    static int nextId;
    internal int id = ++nextId;
    internal bool destroyed;
    string objectName = "";

    public virtual string name { get => objectName; set => objectName = value; }

    public int GetInstanceID() => id;

    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => id;

    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

    internal Object CopyRaw()
    {
        var copy = (Object)MemberwiseClone();
        copy.id = ++nextId;
        copy.destroyed = false;
        return copy;
    }

    /// <summary>Destroys a GameObject (with its children) or a Component at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        if (obj) Host.pendingDestroy.Add(obj);
    }

    /// <summary>Copies a GameObject (or a Component's GameObject) with its children and components.</summary>
    public static Object Instantiate(Object original) => Spawn(original, null, default);

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
        Spawn(original, position, rotation);

    public static T Instantiate<T>(T original) where T : Object => (T)Spawn(original, null, default);

    static Object Spawn(Object original, Vector3? position, Quaternion rotation)
    {
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (!original || source == null)
            throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
        var map = Cloner.Clone(source);
        var root = (GameObject)map[source];
        if (position.HasValue)
        {
            root.transform.position = position.Value;
            root.transform.rotation = rotation;
        }
        if (!Host.building) Host.AwakeTree(root);
        return map[original];
    }

    /// <summary>The first component of type T on an object active in the scene, in creation order.</summary>
    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (var go in Host.objects)
            if (!go.destroyed && go.activeInHierarchy)
                foreach (var c in go.comps)
                    if (c is T t) return t;
        return null;
    }

    public static T[] FindObjectsOfType<T>() where T : Object
    {
        var found = new List<T>();
        foreach (var go in Host.objects)
            if (!go.destroyed && go.activeInHierarchy)
                foreach (var c in go.comps)
                    if (c is T t) found.Add(t);
        return found.ToArray();
    }
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new List<Component>();
    internal Transform tr;
    internal bool self = true;
    internal bool prefab;

    public GameObject() : this("New Game Object") { }

    public GameObject(string name)
    {
        this.name = name;
        tr = new Transform { go = this };
        comps.Add(tr);
        Host.objects.Add(this);
    }

    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public Transform transform => tr;
    public GameObject gameObject => this;
    public bool activeSelf => self;

    public bool activeInHierarchy
    {
        get
        {
            for (var t = tr; t != null; t = t.parentT)
                if (!t.go.self) return false;
            return true;
        }
    }

    /// <summary>Objects that become active in the scene get their pending Awake; deactivation stops their coroutines.</summary>
    public void SetActive(bool value)
    {
        if (self == value) return;
        self = value;
        if (value)
        {
            if (!Host.building) Host.AwakeTree(this);
        }
        else
        {
            Host.StopInactiveCoroutines();
        }
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>Adds a component; on an active scene object outside a scene build its Awake runs at once.
    /// A RectTransform replaces the object's Transform.</summary>
    public Component AddComponent(Type type)
    {
        if (type == typeof(RectTransform))
        {
            if (!(tr is RectTransform)) tr.ReplaceWith(new RectTransform());
            return tr;
        }
        var c = (Component)Activator.CreateInstance(type);
        c.go = this;
        comps.Add(c);
        if (c is MonoBehaviour mb && !Host.building && !prefab && activeInHierarchy) Host.Awake(mb);
        return c;
    }

    public T GetComponent<T>()
    {
        foreach (var c in comps)
            if (c is T t) return t;
        return default;
    }

    public Component GetComponent(Type type)
    {
        foreach (var c in comps)
            if (type.IsInstanceOfType(c)) return c;
        return null;
    }

    public T[] GetComponents<T>()
    {
        var found = new List<T>();
        foreach (var c in comps)
            if (c is T t) found.Add(t);
        return found.ToArray();
    }

    public T GetComponentInChildren<T>()
    {
        var found = GetComponentsInChildren<T>();
        return found.Length > 0 ? found[0] : default;
    }

    /// <summary>This object's and its active descendants' components, depth-first pre-order.</summary>
    public T[] GetComponentsInChildren<T>()
    {
        var found = new List<T>();
        foreach (var go in Tree())
            if (go == this || go.activeInHierarchy)
                foreach (var c in go.comps)
                    if (c is T t) found.Add(t);
        return found.ToArray();
    }

    /// <summary>This object and all its descendants, depth-first pre-order.</summary>
    internal List<GameObject> Tree(List<GameObject> list = null)
    {
        list ??= new List<GameObject>();
        list.Add(this);
        foreach (var k in tr.kids) k.go.Tree(list);
        return list;
    }

    /// <summary>Calls the named parameterless method (public or private) on each MonoBehaviour of this
    /// active object; an exception in it is logged, as in other callbacks.</summary>
    public void SendMessage(string methodName)
    {
        if (!activeInHierarchy) return;
        foreach (var c in comps.ToArray())
            if (c is MonoBehaviour mb) Host.Call(mb, methodName);
    }

    /// <summary>The first active scene object with that name.</summary>
    public static GameObject Find(string name)
    {
        foreach (var go in Host.objects)
            if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
        return null;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        var found = new List<GameObject>();
        foreach (var go in Host.objects)
            if (!go.destroyed && go.tag == tag && go.activeInHierarchy) found.Add(go);
        return found.ToArray();
    }
}

public class Component : Object
{
    internal GameObject go;

    public GameObject gameObject => go;
    public Transform transform => go.tr;
    public override string name { get => go.name; set => go.name = value; }
    public string tag { get => go.tag; set => go.tag = value; }

    public T GetComponent<T>() => go.GetComponent<T>();
    public Component GetComponent(Type type) => go.GetComponent(type);
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    public void SendMessage(string methodName) => go.SendMessage(methodName);

    /// <summary>Called on a fresh copy made by Instantiate, to unshare engine-owned state.</summary>
    internal virtual void OnCloned() { }
}

/// <summary>A component that can be enabled and disabled.</summary>
public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

/// <summary>Base of the game's scripts. The host calls Awake, Start, FixedUpdate, Update, LateUpdate,
/// OnDestroy, OnTriggerEnter and OnTriggerExit when a script declares them.</summary>
public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>Runs the routine up to its first yield now, then each frame after Update.</summary>
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }
        var co = new Coroutine(this, routine);
        Host.Step(co);
        if (!co.done) Host.coroutines.Add(co);
        return co;
    }

    /// <summary>Starts the named IEnumerator method (public or private) as a coroutine.</summary>
    public Coroutine StartCoroutine(string methodName)
    {
        var m = Host.FindMethod(GetType(), methodName);
        if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
        {
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        return StartCoroutine((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));
    }
}

/// <summary>Copies a GameObject hierarchy for Instantiate.</summary>
static class Cloner
{
    static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

    /// <summary>Returns the map from each original object and component to its copy.</summary>
    internal static Dictionary<Object, Object> Clone(GameObject original)
    {
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        var made = new List<GameObject>();
        var root = Copy(original, null, map, made);
        root.name = original.name + "(Clone)";
        root.tr.lp = original.tr.position;
        root.tr.lr = original.tr.rotation;
        foreach (var go in made)
            foreach (var c in go.comps)
                Remap(c, map);
        return map;
    }

    static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
    {
        var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
        if (src.tr is RectTransform) go.AddComponent<RectTransform>();
        go.tr.lp = src.tr.lp;
        go.tr.lr = src.tr.lr;
        go.tr.ls = src.tr.ls;
        if (parent != null)
        {
            go.tr.parentT = parent;
            parent.kids.Add(go.tr);
        }
        map[src] = go;
        map[src.tr] = go.tr;
        made.Add(go);
        foreach (var c in src.comps)
        {
            if (c is Transform) continue;
            var copy = (Component)c.CopyRaw();
            copy.go = go;
            if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
            copy.OnCloned();
            go.comps.Add(copy);
            map[c] = copy;
        }
        foreach (var child in src.tr.kids) Copy(child.go, go.tr, map, made);
        return go;
    }

    /// <summary>Gives the copy its own arrays and lists, and points references into the original
    /// hierarchy at their counterparts.</summary>
    static void Remap(Component c, Dictionary<Object, Object> map)
    {
        foreach (var f in Fields(c.GetType()))
        {
            object v = f.GetValue(c);
            if (v is Object o)
            {
                if (map.TryGetValue(o, out var n)) f.SetValue(c, n);
            }
            else if (v is Array array)
            {
                var copy = (Array)array.Clone();
                if (copy.Rank == 1)
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var n)) copy.SetValue(n, i);
                f.SetValue(c, copy);
            }
            else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var n) ? n : e);
                f.SetValue(c, copy);
            }
        }
    }

    /// <summary>All instance fields of a component type below the engine's base classes.</summary>
    static List<FieldInfo> Fields(Type type)
    {
        if (fieldCache.TryGetValue(type, out var list)) return list;
        list = new List<FieldInfo>();
        for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            list.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
        return fieldCache[type] = list;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public sealed class ExecuteInEditMode : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public sealed class AddComponentMenu : Attribute
{
    public AddComponentMenu(string menuName) { }
}
