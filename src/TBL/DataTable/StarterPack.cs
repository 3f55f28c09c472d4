using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Starter pack contents, key 1 coins, 2 coupons, 3 gems.
    /// </summary>
    public class StarterPack
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int Number;
        }
    }
}
