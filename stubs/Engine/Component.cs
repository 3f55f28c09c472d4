// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: the link to the GameObject, lookups
// that forward to it, and `enabled` with the OnEnable/OnDisable messages it triggers.
namespace UnityEngine;

public class Component : Object
{
    internal GameObject m_GO;
    internal bool awoken, onEnabled, started;

    public GameObject gameObject { get { return m_GO; } }
    /// <summary>
    /// Still answers after destruction; Unity throws MissingReferenceException.
    /// </summary>
    public Transform transform { get { return m_GO.m_Transform; } }
    public string tag { get { return m_GO.tag; } set { m_GO.tag = value; } }

    public T GetComponent<T>() where T : Component { return m_GO.GetComponent<T>(); }
    public T[] GetComponents<T>() where T : Component { return m_GO.GetComponents<T>(); }
    public T[] GetComponentsInChildren<T>() where T : Component { return m_GO.GetComponentsInChildren<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GO.GetComponentsInChildren<T>(includeInactive); }
}

public class Behaviour : Component
{
    internal bool m_Enabled = true;

    public bool enabled
    {
        get { return m_Enabled; }
        set
        {
            if (m_Enabled == value) return;
            m_Enabled = value;
            Engine.EnabledChanged(this);
        }
    }

    public bool isActiveAndEnabled { get { return m_Enabled && !destroyed && m_GO.activeInHierarchy; } }
}
