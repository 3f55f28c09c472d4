using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Coin price of the buyable common characters, key = common id 1..4.
    /// </summary>
    public class BuyCharacter
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public int BuyCharacter;
        }
    }
}
