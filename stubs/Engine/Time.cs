// Stand-in for UnityEngine.Time: game time advanced by Engine.Frame. deltaTime is scaled
// by timeScale; inside FixedUpdate (and the physics step) it is fixedDeltaTime.
namespace UnityEngine;

public static class Time
{
    internal static double s_Time;
    internal static float s_DeltaTime, s_UnscaledDeltaTime;
    internal static int s_FrameCount;
    internal static bool s_InFixed;
    static float s_TimeScale = 1f;
    static float s_FixedDeltaTime = 0.02f;

    public static float deltaTime { get { return s_InFixed ? s_FixedDeltaTime : s_DeltaTime; } }
    public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
    /// <summary>
    /// Read-only in this stub, whereas Unity's Time.fixedDeltaTime can be set; here every fixed
    /// step lasts 0.02 seconds.
    /// </summary>
    public static float fixedDeltaTime { get { return s_FixedDeltaTime; } }

    public static float timeScale
    {
        get { return s_TimeScale; }
        set { s_TimeScale = value < 0f ? 0f : value; }
    }

    internal static void Advance(float unscaled)
    {
        s_FrameCount++;
        s_UnscaledDeltaTime = unscaled;
        s_DeltaTime = unscaled * s_TimeScale;
        s_Time += s_DeltaTime;
    }

    internal static void Reset()
    {
        s_Time = 0;
        s_DeltaTime = s_UnscaledDeltaTime = 0f;
        s_FrameCount = 0;
        s_InFixed = false;
        s_TimeScale = 1f;
        s_FixedDeltaTime = 0.02f;
    }
}
