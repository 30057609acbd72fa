using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Table.Common
{
    /// <summary>
    /// Reads the text of one table's data file into row objects (the format is described at the
    /// top of CsvMgr). Each row is a new instance of the row class, so a field whose column is
    /// absent or whose cell is empty keeps the value the class gives it.
    /// </summary>
    public static class TableDataFile
    {
        const char ColumnSeparator = '\t';
        const char ArraySeparator = '|';

        /// <summary>
        /// Returns the rows in file order; keys receives the first column of each row, parsed by
        /// the type of the field that the column names (int or string).
        /// </summary>
        public static List<object> Read(string tableName, Type rowType, string text, List<object> keys)
        {
            List<object> rows = new List<object>();
            string[] lines = text.Replace("\r", string.Empty).Split('\n');
            FieldInfo[] fields = null;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split(ColumnSeparator);
                if (fields == null)
                {
                    fields = new FieldInfo[cells.Length];
                    for (int c = 0; c < cells.Length; c++)
                    {
                        fields[c] = rowType.GetField(cells[c].Trim(), BindingFlags.Public | BindingFlags.Instance);
                        if (fields[c] == null)
                        {
                            throw new FormatException(string.Format("table {0}: {1} has no field {2}", tableName, rowType.Name, cells[c]));
                        }
                    }
                    continue;
                }
                object row = Activator.CreateInstance(rowType);
                for (int c = 0; c < cells.Length && c < fields.Length; c++)
                {
                    if (cells[c].Length == 0)
                    {
                        continue;
                    }
                    try
                    {
                        fields[c].SetValue(row, Parse(fields[c].FieldType, cells[c]));
                    }
                    catch (Exception ex)
                    {
                        throw new FormatException(string.Format("table {0} line {1}: bad {2} '{3}'", tableName, i + 1, fields[c].Name, cells[c]), ex);
                    }
                }
                rows.Add(row);
                keys.Add(fields[0].GetValue(row));
            }
            return rows;
        }

        static object Parse(Type type, string text)
        {
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                string[] parts = text.Split(ArraySeparator);
                Array array = Array.CreateInstance(elementType, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    array.SetValue(Parse(elementType, parts[i]), i);
                }
                return array;
            }
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text.Trim());
            }
            if (type == typeof(bool))
            {
                string value = text.Trim();
                return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ChangeType(text.Trim(), type, CultureInfo.InvariantCulture);
        }
    }
}
