// Game server stand-in: one player's state (resources, buildings, army, guide step, mail) and the
// game's rules that the server applies to it, with the building costs, times and outputs read from
// the game's own data file (Assets/StreamingAssets/Database.sql) as a real server shares them.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

internal sealed class Building
{
    public string Uid;
    public string Type;
    public int Level;
    public int X, Y;
    public int CreatedTime;
    public int UpgradeStart;
    public int UpgradeNeed;
    public int LastCollect;

    public bool Upgrading { get { return UpgradeStart > 0 && UpgradeNeed > 0; } }

    /// <summary>The shape BuildingUtil reads (bldtype, bldlvl, bldcoor and the times).</summary>
    public Dictionary<string, object> ToJson()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["bldtype"] = Type;
        d["bldlvl"] = Level;
        d["bldcoor"] = new List<object> { X, Y };
        d["bld_cr_tm"] = CreatedTime;
        d["bld_last_collect_tm"] = LastCollect;
        if (Upgrading)
        {
            d["bld_upgd_start_tm"] = UpgradeStart;
            d["bld_upgd_need_tm"] = UpgradeNeed;
        }
        return d;
    }
}

internal sealed class Mail
{
    public int Id;
    public string From;
    public string Title;
    public string Content;
    public int Time;
    public bool Read;
    /// <summary>Attachment: resource key ("gold", "cash", "mine", "dark") to amount; picked once.</summary>
    public Dictionary<string, int> Accessory = new Dictionary<string, int>();
    public bool AccessoryPicked;
}

internal sealed class Player
{
    public const int BuildQueuePlaces = 2;

    public readonly int Uid;
    public string Nickname;
    public int Exp, Jungong, Gold, Mineral, Gas, Dark;
    public int ProtectTime;
    public int LeagueId = -1;
    public int Title;
    public int GuideStep;
    public Dictionary<string, object> GuideData = new Dictionary<string, object>();
    public readonly SortedDictionary<string, Building> Buildings = new SortedDictionary<string, Building>(StringComparer.Ordinal);
    /// <summary>Soldier type to researched level, soldier type to number.</summary>
    public readonly Dictionary<string, int> SoldierLevels = new Dictionary<string, int>();
    public readonly Dictionary<string, int> Army = new Dictionary<string, int>();
    /// <summary>Military building uid to its queue of [type, number] and when its head started.</summary>
    public readonly Dictionary<string, List<KeyValuePair<string, int>>> TrainQueues = new Dictionary<string, List<KeyValuePair<string, int>>>();
    public readonly Dictionary<string, int> TrainStart = new Dictionary<string, int>();
    /// <summary>Military building uid to where its soldiers gather, [x, y] scaled by ten.</summary>
    public readonly Dictionary<string, int[]> MassPoints = new Dictionary<string, int[]>();
    public readonly List<Mail> Mails = new List<Mail>();
    /// <summary>How often the nickname was changed.</summary>
    public int NicknameChanges;
    /// <summary>Money paid in the store: none, since the billing stand-in never completes a payment.</summary>
    public int ChargedAmount;
    /// <summary>Days of month card left and whether today's reward was taken.</summary>
    public int MonthCardDays;
    public bool MonthCardPicked;
    /// <summary>The highest PVE stage reached and the current one.</summary>
    public int PveMax, PveCur;
    /// <summary>When the player last sent a loudspeaker message.</summary>
    public int LastLaba;
    int nextBuildingUid = 1;
    int nextMailId = 1;

    /// <summary>A new player: the starting resources, a home base of level 1, the first soldier type (s001)
    /// researched, the newbie guide behind it (the stand-in does not replay it) and a welcome
    /// mail.</summary>
    public Player(int uid, string nickname, int now)
    {
        Uid = uid;
        Nickname = nickname;
        Gold = 500;
        Mineral = 5000;
        Gas = 5000;
        ProtectTime = now + 3 * 24 * 3600;
        GuideStep = 5;
        GuideData["finishTime"] = (long)now;
        Building home = AddBuilding("b1001", 1, 20, 20, now);
        home.LastCollect = now;
        SoldierLevels["s001"] = 1;
        AddMail("系统", "欢迎", "欢迎来到星际3，指挥官！", now, new Dictionary<string, int> { { "gold", 100 } });
    }

    public Building AddBuilding(string type, int level, int x, int y, int now)
    {
        Building b = new Building { Uid = (nextBuildingUid++).ToString(), Type = type, Level = level, X = x, Y = y, CreatedTime = now, LastCollect = now };
        Buildings[b.Uid] = b;
        return b;
    }

    public Mail AddMail(string from, string title, string content, int now, Dictionary<string, int> accessory)
    {
        Mail m = new Mail { Id = nextMailId++, From = from, Title = title, Content = content, Time = now };
        if (accessory != null)
            m.Accessory = accessory;
        Mails.Add(m);
        return m;
    }

    public int UpgradingCount()
    {
        int n = 0;
        foreach (Building b in Buildings.Values)
            if (b.Upgrading)
                n++;
        return n;
    }

    /// <summary>Ends every upgrade whose time is up; the buildings it ended.</summary>
    public List<Building> SettleUpgrades(int now)
    {
        List<Building> done = new List<Building>();
        foreach (Building b in Buildings.Values)
        {
            if (b.Upgrading && b.UpgradeStart + b.UpgradeNeed <= now)
            {
                FinishUpgrade(b, now);
                done.Add(b);
            }
        }
        return done;
    }

    public void FinishUpgrade(Building b, int now)
    {
        b.Level++;
        b.UpgradeStart = 0;
        b.UpgradeNeed = 0;
        b.LastCollect = now;
    }

    /// <summary>The user data push (UserData.S2CUpdateUserData).</summary>
    public Dictionary<string, object> UserDataJson()
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["nickname"] = Nickname;
        d["exp"] = Exp;
        d["jungong"] = Jungong;
        d["gold"] = Gold;
        d["cash"] = Mineral;
        d["mine"] = Gas;
        d["dark"] = Dark;
        d["protect_time"] = ProtectTime;
        d["league_id"] = LeagueId;
        d["title"] = Title;
        d["building_amount"] = Buildings.Count;
        return d;
    }
}

/// <summary>The game's data file, read once into an in-memory database.</summary>
internal static class GameData
{
    internal sealed class BuildingRow
    {
        public string Id;
        public int BuildType, Size, InfoLimit, MaxGrade, CostTime, CapacityType, Capacity;
        public int CashProducity, MineProducity, Interval;
        /// <summary>[mineral, gas, gold, dark matter].</summary>
        public int[] Cost;
    }

    static Dictionary<string, BuildingRow> buildings;
    /// <summary>Experience needed for each player level, lowest level first.</summary>
    static List<KeyValuePair<int, int>> levels;

    /// <summary>The player's level for his experience.</summary>
    public static int Level(int exp)
    {
        Load();
        int level = 1;
        foreach (KeyValuePair<int, int> kv in levels)
            if (exp >= kv.Value)
                level = kv.Key;
        return level;
    }

    public static BuildingRow Row(string type, int level)
    {
        Load();
        BuildingRow row;
        return buildings.TryGetValue(string.Format("{0}_{1:d2}", type, level), out row) ? row : null;
    }

    static void Load()
    {
        lock (typeof(GameData))
        {
            if (buildings != null)
                return;
            Dictionary<string, BuildingRow> rows = new Dictionary<string, BuildingRow>();
            List<KeyValuePair<int, int>> expLevels = new List<KeyValuePair<int, int>>();
            string script = FindDataScript();
            if (script != null)
            {
                using (SqliteConnection db = new SqliteConnection("Data Source=:memory:"))
                {
                    db.Open();
                    SqliteCommand create = db.CreateCommand();
                    create.CommandText = File.ReadAllText(script);
                    create.ExecuteNonQuery();
                    SqliteCommand select = db.CreateCommand();
                    select.CommandText = "select ID, build_type, Size, InfoLimit, MaxGrade, CostTime, Cost, CapacityType, Capacity, CashProducity, MineProducity, Interval from building";
                    using (SqliteDataReader r = select.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            BuildingRow row = new BuildingRow
                            {
                                Id = r.GetString(0), BuildType = r.GetInt32(1), Size = r.GetInt32(2), InfoLimit = r.GetInt32(3),
                                MaxGrade = r.GetInt32(4), CostTime = r.GetInt32(5), CapacityType = r.GetInt32(7), Capacity = r.GetInt32(8),
                                CashProducity = r.GetInt32(9), MineProducity = r.GetInt32(10), Interval = r.GetInt32(11),
                            };
                            row.Cost = ParseCost(r.GetString(6));
                            rows[row.Id] = row;
                        }
                    }
                    SqliteCommand exp = db.CreateCommand();
                    exp.CommandText = "select level, exp from exp order by level";
                    using (SqliteDataReader r = exp.ExecuteReader())
                    {
                        while (r.Read())
                            expLevels.Add(new KeyValuePair<int, int>(r.GetInt32(0), r.GetInt32(1)));
                    }
                }
            }
            buildings = rows;
            levels = expLevels;
        }
    }

    static int[] ParseCost(string text)
    {
        int[] cost = new int[4];
        string[] parts = text.Trim('[', ']').Split(',');
        for (int i = 0; i < parts.Length && i < 4; i++)
            int.TryParse(parts[i].Trim(), out cost[i]);
        return cost;
    }

    /// <summary>Assets/StreamingAssets/Database.sql under the repo root (the folder with
    /// Client.sln, or GAME_DATA_ROOT).</summary>
    static string FindDataScript()
    {
        List<string> starts = new List<string>();
        string root = Environment.GetEnvironmentVariable("GAME_DATA_ROOT");
        if (!string.IsNullOrEmpty(root))
            starts.Add(root);
        starts.Add(Directory.GetCurrentDirectory());
        starts.Add(AppContext.BaseDirectory);
        foreach (string start in starts)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string script = Path.Combine(d.FullName, "Assets", "StreamingAssets", "Database.sql");
                if (File.Exists(Path.Combine(d.FullName, "Client.sln")) && File.Exists(script))
                    return script;
            }
        }
        return null;
    }
}
