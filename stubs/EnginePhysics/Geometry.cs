// Stand-ins for UnityEngine.Rect, Ray, RaycastHit and LayerMask: plain value types with Unity's members.
using System.Globalization;

namespace UnityEngine;

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

    public override string ToString() =>
        string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
}

public struct Ray
{
    Vector3 m_Origin, m_Direction;

    public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

    public Vector3 origin => m_Origin;
    public Vector3 direction => m_Direction;
    public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
    public override string ToString() => "Origin: " + m_Origin + ", Dir: " + m_Direction;
}

public struct RaycastHit
{
    internal Collider m_Collider;

    public Vector3 point { get; set; }
    public Vector3 normal { get; set; }
    public float distance { get; set; }
    public Collider collider => m_Collider;
}

public struct LayerMask
{
    int m_Mask;

    public static implicit operator int(LayerMask mask) => mask.m_Mask;
    public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };
}
