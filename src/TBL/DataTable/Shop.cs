using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Coin and coupon shop, key 1..9 (1-5 coins, 6-9 coupons): amount given and gem price.
    /// </summary>
    public class Shop
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int Coin;
            public int Gem;
        }
    }
}
