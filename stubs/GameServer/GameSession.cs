// Game server stand-in: one client's TCP session. It takes the login ([1, [loginKey, versionCode,
// version]]), heartbeats ([3, ""]) and the proxied calls ([2, [rpcId, args]]) and answers each call
// with the pushes [2, [pushId, data, serverTime]] that the client's RpcDispatch handlers read,
// worked out from the request and the player's state; fight messages go to Fights.cs.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    // Message ids of the socket protocol (TcpRpc) and the call and push ids (RpcDispatch).
    const int RPC_LOGIN = 1, RPC_WEB_PROXY = 2, RPC_HEARTBEAT = 3;
    const int C_UPDATE_USERDATA = 1001, C_MOVE_BUILDING = 1002, C_UPDATE_BUILDING = 1003, C_UPDATE_TRAIN_INFO = 1004;
    const int C_EMAIL_INFO = 1005, C_EMAIL_NEW_NUM = 1007, C_UPDATE_NEWBIE_GUIDE = 1012, C_PRODUCT_LIST = 1045;
    const int C_BASE_DATA_CHANGE = 2007, C_SHOW_TINY_TIPS = 2034;

    /// <summary>What the first charge gives (a LoginRewardData id: 500 gold).</summary>
    const int FirstChargeReward = 244;

    static readonly Random random = new Random();

    readonly GameServer server;
    readonly Action<int, object> send;
    Player player;

    public GameSession(GameServer server, Action<int, object> send)
    {
        this.server = server;
        this.send = send;
    }

    /// <summary>Handles one client message; false closes the connection.</summary>
    public bool OnRpc(int rpcId, object data)
    {
        if (rpcId == RPC_LOGIN)
            return OnLogin(data as List<object>);
        if (rpcId == RPC_HEARTBEAT)
            return true;
        if (player == null)
            return false;
        if (rpcId == RPC_WEB_PROXY)
        {
            List<object> call = data as List<object>;
            if (call == null || call.Count < 2)
                return false;
            int callId = Convert.ToInt32(call[0]);
            try
            {
                lock (player)
                {
                    // A call's arguments are a list, or one bare value (TcpRpc.Call(id, 3)).
                    OnCall(callId, call[1] as List<object> ?? (call[1] == null || "".Equals(call[1]) ? new List<object>() : new List<object> { call[1] }));
                    PushChangedMissions();
                }
            }
            catch (Exception e)
            {
                // A call whose arguments do not have the shape its rule reads is dropped.
                if (e is InvalidCastException || e is FormatException || e is ArgumentException || e is NullReferenceException)
                    server.Write("! bad call " + callId + ": " + e.Message);
                else
                    throw;
            }
            return true;
        }
        try
        {
            lock (player)
                if (OnFightMessage(rpcId, data, server.Now()) || Rules.Run(this, typeof(MessageAttribute), rpcId, data, server.Now()))
                {
                    PushChangedMissions();
                    return true;
                }
        }
        catch (Exception e)
        {
            if (e is InvalidCastException || e is FormatException || e is ArgumentException || e is NullReferenceException)
            {
                server.Write("! bad message " + rpcId + ": " + e.Message);
                return true;
            }
            throw;
        }
        server.Write("! unhandled message " + rpcId);
        return true;
    }

    bool OnLogin(List<object> args)
    {
        string account = args == null || args.Count == 0 ? null : server.accounts.AccountOfKey(args[0] as string);
        if (account == null)
        {
            server.Write("! login with an unknown key");
            return false;
        }
        player = server.accounts.GetOrCreatePlayer(account, server.Now(), server.StartingPlayer);
        string tokenKey = Guid.NewGuid().ToString("N");
        send(RPC_LOGIN, new List<object> { player.Uid.ToString(), server.Now(), 0, tokenKey, "success", string.Empty });
        return true;
    }

    void Push(int pushId, object data)
    {
        send(RPC_WEB_PROXY, new List<object> { pushId, data, server.Now() });
    }

    void Tip(string text)
    {
        Push(C_SHOW_TINY_TIPS, new List<object> { text });
    }

    void OnCall(int rpcId, List<object> args)
    {
        int now = server.Now();
        switch (rpcId)
        {
            case 1001: // the home base
                player.SettleUpgrades(now);
                SettleResearch(now);
                PushUserData();
                // Not while the guide's name step is ahead: the guide takes a 1008 as its name chosen.
                if (player.GuideStep >= 2)
                    PushNickname();
                PushProductList();
                foreach (Building b in player.Buildings.Values)
                    PushBuilding(b);
                PushTrainInfo(now);
                Rules.RunAll(this, typeof(AtHomeBaseAttribute), now);
                break;
            case 1002: MoveBuilding(args); break;
            case 1003: UpdateBuilding(args, now); break;
            case 1004: CreateBuilding(args, now); break;
            case 1005: UpgradeBuilding(args, now); break;
            case 1006: CancelUpgrade(args); break;
            case 1007: FinishUpgradeNow(args, now); break;
            case 1008: Collect(args, now); break;
            case 1009: BeginResearch(args, now); break;
            case 1010: CancelResearch(args); break;
            case 1011: FinishResearchNow(args, now); break;
            case 1016: UpdateResearch(args, now); break;
            case 1012: Train(args, now); break;
            case 1013: Untrain(args, now); break;
            case 1014: FinishTrainNow(args, now); break;
            case 1015: PushTrainInfo(now); break;
            case 1017: SetMassPoint(args, now); break;
            case 1019: Push(C_EMAIL_INFO, MailList()); break;
            case 1020: ReadMail(args); break;
            case 1022: PickMailAccessory(args); break;
            case 1023: PushMailCounts(); break;
            case 1024: ChangeNickname(args); break;
            case 1071: Push(1056, new List<object> { FreeNickname() }); break;
            // Lists of the player's state that a new player holds empty or at their start.
            case 2005: PushMissions(); break;
            case 2007: PickMissionReward(args, now); break;
            case 2030: PushDailyMissions(now); break;
            case 2032: PickDailyReward(args, now); break;
            case 1045: PushActivities(now); break;
            case 1039: SignToday(now); break;
            case 1028: BuyGood(args, now); break;
            case 1029: PushGoods(now); break;
            case 1050: PushRevengeList(); break; // who may be revenged (Reports.cs)
            case 2001: PushPveStages(); break;
            case 2002: TakeChest(args, now); break;
            // Reinforcements come from alliance members.
            case 2040: Push(1038, HelpersInAlliance()); break;
            // Payment state: first charge (1 not charged yet), month card, total pay event, seven days event.
            case 2060: Push(2050, player.ChargedAmount > 0 ? 0 : 1); break;
            case 2061: Push(2051, FirstChargeReward); break;
            case 2070:
                Push(2060, 1);
                Push(2061, new List<object> { player.MonthCardDays, player.MonthCardPicked ? 1 : 0 });
                break;
            case 1031: ArenaRanking(args); break;
            case 1036: MilitaryRanking(args); break;
            case 1037: AllianceRanking(args); break;
            case 1038: AmountRanking(args, 1023, p => p.GoldSpent); break;
            case 1051: AmountRanking(args, 1042, p => p.ChargedAmount); break;
            case 1046: VisitHome(args); break;
            case 1062: PushWeapons(); break;
            case 1064: PutOnWeapon(args); break;
            case 1065: TakeOffWeapon(args); break;
            case 1066: PictureResearch(args); break;
            case 1067: MergeWeapons(args); break;
            case 1068: ExchangePicture(args); break;
            case 1070: GoldResearch(args); break;
            case 1087: AllPictureResearch(); break;
            case 2003: Chat(args, now); break;
            case 2011: CreateAlliance(args); break;
            case 2012: JoinAlliance(args); break;
            case 2013: DismissAlliance(); break;
            case 2014: LeaveAlliance(); break;
            case 2020: Push(2020, new List<object> { player.Uid, AllianceBriefs(Convert.ToString(args.Count > 0 ? args[0] : string.Empty), 20) }); break;
            case 2021: Push(2021, new List<object> { player.Uid, AllianceBriefs(string.Empty, args.Count > 0 ? Convert.ToInt32(args[0]) : 20) }); break;
            case 2023: ViewAlliance(); break;
            default:
                if (!Rules.Run(this, typeof(CallAttribute), rpcId, args, now))
                    server.Write("! no rule for call " + rpcId);
                break;
        }
    }

    // ---------------------------------------------------------------- pushes

    void PushUserData()
    {
        Push(C_UPDATE_USERDATA, new List<object> { player.UserDataJson() });
    }

    void PushProductList()
    {
        Push(C_PRODUCT_LIST, new List<object> { player.UpgradingCount(), Player.BuildQueuePlaces });
    }

    void PushBuilding(Building b)
    {
        Push(C_UPDATE_BUILDING, new List<object> { b.Uid, b.ToJson() });
    }

    /// <summary>Amounts added to (or taken from) the resources, as the base data change push.</summary>
    void PushChange(int mineral, int gas, int gold, int dark)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["cash"] = mineral;
        d["mine"] = gas;
        d["gold"] = gold;
        d["dark"] = dark;
        Push(C_BASE_DATA_CHANGE, new List<object> { d });
    }

    // ---------------------------------------------------------------- buildings

    Building Find(List<object> args)
    {
        Building b;
        if (args.Count == 0 || !player.Buildings.TryGetValue(Convert.ToString(args[0]), out b))
        {
            Tip("建筑不存在");
            return null;
        }
        return b;
    }

    void MoveBuilding(List<object> args)
    {
        Building b = Find(args);
        if (b == null)
            return;
        b.X = Convert.ToInt32(args[1]);
        b.Y = Convert.ToInt32(args[2]);
        Push(C_MOVE_BUILDING, new List<object> { b.Uid, b.X, b.Y });
    }

    /// <summary>The client asks when a countdown ends: the upgrade ends if its time is up.</summary>
    void UpdateBuilding(List<object> args, int now)
    {
        Building b = Find(args);
        if (b == null)
            return;
        if (b.Upgrading && b.UpgradeStart + b.UpgradeNeed <= now)
        {
            player.FinishUpgrade(b, now);
            PushProductList();
        }
        PushBuilding(b);
    }

    /// <summary>Pays a cost [mineral, gas, gold, dark matter]; what mineral and gas are short of
    /// may be paid in gold (1000 mineral or 150 gas a gold, rounded up) up to extraGold. False (and
    /// a tip) when it cannot be paid.</summary>
    bool Pay(int[] cost, int extraGold)
    {
        int lackMineral = Math.Max(0, cost[0] - player.Mineral);
        int lackGas = Math.Max(0, cost[1] - player.Gas);
        int lackGold = (lackMineral + 999) / 1000 + (lackGas + 149) / 150;
        int gold = cost[2] + lackGold;
        if (lackGold > extraGold || gold > player.Gold || cost[3] > player.Dark)
        {
            Tip("资源不足");
            return false;
        }
        int mineral = cost[0] - lackMineral, gas = cost[1] - lackGas;
        player.Mineral -= mineral;
        player.Gas -= gas;
        player.Gold -= gold;
        player.GoldSpent += gold;
        player.Dark -= cost[3];
        PushChange(-mineral, -gas, -gold, -cost[3]);
        return true;
    }

    bool QueueFree()
    {
        if (player.UpgradingCount() < Player.BuildQueuePlaces)
            return true;
        Tip("建造队列已满");
        return false;
    }

    int HomeLevel()
    {
        int level = 0;
        foreach (Building b in player.Buildings.Values)
            if (b.Type == "b1001")
                level = Math.Max(level, b.Level);
        return level;
    }

    /// <summary>[type, x, y, gold]: a new building of level 0 building up to level 1.</summary>
    void CreateBuilding(List<object> args, int now)
    {
        string type = Convert.ToString(args[0]);
        GameData.BuildingRow row = GameData.Row(type, 1);
        if (row == null)
        {
            Tip("未知建筑");
            return;
        }
        if (row.InfoLimit > HomeLevel())
        {
            Tip("主基地等级不足");
            return;
        }
        if (!QueueFree() || !Pay(row.Cost, args.Count > 3 ? Convert.ToInt32(args[3]) : 0))
            return;
        Building b = player.AddBuilding(type, 0, Convert.ToInt32(args[1]), Convert.ToInt32(args[2]), now);
        b.UpgradeStart = now;
        b.UpgradeNeed = row.CostTime;
        if (b.UpgradeNeed <= 0)
            player.FinishUpgrade(b, now);
        PushUserData();
        PushProductList();
        PushBuilding(b);
    }

    /// <summary>[uid, gold for missing resources]: starts the upgrade to the next level.</summary>
    void UpgradeBuilding(List<object> args, int now)
    {
        Building b = Find(args);
        if (b == null)
            return;
        GameData.BuildingRow next = GameData.Row(b.Type, b.Level + 1);
        if (b.Upgrading || next == null)
        {
            Tip(b.Upgrading ? "建筑正在升级" : "已达到最高等级");
            return;
        }
        if (next.InfoLimit > HomeLevel() && b.Type != "b1001")
        {
            Tip("主基地等级不足");
            return;
        }
        if (!QueueFree() || !Pay(next.Cost, args.Count > 1 ? Convert.ToInt32(args[1]) : 0))
            return;
        b.UpgradeStart = now;
        b.UpgradeNeed = next.CostTime;
        if (b.UpgradeNeed <= 0)
            player.FinishUpgrade(b, now);
        PushProductList();
        PushBuilding(b);
    }

    /// <summary>[uid]: stops the upgrade and gives half its resource cost back, as the client's
    /// dialog promises (BuildingBase.TryCancelUpgrade); a building still being built (level 0) is
    /// taken away, as the client takes it off the map.</summary>
    void CancelUpgrade(List<object> args)
    {
        Building b = Find(args);
        if (b == null || !b.Upgrading)
            return;
        int[] cost = GameData.Row(b.Type, b.Level + 1).Cost;
        int[] back = { cost[0] / 2, cost[1] / 2, cost[2] / 2, cost[3] / 2 };
        b.UpgradeStart = 0;
        b.UpgradeNeed = 0;
        player.Mineral += back[0];
        player.Gas += back[1];
        player.Gold += back[2];
        player.Dark += back[3];
        PushChange(back[0], back[1], back[2], back[3]);
        PushProductList();
        if (b.Level == 0)
        {
            player.Buildings.Remove(b.Uid);
            PushUserData();
            return;
        }
        PushBuilding(b);
    }

    /// <summary>[uid]: ends the upgrade at once for a gold a started 300 seconds left, free when
    /// less is left than the player's VIP level finishes free (UtilMath.ConvertBuildTimeToGold,
    /// VipInfo.GetFreeBuildTime).</summary>
    void FinishUpgradeNow(List<object> args, int now)
    {
        Building b = Find(args);
        if (b == null || !b.Upgrading)
            return;
        int left = Math.Max(0, b.UpgradeStart + b.UpgradeNeed - now);
        int gold = left < VipFreeSeconds(player.VipLevel(), true) ? 0 : (left + 299) / 300;
        if (!Pay(new[] { 0, 0, gold, 0 }, 0))
            return;
        player.FinishUpgrade(b, now);
        PushProductList();
        PushBuilding(b);
    }

    /// <summary>[uid]: a mine's output since the last collect (whole intervals, at most its
    /// capacity).</summary>
    void Collect(List<object> args, int now)
    {
        Building b = Find(args);
        if (b == null || b.Upgrading || b.Level <= 0)
            return;
        GameData.BuildingRow row = GameData.Row(b.Type, b.Level);
        int perInterval = row.CashProducity + row.MineProducity;
        if (row.Interval <= 0 || perInterval <= 0)
            return;
        int intervals = (now - b.LastCollect) / row.Interval;
        if (intervals <= 0)
        {
            PushBuilding(b);
            return;
        }
        int amount = Math.Min(intervals * perInterval, row.Capacity);
        bool mineral = row.CashProducity > 0;
        if (mineral)
        {
            player.Mineral += amount;
            player.MineralCollected += amount;
        }
        else
            player.Gas += amount;
        b.LastCollect = now;
        SettleDay(now);
        int collects;
        player.Collects.TryGetValue(b.Type, out collects);
        player.Collects[b.Type] = collects + 1;
        PushChange(mineral ? amount : 0, mineral ? 0 : amount, 0, 0);
        PushBuilding(b);
    }

    // ---------------------------------------------------------------- army

    /// <summary>The soldier table row of a type at the player's level (src/ArmyNatureData.cs).</summary>
    Dictionary<string, object> SoldierRow(string type)
    {
        int level;
        player.SoldierLevels.TryGetValue(type, out level);
        Dictionary<string, object> row;
        return SourceTables.Get("ArmyNatureData.cs").TryGetValue(string.Format("{0}_{1:d2}", type, Math.Max(1, level)), out row) ? row : null;
    }

    /// <summary>Seconds to train one soldier of a type (its trainTime; a minute when the table
    /// has no row for it).</summary>
    int TrainSeconds(string type)
    {
        Dictionary<string, object> row = SoldierRow(type);
        return row == null ? 60 : Math.Max(1, SourceTables.Int(row, "trainTime"));
    }

    /// <summary>Moves the soldiers whose training time is up from the queues to the army.</summary>
    void SettleTraining(int now)
    {
        foreach (KeyValuePair<string, List<KeyValuePair<string, int>>> q in player.TrainQueues)
        {
            List<KeyValuePair<string, int>> queue = q.Value;
            int start = player.TrainStart[q.Key];
            while (queue.Count > 0 && start + TrainSeconds(queue[0].Key) <= now)
            {
                start += TrainSeconds(queue[0].Key);
                AddSoldiers(queue[0].Key, 1);
                queue[0] = new KeyValuePair<string, int>(queue[0].Key, queue[0].Value - 1);
                if (queue[0].Value <= 0)
                    queue.RemoveAt(0);
            }
            player.TrainStart[q.Key] = queue.Count > 0 ? start : now;
        }
    }

    void AddSoldiers(string type, int n)
    {
        int have;
        player.Army.TryGetValue(type, out have);
        player.Army[type] = have + n;
    }

    /// <summary>The train info push that TrainArmyCtrl.UpdateTrainInfo reads.</summary>
    void PushTrainInfo(int now)
    {
        SettleTraining(now);
        Dictionary<string, object> queues = new Dictionary<string, object>();
        foreach (Building b in player.Buildings.Values)
        {
            GameData.BuildingRow row = GameData.Row(b.Type, Math.Max(1, b.Level));
            if (row == null || row.BuildType != 4)
                continue;
            List<object> list = new List<object>();
            List<KeyValuePair<string, int>> queue;
            if (player.TrainQueues.TryGetValue(b.Uid, out queue))
                foreach (KeyValuePair<string, int> item in queue)
                    list.Add(new List<object> { item.Key, item.Value });
            int start;
            player.TrainStart.TryGetValue(b.Uid, out start);
            queues[b.Uid] = new Dictionary<string, object> { { "train_list", list }, { "train_start_tm", start } };
        }
        Dictionary<string, object> levels = new Dictionary<string, object>();
        // Every type the fusion lab researches, 0 where not researched, so that the research panel
        // refreshes each of them when the lab rises a level (ArmyResearchCtrl.RefreshResearchStatus).
        foreach (Dictionary<string, object> row in SourceTables.Get("ArmyResearchData.cs").Values)
            levels[SourceTables.Text(row, "SoldierType")] = 0;
        foreach (KeyValuePair<string, int> kv in player.SoldierLevels)
            levels[kv.Key] = kv.Value;
        Dictionary<string, object> army = new Dictionary<string, object>();
        foreach (KeyValuePair<string, int> kv in player.Army)
            army[kv.Key] = kv.Value;
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["soldier_amount_map"] = army;
        d["soldier_level_map"] = levels;
        d["queue"] = queues;
        Dictionary<string, object> zones = new Dictionary<string, object>();
        foreach (KeyValuePair<string, int[]> kv in player.MassPoints)
            zones[kv.Key] = new List<object> { kv.Value[0], kv.Value[1] };
        d["soldier_zone"] = zones;
        d["soldier_fight_info"] = SoldiersInBase();
        Push(C_UPDATE_TRAIN_INFO, new List<object> { d });
    }

    Building MilitaryBuilding(List<object> args)
    {
        Building b = Find(args);
        GameData.BuildingRow row = b == null ? null : GameData.Row(b.Type, Math.Max(1, b.Level));
        if (row == null || row.BuildType != 4 || b.Level <= 0)
        {
            if (b != null)
                Tip("该建筑不能训练部队");
            return null;
        }
        return b;
    }

    /// <summary>[building uid, x, y]: where the building's trained soldiers gather (scaled by ten).</summary>
    void SetMassPoint(List<object> args, int now)
    {
        Building b = MilitaryBuilding(args);
        if (b == null)
            return;
        player.MassPoints[b.Uid] = new[] { Convert.ToInt32(args[1]), Convert.ToInt32(args[2]) };
        PushTrainInfo(now);
    }

    /// <summary>[building uid, soldier type, number]: queues soldiers of a researched type, paid in
    /// gas (the type's cost a soldier).</summary>
    void Train(List<object> args, int now)
    {
        Building b = MilitaryBuilding(args);
        if (b == null)
            return;
        string type = Convert.ToString(args[1]);
        int n = Convert.ToInt32(args[2]);
        int level;
        if (n <= 0 || !player.SoldierLevels.TryGetValue(type, out level) || level <= 0)
        {
            Tip("该兵种尚未研究");
            return;
        }
        if (!Pay(new[] { 0, SourceTables.Int(SoldierRow(type), "cost") * n, 0, 0 }, 0))
            return;
        SettleTraining(now);
        List<KeyValuePair<string, int>> queue;
        if (!player.TrainQueues.TryGetValue(b.Uid, out queue))
            player.TrainQueues[b.Uid] = queue = new List<KeyValuePair<string, int>>();
        if (queue.Count == 0)
            player.TrainStart[b.Uid] = now;
        if (queue.Count > 0 && queue[queue.Count - 1].Key == type)
            queue[queue.Count - 1] = new KeyValuePair<string, int>(type, queue[queue.Count - 1].Value + n);
        else
            queue.Add(new KeyValuePair<string, int>(type, n));
        PushTrainInfo(now);
    }

    /// <summary>[building uid, soldier type, number]: takes queued soldiers off, the last first,
    /// and gives their gas back.</summary>
    void Untrain(List<object> args, int now)
    {
        Building b = MilitaryBuilding(args);
        List<KeyValuePair<string, int>> queue;
        if (b == null || !player.TrainQueues.TryGetValue(b.Uid, out queue))
            return;
        SettleTraining(now);
        string type = Convert.ToString(args[1]);
        int n = Convert.ToInt32(args[2]);
        for (int i = queue.Count - 1; i >= 0 && n > 0; i--)
        {
            if (queue[i].Key != type)
                continue;
            int take = Math.Min(n, queue[i].Value);
            n -= take;
            int refund = SourceTables.Int(SoldierRow(type), "cost") * take;
            player.Gas += refund;
            PushChange(0, refund, 0, 0);
            if (take == queue[i].Value)
            {
                queue.RemoveAt(i);
                if (i == 0)
                    player.TrainStart[b.Uid] = now;
            }
            else
                queue[i] = new KeyValuePair<string, int>(type, queue[i].Value - take);
        }
        PushTrainInfo(now);
    }

    /// <summary>[building uid]: the whole queue done at once, a gold a started 300 seconds left, free
    /// when less is left than the player's VIP level trains free (TrainArmyCtrl.OnFinishBtnClicked).</summary>
    void FinishTrainNow(List<object> args, int now)
    {
        Building b = MilitaryBuilding(args);
        List<KeyValuePair<string, int>> queue;
        if (b == null || !player.TrainQueues.TryGetValue(b.Uid, out queue) || queue.Count == 0)
            return;
        SettleTraining(now);
        int left = -(now - player.TrainStart[b.Uid]);
        foreach (KeyValuePair<string, int> item in queue)
            left += item.Value * TrainSeconds(item.Key);
        left = Math.Max(0, left);
        if (!Pay(new[] { 0, 0, left < VipFreeSeconds(player.VipLevel(), false) ? 0 : (left + 299) / 300, 0 }, 0))
            return;
        foreach (KeyValuePair<string, int> item in queue)
            AddSoldiers(item.Key, item.Value);
        queue.Clear();
        player.TrainStart[b.Uid] = now;
        PushTrainInfo(now);
    }
}
