// Stand-in for NGUI's UIToggle and UIToggledObjects: a click flips the toggle (radio groups turn
// the others off) and runs onChange with UIToggle.current set; UIToggledObjects shows or hides its
// lists to match the toggle.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    internal static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { if (group == 0 || value || optionCanBeNone) Set(value); }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            list.RemoveAll(t => t == null);
            foreach (UIToggle t in list.ToArray())
                if (t != this && t != null && t.group == group) t.Set(false);
        }
        // NGUI's toggle also shows its state through activeSprite and activeAnimation, which this
        // stub lacks.
        mIsActive = state;
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }

    internal bool Click()
    {
        if (!enabled || !NGUIHost.ColliderEnabled(gameObject)) return false;
        value = !value;
        return true;
    }
}

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    public void Toggle()
    {
        UIToggle toggle = UIToggle.current != null ? UIToggle.current : GetComponent<UIToggle>();
        if (!enabled || toggle == null) return;
        bool val = toggle.value;
        foreach (GameObject go in activate) if (go != null) go.SetActive(val);
        foreach (GameObject go in deactivate) if (go != null) go.SetActive(!val);
    }
}
