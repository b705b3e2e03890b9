/*
 * Load reads a text asset from Resources and builds one object per data line, with SetColumn
 * routing each cell to a parse method, property or field. ParseValue turns cell text into the
 * target type, and the same helper parses the row key. Parse, ParseStruct and ParseArrayOfStruct
 * reuse SetFields for ','-separated values inside a single cell.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads the text form of the design tables. A table is a text asset with one row per line and
/// its cells separated by tabs; the first line names the columns. A cell goes through the row's
/// Parse{Column}(string) method when it has one, else into its settable property {Column}, else
/// into its serialized field _{column}. Within a cell, lists are separated by ';' and the fields of
/// a struct by ',': "1001,5;1002,1" is two RewardItems.
/// </summary>
public static class ConfigLoader
{
    public static Dictionary<K, V> Load<K, V>(string path, string keyColumn)
    {
        Dictionary<K, V> configs = new Dictionary<K, V>();
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        if (textAsset == null)
        {
            Debug.LogWarning("Failed to load config table: " + path);
            // A missing asset returns an empty dictionary rather than throwing.
            return configs;
        }

        string[] lines = textAsset.text.Split('\n');
        string[] columns = lines[0].TrimEnd('\r').Split('\t');
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            // Blank lines are skipped, such as the one left after a trailing newline.
            if (line.Length == 0)
            {
                continue;
            }

            string[] cells = line.Split('\t');
            // The true argument allows a non-public parameterless constructor.
            object config = Activator.CreateInstance(typeof(V), true);
            K key = default(K);
            // A row with fewer cells than columns leaves its later members at their defaults. If
            // the key column is absent, the key stays default(K).
            for (int j = 0; j < columns.Length && j < cells.Length; j++)
            {
                string column = columns[j].Trim();
                string cell = cells[j].Trim();
                SetColumn(config, column, cell);
                if (column == keyColumn)
                {
                    key = (K)ParseValue(cell, typeof(K));
                }
            }
            // Add throws on a duplicate key.
            configs.Add(key, (V)config);
        }
        return configs;
    }

    public static T Parse<T>(string text) where T : new()
    {
        // The instance is held as object so SetFields works on it through reflection. For
        // ParseStruct this boxed copy is what gets filled, and unboxing returns it.
        object value = new T();
        SetFields(value, text);
        return (T)value;
    }

    public static T ParseStruct<T>(string text) where T : struct
    {
        object value = default(T);
        SetFields(value, text);
        return (T)value;
    }

    public static T[] ParseArrayOfStruct<T>(string text) where T : struct
    {
        // Empty items are dropped, so "a;;b" gives two structs.
        string[] items = text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        T[] values = new T[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            values[i] = ParseStruct<T>(items[i]);
        }
        return values;
    }

    public static int[] Split(string text, char separator)
    {
        // RemoveEmptyEntries makes "" give an empty array and "1;;2" give [1, 2]. A non-numeric
        // item makes int.Parse throw.
        string[] items = text.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        int[] values = new int[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            values[i] = int.Parse(items[i].Trim(), CultureInfo.InvariantCulture);
        }
        return values;
    }

    private static void SetColumn(object config, string column, string cell)
    {
        Type type = config.GetType();
        // Only a public Parse{Column} method taking exactly one string matches.
        MethodInfo parse = type.GetMethod("Parse" + column, new Type[] { typeof(string) });
        if (parse != null)
        {
            parse.Invoke(config, new object[] { cell });
            return;
        }

        PropertyInfo property = type.GetProperty(column);
        if (property != null && property.CanWrite)
        {
            property.SetValue(config, ParseValue(cell, property.PropertyType), null);
            return;
        }

        // For example, column "SkillList" maps to field "_skillList".
        string fieldName = "_" + char.ToLowerInvariant(column[0]) + column.Substring(1);
        FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (field != null)
        {
            field.SetValue(config, ParseValue(cell, field.FieldType));
        }
        else if (Global.DEBUG)
        {
            Debug.LogWarning(string.Format("Config {0} has no column {1}", type.Name, column));
        }
    }

    /// <summary>
    /// Fills the public fields of a struct or class in declaration order from ','-separated text.
    /// </summary>
    private static void SetFields(object value, string text)
    {
        FieldInfo[] fields = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        string[] cells = text.Split(',');
        for (int i = 0; i < fields.Length && i < cells.Length; i++)
        {
            fields[i].SetValue(value, ParseValue(cells[i].Trim(), fields[i].FieldType));
        }
    }

    private static object ParseValue(string text, Type type)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (type == typeof(int[]))
        {
            // int[] is checked before the empty test, so an empty cell gives an empty array, not
            // null.
            return Split(text, ';');
        }
        if (text.Length == 0)
        {
            // An empty cell gives 0, false or a zeroed struct for value types, and null for other
            // types.
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type.IsEnum)
        {
            // Enums are written as numbers: "2" becomes the member whose value is 2.
            return Enum.ToObject(type, int.Parse(text, CultureInfo.InvariantCulture));
        }
        if (type == typeof(bool))
        {
            // Only "1" or "true" in any letter case counts as true; anything else is false.
            return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
        }
        // The invariant culture makes "1.5" read as 1.5 whatever the device's locale.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}
