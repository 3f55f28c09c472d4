using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Drawable rocket items, key = item id + 1 (1 Rocket, 2 Attack, 3 Healing, 4 Addiction, 5 Point,
    /// 6 PointSpeed): sell price and the in-battle effect duration in seconds.
    /// </summary>
    public class RocketItem
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int ItemSell;
            public float ItemDuration;
        }
    }
}
