// Game server stand-in: the goods that the server sells for gold (CashShop's resource, protection,
// time-limited and VIP tabs: the client knows them only from the server's list) and their purchase,
// by the rules that the client shows: a resource good refills a percent of the free storage for the
// gold that the client works out (price 0 in the list), a reward adds resources only up to the
// storage, as every reward does (GiveReward); a VIP gift holds blueprints, which its detail lists.
// The goods paid with money (the army fee tab, AndroidGoodsData) go through the store platform
// (Payment.cs), whose stand-in never completes a payment, so the server sells none of them.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const int GoodResource = 2, GoodProtect = 3, GoodTimeLimited = 4, GoodVip = 5;
    /// <summary>Limit type of a good that each player may buy a number of times (GetLimitType 1).</summary>
    const int LimitUser = 1;

    internal sealed class Good
    {
        public string Id, Name, Desc, Icon;
        public int Type, Price;
        /// <summary>Resource goods (price 0: the client prices the refill from the free storage): 1
        /// mineral, 2 gas, filling this percent of the free storage.</summary>
        public int ResType, ResPercent;
        /// <summary>Protection goods: seconds of protection, and the cooldown before the next buy.</summary>
        public int ProtectSeconds, Cooldown;
        /// <summary>Time-limited and VIP goods: the reward given (a LoginRewardData id), the buys a
        /// player has (0 no limit; a time-limited good's count starts again each day) and the VIP
        /// level needed.</summary>
        public int RewardId, UserLimit, VipLevel;
    }

    /// <summary>The server's goods (its own catalogue: the client has no table of them).</summary>
    static readonly Good[] Goods =
    {
        new Good { Id = "g2001", Type = GoodResource, Name = "10%水晶", Desc = "补满10%的水晶仓库", Icon = "mineral", ResType = 1, ResPercent = 10 },
        new Good { Id = "g2002", Type = GoodResource, Name = "100%水晶", Desc = "补满水晶仓库", Icon = "mineral", ResType = 1, ResPercent = 100 },
        new Good { Id = "g2003", Type = GoodResource, Name = "10%天然气", Desc = "补满10%的天然气仓库", Icon = "gas", ResType = 2, ResPercent = 10 },
        new Good { Id = "g2004", Type = GoodResource, Name = "100%天然气", Desc = "补满天然气仓库", Icon = "gas", ResType = 2, ResPercent = 100 },
        new Good { Id = "g3001", Type = GoodProtect, Name = "1天保护", Desc = "1天内不会被攻击", Icon = "protect", Price = 100, ProtectSeconds = 24 * 3600, Cooldown = 24 * 3600 },
        new Good { Id = "g3002", Type = GoodProtect, Name = "7天保护", Desc = "7天内不会被攻击", Icon = "protect", Price = 500, ProtectSeconds = 7 * 24 * 3600, Cooldown = 7 * 24 * 3600 },
        new Good { Id = "g4001", Type = GoodTimeLimited, Name = "水晶x5000", Desc = "每日限购1次", Icon = "mineral", Price = 20, RewardId = 252, UserLimit = 1 },
        new Good { Id = "g4002", Type = GoodTimeLimited, Name = "天然气x12000", Desc = "每日限购1次", Icon = "gas", Price = 50, RewardId = 484, UserLimit = 1 },
        new Good { Id = "g5001", Type = GoodVip, Name = "VIP1礼包", Desc = "橙色图纸x1", Icon = "picture", Price = 200, RewardId = 248, VipLevel = 1 },
        new Good { Id = "g5002", Type = GoodVip, Name = "VIP2礼包", Desc = "紫色图纸x1", Icon = "picture", Price = 60, RewardId = 331, VipLevel = 2 },
    };

    /// <summary>A good as CashShopInfo reads it: [cooldown end, bought, user limit, sold, server
    /// limit, start, end, limit type, -, type, desc, resource icon, name, icon, icon height, icon
    /// width, prices [mineral, gas, gold, dark], show start, show end, sale off, resource type,
    /// resource percent, vip level, home level, military rank, show week days, reward ids, sale
    /// start, sale end]; on sale from the start of time to a year on (a time-limited good for the
    /// day), no discount. The client reads the first reward id of every good: a good that gives no
    /// reward of the reward table (a refill, a protection) lists 0, which the table has not.</summary>
    List<object> GoodJson(Good g, int now)
    {
        int cd;
        player.GoodCooldowns.TryGetValue(g.Id, out cd);
        SettleDay(now);
        int end = g.Type == GoodTimeLimited ? player.DailyRefresh : now + 365 * 24 * 3600;
        int start = g.Type == GoodTimeLimited ? player.DailyRefresh - 86400 : 0;
        List<object> rewards = new List<object> { g.RewardId };
        return new List<object>
        {
            cd, Bought(g), g.UserLimit, 0, 0, start, end, g.UserLimit > 0 ? LimitUser : 0, 0, g.Type, g.Desc, g.Icon, g.Name, g.Icon, 100, 100,
            new List<object> { 0, 0, g.Price, 0 }, start, end, 100, g.ResType, g.ResPercent, g.VipLevel, 0, 0,
            new List<object>(), rewards, 0, 0,
        };
    }

    int Bought(Good g)
    {
        int n;
        player.GoodsBought.TryGetValue(g.Id, out n);
        return n;
    }

    void PushGoods(int now)
    {
        Dictionary<string, object> goods = new Dictionary<string, object>();
        foreach (Good g in Goods)
            goods[g.Id] = GoodJson(g, now);
        Push(1014, new List<object> { goods });
    }

    /// <summary>The storage of a resource (1 mineral: b1004, 2 gas: b1005, 3 dark matter: b1006,
    /// as CityBuildingCtrl counts it).</summary>
    int Storage(int resType)
    {
        string type = StoreType(resType);
        int total = 0;
        foreach (Building b in player.Buildings.Values)
        {
            GameData.BuildingRow row = b.Type == type && b.Level > 0 ? GameData.Row(b.Type, b.Level) : null;
            if (row != null)
                total += row.Capacity;
        }
        return total;
    }

    static string StoreType(int resType)
    {
        return resType == 1 ? "b1004" : resType == 2 ? "b1005" : "b1006";
    }

    /// <summary>The room for a resource: what its stores hold less what is held; a player with no
    /// store of its kind has room for any amount, as the client counts such a resource as not
    /// full (ResourceBuilding.IsMineralFull, IsGasFull, IsDarkMatterFull).</summary>
    int Room(int resType, int held)
    {
        foreach (Building b in player.Buildings.Values)
            if (b.Type == StoreType(resType))
                return Storage(resType) - held;
        return int.MaxValue;
    }

    /// <summary>What a refill good fills and its gold, as the client works them out (CashShop.GetResNum,
    /// UtilMath.ConvertMineralToGold and ConvertGasToGold): the percent of the free storage, cut to
    /// a whole number (all of it at 100), for a gold a started 1000 mineral or 150 gas; null when
    /// the storage has no room.</summary>
    int[] Refill(Good g)
    {
        int held = g.ResType == 1 ? player.Mineral : g.ResType == 2 ? player.Gas : player.Dark;
        int free = Storage(g.ResType) - held;
        int fill = g.ResPercent < 100 ? (int)(float)(g.ResPercent * 1.0 / 100 * free) : free;
        if (fill <= 0)
            return null;
        return new[] { fill, g.ResType == 1 ? (fill + 999) / 1000 : (fill + 149) / 150 };
    }

    /// <summary>[good id, amount]: a good bought with gold; the result [1] or [0] (unknown good,
    /// cooling down, over its limit, VIP level too low, a refill with no room, not enough gold),
    /// then what it gave.</summary>
    void BuyGood(List<object> args, int now)
    {
        string id = Convert.ToString(args[0]);
        int amount = Math.Max(1, args.Count > 1 ? Convert.ToInt32(args[1]) : 1);
        Good good = Array.Find(Goods, g => g.Id == id);
        int cd;
        player.GoodCooldowns.TryGetValue(id, out cd);
        SettleDay(now);
        int[] refill = good != null && good.Type == GoodResource ? Refill(good) : null;
        int price = good == null ? 0 : good.Type == GoodResource ? (refill == null ? 0 : refill[1]) : good.Price * amount;
        if (good == null || cd > now || good.UserLimit > 0 && Bought(good) + amount > good.UserLimit
            || good.VipLevel > player.VipLevel() || good.Type == GoodResource && refill == null
            || !Pay(new[] { 0, 0, price, 0 }, 0))
        {
            Push(1013, new List<object> { 0 });
            return;
        }
        if (good.Type == GoodResource)
        {
            // One refill, whatever the amount asked (the shop asks for one).
            AddInStorage(good.ResType == 1 ? refill[0] : 0, good.ResType == 2 ? refill[0] : 0, 0, good.ResType == 3 ? refill[0] : 0);
        }
        else if (good.RewardId > 0)
        {
            for (int i = 0; i < amount; i++)
                GiveReward(good.RewardId);
            if (good.UserLimit > 0)
                player.GoodsBought[id] = Bought(good) + amount;
        }
        else
        {
            player.ProtectTime = Math.Max(now, player.ProtectTime) + good.ProtectSeconds * amount;
            player.GoodCooldowns[id] = now + good.Cooldown;
            Push(1006, new List<object> { player.ProtectTime });
        }
        Push(1013, new List<object> { 1 });
        PushGoods(now);
    }

    /// <summary>Adds resources up to their storage (what is held past it already stays; no store
    /// of a kind cuts nothing of it), as the client warns before a buy
    /// (您的晶体仓库不足,有可能无法获得资源), and gold, which no storage holds: every reward's
    /// resources and gold.</summary>
    void AddInStorage(int mineral, int gas, int gold, int dark)
    {
        mineral = Math.Max(0, Math.Min(mineral, Room(1, player.Mineral)));
        gas = Math.Max(0, Math.Min(gas, Room(2, player.Gas)));
        dark = Math.Max(0, Math.Min(dark, Room(3, player.Dark)));
        player.Mineral += mineral;
        player.Gas += gas;
        player.Gold += gold;
        player.Dark += dark;
        PushChange(mineral, gas, gold, dark);
    }
}

internal sealed partial class GameSession
{
    /// <summary>Gives a reward (LoginRewardData), the shop's or any other: its resources up to the
    /// storage (AddInStorage), its gold and blueprints.</summary>
    void GiveReward(int id)
    {
        KeyValuePair<int[], List<int[]>>? reward = SourceTables.Reward(id);
        if (reward == null)
            return;
        int[] r = reward.Value.Key;
        AddInStorage(r[0], r[1], r[2], r[3]);
        foreach (int[] p in reward.Value.Value)
        {
            int have;
            player.Pictures.TryGetValue(p[0], out have);
            player.Pictures[p[0]] = have + p[1];
        }
        if (reward.Value.Value.Count > 0)
            Push(1053, new List<object> { PicturesJson() });
    }
}
