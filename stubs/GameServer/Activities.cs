// Game server stand-in: the login activities (LoginActivity) that the server runs: the daily
// sign-in of the month (activity 2, LoginSignedReward: the days signed and the run of days signed
// in a row), whose reward for the n-th day signed is the client's sign-in table
// (src/LoginDailySignEvent.cs: signCnt and the first of rewardIdList), as a real server shares it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class GameSession
{
    const int C_LOGIN_ACTIVITY_INFO = 1026, ActivityDailySign = 2;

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

    static DateTime LocalDate(int now)
    {
        return DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().DateTime;
    }

    /// <summary>A new month starts the sign-in over.</summary>
    void SettleSignMonth(DateTime today)
    {
        int month = today.Year * 100 + today.Month;
        if (player.SignMonth == month)
            return;
        player.SignMonth = month;
        player.SignedDays.Clear();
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

    /// <summary>The activities as LoginActivityBean.setData reads them: the daily sign-in of this
    /// month, from its first second to its last.</summary>
    void PushActivities(int now)
    {
        DateTime today = LocalDate(now);
        SettleSignMonth(today);
        int days = DateTime.DaysInMonth(today.Year, today.Month);
        Dictionary<string, object> signDay = new Dictionary<string, object>();
        for (int d = 1; d <= days; d++)
            signDay[d.ToString()] = player.SignedDays.Contains(d) ? 1 : 0;
        int start = now - (int)(today - today.Date.AddDays(1 - today.Day)).TotalSeconds;
        int end = start + days * 86400 - 1;
        Dictionary<string, object> sign = new Dictionary<string, object>
        {
            { "sort", 1 }, { "status", 1 }, { "destroy_time", end }, { "start_time", start }, { "create_time", start },
            { "end_time", end }, { "top", 0 }, { "name", "每日签到" }, { "desc", "每天签到领取奖励" },
            { "channel_type", new List<object>() }, { "member", new List<object>() },
            { "data", new Dictionary<string, object> { { "sign_day", signDay }, { "continue_sign_cnt", SignRun(today) }, { "continue_sign_reward_status", 0 } } },
            { "icon", string.Empty }, { "image", string.Empty }, { "show", 1 }, { "new", 0 },
        };
        Dictionary<string, object> list = new Dictionary<string, object> { { ActivityDailySign.ToString(), sign } };
        Rules.RunAll(this, typeof(ActivityAttribute), list, now);
        Push(C_LOGIN_ACTIVITY_INFO, new List<object> { list });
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
        GiveReward(SignReward(player.SignedDays.Count));
        PushActivities(now);
    }
}
