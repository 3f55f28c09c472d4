// Stand-in for UnityEngine.Random: a seedable generator; Range(int, int) excludes the maximum,
// Range(float, float) and value include both ends.
namespace UnityEngine;

public static class Random
{
    static System.Random s_Random = new System.Random();

    public static void InitState(int seed) { s_Random = new System.Random(seed); }

    public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }

    public static float Range(float min, float max) { return min + (max - min) * value; }

    public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }
}
