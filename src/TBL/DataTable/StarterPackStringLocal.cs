using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Starter pack texts, ID 1..9, per language.
    /// </summary>
    public class StarterPackStringLocal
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
