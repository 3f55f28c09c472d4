/*
 * Holds one table of the game data file. Loader.ReadStream finds this class by name after a
 * "#Table Point" line and checks that map is a public static dictionary whose value type is the
 * nested Values. It then builds one Values per data row, matching header cells to the field names
 * below, and stores it in map under its ID. A later row with the same ID replaces the earlier one.
 */
using System.Collections.Generic;

namespace TBL.DataTable
{
    /// <summary>
    /// In-battle point level, key = ID = level 0..9: price of the next level and the point cap per
    /// rocket Point upgrade level (PointLevelNN).
    /// </summary>
    public class Point
    {
        /// <summary>
        /// Loader.Init replaces this with a new empty dictionary before loading. Indexing it with
        /// an ID the file never gave throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();

        /// <summary>
        /// Loader looks fields up by exact name among public instance fields. A header cell naming
        /// no field stops loading with InvalidDataException, while a field with no column, or a
        /// cell left empty, keeps 0.
        /// </summary>
        public class Values
        {
            /// <summary>
            /// Must head the first column, or loading fails; its parsed value becomes the int key
            /// in map.
            /// </summary>
            public int ID;
            public int PointPrice;
            /// <summary>
            /// Each cell fills one scalar field, so every level needs its own column. A row shorter
            /// than the header leaves its trailing PointLevel fields at 0.
            /// </summary>
            public int PointLevel01;
            public int PointLevel02;
            public int PointLevel03;
            public int PointLevel04;
            public int PointLevel05;
            public int PointLevel06;
            public int PointLevel07;
            public int PointLevel08;
            public int PointLevel09;
            public int PointLevel10;
            public int PointLevel11;
            public int PointLevel12;
            public int PointLevel13;
            public int PointLevel14;
            public int PointLevel15;
            public int PointLevel16;
            public int PointLevel17;
            public int PointLevel18;
            public int PointLevel19;
            public int PointLevel20;
            public int PointLevel21;
            public int PointLevel22;
            public int PointLevel23;
            public int PointLevel24;
            public int PointLevel25;
            public int PointLevel26;
            public int PointLevel27;
            public int PointLevel28;
            public int PointLevel29;
            public int PointLevel30;
            public int PointLevel31;
            public int PointLevel32;
            public int PointLevel33;
            public int PointLevel34;
            public int PointLevel35;
            public int PointLevel36;
            public int PointLevel37;
            public int PointLevel38;
            public int PointLevel39;
            public int PointLevel40;
            public int PointLevel41;
            public int PointLevel42;
            public int PointLevel43;
            public int PointLevel44;
            public int PointLevel45;
            public int PointLevel46;
            public int PointLevel47;
            public int PointLevel48;
            public int PointLevel49;
            public int PointLevel50;
        }
    }
}
