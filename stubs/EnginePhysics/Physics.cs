// Stand-in for UnityEngine.Physics: registry of colliders and bodies, Raycast, and the fixed-step
// Simulate (integrate bodies, push dynamic bodies out of static colliders, trigger messages).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public static class Physics
{
    /// <summary>
    /// Fixed in this stub, whereas Unity's Physics.gravity can be set.
    /// </summary>
    public static Vector3 gravity { get; } = new Vector3(0f, -9.81f, 0f);

    static readonly List<Collider> colliders = new List<Collider>();
    static readonly List<Rigidbody> bodies = new List<Rigidbody>();
    static readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
    static int nextId;
    static HashSet<Pair> overlaps = new HashSet<Pair>();

    readonly struct Pair : IEquatable<Pair>
    {
        public readonly Collider A, B;
        public Pair(Collider a, Collider b) { A = a; B = b; }
        public bool Equals(Pair o) => ReferenceEquals(A, o.A) && ReferenceEquals(B, o.B);
        public override bool Equals(object o) => o is Pair p && Equals(p);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(A) * 31 + RuntimeHelpers.GetHashCode(B);
    }

    internal static void Register(Collider c) { colliders.Add(c); ids[c] = nextId++; }
    internal static void Register(Rigidbody b) { bodies.Add(b); }

    // First Rigidbody on the collider's object or a parent (Unity's attachedRigidbody).
    internal static Rigidbody BodyOf(Collider c)
    {
        if (c == null) return null;
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            GameObject go = t.gameObject;
            foreach (Rigidbody b in bodies)
                if (b != null && ReferenceEquals(b.gameObject, go)) return b;
        }
        return null;
    }

    static readonly List<Collider> dead = new List<Collider>();

    static void Prune()
    {
        bodies.RemoveAll(b => b == null);
        colliders.RemoveAll(c => { if (c != null) return false; dead.Add(c); return true; });
    }

    static Rigidbody BodyOf(Collider c, Dictionary<GameObject, Rigidbody> map)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
            if (map.TryGetValue(t.gameObject, out Rigidbody b)) return b;
        return null;
    }

    // Prefab assets and blank resources (GameObject.asset) are outside the scene.
    static bool InScene(Component c) => !c.gameObject.asset;

    static bool IsLive(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

    // ---------------------------------------------------------------- ray casts

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
        Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        if (ray.direction.sqrMagnitude == 0f) return false;
        float best = maxDistance;
        bool found = false;
        foreach (Collider c in colliders.ToArray())
        {
            if (!IsLive(c) || ((1 << c.gameObject.layer) & layerMask) == 0 || !InScene(c)) continue;
            if (RayShape(ray, c.Shape(), out float t, out Vector3 n) && t <= best)
            {
                best = t; found = true;
                hitInfo = new RaycastHit { m_Collider = c, point = ray.GetPoint(t), normal = n, distance = t };
            }
        }
        return found;
    }

    // Entry distance of the ray into the shape; a ray starting inside a shape does not hit it (as in Unity).
    static bool RayShape(Ray ray, PhysShape s, out float t, out Vector3 n)
    {
        t = 0f; n = Vector3.zero;
        if (s.kind == 0)
        {
            Vector3 oc = ray.origin - s.c;
            float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - s.r * s.r;
            if (cc <= 0f) return false;
            float disc = b * b - cc;
            if (disc < 0f) return false;
            t = -b - (float)Math.Sqrt(disc);
            if (t < 0f) return false;
            n = (ray.GetPoint(t) - s.c).normalized;
            return true;
        }
        // Boxes (and capsules, by their box) in the box's own frame: slab test.
        Quaternion inv = Quaternion.Inverse(s.rot);
        Vector3 o = inv * (ray.origin - s.c), d = inv * ray.direction;
        float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
        int axis = -1; float sign = 0f;
        for (int i = 0; i < 3; i++)
        {
            if (Math.Abs(d[i]) < 1e-9f)
            {
                if (o[i] < -s.he[i] || o[i] > s.he[i]) return false;
                continue;
            }
            float t1 = (-s.he[i] - o[i]) / d[i], t2 = (s.he[i] - o[i]) / d[i];
            float sg = -1f;
            if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sg = 1f; }
            if (t1 > tmin) { tmin = t1; axis = i; sign = sg; }
            if (t2 < tmax) tmax = t2;
            if (tmin > tmax) return false;
        }
        if (axis < 0 || tmin < 0f) return false;
        t = tmin;
        Vector3 ln = Vector3.zero; ln[axis] = sign;
        n = s.rot * ln;
        return true;
    }

    // ---------------------------------------------------------------- shape helpers

    static Vector3 ClosestOnSegment(Vector3 p, Vector3 a, Vector3 b)
    {
        Vector3 ab = b - a;
        float len = ab.sqrMagnitude;
        if (len < 1e-12f) return a;
        return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
    }

    static Vector3 ClosestOnBox(Vector3 p, PhysShape s)
    {
        Vector3 l = Quaternion.Inverse(s.rot) * (p - s.c);
        for (int i = 0; i < 3; i++) l[i] = Mathf.Clamp(l[i], -s.he[i], s.he[i]);
        return s.c + s.rot * l;
    }

    // Closest points between the cores of two shapes (sphere: point, capsule: segment, box: solid box).
    static void CorePoints(PhysShape x, PhysShape y, out Vector3 px, out Vector3 py)
    {
        px = x.c; py = y.c;
        for (int i = 0; i < 3; i++)
        {
            py = Core(y, px);
            px = Core(x, py);
        }
    }

    static Vector3 Core(PhysShape s, Vector3 p) => s.kind == 0 ? s.c : s.kind == 1 ? ClosestOnSegment(p, s.a, s.b) : ClosestOnBox(p, s);

    static float Rad(PhysShape s) => s.kind == 2 ? 0f : s.r;

    static bool BoundsOverlap(PhysShape x, PhysShape y) =>
        !(x.min.x > y.max.x || x.max.x < y.min.x || x.min.y > y.max.y || x.max.y < y.min.y || x.min.z > y.max.z || x.max.z < y.min.z);

    static bool Overlap(PhysShape x, PhysShape y)
    {
        if (!BoundsOverlap(x, y)) return false;
        if (x.kind == 2 && y.kind == 2) return true;   // boxes: by their world bounds
        CorePoints(x, y, out Vector3 px, out Vector3 py);
        float r = Rad(x) + Rad(y), d2 = (px - py).sqrMagnitude;
        return d2 < r * r || d2 < 1e-12f;
    }

    // Push needed to move dynamic shape d out of static shape s (zero when apart).
    static Vector3 Penetration(PhysShape d, PhysShape s)
    {
        if (s.kind == 2)
        {
            Vector3 p = d.kind == 1 ? ClosestOnSegment(s.c, d.a, d.b) : d.c;
            // A dynamic box is pushed as if it were a sphere of its smallest half extent around
            // its centre, so its corners can sink into a static box, while Unity collides the real
            // box.
            float r = d.kind == 2 ? Math.Min(d.he.x, Math.Min(d.he.y, d.he.z)) : d.r;
            Vector3 q = ClosestOnBox(p, s);
            Vector3 diff = p - q;
            float dist = diff.magnitude;
            if (dist > 1e-6f) return dist < r ? diff / dist * (r - dist) : Vector3.zero;
            Vector3 l = Quaternion.Inverse(s.rot) * (p - s.c);
            int axis = 0; float pen = float.MaxValue;
            for (int i = 0; i < 3; i++)
                if (s.he[i] - Math.Abs(l[i]) < pen) { pen = s.he[i] - Math.Abs(l[i]); axis = i; }
            Vector3 ln = Vector3.zero; ln[axis] = l[axis] >= 0f ? 1f : -1f;
            return s.rot * ln * (pen + r);
        }
        Vector3 sc = s.kind == 1 ? ClosestOnSegment(d.c, s.a, s.b) : s.c;
        Vector3 dp = Core(d, sc);
        Vector3 off = dp - sc;
        float dd = off.magnitude, depth = s.r + Rad(d) - dd;
        if (depth <= 0f) return Vector3.zero;
        Vector3 n = dd > 1e-6f ? off / dd : (d.c - sc).normalized;
        if (n.sqrMagnitude == 0f) n = Vector3.up;
        return n * depth;
    }

    // ---------------------------------------------------------------- the fixed step

    internal static void Simulate(float dt)
    {
        Prune();

        // 1. Integrate non-kinematic bodies.
        var bodyMap = new Dictionary<GameObject, Rigidbody>(ReferenceEqualityComparer.Instance);
        foreach (Rigidbody rb in bodies.ToArray())
        {
            if (rb == null) continue;
            if (!bodyMap.ContainsKey(rb.gameObject)) bodyMap[rb.gameObject] = rb;
            Vector3 force = rb.m_Force;
            rb.m_Force = Vector3.zero;
            if (rb.isKinematic || !rb.gameObject.activeInHierarchy || !InScene(rb)) continue;
            Vector3 acc = force / (rb.mass > 0f ? rb.mass : 1f);
            if (rb.useGravity) acc += gravity;
            rb.velocity = Constrain(rb, rb.velocity + acc * dt);
            if (rb.velocity.sqrMagnitude > 0f) rb.transform.position = rb.transform.position + rb.velocity * dt;
        }

        // Live colliders of the scene, their bodies (null: static) and world shapes.
        var live = new List<Collider>();
        var rbList = new List<Rigidbody>();
        foreach (Collider c in colliders.ToArray())
        {
            if (!IsLive(c) || !InScene(c)) continue;
            live.Add(c); rbList.Add(BodyOf(c, bodyMap));
        }
        int n = live.Count;
        var rbs = rbList.ToArray();
        var shapes = new PhysShape[n];
        var trig = new bool[n];
        var dyn = new bool[n];
        var hot = new List<int>();   // triggers and colliders with a body: one of them is in every trigger pair
        for (int i = 0; i < n; i++)
        {
            shapes[i] = live[i].Shape();
            trig[i] = live[i].isTrigger;
            dyn[i] = !ReferenceEquals(rbs[i], null) && !rbs[i].isKinematic;
            if (trig[i] || !ReferenceEquals(rbs[i], null)) hot.Add(i);
        }

        // 2. Push dynamic bodies out of static (no body or kinematic body) non-trigger colliders.
        bool moved = false;
        // Only dynamic-versus-static pairs are separated here: two dynamic bodies pass through
        // each other, and no OnCollision messages are sent, unlike Unity's solver.
        for (int i = 0; i < n; i++)
        {
            if (!dyn[i] || trig[i]) continue;
            Rigidbody rb = rbs[i];
            for (int j = 0; j < n; j++)
            {
                if (trig[j] || dyn[j] || !BoundsOverlap(shapes[i], shapes[j])) continue;
                Vector3 push = Penetration(shapes[i], shapes[j]);
                if (push.sqrMagnitude == 0f) continue;
                // The push ignores the body's position constraints, so a body frozen on an axis
                // can still be moved along it here, unlike in Unity.
                rb.transform.position = rb.transform.position + push;
                shapes[i] = live[i].Shape();
                moved = true;
                Vector3 dir = push.normalized;
                float vn = Vector3.Dot(rb.velocity, dir);
                // Only the velocity component pointing into the static shape is removed, with no
                // friction or bounce, so a body slides freely along a floor, whereas Unity's
                // default physic material applies friction.
                if (vn < 0f) rb.velocity -= dir * vn;
            }
        }
        if (moved)
            for (int i = 0; i < n; i++) if (dyn[i]) shapes[i] = live[i].Shape();

        // 3. Trigger pairs: one side a trigger, one side with a body, not both on the same body.
        var now = new HashSet<Pair>();
        var isHot = new bool[n];
        foreach (int i in hot) isHot[i] = true;
        foreach (int i in hot)
            for (int j = 0; j < n; j++)
            {
                if (j == i || (isHot[j] && j < i)) continue;   // each pair once
                if (!trig[i] && !trig[j]) continue;
                if (ReferenceEquals(rbs[i], null) && ReferenceEquals(rbs[j], null)) continue;
                if (!ReferenceEquals(rbs[i], null) && ReferenceEquals(rbs[i], rbs[j])) continue;
                if (!Overlap(shapes[i], shapes[j])) continue;
                bool order = ids[live[i]] < ids[live[j]];
                now.Add(order ? new Pair(live[i], live[j]) : new Pair(live[j], live[i]));
            }

        HashSet<Pair> before = overlaps;
        overlaps = now;
        var gone = new List<Pair>();
        foreach (Pair p in before) if (!now.Contains(p)) gone.Add(p);
        Comparison<Pair> byId = (x, y) => ids[x.A] != ids[y.A] ? ids[x.A].CompareTo(ids[y.A]) : ids[x.B].CompareTo(ids[y.B]);
        gone.Sort(byId);
        foreach (Pair p in gone) Send(p, "OnTriggerExit", true);
        var ordered = new List<Pair>(now);
        ordered.Sort(byId);
        foreach (Pair p in ordered)
            if (!before.Contains(p)) Send(p, "OnTriggerEnter", false);
        foreach (Pair p in ordered) Send(p, "OnTriggerStay", false);

        foreach (Collider c in dead) ids.Remove(c);
        dead.Clear();
    }

    static Vector3 Constrain(Rigidbody rb, Vector3 v)
    {
        if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
        if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
        if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
        return v;
    }

    // Enter/Stay only while both sides are still live; Exit to whichever side is still alive and active.
    static void Send(Pair p, string message, bool exit)
    {
        if (!exit && (!IsLive(p.A) || !IsLive(p.B))) return;
        SendTo(p.A, p.B, message);
        SendTo(p.B, p.A, message);
    }

    static void SendTo(Collider self, Collider other, string message)
    {
        if (self == null) return;
        GameObject go = self.gameObject;
        Rigidbody rb = BodyOf(self);
        if (go != null && go.activeInHierarchy) go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
        if (rb != null && !ReferenceEquals(rb.gameObject, go) && rb.gameObject.activeInHierarchy)
            rb.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
    }
}
