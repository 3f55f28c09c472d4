using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Zombies, key = zombie id + 1 (1..10): walk speed per rarity and build points for a kill;
    /// BossDiePoint is for boss id + 1.
    /// </summary>
    public class Zombie
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public float CommonSpeed;
            public float RareSpeed;
            public float LegendSpeed;
            public int CommonDiePoint;
            public int RareDiePoint;
            public int LegendDiePoint;
            public int BossDiePoint;
        }
    }
}
