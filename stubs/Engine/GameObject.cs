// Stand-in for UnityEngine.GameObject: name, tag, layer, activation (with the lifecycle messages it
// triggers), components (lookup by `is T`), SendMessage and the tag searches over the loaded scene.
// Placeholders (objects made by the host's builders, blank prefabs and their clones) add a missing
// stand-in component on GetComponent<T>().
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal Transform m_Transform;
    internal bool m_Active = true;
    internal bool placeholder;   // stands for unwritten scene/prefab content (see DESIGN.md)
    internal bool asset;         // part of a prefab or blank resource: outside the scene, no lifecycle
    internal bool dontDestroy;
    string m_Tag = "Untagged";

    public GameObject(string name) : this(name, Engine.prefabDepth > 0, Engine.Building) { }

    internal GameObject(string name, bool asset, bool placeholder)
    {
        m_Name = name;
        this.asset = asset;
        this.placeholder = placeholder;
        m_Transform = new Transform();
        m_Transform.m_GO = this;
        components.Add(m_Transform);
        if (!asset) Engine.objects.Add(this);
    }

    public Transform transform { get { return m_Transform; } }
    public GameObject gameObject { get { return this; } }
    /// <summary>
    /// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined in
    /// the project's tag list.
    /// </summary>
    public string tag { get { return m_Tag; } set { m_Tag = value; } }
    /// <summary>
    /// Any int is kept as the layer in this stub, while Unity accepts only 0 to 31 and logs an
    /// error for other values.
    /// </summary>
    public int layer { get; set; }
    public bool activeSelf { get { return m_Active; } }

    public bool activeInHierarchy
    {
        get
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (!t.m_GO.m_Active) return false;
            return true;
        }
    }

    public void SetActive(bool value)
    {
        if (m_Active == value) return;
        bool was = activeInHierarchy;
        m_Active = value;
        Engine.ActiveChanged(this, was);
    }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    internal Component AddComponent(Type type)
    {
        if (type == typeof(Transform)) return m_Transform;
        if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            throw new ArgumentException("AddComponent: " + type + " is not a concrete component type");
        foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (rc.m_Type0 != null && Find(rc.m_Type0) == null)
                AddComponent(rc.m_Type0 == typeof(Collider) ? typeof(BoxCollider) : rc.m_Type0);
        Component c = (Component)Activator.CreateInstance(type, true);
        c.m_GO = this;
        components.Add(c);
        Engine.ComponentAdded(c);
        return c;
    }

    internal Component Find(Type type)
    {
        foreach (Component c in components)
            if (!c.destroyed && type.IsInstanceOfType(c)) return c;
        return null;
    }

    public T GetComponent<T>() where T : Component
    {
        Component c = Find(typeof(T));
        if (c == null && placeholder && !destroyed)
        {
            Type t = typeof(T) == typeof(Collider) ? typeof(BoxCollider) : typeof(T);
            if (t.Assembly == typeof(GameObject).Assembly && !t.IsAbstract && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
                c = AddComponent(t);
        }
        return (T)c;
    }

    public T[] GetComponents<T>() where T : Component
    {
        List<T> list = new List<T>();
        foreach (Component c in components)
            if (!c.destroyed && c is T t) list.Add(t);
        return list.ToArray();
    }

    public T GetComponentInChildren<T>() where T : Component { return GetComponentInChildren<T>(false); }

    public T GetComponentInChildren<T>(bool includeInactive) where T : Component
    {
        List<T> list = new List<T>();
        Collect(m_Transform, includeInactive, list, true);
        return list.Count > 0 ? list[0] : null;
    }

    public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

    public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
    {
        List<T> list = new List<T>();
        Collect(m_Transform, includeInactive, list, false);
        return list.ToArray();
    }

    static bool Collect<T>(Transform t, bool includeInactive, List<T> list, bool first) where T : Component
    {
        if (!includeInactive && !t.m_GO.activeInHierarchy) return false;
        foreach (Component c in t.m_GO.components)
            if (!c.destroyed && c is T x) { list.Add(x); if (first) return true; }
        foreach (Transform child in t.children.ToArray())
            if (Collect(child, includeInactive, list, first) && first) return true;
        return false;
    }

    // Unity's SendMessage: every MonoBehaviour of the object that declares the method (disabled
    // ones too, as in Unity) gets the call.
    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        // A destroyed object silently ignores the message here, while Unity throws a
        // MissingReferenceException when a destroyed GameObject is used.
        if (destroyed) return;
        bool received = false;
        foreach (Component c in components.ToArray())
            if (!c.destroyed && c is MonoBehaviour && Engine.Send(c, methodName, value)) received = true;
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    /// <summary>
    /// An undefined tag gives an empty array here, and null from FindGameObjectWithTag, where Unity
    /// throws for a tag that is not defined.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject go in Engine.objects)
            if (!go.destroyed && go.m_Tag == tag && go.activeInHierarchy) list.Add(go);
        return list.ToArray();
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        foreach (GameObject go in Engine.objects)
            if (!go.destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
        return null;
    }
}
