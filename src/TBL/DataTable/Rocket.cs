using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Rocket upgrades, key = level 1..20: stat at that level, and XPrice = coins to reach it.
    /// </summary>
    public class Rocket
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int HP;
            public int Attack;
            public int Healing;
            public int Addiction;
            public float PointSpeed;
            public int HPPrice;
            public int AttackPrice;
            public int HealingPrice;
            public int AddictionPrice;
            public int PointPrice;
            public int PointSpeedPrice;
        }
    }
}
