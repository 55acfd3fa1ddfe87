// Game server stand-in: the events of the activity list that payments and a new player's progress
// lead to: the first charge (activity 9, FirstCharge: its reward taken once charged, 2062), the
// charge rewards of the month (activity 13, ChargeRewards: tiers of money paid, 2080, each taken
// once reached, 2081), the month card (activity 14, MonthCard: today's reward while the card has
// days, 2071), the fund (activity 12, StarcraftFundCtrl: bought for gold from its VIP level, 2105,
// then gold back at each home level, 2106/2107) and the seven-day targets of a new account
// (activity 10, SevenDaysEvent: 2050 to 2053). Nothing is ever paid (Payment.cs), so what a charge
// leads to is refused here as the rules say. Tiers, prizes, the fund and the targets are the
// server's own data; their rewards are ids of the client's reward table (LoginRewardData).
using System;
using System.Collections.Generic;

internal sealed partial class Player
{
    public bool FirstChargePicked;
    /// <summary>Charge reward tiers taken (by amount), fund bought and its items taken (by id),
    /// seven-day rewards taken (day 1..7; 0 the final one).</summary>
    public readonly HashSet<int> ChargeTiersPicked = new HashSet<int>();
    public bool FundBought;
    public readonly HashSet<int> FundPicked = new HashSet<int>();
    public readonly HashSet<int> SevenDaysPicked = new HashSet<int>();
    /// <summary>What the client was last told of the seven-day targets (id to progress) and rewards
    /// (day to status).</summary>
    public readonly Dictionary<string, int> SevenDaysSent = new Dictionary<string, int>();
}

internal sealed partial class GameSession
{
    const int ActivityFirstCharge = 9, ActivityChargeRewards = 13, ActivityMonthCard = 14, ActivityFund = 12, ActivitySevenDays = 10;
    const int RewardNotReached = 0, RewardCanPick = 1, RewardPicked = 2;
    /// <summary>An event with no end shows none (NormalActivityScroll: over a year left).</summary>
    const int Years = 10 * 365 * 86400;

    /// <summary>A charge reward tier: money paid, the prizes as ChargeRewardItem shows them (the
    /// first a blueprint card, then a named slot) and the rewards given.</summary>
    sealed class ChargeTier
    {
        public int Amount;
        public string Card, CardText, GoldText;
        public int CardReward, GoldReward;
    }

    static readonly ChargeTier[] ChargeTiers =
    {
        new ChargeTier { Amount = 60, Card = "whitecard", CardText = "白色图纸x1", CardReward = 476, GoldText = "军费x100", GoldReward = 241 },
        new ChargeTier { Amount = 300, Card = "bluecard", CardText = "蓝色图纸x1", CardReward = 482, GoldText = "军费x300", GoldReward = 243 },
        new ChargeTier { Amount = 980, Card = "orangecard", CardText = "橙色图纸x1", CardReward = 488, GoldText = "军费x1000", GoldReward = 245 },
    };

    /// <summary>The fund: its gold price, the VIP level it needs, and each item's home level and
    /// gold back.</summary>
    const int FundPrice = 1000, FundVip = 2;
    static readonly int[][] FundItems = { new[] { 1, 2, 300 }, new[] { 2, 3, 500 }, new[] { 3, 4, 800 }, new[] { 4, 5, 1200 } };

    /// <summary>The month card's reward of a day.</summary>
    const int MonthCardDayReward = 241;

    /// <summary>A seven-day target: its day, what it counts (home level, days signed, buildings of
    /// a type, soldiers of a type, gold spent) and how many.</summary>
    sealed class SevenDayTarget
    {
        public string Id, Kind, Type;
        public int Day, Amount;
    }

    static readonly SevenDayTarget[] SevenDayTargets =
    {
        new SevenDayTarget { Id = "d101", Day = 1, Kind = "home", Amount = 1 },
        new SevenDayTarget { Id = "d102", Day = 1, Kind = "sign", Amount = 1 },
        new SevenDayTarget { Id = "d201", Day = 2, Kind = "sign", Amount = 2 },
        new SevenDayTarget { Id = "d202", Day = 2, Kind = "building", Type = "b1004", Amount = 1 },
        new SevenDayTarget { Id = "d301", Day = 3, Kind = "home", Amount = 2 },
        new SevenDayTarget { Id = "d302", Day = 3, Kind = "sign", Amount = 3 },
        new SevenDayTarget { Id = "d401", Day = 4, Kind = "soldier", Type = "s001", Amount = 10 },
        new SevenDayTarget { Id = "d402", Day = 4, Kind = "sign", Amount = 4 },
        new SevenDayTarget { Id = "d501", Day = 5, Kind = "home", Amount = 3 },
        new SevenDayTarget { Id = "d502", Day = 5, Kind = "gold", Amount = 100 },
        new SevenDayTarget { Id = "d601", Day = 6, Kind = "sign", Amount = 6 },
        new SevenDayTarget { Id = "d602", Day = 6, Kind = "gold", Amount = 300 },
        new SevenDayTarget { Id = "d701", Day = 7, Kind = "sign", Amount = 7 },
        new SevenDayTarget { Id = "d702", Day = 7, Kind = "soldier", Type = "s001", Amount = 50 },
    };

    /// <summary>The reward of each day (1..7) and the final one (0).</summary>
    static readonly int[] SevenDayRewards = { 244, 241, 475, 476, 477, 479, 242, 482 };

    // ---------------------------------------------------------------- first charge

    /// <summary>The first charge, listed until its reward is taken.</summary>
    [Activity]
    void FirstChargeActivity(Dictionary<string, object> list, int now)
    {
        if (player.FirstChargePicked)
            return;
        list[ActivityFirstCharge.ToString()] = Activity(3, "首充礼包", "首次充值即可领取豪华大礼", AccountStart(), now + Years, new Dictionary<string, object>());
    }

    /// <summary>The first charge's reward, once charged.</summary>
    [Call(2062)]
    void PickFirstCharge(List<object> args, int now)
    {
        if (player.ChargedAmount <= 0 || player.FirstChargePicked)
        {
            Tip(player.FirstChargePicked ? "您已领取首充奖励" : "您还没有充值");
            return;
        }
        player.FirstChargePicked = true;
        GiveLoginReward(FirstChargeReward, now);
        PushPicked(FirstChargeReward);
        Push(2050, 0);
    }

    // ---------------------------------------------------------------- charge rewards

    [Activity]
    void ChargeRewardsActivity(Dictionary<string, object> list, int now)
    {
        int[] month = MonthWindow(now);
        list[ActivityChargeRewards.ToString()] = Activity(4, "累计充值", "累计充值领取丰厚奖励", month[0], month[1], new Dictionary<string, object>());
    }

    int ChargeTierStatus(ChargeTier t)
    {
        return player.ChargeTiersPicked.Contains(t.Amount) ? RewardPicked : player.ChargedAmount >= t.Amount ? RewardCanPick : RewardNotReached;
    }

    /// <summary>The tiers' state (ChargeRewards.InitRewardsStatus): seconds left of the month, the
    /// money paid, each tier's status by its place from 1.</summary>
    void PushChargeTiersStatus(int now)
    {
        Dictionary<string, object> status = new Dictionary<string, object>();
        for (int i = 0; i < ChargeTiers.Length; i++)
            status[(i + 1).ToString()] = ChargeTierStatus(ChargeTiers[i]);
        Push(2072, new List<object> { MonthWindow(now)[1] - now, player.ChargedAmount, status });
    }

    /// <summary>The charge rewards: shown, their tiers (ChargeRewards.InitRewardsInfo: [amount,
    /// amount shown, [[card, text], [slot, text]]]) and their state.</summary>
    [Call(2080)]
    void ChargeRewardsInfo(List<object> args, int now)
    {
        Push(2070, 1);
        List<object> tiers = new List<object>();
        foreach (ChargeTier t in ChargeTiers)
            tiers.Add(new List<object>
            {
                t.Amount, t.Amount, new List<object> { new List<object> { t.Card, t.CardText }, new List<object> { "Gold", t.GoldText } },
            });
        Push(2071, tiers);
        PushChargeTiersStatus(now);
    }

    /// <summary>[amount]: a tier's rewards, once the money paid reaches it.</summary>
    [Call(2081)]
    void PickChargeTier(List<object> args, int now)
    {
        int amount = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        ChargeTier tier = Array.Find(ChargeTiers, t => t.Amount == amount);
        int status = tier == null ? RewardNotReached : ChargeTierStatus(tier);
        if (status != RewardCanPick)
        {
            Tip(status == RewardPicked ? "您已领取该项奖励" : "充值数额不够，请充值");
            return;
        }
        player.ChargeTiersPicked.Add(amount);
        GiveLoginReward(tier.CardReward, now);
        GiveLoginReward(tier.GoldReward, now);
        PushPicked(tier.CardReward, tier.GoldReward);
        PushChargeTiersStatus(now);
    }

    // ---------------------------------------------------------------- month card

    [Activity]
    void MonthCardActivity(Dictionary<string, object> list, int now)
    {
        list[ActivityMonthCard.ToString()] = Activity(5, "月卡", "购买月卡每天领取军费", AccountStart(), now + Years, new Dictionary<string, object>());
    }

    /// <summary>Today's reward of the month card, while it has days.</summary>
    [Call(2071)]
    void PickMonthCard(List<object> args, int now)
    {
        if (player.MonthCardDays <= 0 || player.MonthCardPicked)
        {
            Tip(player.MonthCardDays <= 0 ? "您还没有购买月卡" : "今日已领取");
            Push(2061, new List<object> { player.MonthCardDays, player.MonthCardPicked ? 1 : 0 });
            return;
        }
        player.MonthCardPicked = true;
        GiveLoginReward(MonthCardDayReward, now);
        PushPicked(MonthCardDayReward);
        Push(2061, new List<object> { player.MonthCardDays, 1 });
    }

    // ---------------------------------------------------------------- fund

    [Activity]
    void FundActivity(Dictionary<string, object> list, int now)
    {
        list[ActivityFund.ToString()] = Activity(6, "星际基金", "购买基金，主基地升级返还军费", AccountStart(), now + Years, new Dictionary<string, object>());
    }

    /// <summary>The fund as StarcraftFundDataStore reads it: its state (0 below its VIP level, 1 may
    /// be bought, 2 bought), the VIP level, each item [state, gold back, home level]; and the items
    /// that may be taken (2101).</summary>
    void PushFund()
    {
        Dictionary<string, object> status = new Dictionary<string, object>();
        int ready = 0;
        foreach (int[] item in FundItems)
        {
            int state = player.FundPicked.Contains(item[0]) ? 2 : HomeLevel() >= item[1] ? 1 : 0;
            if (player.FundBought && state == 1)
                ready++;
            status[item[0].ToString()] = new List<object> { state, item[2], item[1] };
        }
        int buy = player.FundBought ? 2 : player.VipLevel() >= FundVip ? 1 : 0;
        Push(2100, new Dictionary<string, object>
        {
            { "desc", "花费" + FundPrice + "军费购买星际基金，主基地每升一级返还军费" }, { "buy", buy }, { "vip", FundVip }, { "status", status },
        });
        Push(2101, ready);
    }

    [Call(2106)]
    void FundInfo(List<object> args, int now)
    {
        PushFund();
    }

    /// <summary>Buys the fund for gold, from its VIP level.</summary>
    [Call(2105)]
    void BuyFund(List<object> args, int now)
    {
        if (player.FundBought)
            Tip("您已经购买了星际基金");
        else if (player.VipLevel() < FundVip)
            Tip("需达到VIP等级" + FundVip + "才能购买");
        else if (Pay(new[] { 0, 0, FundPrice, 0 }, 0))
            player.FundBought = true;
        PushFund();
    }

    /// <summary>[item id]: an item's gold back, once the fund is bought and the home base has its level.</summary>
    [Call(2107)]
    void PickFund(List<object> args, int now)
    {
        int id = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        int[] item = Array.Find(FundItems, i => i[0] == id);
        if (!player.FundBought || item == null || player.FundPicked.Contains(id) || HomeLevel() < item[1])
            Tip(!player.FundBought ? "需先购买星际基金" : item == null || player.FundPicked.Contains(id) ? "您已经领取过啦" : "主基地需达到" + item[1] + "级");
        else
        {
            player.FundPicked.Add(id);
            player.Gold += item[2];
            PushChange(0, 0, item[2], 0);
        }
        PushFund();
    }

    // ---------------------------------------------------------------- seven days

    /// <summary>The seven days of a new account, from its making.</summary>
    int[] SevenDaysWindow()
    {
        int start = DayStart(AccountStart());
        return new[] { start, start + 7 * 86400 - 1 };
    }

    bool SevenDaysRun(int now)
    {
        int[] w = SevenDaysWindow();
        return now >= w[0] && now <= w[1];
    }

    /// <summary>The day of the seven (1 on the account's first day).</summary>
    int SevenDaysToday(int now)
    {
        return Math.Max(1, Math.Min(7, (now - SevenDaysWindow()[0]) / 86400 + 1));
    }

    int SevenDayProgress(SevenDayTarget t)
    {
        int have = 0;
        switch (t.Kind)
        {
            case "home": have = HomeLevel(); break;
            case "sign": have = player.SignedDays.Count; break;
            case "building":
                foreach (Building b in player.Buildings.Values)
                    if (b.Type == t.Type && b.Level > 0)
                        have++;
                break;
            case "soldier": player.Army.TryGetValue(t.Type, out have); break;
            case "gold": have = player.GoldSpent; break;
        }
        return Math.Min(have, t.Amount);
    }

    int SevenDayStatus(int day, int now)
    {
        if (player.SevenDaysPicked.Contains(day))
            return RewardPicked;
        if (day == 0)
        {
            for (int d = 1; d <= 7; d++)
                if (!player.SevenDaysPicked.Contains(d))
                    return RewardNotReached;
            return RewardCanPick;
        }
        if (day > SevenDaysToday(now))
            return RewardNotReached;
        foreach (SevenDayTarget t in SevenDayTargets)
            if (t.Day == day && SevenDayProgress(t) < t.Amount)
                return RewardNotReached;
        return RewardCanPick;
    }

    [Activity]
    void SevenDaysActivity(Dictionary<string, object> list, int now)
    {
        if (!SevenDaysRun(now))
            return;
        int[] w = SevenDaysWindow();
        list[ActivitySevenDays.ToString()] = Activity(7, "七日目标", "七天完成目标领取奖励", w[0], w[1], new Dictionary<string, object>());
    }

    /// <summary>Whether the seven days run (1) or not (0).</summary>
    [Call(2050)]
    void SevenDaysStatus(List<object> args, int now)
    {
        Push(2037, SevenDaysRun(now) ? 1 : 0);
    }

    /// <summary>The seven days as SevenDaysEvent reads them: today, the targets [day, progress,
    /// target], each day's reward status and the final one.</summary>
    [Call(2051)]
    void SevenDaysInfo(List<object> args, int now)
    {
        Dictionary<string, object> items = new Dictionary<string, object>();
        foreach (SevenDayTarget t in SevenDayTargets)
        {
            int progress = SevenDayProgress(t);
            player.SevenDaysSent[t.Id] = progress;
            items[t.Id] = new List<object> { t.Day, progress, t.Amount };
        }
        Dictionary<string, object> rewards = new Dictionary<string, object>();
        for (int day = 1; day <= 7; day++)
        {
            rewards[day.ToString()] = SevenDayStatus(day, now);
            player.SevenDaysSent[day.ToString()] = SevenDayStatus(day, now);
        }
        player.SevenDaysSent["0"] = SevenDayStatus(0, now);
        Push(2038, new Dictionary<string, object> { { "day", SevenDaysToday(now) }, { "items", items }, { "rewards", rewards }, { "final", SevenDayStatus(0, now) } });
    }

    /// <summary>What changed since the client was told: targets (2039 [id, day, progress, target]),
    /// day rewards (2040 [day, status]) and the final one (2041).</summary>
    void PushSevenDays(int now)
    {
        if (!SevenDaysRun(now) || player.SevenDaysSent.Count == 0)
            return;
        foreach (SevenDayTarget t in SevenDayTargets)
        {
            int progress = SevenDayProgress(t), sent;
            if (player.SevenDaysSent.TryGetValue(t.Id, out sent) && sent == progress)
                continue;
            player.SevenDaysSent[t.Id] = progress;
            Push(2039, new List<object> { t.Id, t.Day, progress, t.Amount });
        }
        for (int day = 0; day <= 7; day++)
        {
            int status = SevenDayStatus(day, now), sent;
            if (player.SevenDaysSent.TryGetValue(day.ToString(), out sent) && sent == status)
                continue;
            player.SevenDaysSent[day.ToString()] = status;
            if (day == 0)
                Push(2041, status);
            else
                Push(2040, new List<object> { day, status });
        }
    }

    /// <summary>[day]: a day's reward once its targets are met.</summary>
    [Call(2052)]
    void PickSevenDay(List<object> args, int now)
    {
        int day = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        if (day < 1 || day > 7 || SevenDayStatus(day, now) != RewardCanPick)
        {
            Tip("目标尚未完成");
            return;
        }
        player.SevenDaysPicked.Add(day);
        GiveLoginReward(SevenDayRewards[day], now);
        PushPicked(SevenDayRewards[day]);
        PushSevenDays(now);
    }

    /// <summary>The final reward once every day's was taken.</summary>
    [Call(2053)]
    void PickSevenDaysFinal(List<object> args, int now)
    {
        if (SevenDayStatus(0, now) != RewardCanPick)
        {
            Tip("目标尚未完成");
            return;
        }
        player.SevenDaysPicked.Add(0);
        GiveLoginReward(SevenDayRewards[0], now);
        PushPicked(SevenDayRewards[0]);
        PushSevenDays(now);
    }
}
