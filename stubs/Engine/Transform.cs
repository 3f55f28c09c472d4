// Stand-in for UnityEngine.Transform: the hierarchy (parent keeps the world pose, children in
// order), local and world position/rotation/scale as a chain of translate-rotate-scale steps,
// Translate, direction vectors and FindChild by slash path. On a placeholder
// FindChild creates the missing children (placeholders too) instead of returning null.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Vector3 m_LocalPosition = Vector3.zero;
    internal Quaternion m_LocalRotation = Quaternion.identity;
    internal Vector3 m_LocalScale = Vector3.one;
    internal Transform m_Parent;
    internal readonly List<Transform> children = new List<Transform>();

    internal Transform() { }

    public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
    public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
    public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

    public Vector3 position
    {
        get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
        set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
        get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
        set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
    }

    public Vector3 lossyScale
    {
        get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
    }

    public Vector3 up { get { return rotation * Vector3.up; } }
    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public Vector3 TransformPoint(Vector3 p)
    {
        for (Transform t = this; t != null; t = t.m_Parent)
            p = t.m_LocalPosition + t.m_LocalRotation * Vector3.Scale(t.m_LocalScale, p);
        return p;
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
        if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
        return Divide(Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition), m_LocalScale, Vector3.zero);
    }

    static Vector3 Divide(Vector3 v, Vector3 d, Vector3 ifZero)
    {
        return new Vector3(d.x == 0f ? ifZero.x : v.x / d.x, d.y == 0f ? ifZero.y : v.y / d.y, d.z == 0f ? ifZero.z : v.z / d.z);
    }

    public Transform parent
    {
        get { return m_Parent; }
        set { SetParent(value, true); }
    }

    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        if (newParent == m_Parent) return;
        for (Transform t = newParent; t != null; t = t.m_Parent)
            if (t == this) { Debug.LogError("SetParent: a transform can't be its own ancestor"); return; }
        bool wasActive = m_GO.activeInHierarchy;
        Vector3 pos = position, scale = lossyScale;
        Quaternion rot = rotation;
        if (m_Parent != null) m_Parent.children.Remove(this);
        m_Parent = newParent;
        if (newParent != null) newParent.children.Add(this);
        if (worldPositionStays)
        {
            position = pos;
            rotation = rot;
            m_LocalScale = newParent == null ? scale : Divide(scale, newParent.lossyScale, m_LocalScale);
        }
        Engine.ActiveChanged(m_GO, wasActive);
    }

    public void Translate(Vector3 translation, Space relativeTo = Space.Self)
    {
        position = position + (relativeTo == Space.World ? translation : rotation * translation);
    }

    public int childCount { get { return children.Count; } }

    /// <summary>
    /// An index out of range throws the List's ArgumentOutOfRangeException here, while Unity throws
    /// a UnityException for a child out of bounds.
    /// </summary>
    public Transform GetChild(int index) { return children[index]; }

    public Transform FindChild(string name)
    {
        Transform t = this;
        foreach (string part in name.Split('/'))
        {
            if (part.Length == 0) continue;
            Transform next = null;
            foreach (Transform c in t.children)
                if (c.m_GO.m_Name == part) { next = c; break; }
            if (next == null)
            {
                if (!t.m_GO.placeholder || t.m_GO.destroyed) return null;
                next = new GameObject(part, t.m_GO.asset, true).m_Transform;
                next.m_Parent = t;
                t.children.Add(next);
            }
            t = next;
        }
        return t;
    }
}
