// Stand-in for NGUI's UIDragDropItem. NGUIHost.DragDrop plays NGUI's sequence: clone the item
// (cloneOnDrag), OnClone(original) on the clone, OnDragDropStart, then OnDragDropRelease(surface)
// on the dragged object. The base release destroys a dragged clone.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag;

    protected Transform mTrans { get { return transform; } }

    protected virtual void OnClone(GameObject original) { }

    protected virtual void OnDragDropStart() { }

    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (cloneOnDrag) NGUITools.Destroy(gameObject);
    }

    internal bool DragTo(GameObject surface)
    {
        if (!enabled || !gameObject.activeInHierarchy || !NGUIHost.ColliderEnabled(gameObject)) return false;
        UIDragDropItem dragged = this;
        if (cloneOnDrag)
        {
            Transform parent = transform.parent;
            GameObject clone = NGUITools.AddChild(parent != null ? parent.gameObject : null, gameObject);
            dragged = NGUIHost.First<UIDragDropItem>(clone);
            dragged.OnClone(gameObject);
        }
        dragged.OnDragDropStart();
        // NGUI finds the surface by a ray cast, which passes over inactive objects and disabled colliders.
        dragged.OnDragDropRelease(surface != null && surface.activeInHierarchy && NGUIHost.ColliderEnabled(surface) ? surface : null);
        return true;
    }
}
