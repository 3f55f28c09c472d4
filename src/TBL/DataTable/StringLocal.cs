using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Localized texts of Language: row n for StringLocal(n), blocks of 1000+ for the named lists.
    /// </summary>
    public class StringLocal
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
