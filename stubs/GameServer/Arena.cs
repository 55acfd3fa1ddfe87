// Game server stand-in: the arena. Every player holds a place in its ranking, in the order the
// players came to the server until arena fights move them: a fight won against a better-placed
// player takes his place and gives him the winner's. A player has the free fights of his VIP level
// a day (vip.freeArenaFightCnt) and may buy more with gold at the client's price
// (ArenaCtrl.ConverTImeToJunFei); his opponents fight the defence he saved (his base as it stood
// then; his base as it stands while he saved none). The place held at the first visit of a day is
// that day's reward (src/ArenaData.cs by place and home base level), taken once. Calls: 1030 the
// arena screen, 1031 ranking rows, 1032 reports, 1033 the reward, 1034 buying fights, 1077 and
// 1079 saving the defence; message 8 [opponent uid] starts a fight (answered by 8), whose end
// (message 7, which Fights.cs hands to EndArenaFight) is answered by 9. Nothing is robbed and no
// soldier is lost in the arena.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

internal sealed partial class Player
{
    /// <summary>The arena place (0 until first ranked), the wins in a row and the fights won and
    /// lost attacking and defending.</summary>
    public int ArenaRank, ArenaStreak, ArenaAttackWon, ArenaAttackLost, ArenaDefenceWon, ArenaDefenceLost;
    /// <summary>The day (since 1970) the counts after it are for: fights left, fights bought, the
    /// place settled for the day's reward and whether that was taken.</summary>
    public int ArenaDay = -1, ArenaFightsLeft, ArenaBought, ArenaSettledRank;
    public bool ArenaRewardTaken;
    /// <summary>The defence saved for the arena (copies of the buildings), null until saved; when it
    /// may be saved again.</summary>
    public List<Building> ArenaDefence;
    public int ArenaSaveAgainAt;
    /// <summary>Arena reports in the layout the reports tab reads, the newest first.</summary>
    public readonly List<List<object>> ArenaReports = new List<List<object>>();
}

internal sealed partial class GameSession
{
    // ---------------------------------------------------------------- arena

    const int TO_ARENA = 8, TO_ARENA_END = 9;
    /// <summary>The home base level the arena asks for (ArenaCtrl.Open, ArenaInfo.GetInfo).</summary>
    const int ArenaHomeLevel = 3;
    /// <summary>Opponents offered: the players placed up to this many above (the ten slots of the
    /// opponents' list); ranking rows a call (the top ten, a page of the ranking shows six of them);
    /// reports a page.</summary>
    const int ArenaOpponentsAbove = 10, ArenaRankingRows = 10, ArenaReportsPage = 7;
    /// <summary>Seconds before a saved defence may be saved again without paying (the stand-in's
    /// own), and the gold that clears that wait ("花费1军费清除CD").</summary>
    const int ArenaSaveCooldown = 600, ArenaClearCooldownGold = 1;

    /// <summary>Every arena state of every player is read and written under this lock (the
    /// innermost: no player is locked inside it).</summary>
    static readonly object ArenaLock = new object();

    /// <summary>The arena fight of this session (also in fight, whose end Fights.cs hands on).</summary>
    Fight arenaFight;

    /// <summary>Every player by arena place; one not ranked yet takes the place after the last.</summary>
    List<Player> ArenaOrder()
    {
        List<Player> all = server.accounts.AllPlayers();
        int last = 0;
        foreach (Player p in all)
            last = Math.Max(last, p.ArenaRank);
        foreach (Player p in all)
            if (p.ArenaRank == 0)
                p.ArenaRank = ++last;
        all.Sort((a, b) => a.ArenaRank.CompareTo(b.ArenaRank));
        return all;
    }

    /// <summary>A ranking row: [uid, level, military merit, name, wins in a row, attack wins,
    /// defence wins, place].</summary>
    static List<object> ArenaRow(Player p)
    {
        return new List<object> { p.Uid.ToString(), GameData.Level(p.Exp), p.Jungong, p.Nickname, p.ArenaStreak, p.ArenaAttackWon, p.ArenaDefenceWon, p.ArenaRank };
    }

    /// <summary>A new day: the free fights again, none bought, the place held now settled for the
    /// day's reward.</summary>
    void SettleArenaDay(int now)
    {
        int day = now / 86400;
        if (player.ArenaDay == day)
            return;
        if (player.ArenaRank == 0)
            ArenaOrder();
        player.ArenaDay = day;
        player.ArenaFightsLeft = FreeArenaFights(player.VipLevel());
        player.ArenaBought = 0;
        player.ArenaSettledRank = player.ArenaRank;
        player.ArenaRewardTaken = false;
    }

    /// <summary>Fights left, bought, whether a defence is saved and when it may be saved again
    /// (Arena.ClientBuyArenaResult, RefreshSaveDef).</summary>
    Dictionary<string, object> ArenaState()
    {
        return new Dictionary<string, object>
        {
            { "leftFightCnt", player.ArenaFightsLeft }, { "buyCnt", player.ArenaBought },
            { "fightDataSaveStatus", player.ArenaDefence != null ? 1 : 0 }, { "fightDataSaveTime", player.ArenaSaveAgainAt },
        };
    }

    /// <summary>The arena screen (ArenaCtrl.ClientGetArenaMessage, Arena.DoInit): status 1 closes it
    /// (home base below level 3); the totals, the first three, the opponents, the day's reward and
    /// the player's place, fights and defence.</summary>
    [Call(1030)]
    void ArenaScreen(List<object> args, int now)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        if (HomeLevel() < ArenaHomeLevel)
        {
            d["status"] = 1;
            Push(1016, new List<object> { d });
            return;
        }
        lock (ArenaLock)
        {
            List<Player> order = ArenaOrder();
            SettleArenaDay(now);
            List<object> top = new List<object>(), opponents = new List<object>();
            foreach (Player p in order)
            {
                if (p.ArenaRank <= 3)
                    top.Add(ArenaRow(p));
                if (p.ArenaRank < player.ArenaRank && p.ArenaRank >= player.ArenaRank - ArenaOpponentsAbove)
                    opponents.Add(ArenaRow(p));
            }
            d["status"] = 0;
            d["totalAttackWon"] = player.ArenaAttackWon;
            d["totalAttackLose"] = player.ArenaAttackLost;
            d["totalDefenseWon"] = player.ArenaDefenceWon;
            d["totalDefenseLose"] = player.ArenaDefenceLost;
            d["nowRank"] = top;
            d["fightRank"] = opponents;
            d["reward"] = ArenaRewardJson();
            d["wonCnt"] = player.ArenaStreak;
            d["myRank"] = player.ArenaRank;
            foreach (KeyValuePair<string, object> kv in ArenaState())
                d[kv.Key] = kv.Value;
        }
        Push(1016, new List<object> { d });
    }

    /// <summary>[first place]: ten ranking rows from that place (the top ten, or a page of six and
    /// more), as [[rows, own place, players ranked]].</summary>
    void ArenaRanking(List<object> args)
    {
        int first = Math.Max(1, args.Count > 0 ? Convert.ToInt32(args[0]) : 1);
        List<object> rows = new List<object>();
        int own, count;
        lock (ArenaLock)
        {
            List<Player> order = ArenaOrder();
            for (int i = first - 1; i < order.Count && i < first - 1 + ArenaRankingRows; i++)
                rows.Add(ArenaRow(order[i]));
            own = player.ArenaRank;
            count = order.Count;
        }
        Push(1017, new List<object> { new List<object> { rows, own, count } });
    }

    /// <summary>[first report]: a page of the player's reports and how many he has, [[rows,
    /// count]]; [[]] when he has none (ArenaCtrl.ClientGetArenaReport then keeps one page).</summary>
    [Call(1032)]
    void ArenaReportPage(List<object> args, int now)
    {
        int first = Math.Max(1, args.Count > 0 ? Convert.ToInt32(args[0]) : 1);
        List<object> page = new List<object>();
        lock (ArenaLock)
        {
            List<List<object>> all = player.ArenaReports;
            if (all.Count > 0)
            {
                List<object> rows = new List<object>();
                for (int i = first - 1; i < all.Count && i < first - 1 + ArenaReportsPage; i++)
                    rows.Add(all[i]);
                page.Add(rows);
                page.Add(all.Count);
            }
        }
        Push(1020, new List<object> { page });
    }

    /// <summary>The day's reward: [1] taken now, [0] when there is none or it was taken.</summary>
    [Call(1033)]
    void TakeArenaReward(List<object> args, int now)
    {
        int[] reward;
        lock (ArenaLock)
        {
            ArenaOrder();
            SettleArenaDay(now);
            reward = player.ArenaRewardTaken ? null : ArenaReward(player.ArenaSettledRank, HomeLevel());
            if (reward != null)
                player.ArenaRewardTaken = true;
        }
        if (reward == null)
        {
            Push(1019, new List<object> { 0 });
            return;
        }
        AddInStorage(reward[0], reward[1], reward[3], reward[2]);
        Push(1019, new List<object> { 1 });
    }

    /// <summary>[number 1-9]: more fights today, paid in gold at the client's price (five a fight,
    /// five more every second fight bought today, at most thirty): [1] and the new counts, or [0]
    /// when the gold is short.</summary>
    [Call(1034)]
    void BuyArenaFights(List<object> args, int now)
    {
        int n = Convert.ToInt32(args[0]);
        if (n < 1 || n > 9)
        {
            Tip("购买次数错误");
            return;
        }
        int price = 0;
        lock (ArenaLock)
        {
            SettleArenaDay(now);
            for (int i = 1; i <= n; i++)
                price += Math.Min(30, ((i + player.ArenaBought - 1) / 2 + 1) * 5);
        }
        if (player.Gold < price)
        {
            Push(1018, new List<object> { 0 });
            return;
        }
        Pay(new[] { 0, 0, price, 0 }, 0);
        Dictionary<string, object> state;
        lock (ArenaLock)
        {
            player.ArenaFightsLeft += n;
            player.ArenaBought += n;
            state = ArenaState();
        }
        Push(1018, new List<object> { 1 });
        Push(1015, new List<object> { state });
    }

    /// <summary>Saves the base as it stands as the arena defence, refused while the last save's
    /// wait runs.</summary>
    [Call(1077)]
    void SaveArenaDefence(List<object> args, int now)
    {
        if (now < player.ArenaSaveAgainAt)
        {
            Tip("保存防御冷却中");
            return;
        }
        PushArenaDefenceSaved(now);
    }

    /// <summary>The wait cleared for gold, and the defence saved.</summary>
    [Call(1079)]
    void ClearArenaSaveWait(List<object> args, int now)
    {
        if (Pay(new[] { 0, 0, ArenaClearCooldownGold, 0 }, 0))
            PushArenaDefenceSaved(now);
    }

    void PushArenaDefenceSaved(int now)
    {
        List<Building> saved = new List<Building>();
        foreach (Building b in player.Buildings.Values)
            if (b.Level > 0)
                saved.Add(new Building { Uid = b.Uid, Type = b.Type, Level = b.Level, X = b.X, Y = b.Y });
        Dictionary<string, object> state;
        lock (ArenaLock)
        {
            player.ArenaDefence = saved;
            player.ArenaSaveAgainAt = now + ArenaSaveCooldown;
            SettleArenaDay(now);
            state = ArenaState();
        }
        Push(1015, new List<object> { state });
    }

    /// <summary>The fights left today, for the home screen's arena hint.</summary>
    [AtHomeBase]
    void PushArenaFightsLeft(int now)
    {
        int left;
        lock (ArenaLock)
        {
            SettleArenaDay(now);
            left = player.ArenaFightsLeft;
        }
        Push(1063, new List<object> { left });
    }

    /// <summary>[opponent uid]: a fight against a player placed up to ten above, while a fight is
    /// left today: [uid, own army, his arena defence, battle id, both sides' fight powers].</summary>
    [Message(8)]
    void StartArenaFight(object data, int now)
    {
        string id = Convert.ToString(data);
        Player target = null;
        string refusal = null;
        List<Building> defence = null;
        lock (ArenaLock)
        {
            List<Player> order = ArenaOrder();
            SettleArenaDay(now);
            target = order.Find(p => p.Uid.ToString() == id && p != player);
            if (fight != null)
                refusal = "正在战斗中";
            else if (target == null || target.ArenaRank >= player.ArenaRank || target.ArenaRank < player.ArenaRank - ArenaOpponentsAbove)
                refusal = "对手的排名已经变化";
            else if (player.ArenaFightsLeft <= 0)
                refusal = "今天的挑战次数已经用完了!";
            else
            {
                player.ArenaFightsLeft--;
                defence = target.ArenaDefence;
            }
        }
        if (refusal != null)
        {
            Tip(refusal);
            return;
        }
        if (defence == null)
            lock (target)
                defence = new List<Building>(target.Buildings.Values);
        Fight f = new Fight { Opponent = target, OpponentId = id, BattleId = Guid.NewGuid().ToString("N") };
        Dictionary<string, object> self = AttackSide(f);
        Dictionary<string, object> enemy = DefenceSide(f, defence, target.Nickname, GameData.Level(target.Exp));
        fight = arenaFight = f;
        int attack = 0, defend = 0;
        foreach (object o in (List<object>)self["soldierList"])
            attack += Convert.ToInt32(((Dictionary<string, object>)o)["hp"]);
        foreach (int hp in f.BuildingHp.Values)
            defend += hp;
        send(TO_ARENA, new List<object> { id, self, enemy, f.BattleId, attack, defend });
    }

    /// <summary>The end of this session's arena fight, when f is it (Fights.cs EndFight hands every
    /// fight's end here first): won at half the buildings destroyed, the places swapped when the
    /// winner was placed below, a report for both players, answered by [won, share destroyed in
    /// percent, own place, own name, opponent's place, his name, places gained]. The place to join
    /// the battle report in mail.</summary>
    bool EndArenaFight(Fight f, int now)
    {
        if (f == null || f != arenaFight)
            return false;
        arenaFight = null;
        double share = DestroyedShare(f);
        bool win = share >= 0.5;
        int percent = (int)Math.Round(100 * share);
        Player target = f.Opponent;
        int before, after, targetBefore, targetAfter;
        lock (ArenaLock)
        {
            ArenaOrder();
            before = player.ArenaRank;
            targetBefore = target.ArenaRank;
            if (win)
            {
                player.ArenaAttackWon++;
                player.ArenaStreak++;
                target.ArenaDefenceLost++;
                if (targetBefore < before)
                {
                    player.ArenaRank = targetBefore;
                    target.ArenaRank = before;
                }
            }
            else
            {
                player.ArenaAttackLost++;
                player.ArenaStreak = 0;
                target.ArenaDefenceWon++;
            }
            after = player.ArenaRank;
            targetAfter = target.ArenaRank;
            player.ArenaReports.Insert(0, ArenaReportRow(target, targetBefore, before, win, after, now));
            target.ArenaReports.Insert(0, ArenaReportRow(target, targetBefore, before, win, targetAfter, now));
        }
        WriteFightReport(player, target, target.Uid.ToString(), target.Nickname, f.BattleId, win, win ? 1 : 0, percent, 0, 0, 0, 0, SentSoldiers(f), now);
        send(TO_ARENA_END, new List<object> { win ? 1 : 0, percent, after, player.Nickname, targetAfter, target.Nickname, before - after });
        return true;
    }

    /// <summary>A report as Arena.ShowZhanbao reads it: [attacker uid, the reader's place after,
    /// attacker's name, attacker's place before, defender's place before, defender's name, won,
    /// time, places changed (1) or not (0)].</summary>
    List<object> ArenaReportRow(Player defender, int defenderBefore, int attackerBefore, bool win, int readerAfter, int now)
    {
        return new List<object>
        {
            player.Uid.ToString(), readerAfter, player.Nickname, attackerBefore, defenderBefore, defender.Nickname, win ? 1 : 0, now,
            player.ArenaRank != attackerBefore ? 1 : 0,
        };
    }

    /// <summary>The day's reward as the reward tab reads it: {} when there is none; status 0 to take,
    /// 1 taken; what it gives, until when, for which place.</summary>
    Dictionary<string, object> ArenaRewardJson()
    {
        int[] r = ArenaReward(player.ArenaSettledRank, HomeLevel());
        if (r == null)
            return new Dictionary<string, object>();
        return new Dictionary<string, object>
        {
            { "status", player.ArenaRewardTaken ? 1 : 0 },
            { "reward", new Dictionary<string, object> { { "cash", r[0] }, { "mine", r[1] }, { "dark", r[2] }, { "gold", r[3] } } },
            { "deadline", (player.ArenaDay + 1) * 86400 }, { "settleRank", player.ArenaSettledRank },
        };
    }

    // ---------------------------------------------------------------- the game's data

    sealed class ArenaBracket
    {
        public int Low, High;
        public readonly Dictionary<int, int[]> ByHomeLevel = new Dictionary<int, int[]>();
    }

    static List<ArenaBracket> arenaBrackets;
    static Dictionary<int, int> freeArenaFights;

    /// <summary>The reward of a place at a home base level (src/ArenaData.cs: the place's bracket,
    /// "mainlevelN" four amounts, in the order of the reward tab's labels: mineral, gas, dark
    /// matter, gold); null when the table has none (below level 3).</summary>
    static int[] ArenaReward(int place, int homeLevel)
    {
        lock (ArenaLock)
        {
            if (arenaBrackets == null)
                arenaBrackets = ReadArenaData();
            foreach (ArenaBracket b in arenaBrackets)
            {
                int[] r;
                if (place >= b.Low && place <= b.High && b.ByHomeLevel.TryGetValue(homeLevel, out r))
                    return r;
            }
            return null;
        }
    }

    static readonly Regex ArenaBracketKey = new Regex(@"object\s+key\d*\s*=\s*(\d+)\s*;");
    static readonly Regex ArenaBracketValue = new Regex(@"value\.Add\(""(\w+)"",\s*(?:new\s+object\[\]\s*\{([^}]*)\}|(\d+))\s*\)");

    static List<ArenaBracket> ReadArenaData()
    {
        List<ArenaBracket> brackets = new List<ArenaBracket>();
        string path = GameData.SourceFile("ArenaData.cs");
        ArenaBracket current = null;
        foreach (string line in path == null ? new string[0] : File.ReadAllLines(path))
        {
            if (ArenaBracketKey.IsMatch(line))
                brackets.Add(current = new ArenaBracket());
            Match m = ArenaBracketValue.Match(line);
            if (current == null || !m.Success)
                continue;
            string key = m.Groups[1].Value;
            if (key == "lowlevel")
                current.Low = int.Parse(m.Groups[3].Value);
            else if (key == "highlevel")
                current.High = int.Parse(m.Groups[3].Value);
            else if (key.StartsWith("mainlevel") && m.Groups[2].Success)
            {
                string[] parts = m.Groups[2].Value.Split(',');
                int[] amounts = new int[4];
                for (int i = 0; i < 4 && i < parts.Length; i++)
                    amounts[i] = int.Parse(parts[i].Trim());
                current.ByHomeLevel[int.Parse(key.Substring("mainlevel".Length))] = amounts;
            }
        }
        return brackets;
    }

    /// <summary>The free arena fights a day of a VIP level (the data file's vip table).</summary>
    static int FreeArenaFights(int vip)
    {
        lock (ArenaLock)
        {
            if (freeArenaFights == null)
            {
                freeArenaFights = new Dictionary<int, int>();
                using (SqliteConnection db = GameData.OpenDatabase())
                    if (db != null)
                    {
                        SqliteCommand select = db.CreateCommand();
                        select.CommandText = "select level, freeArenaFightCnt from vip";
                        using (SqliteDataReader r = select.ExecuteReader())
                            while (r.Read())
                                freeArenaFights[r.GetInt32(0)] = r.GetInt32(1);
                    }
            }
            int n;
            return freeArenaFights.TryGetValue(vip, out n) ? n : 0;
        }
    }
}
