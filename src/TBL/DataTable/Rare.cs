/*
 * Holds the rare unit table that Loader fills from the "#Table Rare" section, one Values per level
 * row, stored in map by ID. Its field names match Common's one for one, so both sections can use
 * the same header line.
 */
using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// Rare unit stats, key = level 1..10; column NN is rare id NN-1 (as in Common).
    /// </summary>
    public class Rare
    {
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        public class Values
        {
            public int ID;
            /// <summary>
            /// HPNN, AttackNN and PriceNN are bound to header cells by name, so renaming a field
            /// means renaming its cell in the file, or loading stops with InvalidDataException.
            /// </summary>
            public int HP01;
            public int HP02;
            public int HP03;
            public int HP04;
            public int HP05;
            public int HP06;
            public int HP07;
            public int HP08;
            public int HP09;
            public int HP10;
            public int Attack01;
            public int Attack02;
            public int Attack03;
            public int Attack04;
            public int Attack05;
            public int Attack06;
            public int Attack07;
            public int Attack08;
            public int Attack09;
            public int Attack10;
            public int Price01;
            public int Price02;
            public int Price03;
            public int Price04;
            public int Price05;
            public int Price06;
            public int Price07;
            public int Price08;
            public int Price09;
            public int Price10;
        }
    }
}
