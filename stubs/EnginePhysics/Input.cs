// Stand-ins for UnityEngine.Input, Touch, TouchPhase and KeyCode. Nothing reads a device: the host
// feeds touches, keys, mouse and buttons (SetTouches/ClearTouches/SetKey/SetMouse/SetButtonDown) and
// they stay as set until changed.
using System.Collections.Generic;

namespace UnityEngine;

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

public struct Touch
{
    public Touch(Vector2 position, TouchPhase phase = TouchPhase.Began, int fingerId = 0)
    {
        this.position = position; this.phase = phase; this.fingerId = fingerId;
        deltaPosition = Vector2.zero; tapCount = 1;
    }

    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
    public TouchPhase phase { get; set; }
    public int tapCount { get; set; }
}

public static class Input
{
    static Touch[] s_Touches = new Touch[0];
    static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
    static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();
    static bool s_MouseDown, s_MouseUp;

    public static Touch[] touches => (Touch[])s_Touches.Clone();
    public static int touchCount => s_Touches.Length;
    public static Touch GetTouch(int index) => s_Touches[index];
    public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
    public static bool GetButtonDown(string buttonName) => s_ButtonsDown.Contains(buttonName);
    public static bool GetMouseButton(int button) => button == 0 && s_MouseDown;
    public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;
    public static Vector3 mousePosition { get; private set; }

    // ---- host feed
    public static void SetTouches(params Touch[] t) { s_Touches = t == null ? new Touch[0] : (Touch[])t.Clone(); }
    public static void ClearTouches() { s_Touches = new Touch[0]; }
    public static void SetKey(KeyCode k, bool down) { if (down) s_Keys.Add(k); else s_Keys.Remove(k); }
    public static void SetButtonDown(string buttonName, bool down) { if (down) s_ButtonsDown.Add(buttonName); else s_ButtonsDown.Remove(buttonName); }

    // Left button: down=true holds it; down=false after holding reports GetMouseButtonUp until the next SetMouse.
    public static void SetMouse(bool down, Vector3 pos)
    {
        s_MouseUp = !down && s_MouseDown;
        s_MouseDown = down;
        mousePosition = pos;
    }

    // Everything released (Engine.Reset).
    public static void Reset()
    {
        s_Touches = new Touch[0]; s_Keys.Clear(); s_ButtonsDown.Clear();
        s_MouseDown = s_MouseUp = false; mousePosition = Vector3.zero;
    }
}
