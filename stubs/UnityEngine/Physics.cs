// Stand-in for the Unity engine: colliders as boxes (a box collider turns and scales with its object),
// triggers, raycasts, the character controller, Rigidbody and the NavMeshAgent.
using System;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>A collider is an axis-aligned box in world space: for a turned box collider, the bound of
/// the turned box.</summary>
public abstract class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }

    internal abstract void GetBox(out Vector3 min, out Vector3 max);

    /// <summary>With turn, center and the box turn (and scale) with the transform; without, the box
    /// stays upright at transform.position + center.</summary>
    internal void Box(Vector3 center, Vector3 size, bool turn, out Vector3 min, out Vector3 max)
    {
        Vector3 c = transform.position + center, half = Abs(Vector3.Scale(size, transform.lossyScale) * 0.5f);
        if (turn)
        {
            Quaternion r = transform.rotation;
            c = transform.TransformPoint(center);
            half = Abs(r * new Vector3(half.x, 0, 0)) + Abs(r * new Vector3(0, half.y, 0)) + Abs(r * new Vector3(0, 0, half.z));
        }
        min = c - half;
        max = c + half;
    }

    static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;

    internal override void GetBox(out Vector3 min, out Vector3 max) => Box(center, size, true, out min, out max);
}

/// <summary>Moves its object on request; the ground is the plane y = 0.</summary>
public class CharacterController : Collider
{
    public float radius { get; set; } = 0.5f;
    public float height { get; set; } = 2f;
    public Vector3 center { get; set; }
    /// <summary>True when the last Move ended on the ground.</summary>
    public bool isGrounded { get; private set; }

    internal override void GetBox(out Vector3 min, out Vector3 max) =>
        Box(center, new Vector3(2 * radius, height, 2 * radius), false, out min, out max);

    /// <summary>Moves the object by motion, never below y = 0. A disabled controller does not move.</summary>
    public void Move(Vector3 motion)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        Vector3 p = transform.position + motion;
        if (p.y < 0) p.y = 0;
        transform.position = p;
        isGrounded = p.y <= 0;
    }
}

public class Rigidbody : Component
{
    public bool isKinematic { get; set; }
}

public struct LayerMask
{
    public int value { get; set; }

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public struct Ray
{
    public Vector3 origin { get; set; }
    public Vector3 direction { get; set; }

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction.normalized;
    }
}

public struct RaycastHit
{
    public Vector3 point { get; internal set; }
    public float distance { get; internal set; }
    public Collider collider { get; internal set; }
    public Transform transform => collider == null ? null : collider.transform;
}

public static class Physics
{
    // Colliders taking part this step, with their boxes.
    static readonly List<Collider> cols = new List<Collider>();
    static Vector3[] mins = new Vector3[64], maxs = new Vector3[64];
    // Pairs overlapping after the last trigger check, keyed by their instance ids.
    internal static Dictionary<long, (Collider a, Collider b)> touching = new Dictionary<long, (Collider, Collider)>();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1) =>
        Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

    /// <summary>The nearest enabled collider box (triggers too) on the ray, within maxDistance, whose
    /// layer is in layerMask. A box holding the origin is not hit.</summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
        float maxDistance = float.PositiveInfinity, int layerMask = -1)
    {
        hitInfo = default;
        Vector3 d = direction.normalized;
        if (d == Vector3.zero) return false;
        Gather();
        float best = float.PositiveInfinity;
        for (int i = 0; i < cols.Count; i++)
        {
            if ((layerMask & (1 << cols[i].gameObject.layer)) == 0) continue;
            if (Enter(origin, d, mins[i], maxs[i], out float t) && t <= maxDistance && t < best)
            {
                best = t;
                hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = cols[i] };
            }
        }
        return hitInfo.collider != null;
    }

    /// <summary>Where a ray from outside the box enters it (slab test).</summary>
    static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
    {
        float far = float.PositiveInfinity;
        t = 0;
        bool inside = o.x > min.x && o.x < max.x && o.y > min.y && o.y < max.y && o.z > min.z && o.z < max.z;
        return !inside && Slab(o.x, d.x, min.x, max.x, ref t, ref far) && Slab(o.y, d.y, min.y, max.y, ref t, ref far) &&
            Slab(o.z, d.z, min.z, max.z, ref t, ref far);
    }

    static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
    {
        if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
        float t1 = (lo - o) / d, t2 = (hi - o) / d;
        near = Math.Max(near, Math.Min(t1, t2));
        far = Math.Min(far, Math.Max(t1, t2));
        return near <= far;
    }

    /// <summary>Collects the enabled colliders of active scene objects, in creation order.</summary>
    static void Gather()
    {
        cols.Clear();
        foreach (var go in Host.objects)
        {
            if (go.destroyed || !go.activeInHierarchy) continue;
            foreach (var c in go.comps)
                if (c is Collider col && col.enabled) cols.Add(col);
        }
        if (mins.Length < cols.Count)
        {
            mins = new Vector3[cols.Count * 2];
            maxs = new Vector3[cols.Count * 2];
        }
        for (int i = 0; i < cols.Count; i++) cols[i].GetBox(out mins[i], out maxs[i]);
    }

    /// <summary>One trigger check: OnTriggerExit for pairs that stopped overlapping (or lost a side),
    /// then OnTriggerEnter for pairs that started, to both objects.</summary>
    internal static void CheckTriggers()
    {
        Gather();
        var now = new Dictionary<long, (Collider, Collider)>();
        var enters = new List<(Collider a, Collider b)>();
        int n = cols.Count;
        for (int i = 0; i < n; i++)
        {
            Collider a = cols[i];
            Vector3 amin = mins[i], amax = maxs[i];
            for (int j = i + 1; j < n; j++)
            {
                Collider b = cols[j];
                if (!a.isTrigger && !b.isTrigger) continue;
                if (ReferenceEquals(a.go, b.go)) continue;
                Vector3 bmin = mins[j], bmax = maxs[j];
                if (amin.x >= bmax.x || amax.x <= bmin.x || amin.y >= bmax.y || amax.y <= bmin.y ||
                    amin.z >= bmax.z || amax.z <= bmin.z) continue;
                long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                now[key] = (a, b);
                if (!touching.ContainsKey(key)) enters.Add((a, b));
            }
        }
        var exits = new List<(Collider a, Collider b)>();
        foreach (var pair in touching)
            if (!now.ContainsKey(pair.Key)) exits.Add(pair.Value);
        touching = now;
        foreach (var (a, b) in exits)
        {
            if (!a.go.destroyed) Host.SendTrigger(a.go, false, b);
            if (!b.go.destroyed) Host.SendTrigger(b.go, false, a);
        }
        foreach (var (a, b) in enters)
        {
            if (!a.go.destroyed && a.go.activeInHierarchy) Host.SendTrigger(a.go, true, b);
            if (!b.go.destroyed && b.go.activeInHierarchy) Host.SendTrigger(b.go, true, a);
        }
    }
}

/// <summary>Moves its object straight toward its destination at speed, facing the way it goes.</summary>
public class NavMeshAgent : Behaviour
{
    bool hasDestination;
    Vector3 target;

    public float speed { get; set; } = 3.5f;
    public bool isOnNavMesh => true;

    /// <summary>Before any SetDestination it is the agent's own position.</summary>
    public Vector3 destination
    {
        get => hasDestination ? target : transform.position;
        set => SetDestination(value);
    }

    /// <summary>The flat (x, z) distance left to the destination.</summary>
    public float remainingDistance
    {
        get
        {
            Vector3 d = destination - transform.position;
            return MathF.Sqrt(d.x * d.x + d.z * d.z);
        }
    }

    public bool SetDestination(Vector3 position)
    {
        target = position;
        hasDestination = true;
        return true;
    }

    /// <summary>Moves every enabled agent of an active scene object by speed * deltaTime, in the x-z plane.</summary>
    internal static void StepAll(float deltaTime)
    {
        if (deltaTime <= 0) return;
        foreach (var go in Host.objects.ToArray())
        {
            if (go.destroyed || !go.activeInHierarchy) continue;
            foreach (var c in go.comps)
                if (c is NavMeshAgent agent && agent.enabled && agent.hasDestination) agent.Step(deltaTime);
        }
    }

    void Step(float deltaTime)
    {
        Vector3 p = transform.position, d = target - p;
        d.y = 0;
        float dist = d.magnitude;
        if (dist < 1e-5f) return;
        float step = speed * deltaTime;
        transform.position = step >= dist ? new Vector3(target.x, p.y, target.z) : p + d * (step / dist);
        transform.rotation = Quaternion.Euler(0, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
    }
}
