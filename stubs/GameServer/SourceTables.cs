// Game server stand-in: the game data that the client keeps in its own data classes rather than in
// Database.sql (src/ArmyResearchData.cs: research costs and times, src/ArmyNatureData.cs: soldier
// training times, src/MissionData.cs: main-line missions), read from those files' text as a real
// server shares the same tables. Each entry is `"id", new Dictionary<object, object>() { {"key",
// value}, ... }`; a value is a number, a string or `new object[]{...}`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

internal static class SourceTables
{
    static readonly Regex EntryStart = new Regex(@"""([A-Za-z0-9_]+)""\s*,\s*new\s+(?:System\.Collections\.Generic\.)?Dictionary<object,\s*object>\s*\(\s*\)");
    static readonly Regex Field = new Regex(@"\{\s*""(\w+)""\s*,\s*(?:new\s+object\[\]\s*\{([^}]*)\}|""([^""]*)""|(-?[0-9.]+)f?)\s*\}");
    static readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> tables = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

    /// <summary>The entries of src/&lt;file&gt; by id, each a map of key to int, double, string or
    /// list of those (empty when the file is not there).</summary>
    public static Dictionary<string, Dictionary<string, object>> Get(string file)
    {
        lock (tables)
        {
            Dictionary<string, Dictionary<string, object>> table;
            if (!tables.TryGetValue(file, out table))
                tables[file] = table = Read(GameData.SourceFile(file));
            return table;
        }
    }

    public static int Int(Dictionary<string, object> row, string key)
    {
        object v;
        return row != null && row.TryGetValue(key, out v) && !(v is string) && !(v is List<object>) ? Convert.ToInt32(v) : 0;
    }

    public static string Text(Dictionary<string, object> row, string key)
    {
        object v;
        return row != null && row.TryGetValue(key, out v) ? v as string ?? string.Empty : string.Empty;
    }

    public static List<object> List(Dictionary<string, object> row, string key)
    {
        object v;
        return row != null && row.TryGetValue(key, out v) ? v as List<object> ?? new List<object>() : new List<object>();
    }

    static Dictionary<string, Dictionary<string, object>> Read(string path)
    {
        Dictionary<string, Dictionary<string, object>> table = new Dictionary<string, Dictionary<string, object>>();
        if (path == null)
            return table;
        string text = File.ReadAllText(path);
        MatchCollection starts = EntryStart.Matches(text);
        for (int i = 0; i < starts.Count; i++)
        {
            int from = starts[i].Index + starts[i].Length;
            int to = i + 1 < starts.Count ? starts[i + 1].Index : text.Length;
            Dictionary<string, object> row = new Dictionary<string, object>();
            foreach (Match f in Field.Matches(text.Substring(from, to - from)))
            {
                if (f.Groups[2].Success)
                {
                    List<object> list = new List<object>();
                    foreach (string item in f.Groups[2].Value.Split(','))
                    {
                        string s = item.Trim();
                        if (s.Length > 0)
                            list.Add(Value(s.Trim('"').TrimEnd('f')));
                    }
                    row[f.Groups[1].Value] = list;
                }
                else if (f.Groups[3].Success)
                    row[f.Groups[1].Value] = f.Groups[3].Value;
                else
                    row[f.Groups[1].Value] = Value(f.Groups[4].Value);
            }
            table[starts[i].Groups[1].Value] = row;
        }
        return table;
    }

    static object Value(string s)
    {
        int i;
        double d;
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            return i;
        if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            return d;
        return s;
    }
}
