// Game server stand-in: the login lottery (activity 1, LoginReward: one draw a day from the day's
// table of src/LoginDailyLotteryEvent.cs by its odds, 1042; the reward drawn taken, 1043) and the
// gift codes (activity 19, LoginCDKReward: a code entered, 1048, answered by the dialog's message,
// 1039). The gift codes and what they give are the server's own data; each gives once a player.
using System;
using System.Collections.Generic;

internal sealed partial class Player
{
    /// <summary>The day (GameSession.DayNumber) of the last login lottery draw, the reward drawn,
    /// and whether it was taken.</summary>
    public int LotteryDay = -1, LotteryReward;
    public bool LotteryTaken;
    /// <summary>Gift codes used.</summary>
    public readonly HashSet<string> GiftCodesUsed = new HashSet<string>();
}

internal sealed partial class GameSession
{
    const int ActivityLoginLottery = 1, ActivityGiftCode = 19;
    /// <summary>Login lottery states (LoginReward.AnalyzeLoginRewardS2CData): not drawn, drawn and
    /// not taken, taken.</summary>
    const int LotteryNotDrawn = 0, LotteryDrawn = 1, LotteryTakenToday = 2;

    /// <summary>The server's gift codes and the reward (LoginRewardData) each gives.</summary>
    static readonly Dictionary<string, int> GiftCodes = new Dictionary<string, int>
    {
        { "XINGJI2015", 241 },   // 军费x100
        { "ZHIHUIGUAN", 252 },   // 水晶x5000
    };

    int LotteryState(int now)
    {
        if (player.LotteryDay != DayNumber(now))
            return LotteryNotDrawn;
        return player.LotteryTaken ? LotteryTakenToday : LotteryDrawn;
    }

    /// <summary>The lottery's data: its state, the draws left today, the reward drawn.</summary>
    Dictionary<string, object> LotteryData(int now)
    {
        int state = LotteryState(now);
        return new Dictionary<string, object>
        {
            { "status", state }, { "cnt", state == LotteryNotDrawn ? 1 : 0 }, { "reward_id", state == LotteryNotDrawn ? 0 : player.LotteryReward },
        };
    }

    /// <summary>Today's login lottery, from the first second of the day to its last.</summary>
    [Activity]
    void LoginLotteryActivity(Dictionary<string, object> list, int now)
    {
        int start = DayStart(now);
        list[ActivityLoginLottery.ToString()] = Activity(2, "登录抽奖", "每天登录可抽奖一次", start, start + 86399, LotteryData(now));
    }

    /// <summary>The day's draw: a reward of the day's table by its odds, kept until it is taken.</summary>
    [Call(1042)]
    void DrawLoginLottery(List<object> args, int now)
    {
        if (LotteryState(now) != LotteryNotDrawn)
        {
            Tip("您今日领奖次数已经用完了");
            PushActivity(ActivityLoginLottery, LotteryData(now));
            return;
        }
        player.LotteryDay = DayNumber(now);
        player.LotteryReward = Roll(LotteryOfDay(WeekDay(LocalDate(now))));
        player.LotteryTaken = false;
        PushActivity(ActivityLoginLottery, LotteryData(now));
    }

    /// <summary>Takes the reward drawn today.</summary>
    [Call(1043)]
    void TakeLoginLottery(List<object> args, int now)
    {
        if (LotteryState(now) != LotteryDrawn)
        {
            Tip(LotteryState(now) == LotteryTakenToday ? "您已经领取过了" : "请先抽奖");
            return;
        }
        player.LotteryTaken = true;
        GiveLoginReward(player.LotteryReward, now);
        PushActivity(ActivityLoginLottery, LotteryData(now));
        PushPicked(player.LotteryReward);
    }

    /// <summary>The gift code exchange, always open.</summary>
    [Activity]
    void GiftCodeActivity(Dictionary<string, object> list, int now)
    {
        int start = AccountStart();
        list[ActivityGiftCode.ToString()] = Activity(9, "激活码兑换", "输入激活码领取礼包", start, now + 10 * 365 * 86400, new Dictionary<string, object>());
    }

    /// <summary>[code]: its reward once; an unknown or used code is refused. The answer is the
    /// message that the client's dialog shows.</summary>
    [Call(1048)]
    void UseGiftCode(List<object> args, int now)
    {
        string code = args.Count > 0 ? Convert.ToString(args[0]).Trim().ToUpperInvariant() : string.Empty;
        int reward;
        string msg;
        if (!GiftCodes.TryGetValue(code, out reward))
            msg = "激活码无效";
        else if (!player.GiftCodesUsed.Add(code))
            msg = "该激活码已经使用过了";
        else
        {
            GiveLoginReward(reward, now);
            PushUserData();
            msg = "兑换成功，获得" + RewardTips(reward);
        }
        Push(1039, new List<object> { new Dictionary<string, object> { { "msg", msg } } });
    }
}
