// Game server stand-in: the game data that the client keeps in its own data classes rather than in
// Database.sql (src/ArmyResearchData.cs: research costs and times, src/ArmyNatureData.cs: soldier
// training times, src/MissionData.cs: main-line missions; src/LoginRewardDataRows.cs: the rewards),
// read from those files' text as a real server shares the same tables. Each entry is `"id", new
// Dictionary<object, object>() { {"key", value}, ... }`; a value is a number, a string or `new
// object[]{...}`. A reward row is `tempdic.Add(id, ...)` with its resource list and blueprints.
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

    static readonly Regex RewardRow = new Regex(@"tempdic\.Add\((\d+),(.*)$", RegexOptions.Multiline);
    static readonly Regex RewardResource = new Regex(@"\{""resource"",new object\[\]\{([^}]*)\}");
    static readonly Regex RewardPicture = new Regex(@"\{""(\d)"",(\d+)\}");
    static Dictionary<int, KeyValuePair<int[], List<int[]>>> rewards;

    /// <summary>A reward (LoginRewardData): [mineral, gas, gold, dark matter] and blueprints as
    /// [quality, count]; null for an unknown id.</summary>
    public static KeyValuePair<int[], List<int[]>>? Reward(int id)
    {
        lock (tables)
        {
            if (rewards == null)
            {
                rewards = new Dictionary<int, KeyValuePair<int[], List<int[]>>>();
                string path = GameData.SourceFile("LoginRewardDataRows.cs");
                foreach (Match m in RewardRow.Matches(path == null ? string.Empty : File.ReadAllText(path)))
                {
                    string body = m.Groups[2].Value;
                    int[] resource = new int[4];
                    Match r = RewardResource.Match(body);
                    string[] parts = r.Success ? r.Groups[1].Value.Split(',') : new string[0];
                    for (int i = 0; i < 4 && i < parts.Length; i++)
                        int.TryParse(parts[i].Trim(), out resource[i]);
                    List<int[]> pictures = new List<int[]>();
                    int from = body.IndexOf("{\"picture\"", StringComparison.Ordinal), to = body.IndexOf("{\"cdTime\"", StringComparison.Ordinal);
                    if (from >= 0 && to > from)
                        foreach (Match pm in RewardPicture.Matches(body.Substring(from, to - from)))
                            pictures.Add(new[] { int.Parse(pm.Groups[1].Value), int.Parse(pm.Groups[2].Value) });
                    rewards[int.Parse(m.Groups[1].Value)] = new KeyValuePair<int[], List<int[]>>(resource, pictures);
                }
            }
            KeyValuePair<int[], List<int[]>> reward;
            return rewards.TryGetValue(id, out reward) ? reward : (KeyValuePair<int[], List<int[]>>?)null;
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
