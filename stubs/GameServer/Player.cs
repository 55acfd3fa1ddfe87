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
    /// <summary>The soldier type researched here (the fusion lab), when it started and for how long.</summary>
    public string ResearchTarget;
    public int ResearchStart;
    public int ResearchNeed;

    public bool Researching { get { return ResearchStart > 0 && ResearchNeed > 0; } }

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
        if (Researching)
            d["bld_tech_research_info"] = new Dictionary<string, object>
            {
                { "research_target", ResearchTarget }, { "research_start_tm", ResearchStart }, { "research_need_tm", ResearchNeed },
            };
        return d;
    }
}

/// <summary>A weapon part the player holds: its type and level, experience, and the slot it is
/// armed in (0 in the store).</summary>
internal sealed class WeaponPart
{
    public string Type;
    public int Level, Exp, UseType, Pos;
    public bool Armed;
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

internal sealed partial class Player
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
    /// <summary>Gold spent in the game.</summary>
    public int GoldSpent;
    /// <summary>Days of month card left and whether today's reward was taken.</summary>
    public int MonthCardDays;
    public bool MonthCardPicked;
    /// <summary>The highest PVE stage won, and the stars of each stage fought.</summary>
    public int PveMax;
    public readonly Dictionary<int, int> PveStars = new Dictionary<int, int>();
    /// <summary>Campaign chests taken (chapter * 3 + chest).</summary>
    public readonly HashSet<int> PveChests = new HashSet<int>();
    /// <summary>Weapon parts by server id; blueprints by quality; weapon credits.</summary>
    public readonly SortedDictionary<string, WeaponPart> WeaponParts = new SortedDictionary<string, WeaponPart>(StringComparer.Ordinal);
    public readonly SortedDictionary<int, int> Pictures = new SortedDictionary<int, int>();
    public int Credits;
    public int NextWeaponId = 1;
    /// <summary>Good id to the end of its cooldown after a buy.</summary>
    public readonly Dictionary<string, int> GoodCooldowns = new Dictionary<string, int>();
    /// <summary>Good id to the number bought today of the goods with a limit a day.</summary>
    public readonly Dictionary<string, int> GoodsBought = new Dictionary<string, int>();
    /// <summary>Main-line missions open or finished (id to [state, progress, target]); ids whose reward was picked.</summary>
    public readonly SortedDictionary<string, int[]> Missions = new SortedDictionary<string, int[]>(StringComparer.Ordinal);
    public readonly HashSet<string> MissionsDone = new HashSet<string>();
    /// <summary>Daily missions whose reward was picked today, and when the day ends.</summary>
    public readonly HashSet<string> DailyPicked = new HashSet<string>();
    public int DailyRefresh;
    /// <summary>Player actions counted for missions: collects by building type, attacks.</summary>
    public readonly Dictionary<string, int> Collects = new Dictionary<string, int>();
    public int Attacks;
    /// <summary>The month of the daily sign-in (year * 100 + month) and its days signed.</summary>
    public int SignMonth;
    public readonly HashSet<int> SignedDays = new HashSet<int>();
    /// <summary>When the player last sent a loudspeaker message.</summary>
    public int LastLaba;
    int nextBuildingUid = 1;
    int nextMailId = 1;

    /// <summary>A new player as the server makes one: the starting resources, a home base, a gas
    /// mine and a gas store of level 1, the first soldier type (s001) researched, the newbie guide
    /// not started (no step done, no finish time: the client starts it at its first step) and a
    /// welcome mail.</summary>
    public Player(int uid, string nickname, int now)
    {
        Uid = uid;
        Nickname = nickname;
        Gold = 500;
        Mineral = 5000;
        Gas = 5000;
        ProtectTime = now + 3 * 24 * 3600;
        GuideStep = 0;
        DailyRefresh = now - now % 86400 + 86400;
        Building home = AddBuilding("b1001", 1, 20, 20, now);
        home.LastCollect = now;
        // A gas mine and a gas store of level 1 (3 cells square) beside the home base (4 cells from
        // 20,20), a free row between them.
        AddBuilding("b1002", 1, 25, 20, now);
        AddBuilding("b1005", 1, 25, 24, now);
        SoldierLevels["s001"] = 1;
        AddMail("系统", "欢迎", "欢迎来到星际3，指挥官！", now, new Dictionary<string, int> { { "gold", 100 } });
    }

    /// <summary>The VIP level the money paid reaches.</summary>
    public int VipLevel()
    {
        return GameData.VipLevel(ChargedAmount);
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

    /// <summary>The build queue's places in use: the upgrades and the debris removals running.</summary>
    public int UpgradingCount()
    {
        int n = 0;
        foreach (Building b in Buildings.Values)
            if (b.Upgrading)
                n++;
        if (Debris != null)
            foreach (Debris d in Debris.Values)
                if (d.Start > 0)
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

    /// <summary>A daily mission (challenge_task): its type (BaseMissionGuide.MissionType), the
    /// building type and amount it asks for, and its reward.</summary>
    internal sealed class DailyRow
    {
        public string Id, BuildType;
        public int Type, Amount, Mineral, Gas, Gold, Exp;
    }

    static Dictionary<string, BuildingRow> buildings;
    static List<DailyRow> daily;
    static Dictionary<string, int> fightHp;
    static List<WeaponRow> weapons;
    static Dictionary<int, int[]> pictures;
    /// <summary>Money to pay for each VIP level, lowest level first.</summary>
    static List<KeyValuePair<int, int>> vipLevels;

    /// <summary>The VIP level of a player who paid this much.</summary>
    public static int VipLevel(int charged)
    {
        Load();
        int level = 0;
        foreach (KeyValuePair<int, int> kv in vipLevels)
            if (charged >= kv.Value)
                level = Math.Max(level, kv.Key);
        return level;
    }

    /// <summary>A weapon part at a level (weapon table, "w001_02"): the experience that level needs,
    /// the experience it gives when merged into another, its quality (1 white .. 5 orange) and use
    /// type (1 soldier, 2 mecha, 3 aircraft, 4 building).</summary>
    internal sealed class WeaponRow
    {
        public string Type;
        public int Level, NeedExp, Exp, Quality, UseType;
    }

    public static List<WeaponRow> Weapons()
    {
        Load();
        return weapons;
    }

    /// <summary>Blueprints by quality (picture table): [credits got for one, credits one costs].</summary>
    public static int[] Picture(int quality)
    {
        Load();
        int[] p;
        return pictures.TryGetValue(quality, out p) ? p : null;
    }

    /// <summary>A building's hit points in battle (fight_building), by "type_level".</summary>
    public static int FightHp(string type, int level)
    {
        Load();
        int hp;
        return fightHp.TryGetValue(string.Format("{0}_{1:d2}", type, level), out hp) ? hp : 0;
    }

    public static List<DailyRow> DailyMissions()
    {
        Load();
        return daily;
    }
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
            List<DailyRow> dailyRows = new List<DailyRow>();
            Dictionary<string, int> hps = new Dictionary<string, int>();
            List<WeaponRow> weaponRows = new List<WeaponRow>();
            Dictionary<int, int[]> pictureRows = new Dictionary<int, int[]>();
            List<KeyValuePair<int, int>> vipRows = new List<KeyValuePair<int, int>>();
            using (SqliteConnection db = OpenDatabase())
            {
                if (db != null)
                {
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
                    SqliteCommand fight = db.CreateCommand();
                    fight.CommandText = "select ID, HP from fight_building";
                    using (SqliteDataReader r = fight.ExecuteReader())
                    {
                        while (r.Read())
                            hps[r.GetString(0)] = r.GetInt32(1);
                    }
                    SqliteCommand weapon = db.CreateCommand();
                    weapon.CommandText = "select weaponId, needExp, exp, quanlity, type from weapon order by weaponId";
                    using (SqliteDataReader r = weapon.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            string[] id = r.GetString(0).Split('_');
                            weaponRows.Add(new WeaponRow
                            {
                                Type = id[0], Level = int.Parse(id[1]), NeedExp = r.GetInt32(1), Exp = r.GetInt32(2),
                                Quality = int.Parse(r.GetString(3)), UseType = r.GetInt32(4),
                            });
                        }
                    }
                    SqliteCommand picture = db.CreateCommand();
                    picture.CommandText = "select quanlity, credits, needCredits from picture";
                    using (SqliteDataReader r = picture.ExecuteReader())
                    {
                        int quality;
                        // Blueprints only: the gold row is the military board's prize.
                        while (r.Read())
                            if (int.TryParse(r.GetString(0), out quality))
                                pictureRows[quality] = new[] { r.GetInt32(1), r.GetInt32(2) };
                    }
                    SqliteCommand vip = db.CreateCommand();
                    vip.CommandText = "select level, rechargeAmount from vip order by level";
                    using (SqliteDataReader r = vip.ExecuteReader())
                    {
                        while (r.Read())
                            vipRows.Add(new KeyValuePair<int, int>(r.GetInt32(0), r.GetInt32(1)));
                    }
                    SqliteCommand tasks = db.CreateCommand();
                    tasks.CommandText = "select id, type, buildType, buildAmount, cash, food, gold, exp from challenge_task order by id";
                    using (SqliteDataReader r = tasks.ExecuteReader())
                    {
                        while (r.Read())
                            dailyRows.Add(new DailyRow
                            {
                                Id = r.GetString(0), Type = r.GetInt32(1), BuildType = r.GetString(2), Amount = r.GetInt32(3),
                                Mineral = r.GetInt32(4), Gas = r.GetInt32(5), Gold = r.GetInt32(6), Exp = r.GetInt32(7),
                            });
                    }
                }
            }
            buildings = rows;
            levels = expLevels;
            daily = dailyRows;
            fightHp = hps;
            weapons = weaponRows;
            pictures = pictureRows;
            vipLevels = vipRows;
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

    /// <summary>src/&lt;name&gt; under the repo root (null when it is not there).</summary>
    public static string SourceFile(string name)
    {
        string script = FindDataScript();
        if (script == null)
            return null;
        string path = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(script))), "src", name);
        return File.Exists(path) ? path : null;
    }

    /// <summary>The game's data made in memory from Database.sql, open; null when the script is not
    /// found.</summary>
    public static SqliteConnection OpenDatabase()
    {
        string script = FindDataScript();
        if (script == null)
            return null;
        SqliteConnection db = new SqliteConnection("Data Source=:memory:");
        db.Open();
        SqliteCommand create = db.CreateCommand();
        create.CommandText = File.ReadAllText(script);
        create.ExecuteNonQuery();
        return db;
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
