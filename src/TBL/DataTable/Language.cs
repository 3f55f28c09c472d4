using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Languages, key 1 Korean, 2 English: the name shown in the settings list.
    /// </summary>
    public class Language
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            public string Kind;
        }
    }
}
