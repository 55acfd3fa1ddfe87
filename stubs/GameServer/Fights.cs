// Game server stand-in: PVE stages and PVP attacks. The fight itself runs in the client; the
// server hands out both sides at the start (TcpRpc message 4 [stage] answered by 3 [stage, own
// army, enemy base]; 5 [opponent uid] answered by 4 [uid, own army, enemy base, battle id, powers]),
// takes the fight events the client reports (6: [[1, soldier] deployed, [2, soldier, hp], [3,
// building, hp taken], ...]) and at the end (7) works out from them what was destroyed, the stars,
// the resources robbed and the soldiers lost, answered by 7 (PVE) or 6 (PVP) in the layouts
// PVEFightLogic.EndFight and PVPFightLogic.EndFight read (the fields in the meaning of the result
// beans they fill). An enemy base is another player's, or one generated from the game's building
// data (a home base and defences growing with the stage). As the client refuses a fight with no
// soldiers (StarUserInfo.IsCanFight) and greys the result's fight-again and next buttons when none
// are left, a fight is refused when the army is empty. A PVP fight ends in battle reports
// (Reports.cs); revenge (19) attacks the player who attacked.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const int MSG_START_PVE = 4, MSG_START_PVP = 5, MSG_FIGHT_EVENT = 6, MSG_END_FIGHT = 7, MSG_PVP_NEXT = 17, MSG_REVENGE = 19, MSG_CLIENT_TIME = 20;
    const int TO_PVE = 3, TO_PVP = 4, TO_PVP_END = 6, TO_PVE_END = 7, TO_PVP_NEXT = 15;
    /// <summary>A search for an opponent costs this much mineral a player level (the server's own price).</summary>
    const int SearchCostPerLevel = 50;
    /// <summary>Stages: six chapters of ten (FightChoose); a stage is passed at half destroyed.</summary>
    const int PveStages = 60, StagesPerChapter = 10;
    /// <summary>Military merit a star of a won attack.</summary>
    const int MeritPerStar = 5;
    /// <summary>An attack on a player may rob a quarter of what he holds.</summary>
    const int RobbedShare = 4;
    static readonly string[] DefenceTypes = { "b1009", "b1016", "b1017", "b1018", "b1019", "b1021" };

    sealed class Fight
    {
        public int Stage;
        public Player Opponent;
        public string OpponentId, BattleId;
        public int Cash, Mine, Dark;
        public readonly Dictionary<string, string> BuildingType = new Dictionary<string, string>();
        public readonly Dictionary<string, int> BuildingHp = new Dictionary<string, int>(), FullHp = new Dictionary<string, int>();
        public readonly Dictionary<string, string> SoldierType = new Dictionary<string, string>();
        public readonly HashSet<string> Deployed = new HashSet<string>(), Dead = new HashSet<string>();
    }

    Fight fight;

    bool OnFightMessage(int rpcId, object data, int now)
    {
        switch (rpcId)
        {
            case MSG_START_PVE: StartPve(Convert.ToInt32(data), now); return true;
            case MSG_START_PVP: StartPvp(Convert.ToString(data), now); return true;
            case MSG_REVENGE: Revenge(Convert.ToString(data), now); return true;
            case MSG_FIGHT_EVENT: FightEvents(data as List<object>); return true;
            case MSG_END_FIGHT:
                if (!EndEvpFight(now) && !EndStarFight(now))
                    EndFight(now);
                return true;
            case MSG_PVP_NEXT: PvpNext(Convert.ToInt32(data) == 1, now); return true;
            case MSG_CLIENT_TIME: return true; // the client's clock during a fight: nothing to answer
        }
        return false;
    }

    /// <summary>The player's soldiers as the attacking side (FightLogic.InitAttack).</summary>
    Dictionary<string, object> AttackSide(Fight f)
    {
        List<object> soldiers = new List<object>();
        int population = 0;
        foreach (KeyValuePair<string, int> kv in player.Army)
        {
            Dictionary<string, object> row = SoldierRow(kv.Key);
            int level;
            player.SoldierLevels.TryGetValue(kv.Key, out level);
            for (int i = 0; i < kv.Value; i++)
            {
                string id = "a" + (f.SoldierType.Count + 1);
                f.SoldierType[id] = kv.Key;
                soldiers.Add(new Dictionary<string, object> { { "id", id }, { "type", kv.Key }, { "hp", SourceTables.Int(row, "hp") }, { "level", Math.Max(1, level) } });
                population += Math.Max(1, SourceTables.Int(row, "population"));
            }
        }
        return new Dictionary<string, object>
        {
            { "soldierList", soldiers }, { "cash", player.Mineral }, { "maxCash", Math.Max(player.Mineral, Storage(1)) },
            { "mine", player.Gas }, { "maxMine", Math.Max(player.Gas, Storage(2)) }, { "dark", player.Dark }, { "name", player.Nickname },
            { "population", population }, { "level", GameData.Level(player.Exp) },
        };
    }

    /// <summary>The defending base (FightLogic.InitDefense): the buildings with their battle hit
    /// points, resources that may be robbed.</summary>
    static Dictionary<string, object> DefenceSide(Fight f, List<Building> buildings, string name, int level)
    {
        List<object> list = new List<object>();
        foreach (Building b in buildings)
        {
            if (b.Level <= 0)
                continue;
            string id = "d" + b.Uid;
            f.BuildingType[id] = b.Type;
            f.BuildingHp[id] = f.FullHp[id] = Math.Max(1, GameData.FightHp(b.Type, b.Level));
            list.Add(new Dictionary<string, object> { { "id", id }, { "type", b.Type }, { "level", b.Level }, { "pos", new List<object> { b.X, b.Y } } });
        }
        return new Dictionary<string, object>
        {
            { "buildingList", list }, { "soldierList", new List<object>() }, { "cash", f.Cash }, { "maxCash", f.Cash },
            { "mine", f.Mine }, { "maxMine", f.Mine }, { "dark", f.Dark }, { "level", level }, { "name", name },
        };
    }

    /// <summary>A base generated for a strength (the stage, or a level): the home base, a mine, a
    /// supply depot and a defence for every three points of strength (at most eight), the types
    /// picked by the seed, around the home base.</summary>
    static List<Building> GeneratedBase(int seed, int strength)
    {
        Random pick = new Random(seed);
        List<Building> list = new List<Building>();
        int level = Math.Min(3, 1 + strength / 20);
        list.Add(new Building { Uid = "1", Type = "b1001", Level = level, X = 20, Y = 20 });
        list.Add(new Building { Uid = "2", Type = "b1002", Level = Math.Min(2, level), X = 26, Y = 20 });
        list.Add(new Building { Uid = "3", Type = "b1003", Level = Math.Min(2, level), X = 14, Y = 20 });
        int defences = Math.Min(8, 1 + strength / 3);
        for (int i = 0; i < defences; i++)
        {
            double angle = 2 * Math.PI * i / defences;
            list.Add(new Building
            {
                Uid = (4 + i).ToString(), Type = DefenceTypes[pick.Next(DefenceTypes.Length)], Level = strength >= 30 ? 2 : 1,
                X = 20 + (int)Math.Round(9 * Math.Cos(angle)), Y = 20 + (int)Math.Round(9 * Math.Sin(angle)),
            });
        }
        return list;
    }

    /// <summary>The same base for the same id on every run.</summary>
    static int Seed(string id)
    {
        int seed = 0;
        foreach (char c in id)
            seed = unchecked(seed * 31 + c);
        return seed;
    }

    /// <summary>No soldiers to fight with: the client's own refusal.</summary>
    bool NoArmy()
    {
        if (player.Army.Count > 0)
            return false;
        Tip("您没有任何兵力，无法进行战斗！");
        return true;
    }

    /// <summary>[stage]: a stage up to the one after the highest won.</summary>
    void StartPve(int stage, int now)
    {
        if (fight != null || stage < 1 || stage > Math.Min(PveStages, player.PveMax + 1))
        {
            Tip("无法进入该关卡");
            return;
        }
        if (NoArmy())
            return;
        Fight f = new Fight { Stage = stage, Cash = 200 * stage, Mine = 200 * stage };
        Dictionary<string, object> self = AttackSide(f);
        Dictionary<string, object> enemy = DefenceSide(f, GeneratedBase(stage, stage), "关卡" + stage, 1 + stage / 10);
        fight = f;
        send(TO_PVE, new List<object> { stage, self, enemy });
    }

    /// <summary>[opponent uid]: another player's base (not under protection), or a generated one
    /// for an id that is no player. Attacking ends the attacker's own protection.</summary>
    void StartPvp(string opponentId, int now)
    {
        Player opponent = server.accounts.AllPlayers().Find(p => p.Uid.ToString() == opponentId && p != player);
        if (fight != null || opponent != null && opponent.ProtectTime > now)
        {
            Tip(fight != null ? "正在战斗中" : "对方处于保护中");
            return;
        }
        if (NoArmy())
            return;
        Fight f = new Fight { Opponent = opponent, OpponentId = opponentId, BattleId = Guid.NewGuid().ToString("N") };
        Dictionary<string, object> enemy;
        if (opponent != null)
        {
            f.Cash = opponent.Mineral / RobbedShare;
            f.Mine = opponent.Gas / RobbedShare;
            f.Dark = opponent.Dark / RobbedShare;
            lock (opponent)
                enemy = DefenceSide(f, new List<Building>(opponent.Buildings.Values), opponent.Nickname, GameData.Level(opponent.Exp));
        }
        else
        {
            int level = GameData.Level(player.Exp);
            f.Cash = f.Mine = 500 * level;
            enemy = DefenceSide(f, GeneratedBase(Seed(opponentId), 3 * level), "指挥官" + opponentId, level);
        }
        Dictionary<string, object> self = AttackSide(f);
        fight = f;
        player.ProtectTime = now;
        Push(1006, new List<object> { player.ProtectTime });
        // Fight powers: the hit points of each side.
        int attack = 0, defence = 0;
        foreach (object o in (List<object>)self["soldierList"])
            attack += Convert.ToInt32(((Dictionary<string, object>)o)["hp"]);
        foreach (int hp in f.BuildingHp.Values)
            defence += hp;
        send(TO_PVP, new List<object> { opponentId, self, enemy, f.BattleId, attack, defence });
    }

    /// <summary>[1]: only the price of a search; [0]: a search paid in mineral, leaving the base
    /// looked at before (a fight with soldiers sent ends as it stands), that starts an attack on
    /// another player not under protection, or on a generated base when there is none. Then the
    /// price of the next search and whether it can be paid: [[{cash, mine, dark, gold}, 0 or 1]].</summary>
    void PvpNext(bool priceOnly, int now)
    {
        int cost = SearchCostPerLevel * GameData.Level(player.Exp);
        if (!priceOnly)
        {
            if (fight != null && fight.Deployed.Count > 0)
                EndFight(now);
            fight = null;
            if (Pay(new[] { cost, 0, 0, 0 }, 0))
            {
                List<Player> others = server.accounts.AllPlayers().FindAll(p => p != player && p.ProtectTime <= now);
                string id;
                lock (random)
                    id = others.Count > 0 ? others[random.Next(others.Count)].Uid.ToString() : "r" + random.Next(1000000);
                StartPvp(id, now);
            }
        }
        Dictionary<string, object> price = new Dictionary<string, object> { { "cash", cost }, { "mine", 0 }, { "dark", 0 }, { "gold", 0 } };
        send(TO_PVP_NEXT, new List<object> { new List<object> { price, player.Mineral >= cost ? 1 : 0 } });
    }

    void FightEvents(List<object> events)
    {
        if (fight == null || events == null)
            return;
        foreach (object o in events)
        {
            List<object> e = o as List<object>;
            if (e == null || e.Count < 2)
                continue;
            string id = Convert.ToString(e[1]);
            int code = Convert.ToInt32(e[0]);
            if (code == 1 && fight.SoldierType.ContainsKey(id))
                fight.Deployed.Add(id);
            else if (code == 2 && e.Count > 2 && Convert.ToInt32(e[2]) <= 0 && fight.Deployed.Contains(id))
                fight.Dead.Add(id);
            else if (code == 3 && e.Count > 2 && fight.BuildingHp.ContainsKey(id))
                fight.BuildingHp[id] = Math.Max(0, fight.BuildingHp[id] - Convert.ToInt32(e[2]));
        }
    }

    /// <summary>What is robbed of a resource: the share of the hit points taken from the buildings
    /// that hold it (as the client's RobManager counts: mineral in b1001 and b1004, gas in b1002
    /// and b1005, dark matter in b1006).</summary>
    static int Robbed(Fight f, int amount, string type1, string type2)
    {
        long full = 0, taken = 0;
        foreach (KeyValuePair<string, int> kv in f.FullHp)
        {
            string type = f.BuildingType[kv.Key];
            if (type != type1 && type != type2)
                continue;
            full += kv.Value;
            taken += kv.Value - f.BuildingHp[kv.Key];
        }
        return full == 0 ? 0 : (int)(amount * taken / full);
    }

    /// <summary>The soldiers that fell in the fight are gone from the player's army.</summary>
    void LoseTheDead(Fight f)
    {
        foreach (string id in f.Dead)
        {
            string type = f.SoldierType[id];
            if (player.Army.ContainsKey(type) && --player.Army[type] <= 0)
                player.Army.Remove(type);
        }
    }

    /// <summary>The end: the share of buildings destroyed decides the win (half) and the stars (one
    /// at half, one for the home base, one for all); the robbed resources follow the hit points
    /// taken; dead soldiers are gone.</summary>
    void EndFight(int now)
    {
        Fight f = fight;
        if (f == null)
            return;
        fight = null;
        if (EndArenaFight(f, now) || EndChallengeFight(f, now))
            return;
        int destroyed = 0;
        bool home = false;
        foreach (KeyValuePair<string, int> kv in f.BuildingHp)
        {
            if (kv.Value > 0)
                continue;
            destroyed++;
            home |= f.BuildingType[kv.Key] == "b1001";
        }
        double share = f.BuildingHp.Count == 0 ? 0 : (double)destroyed / f.BuildingHp.Count;
        bool win = share >= 0.5;
        int stars = (win ? 1 : 0) + (home ? 1 : 0) + (destroyed == f.BuildingHp.Count && win ? 1 : 0);
        int cash = Robbed(f, f.Cash, "b1001", "b1004"), mine = Robbed(f, f.Mine, "b1002", "b1005"), dark = Robbed(f, f.Dark, "b1006", "b1006");
        Dictionary<string, object> deployed = SentSoldiers(f);
        LoseTheDead(f);
        int exp = win ? (f.Opponent == null && f.OpponentId == null ? 10 * f.Stage : 20) : 0;
        // A won attack takes merit, MeritPerStar a star: the attacker gains it, a player defending
        // loses it (not below none).
        int merit = f.OpponentId != null && win ? MeritPerStar * stars : 0;
        player.Jungong += merit;
        player.Mineral += cash;
        player.Gas += mine;
        player.Dark += dark;
        player.Exp += exp;
        if (f.Opponent != null)
            lock (f.Opponent)
            {
                f.Opponent.Mineral = Math.Max(0, f.Opponent.Mineral - cash);
                f.Opponent.Gas = Math.Max(0, f.Opponent.Gas - mine);
                f.Opponent.Dark = Math.Max(0, f.Opponent.Dark - dark);
                f.Opponent.Jungong = Math.Max(0, f.Opponent.Jungong - merit);
            }
        PushChange(cash, mine, 0, dark);
        PushUserData();
        // The army that is left comes with the train info the client asks for back home
        // (call 1015 from Main.InitSceneMain): pushed now, it would reach the fight scene, which
        // has no barracks to take it.
        if (f.OpponentId == null)
        {
            int had;
            player.PveStars.TryGetValue(f.Stage, out had);
            player.PveStars[f.Stage] = Math.Max(had, stars);
            if (win)
                player.PveMax = Math.Max(player.PveMax, f.Stage);
            // The stage screen takes its stars and the stages open from push 2001 alone.
            PushPveStages();
            // As PveBattleResult.BattleResultBean takes them: [3] won, [5] stars, [6] the stage
            // fought, [7] the next (the same for the last: "已经是最后一关!"), [8] soldiers left
            // for another fight (1) or none (0); [4] the experience gained.
            send(TO_PVE_END, new List<object> { deployed, cash, mine, win ? 1 : 0, exp, stars, f.Stage, Math.Min(PveStages, f.Stage + 1), player.Army.Count > 0 ? 1 : 0 });
        }
        else
        {
            player.Attacks++;
            int percent = (int)Math.Round(100 * share);
            Fought(f, win, stars, percent, cash, mine, dark, merit, deployed, now);
            // As PvpBattleResult.BattleResultBean takes them: [4] won, [5] merit gained, [6] the
            // share destroyed in percent, [10] the rank bonus (none: the stand-in adds nothing to
            // what is robbed), [11] first victory (above 1; none); [7] the stars.
            send(TO_PVP_END, new List<object> { deployed, cash, mine, dark, win ? 1 : 0, merit, percent, stars, 0, 0, 0, 0 });
        }
    }

    /// <summary>The stage list (FightChooseCtrl.RefleshPVEFubenData): the stages open (one past
    /// the highest won), their stars, the stars of each chapter with its three chests and which
    /// stages were never won.</summary>
    void PushPveStages()
    {
        int open = Math.Min(PveStages, player.PveMax + 1);
        Dictionary<string, object> star = new Dictionary<string, object>(), first = new Dictionary<string, object>(), chapters = new Dictionary<string, object>();
        for (int i = 1; i <= PveStages; i++)
        {
            int s;
            player.PveStars.TryGetValue(i, out s);
            if (i <= open)
                star[i.ToString()] = s;
            first[i.ToString()] = i > player.PveMax ? 1 : 0;
        }
        for (int c = 1; c <= PveStages / StagesPerChapter; c++)
        {
            int got = 0, max = 3 * StagesPerChapter;
            for (int i = (c - 1) * StagesPerChapter + 1; i <= c * StagesPerChapter; i++)
            {
                int s;
                player.PveStars.TryGetValue(i, out s);
                got += s;
            }
            chapters[c.ToString()] = new Dictionary<string, object> { { "cur", got }, { "max", max }, { "reward", Chests(c) } };
        }
        Push(2001, new Dictionary<string, object> { { "max", PveStages }, { "cur", open }, { "chapter", chapters }, { "star", star }, { "first", first } });
    }

    /// <summary>The three chests of a chapter: 0 locked, 1 to take (a third, two thirds, all of
    /// its stars), 2 taken.</summary>
    List<object> Chests(int chapter)
    {
        int got = 0, max = 3 * StagesPerChapter;
        for (int i = (chapter - 1) * StagesPerChapter + 1; i <= chapter * StagesPerChapter; i++)
        {
            int s;
            player.PveStars.TryGetValue(i, out s);
            got += s;
        }
        List<object> chests = new List<object>();
        for (int k = 0; k < 3; k++)
            chests.Add(player.PveChests.Contains(chapter * 3 + k) ? 2 : got * 3 >= max * (k + 1) ? 1 : 0);
        return chests;
    }

    /// <summary>Campaign chests are the rewards 474-491 of the client's table, three a chapter.</summary>
    const int FirstChestReward = 474;

    /// <summary>[chapter, chest 0-2]: an opened chest's reward (resources, blueprints); the
    /// chapter's chests and the reward id, as FightChooseCtrl.GetPveReward reads them.</summary>
    void TakeChest(List<object> args, int now)
    {
        int chapter = Convert.ToInt32(args[0]), slot = Convert.ToInt32(args[1]);
        if (chapter < 1 || chapter > PveStages / StagesPerChapter || slot < 0 || slot > 2 || Convert.ToInt32(Chests(chapter)[slot]) != 1)
        {
            Tip("宝箱尚未开启");
            return;
        }
        int id = FirstChestReward + (chapter - 1) * 3 + slot;
        player.PveChests.Add(chapter * 3 + slot);
        GiveReward(id);
        Push(2002, new Dictionary<string, object> { { chapter.ToString(), Chests(chapter) }, { "reward", id } });
    }
}
