using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace TBL.DataTable
{
    /// <summary>
    /// Reads the game data file (Resources/ScriptTable/GameTable.txt), a UTF-8 text file of
    /// sections. "#Table X" starts a section for the class TBL.DataTable.X; the next line is the
    /// tab-separated header of column names (first column ID); every further line is one row.
    /// Blank lines and lines starting with "//" are skipped. Cells fill the public fields of
    /// X.Values of the same name; an empty cell leaves the field's default; "\n" in a string cell
    /// becomes a line break. Rows go into X.map by ID. Any class of this namespace with a static
    /// map and a nested Values loads this way, so new tables need no change here.
    /// </summary>
    public class Loader : ReaL.ILoader
    {
        public const string FileName = "GameTable";

        /// <summary>
        /// Gives every table of this namespace a new, empty map.
        /// </summary>
        public void Init()
        {
            foreach (Type t in typeof(Loader).Assembly.GetTypes())
            {
                FieldInfo map = MapField(t);
                if (map != null)
                    map.SetValue(null, Activator.CreateInstance(map.FieldType));
            }
        }

        public string GetFileName()
        {
            return FileName;
        }

        public void ReadStream(Stream s)
        {
            string text;
            using (StreamReader reader = new StreamReader(s, new UTF8Encoding(false), true))
                text = reader.ReadToEnd();

            string[] lines = text.Split('\n');
            string table = null;
            IDictionary map = null;
            Type rowType = null;
            FieldInfo[] columns = null;
            FieldInfo idColumn = null;

            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n].TrimEnd('\r');
                if (line.Trim().Length == 0 || line.StartsWith("//"))
                    continue;

                if (line.StartsWith("#Table"))
                {
                    table = line.Substring(6).Trim();
                    Type t = typeof(Loader).Assembly.GetType("TBL.DataTable." + table);
                    FieldInfo mapField = t == null ? null : MapField(t);
                    if (mapField == null)
                        throw Error(n, "no table class TBL.DataTable." + table + " with a static map and a nested Values");
                    map = (IDictionary)mapField.GetValue(null);
                    if (map == null)
                    {
                        map = (IDictionary)Activator.CreateInstance(mapField.FieldType);
                        mapField.SetValue(null, map);
                    }
                    rowType = mapField.FieldType.GetGenericArguments()[1];
                    columns = null;
                    continue;
                }

                if (map == null)
                    throw Error(n, "data before the first #Table line");

                string[] cells = line.Split('\t');

                if (columns == null)
                {
                    // The header line of the section.
                    columns = new FieldInfo[cells.Length];
                    for (int c = 0; c < cells.Length; c++)
                    {
                        columns[c] = rowType.GetField(cells[c].Trim(), BindingFlags.Public | BindingFlags.Instance);
                        if (columns[c] == null)
                            throw Error(n, table + ".Values has no field '" + cells[c].Trim() + "'");
                    }
                    idColumn = columns[0];
                    if (idColumn.Name != "ID")
                        throw Error(n, table + ": the first column must be ID");
                    continue;
                }

                if (cells.Length > columns.Length)
                    throw Error(n, table + ": " + cells.Length + " cells for " + columns.Length + " columns");

                object row = Activator.CreateInstance(rowType);
                for (int c = 0; c < cells.Length; c++)
                {
                    try
                    {
                        object value = Parse(cells[c], columns[c].FieldType);
                        if (value != null)
                            columns[c].SetValue(row, value);
                    }
                    catch (Exception e)
                    {
                        throw Error(n, table + "." + columns[c].Name + ": bad value '" + cells[c] + "' (" + e.Message + ")");
                    }
                }

                object key = Convert.ChangeType(idColumn.GetValue(row), map.GetType().GetGenericArguments()[0], CultureInfo.InvariantCulture);
                map[key] = row;
            }
        }

        /// <summary>
        /// The static map field of a table class: Dictionary of (key, the class's nested Values).
        /// </summary>
        static FieldInfo MapField(Type t)
        {
            if (t.Namespace != "TBL.DataTable" || t.IsNested)
                return null;
            FieldInfo map = t.GetField("map", BindingFlags.Public | BindingFlags.Static);
            Type values = t.GetNestedType("Values");
            if (map == null || values == null || !typeof(IDictionary).IsAssignableFrom(map.FieldType))
                return null;
            Type[] args = map.FieldType.GetGenericArguments();
            if (args.Length != 2 || args[1] != values)
                return null;
            return map;
        }

        static object Parse(string cell, Type type)
        {
            if (type == typeof(string))
                return cell.Replace("\\n", "\n");
            cell = cell.Trim();
            if (cell.Length == 0)
                return null;
            if (type == typeof(bool) && (cell == "0" || cell == "1"))
                return cell == "1";
            if (type.IsEnum)
                return Enum.Parse(type, cell);
            return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
        }

        static InvalidDataException Error(int line, string message)
        {
            return new InvalidDataException(FileName + " line " + (line + 1) + ": " + message);
        }
    }
}
