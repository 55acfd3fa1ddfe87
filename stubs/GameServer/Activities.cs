// Game server stand-in: the login activities (LoginActivity) that the server runs, pushed as one
// list (1045, answered by 1026: id to the bean that LoginActivityBean.setData reads, status 2 "shown";
// each activity's entry comes from an [Activity] rule of its own file) and, after an activity's
// action, as that activity's data alone (1025 [id, data], LoginReward.S2CLoginReward). Here: the
// daily sign-in of the month (activity 2, LoginSignedReward: the days signed and the run of days
// signed in a row), whose reward for the n-th day signed is the client's sign-in table
// (src/LoginDailySignEvent.cs: signCnt and the first of rewardIdList), as a real server shares it;
// a run of three days opens the run's card lottery (1056) once, drawn from the day's login lottery
// table (src/LoginDailyLotteryEvent.cs). And the rewards (src/LoginRewardDataRows.cs) as these
// activities give them: resources and blueprints, a percent of the storage, soldiers and weapon parts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class Player
{
    /// <summary>The first day (of the month) of the run of signed days whose card lottery was drawn
    /// (0 none).</summary>
    public int SignRunDrawn;
}

internal sealed partial class GameSession
{
    const int C_LOGIN_ACTIVITY_INFO = 1026, C_LOGIN_REWARD_INFO = 1025, C_COMMON_PICK_REWARD = 2055;
    const int ActivityDailySign = 2;
    /// <summary>Shown (LoginActivityBean.isCanOpen: 1 is closed for a while).</summary>
    const int ActivityShown = 2;
    /// <summary>Days signed in a row that open the run's card lottery (LoginSignedRewardCtr reads 3
    /// and more as drawn).</summary>
    const int SignRunForLottery = 3;

    static readonly Regex SignRow = new Regex(@"\{""signCnt"",(\d+)\},\{""rewardIdList"",new object\[\]\{(\d+)");
    static Dictionary<int, int> signRewards;

    /// <summary>The reward id of the n-th day signed in a month (0 when the table has none).</summary>
    static int SignReward(int signCount)
    {
        lock (SignRow)
        {
            if (signRewards == null)
            {
                signRewards = new Dictionary<int, int>();
                string path = GameData.SourceFile("LoginDailySignEvent.cs");
                if (path != null)
                    foreach (Match m in SignRow.Matches(File.ReadAllText(path)))
                        signRewards[int.Parse(m.Groups[1].Value)] = int.Parse(m.Groups[2].Value);
            }
            int id;
            return signRewards.TryGetValue(signCount, out id) ? id : 0;
        }
    }

    static readonly Regex LotteryDay = new Regex(@"^\{(\d+), new Dictionary");
    static readonly Regex LotteryRow = new Regex(@"\{(\d+),new object\[\]\{(\d+),(\d+)\}\}");
    static Dictionary<int, List<int[]>> lotteryDays;

    /// <summary>The login lottery of a weekday (1 Monday .. 7 Sunday, LoginReward.getWeekDay): its
    /// rewards as [id, low, high] of a roll of 1 to 100, in the table's order.</summary>
    static List<int[]> LotteryOfDay(int weekDay)
    {
        lock (LotteryDay)
        {
            if (lotteryDays == null)
            {
                lotteryDays = new Dictionary<int, List<int[]>>();
                string path = GameData.SourceFile("LoginDailyLotteryEvent.cs");
                List<int[]> day = null;
                foreach (string line in path == null ? new string[0] : File.ReadAllLines(path))
                {
                    Match d = LotteryDay.Match(line);
                    if (d.Success)
                        lotteryDays[int.Parse(d.Groups[1].Value)] = day = new List<int[]>();
                    if (day != null)
                        foreach (Match r in LotteryRow.Matches(line))
                            day.Add(new[] { int.Parse(r.Groups[1].Value), int.Parse(r.Groups[2].Value), int.Parse(r.Groups[3].Value) });
                }
            }
            List<int[]> rows;
            return lotteryDays.TryGetValue(weekDay, out rows) ? rows : new List<int[]>();
        }
    }

    static int WeekDay(DateTime date)
    {
        return date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
    }

    /// <summary>A reward of rows [id, low, high] by a roll of low..high of the whole range.</summary>
    static int Roll(List<int[]> rows)
    {
        if (rows.Count == 0)
            return 0;
        int max = 0;
        foreach (int[] r in rows)
            max = Math.Max(max, r[2]);
        int roll;
        lock (random)
            roll = random.Next(1, max + 1);
        foreach (int[] r in rows)
            if (roll >= r[1] && roll <= r[2])
                return r[0];
        return rows[0][0];
    }

    static DateTime LocalDate(int now)
    {
        return DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().DateTime;
    }

    /// <summary>The first second of the local day of a time.</summary>
    static int DayStart(int now)
    {
        DateTime t = LocalDate(now);
        return now - (int)(t - t.Date).TotalSeconds;
    }

    /// <summary>A number for the local day of a time, one more each day.</summary>
    static int DayNumber(int now)
    {
        return (int)(LocalDate(now).Date - new DateTime(1970, 1, 1)).TotalDays;
    }

    /// <summary>The first and the last second of the month of a time.</summary>
    static int[] MonthWindow(int now)
    {
        DateTime today = LocalDate(now);
        int start = DayStart(now) - (today.Day - 1) * 86400;
        return new[] { start, start + DateTime.DaysInMonth(today.Year, today.Month) * 86400 - 1 };
    }

    /// <summary>When the player's account was made (its home base's building time).</summary>
    int AccountStart()
    {
        int start = int.MaxValue;
        foreach (Building b in player.Buildings.Values)
            if (b.Type == "b1001")
                start = Math.Min(start, b.CreatedTime);
        return start == int.MaxValue ? 0 : start;
    }

    /// <summary>An entry of the activity list as LoginActivityBean.setData reads it.</summary>
    static Dictionary<string, object> Activity(int sort, string name, string desc, int start, int end, Dictionary<string, object> data, int show = 1)
    {
        return new Dictionary<string, object>
        {
            { "sort", sort }, { "status", ActivityShown }, { "destroy_time", end }, { "start_time", start }, { "create_time", start },
            { "end_time", end }, { "top", 0 }, { "name", name }, { "desc", desc },
            { "channel_type", new List<object>() }, { "member", new List<object>() },
            { "data", data }, { "icon", string.Empty }, { "image", string.Empty }, { "show", show }, { "new", 0 },
        };
    }

    /// <summary>The activities as LoginActivity.S2CActivityData reads them: every [Activity] rule's
    /// entries.</summary>
    void PushActivities(int now)
    {
        Dictionary<string, object> list = new Dictionary<string, object>();
        Rules.RunAll(this, typeof(ActivityAttribute), list, now);
        Push(C_LOGIN_ACTIVITY_INFO, new List<object> { list });
    }

    /// <summary>One activity's data after its action (LoginReward.S2CLoginReward).</summary>
    void PushActivity(int id, Dictionary<string, object> data)
    {
        Push(C_LOGIN_REWARD_INFO, new List<object> { id, data });
    }

    // ---------------------------------------------------------------- the daily sign-in

    /// <summary>A new month starts the sign-in over.</summary>
    void SettleSignMonth(DateTime today)
    {
        int month = today.Year * 100 + today.Month;
        if (player.SignMonth == month)
            return;
        player.SignMonth = month;
        player.SignedDays.Clear();
        player.SignRunDrawn = 0;
    }

    /// <summary>Days signed in a row up to today (or yesterday, while today is not signed yet).</summary>
    int SignRun(DateTime today)
    {
        int day = player.SignedDays.Contains(today.Day) ? today.Day : today.Day - 1;
        int run = 0;
        while (day > 0 && player.SignedDays.Contains(day--))
            run++;
        return run;
    }

    /// <summary>The run's card lottery: 1 while it may be drawn (a run of three days or more whose
    /// lottery was not drawn), 0 otherwise.</summary>
    int SignRunLottery(DateTime today)
    {
        int run = SignRun(today);
        int first = (player.SignedDays.Contains(today.Day) ? today.Day : today.Day - 1) - run + 1;
        return run >= SignRunForLottery && player.SignRunDrawn != first ? 1 : 0;
    }

    /// <summary>The daily sign-in of this month, from its first second to its last.</summary>
    [Activity]
    void DailySignActivity(Dictionary<string, object> list, int now)
    {
        DateTime today = LocalDate(now);
        SettleSignMonth(today);
        int[] month = MonthWindow(now);
        Dictionary<string, object> signDay = new Dictionary<string, object>();
        for (int d = 1; d <= DateTime.DaysInMonth(today.Year, today.Month); d++)
            signDay[d.ToString()] = player.SignedDays.Contains(d) ? 1 : 0;
        list[ActivityDailySign.ToString()] = Activity(1, "每日签到", "每天签到领取奖励", month[0], month[1], new Dictionary<string, object>
        {
            { "sign_day", signDay }, { "continue_sign_cnt", SignRun(today) }, { "continue_sign_reward_status", SignRunLottery(today) },
        });
    }

    /// <summary>Signs today once: the reward of the count of days signed this month.</summary>
    void SignToday(int now)
    {
        DateTime today = LocalDate(now);
        SettleSignMonth(today);
        if (!player.SignedDays.Add(today.Day))
        {
            Tip("今天已经签到");
            return;
        }
        GiveLoginReward(SignReward(player.SignedDays.Count), now);
        PushActivities(now);
        PushSevenDays(now);
    }

    /// <summary>The run's card lottery (LoginSignedReward.OnGetLianXuSignReward): [[the reward won],
    /// [two rewards missed]], from the day's login lottery table; once a run.</summary>
    [Call(1056)]
    void SignRunDraw(List<object> args, int now)
    {
        DateTime today = LocalDate(now);
        SettleSignMonth(today);
        if (SignRunLottery(today) == 0)
        {
            Tip("连续签到" + SignRunForLottery + "天才能领取礼包");
            return;
        }
        List<int[]> rows = LotteryOfDay(WeekDay(today));
        int won = Roll(rows);
        List<object> missed = new List<object>();
        List<int[]> others = rows.FindAll(r => r[0] != won);
        lock (random)
            while (missed.Count < 2 && others.Count > 0)
            {
                int i = random.Next(others.Count);
                missed.Add(others[i][0]);
                others.RemoveAt(i);
            }
        player.SignRunDrawn = (player.SignedDays.Contains(today.Day) ? today.Day : today.Day - 1) - SignRun(today) + 1;
        GiveLoginReward(won, now);
        Push(1050, new List<object> { new List<object> { won }, missed });
        PushActivities(now);
    }

    // ---------------------------------------------------------------- rewards

    static readonly Regex RewardRowLine = new Regex(@"tempdic\.Add\((\d+),(.*)$", RegexOptions.Multiline);
    static readonly Regex PercentList = new Regex(@"\{""percentResource"",new object\[\]\{([^}]*)\}");
    static readonly Regex ItemList = new Regex(@"\{""(soldierList|weapon)"",new object\[\]\{((?:new object\[\]\{[^}]*\},?)*)\}\}");
    static readonly Regex Item = new Regex(@"new object\[\]\{([^}]*)\}");
    static readonly Regex TipsField = new Regex(@"\{""tips"",""([^""]*)""\}");
    static Dictionary<int, Dictionary<string, List<string[]>>> rewardExtras;

    /// <summary>What a reward (LoginRewardData) gives besides resources and blueprints: its percent
    /// of the storage ("percentResource": [fractions]), soldiers ("soldierList": [type, level,
    /// count]) and weapon parts ("weapon": [type, count]).</summary>
    static Dictionary<string, List<string[]>> RewardExtras(int id)
    {
        lock (RewardRowLine)
        {
            if (rewardExtras == null)
            {
                rewardExtras = new Dictionary<int, Dictionary<string, List<string[]>>>();
                string path = GameData.SourceFile("LoginRewardDataRows.cs");
                foreach (Match m in RewardRowLine.Matches(path == null ? string.Empty : File.ReadAllText(path)))
                {
                    Dictionary<string, List<string[]>> extras = new Dictionary<string, List<string[]>>();
                    Match p = PercentList.Match(m.Groups[2].Value);
                    if (p.Success && p.Groups[1].Value.Length > 0)
                        extras["percentResource"] = new List<string[]> { p.Groups[1].Value.Replace("f", string.Empty).Split(',') };
                    foreach (Match list in ItemList.Matches(m.Groups[2].Value))
                    {
                        List<string[]> items = new List<string[]>();
                        foreach (Match i in Item.Matches(list.Groups[2].Value))
                            items.Add(i.Groups[1].Value.Replace("\"", string.Empty).Split(','));
                        if (items.Count > 0)
                            extras[list.Groups[1].Value] = items;
                    }
                    Match tips = TipsField.Match(m.Groups[2].Value);
                    if (tips.Success)
                        extras["tips"] = new List<string[]> { new[] { tips.Groups[1].Value } };
                    rewardExtras[int.Parse(m.Groups[1].Value)] = extras;
                }
            }
            Dictionary<string, List<string[]>> found;
            return rewardExtras.TryGetValue(id, out found) ? found : new Dictionary<string, List<string[]>>();
        }
    }

    /// <summary>What a reward is called (its "tips").</summary>
    static string RewardTips(int id)
    {
        List<string[]> tips;
        return RewardExtras(id).TryGetValue("tips", out tips) ? tips[0][0] : string.Empty;
    }

    /// <summary>Gives a reward of the activities: its resources and blueprints (GiveReward), the
    /// percent of each storage (within the storage, as GiveReward), soldiers and weapon parts. A speed-up, arena fights, helpers or a
    /// builder (cdTime, arenaTimes, yuanbingTimes, builderAmount) are kept by no state of the
    /// stand-in and give nothing.</summary>
    void GiveLoginReward(int id, int now)
    {
        GiveReward(id);
        Dictionary<string, List<string[]>> extras = RewardExtras(id);
        List<string[]> list;
        if (extras.TryGetValue("percentResource", out list))
        {
            int[] add = new int[4];
            for (int i = 0; i < 4 && i < list[0].Length; i++)
                if (i != 2)
                    add[i] = (int)(double.Parse(list[0][i], System.Globalization.CultureInfo.InvariantCulture) * Storage(i + 1));
            AddInStorage(add[0], add[1], 0, add[3]);
        }
        if (extras.TryGetValue("soldierList", out list))
        {
            foreach (string[] s in list)
                AddSoldiers(s[0].Trim(), int.Parse(s[2]));
            PushTrainInfo(now);
        }
        if (extras.TryGetValue("weapon", out list))
        {
            foreach (string[] w in list)
                for (int n = 0; n < int.Parse(w[1]); n++)
                {
                    GameData.WeaponRow row = WeaponRow(w[0].Trim(), 1);
                    if (row != null)
                        player.WeaponParts["p" + player.NextWeaponId++] = new WeaponPart { Type = row.Type, Level = 1, UseType = row.UseType };
                }
            PushWeapons();
        }
    }

    /// <summary>Rewards given, as the client's tip of a reward picked shows them (2055).</summary>
    void PushPicked(params int[] ids)
    {
        List<object> list = new List<object>();
        foreach (int id in ids)
            list.Add(id);
        Push(C_COMMON_PICK_REWARD, list);
    }
}
