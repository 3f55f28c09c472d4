using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Gem shop, key 1..9 (1 = the free ad gem): gems given and the price in won.
    /// </summary>
    public class Gem
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int Gem;
            public int PriceKor;
        }
    }
}
