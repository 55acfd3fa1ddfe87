// Game server stand-in: the month's events paid with gold, each from the client's own table as a
// real server shares it: the golden compass (activity 4, GoldenCompass: a draw of the stage table of
// src/GoldenCompassData.cs, the stage being the home level, 1069, or ten, 1082; with its bonus at
// numbers of draws, activity 6), the discount sale (activity 5, DiscountSale and LuckyDraw: a
// discount drawn each day by the odds of the day's package of src/DiscountData.cs, 1075, the
// package bought at it, 1076, the final prize after ten days bought, 1081), the money plane
// (activity 21, PlaneOfMoney: gold put in a round of src/PlaneOfMoneyData.cs, 1085, and its drop
// paid once the client has shown it, 1086) and the gold spent in a day (activity 24,
// SingledayConsume: three cards a level of gold reached, 2111; its count is sent again after the
// gold spent on these events). What the compass costs and gives, its bonus, and the single day's
// levels and cards are the server's own data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class Player
{
    /// <summary>Golden compass draws this month and the month (year * 100 + month).</summary>
    public int CompassDraws, CompassMonth;
    /// <summary>The day (GameSession.DayNumber) of today's discount draw and the discount (a
    /// fraction), days bought, the day of the last buy, the final prize taken.</summary>
    public int DiscountDay = -1, DiscountBought, DiscountBoughtOn = -1;
    public double DiscountSaleOff;
    public bool DiscountPrizeTaken;
    /// <summary>Money plane rounds played (round to the gold dropped) and the drop not paid yet.</summary>
    public readonly SortedDictionary<int, int> PlaneRecord = new SortedDictionary<int, int>();
    public int PlaneDrop;
    /// <summary>The day of the single day's state, the gold spent before it, its levels played, its
    /// nine cards and the three of this round.</summary>
    public int ConsumeDay = -1, ConsumeGoldBefore, ConsumePlayed;
    public readonly List<int> ConsumeCards = new List<int>();
    public readonly List<int> ConsumeChoices = new List<int>();
}

internal sealed partial class GameSession
{
    const int ActivityGoldenCompass = 4, ActivityCompassBonus = 6, ActivityDiscountSale = 5, ActivityPlaneOfMoney = 21, ActivitySingleDay = 24;

    /// <summary>A compass draw: gold paid, gas got (besides the reward drawn).</summary>
    const int CompassGold = 10, CompassGas = 100;
    /// <summary>The compass's bonus: the number of draws in the month and its reward.</summary>
    static readonly int[][] CompassBonus = { new[] { 10, 248 }, new[] { 30, 245 }, new[] { 50, 491 } };
    /// <summary>The single day's levels of gold spent; each gives a round of three cards.</summary>
    static readonly int[] ConsumeLevels = { 100, 1000, 10000, 30000 };

    static readonly Regex CompassRow = new Regex(@"rewardIdList_(\d+)\.Add\((\d+), new object\[\] \{ (\d+), (\d+) \}\);");
    static Dictionary<int, List<int[]>> compassStages;

    /// <summary>A compass stage's rewards as [id, low, high] of a roll of 1 to 1000.</summary>
    static List<int[]> CompassStage(int stage)
    {
        lock (CompassRow)
        {
            if (compassStages == null)
            {
                compassStages = new Dictionary<int, List<int[]>>();
                string path = GameData.SourceFile("GoldenCompassData.cs");
                foreach (Match m in CompassRow.Matches(path == null ? string.Empty : File.ReadAllText(path)))
                {
                    int s = int.Parse(m.Groups[1].Value);
                    if (!compassStages.ContainsKey(s))
                        compassStages[s] = new List<int[]>();
                    compassStages[s].Add(new[] { int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value) });
                }
            }
            List<int[]> rows;
            if (compassStages.TryGetValue(stage, out rows))
                return rows;
            return compassStages.TryGetValue(1, out rows) ? rows : new List<int[]>();
        }
    }

    static readonly Regex DiscountPackage = new Regex(@"\{\s*(\d+), new Dictionary<object, object>\(\)\s*\{\{""price"",new object\[\]\{([^}]*)\}\},\{""percent"",new Dictionary<object,object>\(\)\{(.*?)\}\},\{""rewardIdList"",new Dictionary<object,object>\(\)\{(.*?)\}\},\{""finalRewardIdList"",new object\[\]\{(\d+)\}", RegexOptions.Singleline);
    static readonly Regex DiscountPercent = new Regex(@"\{([0-9.]+)f,new object\[\]\{(\d+),(\d+)\}\}");
    static readonly Regex DiscountGood = new Regex(@"\{(\d+),(\d+)\}");

    /// <summary>A package of the discount sale (day 1 to 10): its gold price, its discounts as
    /// [tenths, low, high] of a roll of 1 to 100, its rewards as [id, amount], the final prize.</summary>
    sealed class DiscountPack
    {
        public int Price, Final;
        public readonly List<int[]> Discounts = new List<int[]>();
        public readonly List<int[]> Goods = new List<int[]>();
    }

    static Dictionary<int, DiscountPack> discountPacks;

    static DiscountPack Discount(int day)
    {
        lock (DiscountPercent)
        {
            if (discountPacks == null)
            {
                discountPacks = new Dictionary<int, DiscountPack>();
                string path = GameData.SourceFile("DiscountData.cs");
                foreach (Match m in DiscountPackage.Matches(path == null ? string.Empty : File.ReadAllText(path)))
                {
                    DiscountPack p = new DiscountPack { Price = int.Parse(m.Groups[2].Value.Split(',')[2].Trim()), Final = int.Parse(m.Groups[5].Value) };
                    foreach (Match d in DiscountPercent.Matches(m.Groups[3].Value))
                        p.Discounts.Add(new[] { (int)Math.Round(double.Parse(d.Groups[1].Value, CultureInfo.InvariantCulture) * 10), int.Parse(d.Groups[2].Value), int.Parse(d.Groups[3].Value) });
                    foreach (Match g in DiscountGood.Matches(m.Groups[4].Value))
                        p.Goods.Add(new[] { int.Parse(g.Groups[1].Value), int.Parse(g.Groups[2].Value) });
                    discountPacks[int.Parse(m.Groups[1].Value)] = p;
                }
            }
            DiscountPack pack;
            return discountPacks.TryGetValue(day, out pack) ? pack : null;
        }
    }

    static readonly Regex PlaneValue = new Regex(@"dicPlaneOfMoney(\d+)\.Add\(""(needGold|highValue)"",(\d+)\);");
    static readonly Regex PlaneScope = new Regex(@"dicPlaneOfMoney(\d+)(_percent)?\.Add\(""(scope1|scope2)"",new Object\[\]\{(\d+),(\d+)\}\);");
    static Dictionary<int, Dictionary<string, int[]>> planeRounds;

    /// <summary>A round of the money plane: "needGold", the drops above it "scope1"/"scope2" and
    /// the rolls of 1 to 100 that choose them "percent_scope1"/"percent_scope2" (null past the last).</summary>
    static Dictionary<string, int[]> PlaneRound(int round)
    {
        lock (PlaneValue)
        {
            if (planeRounds == null)
            {
                planeRounds = new Dictionary<int, Dictionary<string, int[]>>();
                string text = GameData.SourceFile("PlaneOfMoneyData.cs") is string path ? File.ReadAllText(path) : string.Empty;
                foreach (Match m in PlaneValue.Matches(text))
                    PlaneRoundRow(int.Parse(m.Groups[1].Value))[m.Groups[2].Value] = new[] { int.Parse(m.Groups[3].Value) };
                foreach (Match m in PlaneScope.Matches(text))
                    PlaneRoundRow(int.Parse(m.Groups[1].Value))[(m.Groups[2].Success ? "percent_" : string.Empty) + m.Groups[3].Value] =
                        new[] { int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value) };
            }
            Dictionary<string, int[]> row;
            return planeRounds.TryGetValue(round, out row) ? row : null;
        }
    }

    static Dictionary<string, int[]> PlaneRoundRow(int round)
    {
        Dictionary<string, int[]> row;
        if (!planeRounds.TryGetValue(round, out row))
            planeRounds[round] = row = new Dictionary<string, int[]>();
        return row;
    }

    // ---------------------------------------------------------------- golden compass

    static Dictionary<string, object> Resources(int gold, int gas)
    {
        return new Dictionary<string, object> { { "dark", 0 }, { "cash", 0 }, { "gold", gold }, { "mine", gas } };
    }

    void SettleCompassMonth(int now)
    {
        DateTime today = LocalDate(now);
        int month = today.Year * 100 + today.Month;
        if (player.CompassMonth != month)
        {
            player.CompassMonth = month;
            player.CompassDraws = 0;
        }
    }

    /// <summary>The compass as GoldenCompass reads it: the stage's rewards with their names, the
    /// rewards of the draw just made, what a draw costs and gives.</summary>
    Dictionary<string, object> CompassData(List<int> drawn)
    {
        Dictionary<string, object> lottery = new Dictionary<string, object>();
        foreach (int[] r in CompassStage(HomeLevel()))
            lottery[r[0].ToString()] = new List<object> { RewardTips(r[0]) };
        List<object> ids = new List<object>();
        foreach (int id in drawn)
            ids.Add(id);
        return new Dictionary<string, object>
        {
            { "lotteryInfo", lottery }, { "rewardId", ids }, { "costResource", Resources(CompassGold, 0) }, { "buyResource", Resources(0, CompassGas) },
        };
    }

    /// <summary>The compass's bonus: the draws made this month and the bonus of each number.</summary>
    Dictionary<string, object> CompassBonusData(int now)
    {
        SettleCompassMonth(now);
        List<object> tips = new List<object>();
        Dictionary<string, object> desc = new Dictionary<string, object>();
        foreach (int[] b in CompassBonus)
        {
            tips.Add(string.Format("购买{0}次获得{1}", b[0], RewardTips(b[1])));
            desc[b[0].ToString()] = RewardTips(b[1]);
        }
        return new Dictionary<string, object> { { "tips", tips }, { "cnt", player.CompassDraws }, { "desc", desc } };
    }

    [Activity]
    void GoldenCompassActivity(Dictionary<string, object> list, int now)
    {
        int[] month = MonthWindow(now);
        list[ActivityGoldenCompass.ToString()] = Activity(10, "黄金罗盘", "花费军费获得资源和礼品", month[0], month[1], CompassData(new List<int>()));
        // The bonus has no entry of its own in the list: it shows in the compass's panel.
        list[ActivityCompassBonus.ToString()] = Activity(11, "罗盘超级奖励", "购买罗盘达到次数获得超级奖励", month[0], month[1], CompassBonusData(now), 0);
    }

    /// <summary>Draws of the compass: the gold of each, its gas (up to the storage) and a reward of
    /// the stage by its odds; a bonus at its number of draws.</summary>
    void DrawCompass(int count, int now)
    {
        SettleCompassMonth(now);
        if (!Pay(new[] { 0, 0, CompassGold * count, 0 }, 0))
            return;
        AddInStorage(0, CompassGas * count, 0, 0);
        List<int> drawn = new List<int>();
        for (int i = 0; i < count; i++)
        {
            int id = Roll(CompassStage(HomeLevel()));
            drawn.Add(id);
            GiveLoginReward(id, now);
            player.CompassDraws++;
            foreach (int[] b in CompassBonus)
                if (player.CompassDraws == b[0])
                {
                    GiveLoginReward(b[1], now);
                    PushPicked(b[1]);
                }
        }
        PushActivity(ActivityGoldenCompass, CompassData(drawn));
        PushActivity(ActivityCompassBonus, CompassBonusData(now));
        PushActivity(ActivitySingleDay, ConsumeData(now));
    }

    [Call(1069)]
    void DrawCompassOnce(List<object> args, int now)
    {
        DrawCompass(1, now);
    }

    [Call(1082)]
    void DrawCompassTen(List<object> args, int now)
    {
        DrawCompass(10, now);
    }

    // ---------------------------------------------------------------- discount sale

    /// <summary>The sale as DiscountSale reads it: today's discount (0 before the draw), today's buy
    /// (0 not yet, 1 bought, 2 the final prize taken), the package of the day (days bought, and
    /// today's if not bought yet), and the action just done (1 drawn, 2 bought, 3 prize taken).</summary>
    Dictionary<string, object> DiscountData(int now, int opCode)
    {
        int today = DayNumber(now);
        bool boughtToday = player.DiscountBoughtOn == today;
        return new Dictionary<string, object>
        {
            { "sale_off", player.DiscountDay == today ? player.DiscountSaleOff : 0 },
            { "buy_status", player.DiscountPrizeTaken ? 2 : boughtToday ? 1 : 0 },
            { "day", Math.Max(1, Math.Min(10, player.DiscountBought + (boughtToday ? 0 : 1))) },
            { "op_code", opCode },
        };
    }

    [Activity]
    void DiscountSaleActivity(Dictionary<string, object> list, int now)
    {
        int[] month = MonthWindow(now);
        list[ActivityDiscountSale.ToString()] = Activity(12, "折扣促销", "每天抽取折扣购买特购礼包", month[0], month[1], DiscountData(now, 0));
    }

    /// <summary>Today's discount, drawn once a day by the odds of the day's package.</summary>
    [Call(1075)]
    void DrawDiscount(List<object> args, int now)
    {
        int today = DayNumber(now);
        DiscountPack pack = Discount(Math.Min(10, player.DiscountBought + 1));
        if (player.DiscountDay == today || player.DiscountBoughtOn == today || player.DiscountBought >= 10 || pack == null)
        {
            Tip(player.DiscountBought >= 10 ? "活动已完成" : "今天已经抽取过折扣");
            PushActivity(ActivityDiscountSale, DiscountData(now, 0));
            return;
        }
        player.DiscountDay = today;
        player.DiscountSaleOff = Roll(pack.Discounts) / 10.0;
        PushActivity(ActivityDiscountSale, DiscountData(now, 1));
    }

    /// <summary>Buys the day's package at today's discount (its price times the tenths, as the
    /// client works it out), once a day.</summary>
    [Call(1076)]
    void BuyDiscount(List<object> args, int now)
    {
        int today = DayNumber(now);
        DiscountPack pack = Discount(player.DiscountBought + 1);
        if (player.DiscountDay != today || player.DiscountBoughtOn == today || pack == null)
        {
            Tip(player.DiscountBoughtOn == today ? "您今天已经购买了特购礼包，请明天再来" : "请先抽取折扣");
            return;
        }
        int tenths = (int)Math.Round(player.DiscountSaleOff * 10);
        if (!Pay(new[] { 0, 0, pack.Price * tenths / 10, 0 }, 0))
            return;
        foreach (int[] good in pack.Goods)
            for (int i = 0; i < good[1]; i++)
                GiveLoginReward(good[0], now);
        player.DiscountBought++;
        player.DiscountBoughtOn = today;
        PushActivity(ActivityDiscountSale, DiscountData(now, 2));
        PushActivity(ActivitySingleDay, ConsumeData(now));
    }

    /// <summary>The final prize, once ten days were bought.</summary>
    [Call(1081)]
    void TakeDiscountPrize(List<object> args, int now)
    {
        if (player.DiscountBought < 10 || player.DiscountPrizeTaken)
        {
            Tip(player.DiscountPrizeTaken ? "您已经领取过了最终奖励" : "当前不能领取，请继续购买");
            return;
        }
        player.DiscountPrizeTaken = true;
        int prize = Discount(1).Final;
        GiveLoginReward(prize, now);
        PushPicked(prize);
        PushActivity(ActivityDiscountSale, DiscountData(now, 3));
    }

    // ---------------------------------------------------------------- money plane

    /// <summary>The plane as PlaneOfMoney reads it: the rounds played (round to drop), the drop of
    /// the round just played (0 once paid), the action (1 played, 2 paid) and the best drops of
    /// other players.</summary>
    Dictionary<string, object> PlaneData(int opCode, int drop)
    {
        Dictionary<string, object> record = new Dictionary<string, object>();
        foreach (KeyValuePair<int, int> kv in player.PlaneRecord)
            record[kv.Key.ToString()] = kv.Value;
        List<KeyValuePair<string, int[]>> best = new List<KeyValuePair<string, int[]>>();
        foreach (Player p in server.accounts.AllPlayers())
        {
            if (p == player)
                continue;
            foreach (KeyValuePair<int, int> kv in p.PlaneRecord)
                best.Add(new KeyValuePair<string, int[]>(p.Nickname, new[] { PlaneRound(kv.Key)["needGold"][0], kv.Value }));
        }
        best.Sort((a, b) => (b.Value[1] - b.Value[0]).CompareTo(a.Value[1] - a.Value[0]));
        List<object> rank = new List<object>();
        for (int i = 0; i < best.Count && i < 3; i++)
            rank.Add(string.Format("{0}投资{1}军费获得{2}军费", best[i].Key, best[i].Value[0], best[i].Value[1]));
        return new Dictionary<string, object> { { "record", record }, { "lottery", drop }, { "op_code", opCode }, { "rank", rank } };
    }

    [Activity]
    void PlaneOfMoneyActivity(Dictionary<string, object> list, int now)
    {
        int[] month = MonthWindow(now);
        list[ActivityPlaneOfMoney.ToString()] = Activity(13, "土豪机", "投资军费，土豪舰队掉落更多军费", month[0], month[1], PlaneData(0, player.PlaneDrop));
    }

    /// <summary>[round]: the next round's gold put in; its drop (the gold and a roll of the round's
    /// ranges) waits until the client has shown it.</summary>
    [Call(1085)]
    void PlayPlane(List<object> args, int now)
    {
        int round = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        Dictionary<string, int[]> row = PlaneRound(round);
        if (round != player.PlaneRecord.Count + 1 || row == null || player.PlaneDrop != 0)
        {
            Tip(row == null ? "您已经达到土豪机的最高等级了" : "土豪舰队正在努力运转中");
            return;
        }
        int need = row["needGold"][0];
        if (!Pay(new[] { 0, 0, need, 0 }, 0))
            return;
        int pick;
        lock (random)
            pick = random.Next(1, 101);
        int[] scope = pick >= row["percent_scope2"][0] && pick <= row["percent_scope2"][1] ? row["scope2"] : row["scope1"];
        int extra;
        lock (random)
            extra = random.Next(scope[0], scope[1] + 1);
        player.PlaneDrop = need + extra;
        player.PlaneRecord[round] = player.PlaneDrop;
        PushActivity(ActivityPlaneOfMoney, PlaneData(1, player.PlaneDrop));
        PushActivity(ActivitySingleDay, ConsumeData(now));
    }

    /// <summary>[round]: the drop of the round just played, paid.</summary>
    [Call(1086)]
    void PayPlane(List<object> args, int now)
    {
        int round = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        if (player.PlaneDrop == 0 || round != player.PlaneRecord.Count)
            return;
        int drop = player.PlaneDrop;
        player.PlaneDrop = 0;
        player.Gold += drop;
        PushChange(0, 0, drop, 0);
        PushActivity(ActivityPlaneOfMoney, PlaneData(2, drop));
    }

    // ---------------------------------------------------------------- gold spent in a day

    /// <summary>A new day starts the count of gold spent, the levels and the cards over.</summary>
    void SettleConsumeDay(int now)
    {
        if (player.ConsumeDay == DayNumber(now))
            return;
        player.ConsumeDay = DayNumber(now);
        player.ConsumeGoldBefore = player.GoldSpent;
        player.ConsumePlayed = 0;
        player.ConsumeCards.Clear();
        List<int[]> pool = new List<int[]>(CompassStage(HomeLevel()));
        lock (random)
            while (player.ConsumeCards.Count < 9 && pool.Count > 0)
            {
                int i = random.Next(pool.Count);
                player.ConsumeCards.Add(pool[i][0]);
                pool.RemoveAt(i);
            }
        DealConsumeChoices();
    }

    /// <summary>The three of the day's cards that the next round gives.</summary>
    void DealConsumeChoices()
    {
        player.ConsumeChoices.Clear();
        List<int> cards = new List<int>(player.ConsumeCards);
        lock (random)
            while (player.ConsumeChoices.Count < 3 && cards.Count > 0)
            {
                int i = random.Next(cards.Count);
                player.ConsumeChoices.Add(cards[i]);
                cards.RemoveAt(i);
            }
    }

    /// <summary>The single day as SingledayConsume reads it: the gold spent today, the gold of the
    /// next level to play (the last one once all are played), the rounds that may be played, the
    /// day's nine cards, the three of the next round, and the levels.</summary>
    Dictionary<string, object> ConsumeData(int now)
    {
        SettleConsumeDay(now);
        int spent = player.GoldSpent - player.ConsumeGoldBefore;
        int reached = 0;
        List<object> levels = new List<object>();
        foreach (int level in ConsumeLevels)
        {
            levels.Add(level);
            if (spent >= level)
                reached++;
        }
        int rounds = reached - player.ConsumePlayed;
        List<object> cards = new List<object>(), choices = new List<object>();
        player.ConsumeCards.ForEach(c => cards.Add(c));
        player.ConsumeChoices.ForEach(c => choices.Add(c));
        return new Dictionary<string, object>
        {
            { "gold", spent }, { "curLevel", ConsumeLevels[Math.Min(player.ConsumePlayed, ConsumeLevels.Length - 1)] },
            { "canPick", rounds > 0 ? 1 : 0 }, { "canPlayLevel", rounds }, { "rewards", cards }, { "choices", choices }, { "levelGold", levels },
        };
    }

    [Activity]
    void SingleDayActivity(Dictionary<string, object> list, int now)
    {
        int[] month = MonthWindow(now);
        list[ActivitySingleDay.ToString()] = Activity(14, "单日消费", "每天使用军费翻牌领大奖", month[0], month[1], ConsumeData(now));
    }

    /// <summary>[the round's cards]: a round of a level reached gives its three cards ([1, cards]; [0]
    /// when no round may be played).</summary>
    [Call(2111)]
    void PlaySingleDay(List<object> args, int now)
    {
        Dictionary<string, object> data = ConsumeData(now);
        if (Convert.ToInt32(data["canPlayLevel"]) <= 0)
        {
            Push(2107, new List<object> { 0 });
            return;
        }
        player.ConsumePlayed++;
        List<object> given = new List<object>();
        foreach (int id in player.ConsumeChoices)
        {
            GiveLoginReward(id, now);
            given.Add(id);
        }
        Push(2107, new List<object> { 1, given });
        DealConsumeChoices();
        PushActivity(ActivitySingleDay, ConsumeData(now));
    }
}
