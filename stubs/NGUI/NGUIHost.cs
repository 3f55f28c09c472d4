// Host driver for the NGUI stand-in: what NGUI's UICamera would do for a click or a drag and drop.
using UnityEngine;

public static class NGUIHost
{
    // A click on go: every enabled UIToggle flips and every enabled UIButton runs its onClick, in
    // component order, when go is active in the hierarchy and its collider, if any, is enabled.
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy || !ColliderEnabled(go)) return false;
        bool ran = false;
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb is UIToggle toggle) ran |= toggle.Click();
            else if (mb is UIButton button) ran |= button.Click();
        }
        return ran;
    }

    // Drags item (its first UIDragDropItem) and drops it on surface (null: dropped on nothing).
    public static bool DragDrop(GameObject item, GameObject surface)
    {
        if (item == null || !item.activeInHierarchy) return false;
        UIDragDropItem drag = First<UIDragDropItem>(item);
        return drag != null && drag.DragTo(surface);
    }

    // The first collider decides, as in NGUI; no collider counts as clickable.
    internal static bool ColliderEnabled(GameObject go)
    {
        Collider col = First<Collider>(go);
        return col == null || col.enabled;
    }

    // GetComponents, so that nothing is added to a placeholder.
    internal static T First<T>(GameObject go) where T : Component
    {
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }
}
