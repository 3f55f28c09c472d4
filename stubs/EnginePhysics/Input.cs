// Stand-ins for UnityEngine.Input, Touch, TouchPhase and KeyCode. Nothing reads a device: the host
// feeds touches and keys (SetTouches/ClearTouches/SetKey) and they stay as set until changed; no
// mouse and no virtual buttons are fed, so they read as up.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Ended }

public enum KeyCode { Escape = 27, Space = 32 }

public struct Touch
{
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
    public TouchPhase phase { get; set; }
}

public static class Input
{
    static Touch[] s_Touches = new Touch[0];
    static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

    public static Touch[] touches => (Touch[])s_Touches.Clone();
    public static int touchCount => s_Touches.Length;
    public static Touch GetTouch(int index) => s_Touches[index];
    public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
    public static bool GetButtonDown(string buttonName) => false;
    public static bool GetMouseButton(int button) => false;
    public static bool GetMouseButtonUp(int button) => false;

    // ---- host feed
    public static void SetTouches(params Touch[] t) { s_Touches = t == null ? new Touch[0] : (Touch[])t.Clone(); }
    public static void ClearTouches() { s_Touches = new Touch[0]; }
    public static void SetKey(KeyCode k, bool down) { if (down) s_Keys.Add(k); else s_Keys.Remove(k); }

    // Everything released (Engine.Reset).
    public static void Reset()
    {
        s_Touches = new Touch[0]; s_Keys.Clear();
    }
}
