// Stand-ins for UnityEngine.Rigidbody, RigidbodyConstraints, Collider, BoxCollider, SphereCollider and
// CapsuleCollider. They register themselves with Physics when created; Physics.Simulate moves the bodies.
using System;

namespace UnityEngine;

[Flags]
public enum RigidbodyConstraints
{
    FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
    /// <summary>
    /// The rotation flags have no effect in this stub, since Physics.Simulate never rotates a body;
    /// only the position flags are applied, through Physics.Constrain. Unity's solver honours both
    /// kinds.
    /// </summary>
    FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public float mass = 1f;
    public bool useGravity = true;
    public bool isKinematic;
    public RigidbodyConstraints constraints;
    internal Vector3 m_Force;   // accumulated AddForce since the last physics step

    public Rigidbody() { Physics.Register(this); }

    // The body's pose is its transform's world pose.
    public Vector3 position => transform.position;
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

    public void AddForce(Vector3 force) { m_Force += force; }
}

// Shape of a collider in world space: 0 sphere (c, r), 1 capsule (segment a-b, r), 2 box (c, rot, half extents he).
internal struct PhysShape
{
    public int kind;
    public Vector3 c, a, b, he, min, max;
    public float r;
    public Quaternion rot;
}

public class Collider : Component
{
    bool m_Enabled = true;
    public bool isTrigger;

    public Collider() { Physics.Register(this); }

    public bool enabled { get => m_Enabled; set => m_Enabled = value; }

    internal virtual PhysShape Shape() => Box(Vector3.zero, Vector3.zero);

    // Product of the local scales up the parent chain (rotation skew ignored).
    internal Vector3 LossyScale()
    {
        Vector3 s = Vector3.one;
        for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
        return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
    }

    internal Vector3 WorldCenter(Vector3 localCenter, Vector3 lossy) =>
        transform.position + transform.rotation * Vector3.Scale(localCenter, lossy);

    internal PhysShape Box(Vector3 localCenter, Vector3 localSize)
    {
        Vector3 ls = LossyScale();
        var s = new PhysShape { kind = 2, c = WorldCenter(localCenter, ls), rot = transform.rotation, he = Vector3.Scale(localSize, ls) * 0.5f };
        Vector3 ex = s.rot * new Vector3(s.he.x, 0f, 0f), ey = s.rot * new Vector3(0f, s.he.y, 0f), ez = s.rot * new Vector3(0f, 0f, s.he.z);
        var e = new Vector3(Math.Abs(ex.x) + Math.Abs(ey.x) + Math.Abs(ez.x), Math.Abs(ex.y) + Math.Abs(ey.y) + Math.Abs(ez.y), Math.Abs(ex.z) + Math.Abs(ey.z) + Math.Abs(ez.z));
        s.min = s.c - e; s.max = s.c + e;
        return s;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center;
    public Vector3 size = Vector3.one;

    internal override PhysShape Shape() => Box(center, size);
}

public class SphereCollider : Collider
{
    public Vector3 center;
    public float radius = 0.5f;

    internal override PhysShape Shape()
    {
        Vector3 ls = LossyScale();
        float r = radius * Math.Max(ls.x, Math.Max(ls.y, ls.z));
        Vector3 c = WorldCenter(center, ls);
        return new PhysShape { kind = 0, c = c, a = c, b = c, r = r, rot = transform.rotation, he = new Vector3(r, r, r), min = c - new Vector3(r, r, r), max = c + new Vector3(r, r, r) };
    }
}

public class CapsuleCollider : Collider
{
    public Vector3 center;
    public float radius = 0.5f;
    public float height = 2f;
    public int direction = 1;   // 0 X, 1 Y, 2 Z axis

    internal override PhysShape Shape()
    {
        Vector3 ls = LossyScale();
        int d = direction < 0 || direction > 2 ? 1 : direction;
        float axisScale = ls[d], radScale = Math.Max(ls[(d + 1) % 3], ls[(d + 2) % 3]);
        float r = radius * radScale, half = Math.Max(0f, height * axisScale * 0.5f - r);
        Vector3 unit = Vector3.zero; unit[d] = 1f;
        Vector3 c = WorldCenter(center, ls), ax = transform.rotation * unit;
        var s = new PhysShape { kind = 1, c = c, a = c + ax * half, b = c - ax * half, r = r, rot = transform.rotation };
        Vector3 he = Vector3.zero; he[d] = half + r; he[(d + 1) % 3] = r; he[(d + 2) % 3] = r;
        s.he = he;   // box used for ray casts against the capsule
        Vector3 rr = new Vector3(r, r, r);
        s.min = Vector3.Min(s.a, s.b) - rr; s.max = Vector3.Max(s.a, s.b) + rr;
        return s;
    }
}
