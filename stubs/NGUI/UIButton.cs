// Stand-in for NGUI's UIButton and EventDelegate: a button keeps a list of callbacks that a click
// (NGUIHost.Click) runs in order.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // NGUI's UIButton.isEnabled: the component is enabled and its collider, if any, too.
    internal bool isEnabled { get { return enabled && NGUIHost.ColliderEnabled(gameObject); } }

    internal bool Click()
    {
        if (!isEnabled) return false;
        EventDelegate.Execute(onClick);
        return true;
    }
}

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    // A plain field: Instantiate's cloner remaps the delegate's Target into the clone.
    [SerializeField] Callback mCallback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { mCallback = call; }

    internal bool isValid
    {
        get
        {
            if (mCallback == null) return false;
            Object target = mCallback.Target as Object;
            return (object)target == null || target != null;
        }
    }

    public bool Execute()
    {
        if (!isValid) return false;
        mCallback();
        return true;
    }

    // Runs each delegate in order; a handler may change the list while it runs (NGUI's loop). As
    // NGUI does in a player build, an exception in one handler is logged and the rest still run.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                try { del.Execute(); }
                catch (System.Exception e) { Engine.Report(e); }
                if (i >= list.Count) break;
                if (list[i] != del) continue;
            }
            ++i;
        }
    }
}
