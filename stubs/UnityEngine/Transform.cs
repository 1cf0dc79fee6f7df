// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, local and world placement).
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>Position, rotation and scale in a parent-child hierarchy.</summary>
public class Transform : Component
{
    internal Vector3 lp;
    internal Quaternion lr = Quaternion.identity;
    internal Vector3 ls = Vector3.one;
    internal Transform parentT;
    internal List<Transform> kids = new List<Transform>();

    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }

    public Vector3 position
    {
        get => parentT == null ? lp : parentT.TransformPoint(lp);
        set => lp = parentT == null ? value : parentT.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parentT == null ? lr : parentT.rotation * lr;
        set => lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

    /// <summary>World scale, ignoring the parents' rotations.</summary>
    public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;

    /// <summary>Setting it keeps the world position, rotation and scale, as Unity does.</summary>
    public Transform parent
    {
        get => parentT;
        set
        {
            if (ReferenceEquals(value, parentT)) return;
            for (var t = value; t != null; t = t.parentT)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
                    return;
                }
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            parentT?.kids.Remove(this);
            parentT = value;
            value?.kids.Add(this);
            position = pos;
            rotation = rot;
            ls = value == null ? scale : Divide(scale, value.lossyScale);
            if (!Host.building && !go.prefab && go.activeInHierarchy) Host.AwakeTree(go);
        }
    }


    /// <summary>A direct child (inactive ones too) by name; "a/b" goes down a path.</summary>
    public Transform Find(string name)
    {
        Transform current = this;
        foreach (var part in name.Split('/'))
        {
            Transform next = null;
            foreach (var k in current.kids)
                if (k.name == part) { next = k; break; }
            if (next == null) return null;
            current = next;
        }
        return current;
    }

    public Transform FindChild(string name) => Find(name);

    public void LookAt(Transform target) => LookAt(target.position);

    public void LookAt(Vector3 worldPosition)
    {
        Vector3 d = worldPosition - position;
        if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
    }

    /// <summary>Rotates by Euler angles in self space.</summary>
    public void Rotate(float x, float y, float z) => lr = (lr * Quaternion.Euler(x, y, z)).Normalized();
    public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);

    /// <summary>Moves along the object's own axes.</summary>
    public void Translate(Vector3 translation) => position += rotation * translation;

    internal Vector3 TransformPoint(Vector3 p)
    {
        p = lp + lr * Vector3.Scale(ls, p);
        return parentT == null ? p : parentT.TransformPoint(p);
    }

    internal Vector3 InverseTransformPoint(Vector3 p)
    {
        if (parentT != null) p = parentT.InverseTransformPoint(p);
        return Divide(Quaternion.Inverse(lr) * (p - lp), ls);
    }

    static Vector3 Divide(Vector3 a, Vector3 b) =>
        new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

    /// <summary>Puts another transform in this one's place (same placement, parent and children).</summary>
    internal void ReplaceWith(Transform t)
    {
        t.go = go;
        t.lp = lp;
        t.lr = lr;
        t.ls = ls;
        t.parentT = parentT;
        t.kids = kids;
        foreach (var k in kids) k.parentT = t;
        if (parentT != null) parentT.kids[parentT.kids.IndexOf(this)] = t;
        go.comps[go.comps.IndexOf(this)] = t;
        go.tr = t;
        kids = new List<Transform>();
        parentT = null;
        destroyed = true;
    }
}

/// <summary>The transform of a UI element; here it places the element like any Transform.</summary>
public class RectTransform : Transform
{
}
