// Game server stand-in: the alliance vanguard (AllianceVanguardMgr: the activity "联邦先遣军",
// login activity 18) and the military rank rewards it hands out: the daily reward of the player's
// rank and the reward for first reaching a rank (src/RankRewardData.cs, ranks by military merit in
// src/RankData.cs, the rewards' texts and icons in src/LoginRewardDataRows.cs). The vanguard's
// three trials are fights against robots that the stand-in does not hold, so every player has them
// behind him (status 3, the first reward taken: the client's guide and the login popups that wait
// for it are not held) and the vanguard opens on its merit page, where the rewards are picked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class Player
{
    /// <summary>The day (local yyyymmdd) the rank's daily reward was last picked, and the ranks
    /// whose first-reach reward was picked.</summary>
    public int RankRewardDay;
    public readonly HashSet<int> FirstRankRewards = new HashSet<int>();
}

/// <summary>The military ranks: merit needed, pvp bonus, daily and first-reach reward of each.</summary>
internal static class MilitaryRanks
{
    internal sealed class Rank
    {
        public int Level, Jungong, Daily, First;
        public double PvpExtra;
    }

    static readonly Regex RankRow = new Regex(@"\{\s*(\d+),\s*new Dictionary<object, object>\s*\{(.*?)\}\s*\}", RegexOptions.Singleline);
    static readonly Regex RankField = new Regex(@"\{\s*""(\w+)"",\s*""?([^""}]*?)""?f?\s*\}");
    static readonly Regex RewardRow = new Regex(@"data\.Add\((\d+), new Dictionary<object, object>\{\{""firstReward"", new object\[\]\{([^}]*)\}\}, \{""dailyReward"", new object\[\]\{([^}]*)\}\}");
    static readonly Regex RewardText = new Regex(@"tempdic\.Add\((\d+),.*?\{""tips"",""([^""]*)""\},\{""iconName"",new object\[\]\{""([^""]*)""");
    static List<Rank> ranks;
    static Dictionary<int, string[]> texts;

    static void Load()
    {
        if (ranks != null)
            return;
        List<Rank> list = new List<Rank>();
        string path = GameData.SourceFile("RankData.cs");
        foreach (Match m in RankRow.Matches(path == null ? string.Empty : File.ReadAllText(path)))
        {
            Rank r = new Rank { Level = int.Parse(m.Groups[1].Value) };
            foreach (Match f in RankField.Matches(m.Groups[2].Value + "}"))
            {
                if (f.Groups[1].Value == "jungong")
                    r.Jungong = int.Parse(f.Groups[2].Value);
                if (f.Groups[1].Value == "pvpExtraReward")
                    r.PvpExtra = double.Parse(f.Groups[2].Value, CultureInfo.InvariantCulture);
            }
            list.Add(r);
        }
        path = GameData.SourceFile("RankRewardData.cs");
        foreach (Match m in RewardRow.Matches(path == null ? string.Empty : File.ReadAllText(path)))
        {
            Rank r = list.Find(x => x.Level == int.Parse(m.Groups[1].Value));
            if (r == null)
                continue;
            int.TryParse(m.Groups[2].Value.Trim(), out r.First);
            int.TryParse(m.Groups[3].Value.Trim(), out r.Daily);
        }
        list.Sort((a, b) => a.Level.CompareTo(b.Level));
        texts = new Dictionary<int, string[]>();
        path = GameData.SourceFile("LoginRewardDataRows.cs");
        foreach (Match m in RewardText.Matches(path == null ? string.Empty : File.ReadAllText(path)))
            texts[int.Parse(m.Groups[1].Value)] = new[] { m.Groups[2].Value, m.Groups[3].Value };
        ranks = list;
    }

    public static List<Rank> All()
    {
        lock (RankRow)
        {
            Load();
            return ranks;
        }
    }

    /// <summary>The rank a player's merit reaches (the first when there is no table).</summary>
    public static Rank Of(int jungong)
    {
        Rank found = null;
        foreach (Rank r in All())
            if (jungong >= r.Jungong)
                found = r;
        return found ?? new Rank { Level = 1 };
    }

    /// <summary>[[text, icon]] of a reward, empty for none.</summary>
    public static List<object> Describe(int reward)
    {
        All();
        string[] t;
        return reward > 0 && texts.TryGetValue(reward, out t) ? new List<object> { new List<object> { t[0], t[1] } } : new List<object>();
    }
}

internal sealed partial class GameSession
{
    const int C_VANGUARD_INFO = 1051;
    const int VanguardActivity = 18, VanguardDone = 3;

    /// <summary>The rank whose first-reach reward is next: the lowest one not picked (reached or
    /// the next above the player's rank; null when there is none).</summary>
    MilitaryRanks.Rank FirstRewardRank()
    {
        foreach (MilitaryRanks.Rank r in MilitaryRanks.All())
            if (r.First > 0 && !player.FirstRankRewards.Contains(r.Level))
                return r;
        return null;
    }

    /// <summary>The vanguard's state and the rank rewards, as AllianceVanguardMgr.OnVanguardInfoGet
    /// reads them.</summary>
    void PushVanguard(int now)
    {
        MilitaryRanks.Rank own = MilitaryRanks.Of(player.Jungong);
        MilitaryRanks.Rank first = FirstRewardRank();
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["status"] = VanguardDone;
        d["shilian"] = new List<object> { 1, 1, 1 };
        d["new_junxian"] = first == null ? own.Level : first.Level;
        d["new_junxian_reward_status"] = first != null && first.Level <= own.Level ? 1 : 0;
        d["new_junxian_reward_desc"] = MilitaryRanks.Describe(first == null ? 0 : first.First);
        d["now_junxian"] = own.Level;
        d["now_junxian_reward_status"] = own.Daily > 0 && player.RankRewardDay != Day(now) ? 1 : 0;
        d["now_junxian_reward_desc"] = MilitaryRanks.Describe(own.Daily);
        d["rob_buff"] = own.PvpExtra;
        Push(C_VANGUARD_INFO, new List<object> { d });
    }

    [AtHomeBase]
    void VanguardAtHome(int now)
    {
        PushVanguard(now);
    }

    /// <summary>The daily reward of the player's rank, once a day.</summary>
    [Call(1057)]
    void PickRankDailyReward(List<object> args, int now)
    {
        MilitaryRanks.Rank own = MilitaryRanks.Of(player.Jungong);
        if (own.Daily <= 0 || player.RankRewardDay == Day(now))
            Tip("今天的军需补给已经领取");
        else
        {
            player.RankRewardDay = Day(now);
            GiveReward(own.Daily);
        }
        PushVanguard(now);
    }

    /// <summary>The reward for first reaching a rank, once for each rank reached.</summary>
    [Call(1058)]
    void PickFirstRankReward(List<object> args, int now)
    {
        MilitaryRanks.Rank first = FirstRewardRank();
        if (first == null || first.Level > MilitaryRanks.Of(player.Jungong).Level)
            Tip("尚未达到该军衔");
        else
        {
            player.FirstRankRewards.Add(first.Level);
            GiveReward(first.First);
        }
        PushVanguard(now);
    }

    /// <summary>The vanguard in the activity list (LoginActivity opens it by id 18), for the
    /// month of the list's other entries.</summary>
    [Activity]
    void VanguardActivityEntry(Dictionary<string, object> list, int now)
    {
        list[VanguardActivity.ToString()] = ActivityEntry(now, 20, "联邦先遣军", "加入联邦先遣军，领取军衔补给", new Dictionary<string, object>());
    }

    /// <summary>An entry of the activity list (LoginActivityBean.setData) running this month.</summary>
    static Dictionary<string, object> ActivityEntry(int now, int sort, string name, string desc, Dictionary<string, object> data)
    {
        DateTime today = DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().DateTime;
        int days = DateTime.DaysInMonth(today.Year, today.Month);
        int start = now - (int)(today - today.Date.AddDays(1 - today.Day)).TotalSeconds;
        int end = start + days * 86400 - 1;
        return new Dictionary<string, object>
        {
            { "sort", sort }, { "status", 0 }, { "destroy_time", end }, { "start_time", start }, { "create_time", start },
            { "end_time", end }, { "top", 0 }, { "name", name }, { "desc", desc },
            { "channel_type", new List<object>() }, { "member", new List<object>() }, { "data", data },
            { "icon", string.Empty }, { "image", string.Empty }, { "show", 1 }, { "new", 0 },
        };
    }
}
