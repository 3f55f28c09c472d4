using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Player units, key = id + 1: walk speed, deploy point cost (Coast), deploy cooldown in seconds
    /// (Time) and sell price per rarity.
    /// </summary>
    public class Characters
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public float CommonSpeed;
            public float RareSpeed;
            public float LegendSpeed;
            public int CommonCoast;
            public int RareCoast;
            public int LegendCoast;
            public float CommonTime;
            public float RareTime;
            public float LegendTime;
            public int CommonSell;
            public int RareSell;
            public int LegendSell;
        }
    }
}
