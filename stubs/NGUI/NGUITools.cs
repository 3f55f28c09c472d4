// Stand-in for NGUI's NGUITools: AddChild (instantiate a prefab under a parent, keeping the
// prefab's local pose, on the parent's layer) and Destroy.
using UnityEngine;

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            Transform p = prefab.transform;
            Vector3 pos = p.localPosition;
            Quaternion rot = p.localRotation;
            Vector3 scale = p.localScale;
            t.parent = parent.transform;
            t.localPosition = pos;
            t.localRotation = rot;
            t.localScale = scale;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }
}
