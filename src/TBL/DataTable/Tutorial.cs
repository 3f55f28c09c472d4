using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Tutorial hints, key 1..16, per language (rows 4 and 5 take {0} = units placed).
    /// </summary>
    public class Tutorial
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public string Korean;
            public string English;
        }
    }
}
