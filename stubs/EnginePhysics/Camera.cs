// Stand-ins for UnityEngine.Camera (perspective projection from the camera's transform; Camera.main is
// the first enabled camera on an active object tagged "MainCamera") and UnityEngine.Screen (1280 x 720).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public static class Screen
{
    public static int width { get; } = 1280;
    public static int height { get; } = 720;
}

public class Camera : Behaviour
{
    static readonly List<Camera> all = new List<Camera>();

    public float fieldOfView = 60f;     // vertical, degrees
    public float nearClipPlane = 0.3f;

    public Camera() { all.Add(this); }

    public static Camera main
    {
        get
        {
            all.RemoveAll(c => c == null);
            foreach (Camera c in all)
                if (c.enabled && !c.gameObject.asset && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
            return null;
        }
    }

    public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

    float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

    // Screen pixels (origin bottom-left) to a world ray from the near plane through that point.
    public Ray ScreenPointToRay(Vector3 position)
    {
        float nx = 2f * position.x / Screen.width - 1f, ny = 2f * position.y / Screen.height - 1f;
        var local = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
        Quaternion rot = transform.rotation;
        return new Ray(transform.position + rot * (local * nearClipPlane), rot * local);
    }

    // World point to screen pixels; z is the distance in front of the camera along its forward axis.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
        if (Math.Abs(l.z) < 1e-9f) l.z = 1e-9f;
        float nx = l.x / (l.z * TanHalf * aspect), ny = l.y / (l.z * TanHalf);
        return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
    }
}
