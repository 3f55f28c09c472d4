using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// In-battle item buttons, key = slot + 1 (2 healing, 3 infection cure, 4 missile): cooldown
    /// in seconds and point cost.
    /// </summary>
    public class Item
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public float Time;
            public int Point;
        }
    }
}
