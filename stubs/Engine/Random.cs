// Stand-in for UnityEngine.Random: a seedable generator; Range(int, int) excludes the maximum.
namespace UnityEngine;

public static class Random
{
    static System.Random s_Random = new System.Random();

    public static void InitState(int seed) { s_Random = new System.Random(seed); }

    public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
}
