// Stand-in for UnityEngine.Object: Unity's null rules (a destroyed object == null, implicit bool),
// name, Instantiate (deep clone of a hierarchy, see Cloner), Destroy at the end of the frame,
// Destroy after a delay, DontDestroyOnLoad and FindObjectOfType(s) over the loaded scene.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    internal string m_Name = "";

    public string name
    {
        get { return this is Component c && (object)c.m_GO != null ? c.m_GO.m_Name : m_Name; }
        set { if (this is Component c && (object)c.m_GO != null) c.m_GO.m_Name = value; else m_Name = value; }
    }

    static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

    public static implicit operator bool(Object exists) { return !IsNull(exists); }

    public static bool operator ==(Object x, Object y)
    {
        bool xn = IsNull(x), yn = IsNull(y);
        if (xn || yn) return xn && yn;
        return ReferenceEquals(x, y);
    }

    public static bool operator !=(Object x, Object y) { return !(x == y); }

    public override bool Equals(object other)
    {
        if (other == null) return destroyed;
        return other is Object o && this == o;
    }

    public override int GetHashCode() { return base.GetHashCode(); }

    public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

    public static T Instantiate<T>(T original) where T : Object
    {
        return (T)Cloner.Instantiate(original, false, default(Vector3), default(Quaternion));
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        return Cloner.Instantiate(original, true, position, rotation);
    }

    public static void Destroy(Object obj) { Engine.DestroyLater(obj, 0f); }

    public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }

    /// <summary>
    /// Here any object, child or root, is flagged, while Unity applies DontDestroyOnLoad only to
    /// root GameObjects and warns for the others.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.m_GO;
        if (!IsNull(go)) go.dontDestroy = true;
    }

    public static Object FindObjectOfType(Type type)
    {
        foreach (Object o in Engine.FindScene(type)) return o;
        return null;
    }

    public static Object[] FindObjectsOfType(Type type)
    {
        return new List<Object>(Engine.FindScene(type)).ToArray();
    }
}
