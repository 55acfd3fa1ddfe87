// Game server stand-in: the space fortress (EVP), an event in which the player defends his own
// base against waves of attackers, chapter after chapter. The event's times go with the home base
// (push 1065 [[start, end, end of the ranking]]: each week it runs five days from Monday, shows
// its ranking on Saturday and is off on Sunday); the player's progress (call 1052, push 1043 {now_chapter: chapters cleared since
// the last reset, max_chapter: the best, reset_cnt, buy_fix_cnt}); the ranking by best chapter
// (1053, push 1044 [[uid, best chapter, name]...]); a reset of the progress for gold (1054, 200
// more each time). A chapter's fight: TcpRpc message 14 [chapter] (the next one, while the event
// runs) answered by 12 [chapter, attackers, own base]: the attackers are the chapter's soldiers of
// src/EvpBaseData.cs (soldierMap: type to [level, number]), which the client sends in waves
// (EvpStrategyData); the base is the player's buildings with the soldiers standing in it. During
// the fight, 15 buys a repair of the base (all buildings back to full hit points, 100 gold more
// each time) answered by 14 ["success"] or ["fail"]; 16 leaves the chapter unfinished. Its end
// (7, after the fight events 6 that Fights.cs records) is answered by 13 [1 won or 0 lost,
// seconds fought]: lost when the attackers destroyed half of the base (buildings counted by size
// times level, as the client counts), won when every attacker fell; a win gives the chapter's
// resources (resourceMap: mineral, gas, gold, dark matter; within the storage, as every reward)
// and opens the next chapter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class Player
{
    /// <summary>Space fortress: chapters cleared since the last reset, the best reached, resets and
    /// repairs bought.</summary>
    public int EvpChapter, EvpMax, EvpResets, EvpRepairs;
}

internal sealed partial class GameSession
{
    const int MSG_START_EVP = 14, MSG_EVP_REPAIR = 15, MSG_EVP_LEAVE = 16;
    const int TO_EVP = 12, TO_EVP_END = 13, TO_EVP_REPAIR = 14;
    const int EvpResetGold = 200, EvpRepairGold = 100;

    /// <summary>A chapter of src/EvpBaseData.cs: [mineral, gas, gold, dark matter] for a win and
    /// the attackers, type to [level, number].</summary>
    sealed class EvpBase
    {
        public int[] Resources;
        public readonly List<KeyValuePair<string, int[]>> Soldiers = new List<KeyValuePair<string, int[]>>();
    }

    static SortedDictionary<int, EvpBase> evpBases;

    /// <summary>The chapters, read from src/EvpBaseData.cs.</summary>
    static SortedDictionary<int, EvpBase> EvpBases()
    {
        lock (typeof(EvpBase))
        {
            if (evpBases != null)
                return evpBases;
            evpBases = new SortedDictionary<int, EvpBase>();
            string path = GameData.SourceFile("EvpBaseData.cs");
            string text = path == null ? string.Empty : File.ReadAllText(path);
            Regex entry = new Regex(@"\{\s*(\d+)\s*,\s*new Dictionary<object,object>\{\s*\{""resourceMap"",new object\[\]\{([^}]*)\}\},\s*\{""soldierMap"",new Dictionary<object,object>\{(.*?)\}\},\s*\{""next""", RegexOptions.Singleline);
            Regex soldier = new Regex(@"\{""(\w+)"",new object\[\]\{(\d+),(\d+)\}\}");
            foreach (Match m in entry.Matches(text))
            {
                EvpBase b = new EvpBase { Resources = Array.ConvertAll(m.Groups[2].Value.Split(','), s => int.Parse(s.Trim())) };
                foreach (Match s in soldier.Matches(m.Groups[3].Value))
                    b.Soldiers.Add(new KeyValuePair<string, int[]>(s.Groups[1].Value, new[] { int.Parse(s.Groups[2].Value), int.Parse(s.Groups[3].Value) }));
                evpBases[int.Parse(m.Groups[1].Value)] = b;
            }
            return evpBases;
        }
    }

    /// <summary>The event's week: [start, end, end of the ranking], from Monday 00:00 (UTC) of the
    /// current week; it runs five days and shows the ranking on the sixth.</summary>
    static int[] EvpWeek(int now)
    {
        const int Day = 86400;
        // 1970-01-01 was a Thursday: three days after a Monday.
        int start = now - now % Day - (now / Day + 3) % 7 * Day;
        return new[] { start, start + 5 * Day, start + 6 * Day };
    }

    [AtHomeBase]
    void PushEvpTimes(int now)
    {
        int[] week = EvpWeek(now);
        Push(1065, new List<object> { new List<object> { week[0], week[1], week[2] } });
    }

    [Call(1052)]
    void PushEvpInfo(List<object> args, int now)
    {
        Push(1043, new List<object> { new Dictionary<string, object>
        {
            { "now_chapter", player.EvpChapter }, { "max_chapter", player.EvpMax }, { "reset_cnt", player.EvpResets }, { "buy_fix_cnt", player.EvpRepairs },
        } });
    }

    /// <summary>The ten best of the server (a chapter cleared at least), best first.</summary>
    [Call(1053)]
    void EvpRanking(List<object> args, int now)
    {
        List<Player> all = server.accounts.AllPlayers().FindAll(p => p.EvpMax > 0);
        all.Sort((a, b) => b.EvpMax != a.EvpMax ? b.EvpMax.CompareTo(a.EvpMax) : a.Uid.CompareTo(b.Uid));
        List<object> rows = new List<object>();
        for (int i = 0; i < all.Count && i < 10; i++)
            rows.Add(new List<object> { all[i].Uid.ToString(), all[i].EvpMax, all[i].Nickname });
        Push(1044, new List<object> { rows });
    }

    /// <summary>Back to the first chapter, for 200 gold more than the reset before.</summary>
    [Call(1054)]
    void ResetEvp(List<object> args, int now)
    {
        if (!Pay(new[] { 0, 0, (player.EvpResets + 1) * EvpResetGold, 0 }, 0))
            return;
        player.EvpResets++;
        player.EvpChapter = 0;
        PushEvpInfo(args, now);
    }

    /// <summary>The chapter being fought (0 when none), its fight (also Fights.cs's fight, which
    /// records its events), when it started and the score of each building.</summary>
    int evpChapter, evpStart;
    Fight evpFight;
    Dictionary<string, int> evpScores;

    [Message(MSG_START_EVP)]
    void StartEvp(object data, int now)
    {
        int chapter = Convert.ToInt32(data);
        int[] week = EvpWeek(now);
        EvpBase b;
        if (fight != null || now <= week[0] || now > week[1] || chapter != player.EvpChapter + 1 || !EvpBases().TryGetValue(chapter, out b))
        {
            Tip(fight != null ? "正在战斗中" : "无法进入该关卡");
            return;
        }
        List<Building> buildings = new List<Building>(player.Buildings.Values);
        Fight f = new Fight { Stage = chapter, Cash = player.Mineral, Mine = player.Gas };
        // The attackers, by ids the client leaves out of its own troops ("evp...").
        List<object> attackers = new List<object>();
        foreach (KeyValuePair<string, int[]> s in b.Soldiers)
        {
            Dictionary<string, object> row;
            SourceTables.Get("ArmyNatureData.cs").TryGetValue(string.Format("{0}_{1:d2}", s.Key, s.Value[0]), out row);
            int hp = SourceTables.Int(row, "hp");
            for (int i = 0; i < s.Value[1]; i++)
            {
                string id = "evp" + (f.SoldierType.Count + 1);
                f.SoldierType[id] = s.Key;
                attackers.Add(new Dictionary<string, object> { { "id", id }, { "type", s.Key }, { "hp", hp }, { "level", s.Value[0] } });
            }
        }
        // The base with the soldiers standing in it as the base lists them (before the fight begins:
        // during one, none stands there).
        List<object> defenders = new List<object>();
        foreach (KeyValuePair<string, object> kv in SoldiersInBase())
        {
            Dictionary<string, object> s = new Dictionary<string, object>((Dictionary<string, object>)kv.Value);
            s["id"] = kv.Key;
            defenders.Add(s);
        }
        Dictionary<string, object> own = DefenceSide(f, buildings, player.Nickname, GameData.Level(player.Exp));
        own["soldierList"] = defenders;
        fight = evpFight = f;
        evpChapter = chapter;
        evpStart = now;
        evpScores = Scores(buildings);
        send(TO_EVP, new List<object> { chapter, new Dictionary<string, object> { { "soldierList", attackers } }, own });
    }

    /// <summary>A repair of the base during a chapter: 100 gold more than the one before.</summary>
    [Message(MSG_EVP_REPAIR)]
    void RepairEvpBase(object data, int now)
    {
        if (evpFight == null || fight != evpFight)
        {
            Tip("不在太空堡垒战斗中");
            return;
        }
        int cost = (player.EvpRepairs + 1) * EvpRepairGold;
        if (player.Gold < cost)
        {
            send(TO_EVP_REPAIR, new List<object> { "fail" });
            return;
        }
        Pay(new[] { 0, 0, cost, 0 }, 0);
        player.EvpRepairs++;
        foreach (string id in new List<string>(evpFight.FullHp.Keys))
            evpFight.BuildingHp[id] = evpFight.FullHp[id];
        send(TO_EVP_REPAIR, new List<object> { "success" });
    }

    /// <summary>The player leaves the chapter during its fight: it stays to be fought.</summary>
    [Message(MSG_EVP_LEAVE)]
    void LeaveEvp(object data, int now)
    {
        if (evpFight != null && fight == evpFight)
            fight = null;
        evpFight = null;
        evpChapter = 0;
    }

    /// <summary>The end of a chapter's fight (message 7 while one runs): false when none runs.</summary>
    bool EndEvpFight(int now)
    {
        Fight f = evpFight;
        if (f == null || fight != f)
            return false;
        fight = null;
        evpFight = null;
        int chapter = evpChapter;
        evpChapter = 0;
        bool win = DestroyedPercent(f, evpScores) < 50 && f.Dead.Count == f.SoldierType.Count;
        if (win)
        {
            int[] r = EvpBases()[chapter].Resources;
            player.EvpChapter = chapter;
            player.EvpMax = Math.Max(player.EvpMax, chapter);
            AddInStorage(r[0], r[1], r[2], r[3]);
        }
        send(TO_EVP_END, new List<object> { win ? 1 : 0, now - evpStart });
        return true;
    }

    /// <summary>Each building's score in a fight, as the client counts it: its size times its
    /// level (FightLogic.GetBuildingScore), by the ids of DefenceSide.</summary>
    static Dictionary<string, int> Scores(List<Building> buildings)
    {
        Dictionary<string, int> scores = new Dictionary<string, int>();
        foreach (Building b in buildings)
        {
            GameData.BuildingRow row = b.Level > 0 ? GameData.Row(b.Type, b.Level) : null;
            if (row != null)
                scores["d" + b.Uid] = row.Size * b.Level;
        }
        return scores;
    }

    /// <summary>The percent of the score destroyed (buildings at no hit points).</summary>
    static int DestroyedPercent(Fight f, Dictionary<string, int> scores)
    {
        long total = 0, destroyed = 0;
        foreach (KeyValuePair<string, int> kv in scores)
        {
            total += kv.Value;
            int hp;
            if (f.BuildingHp.TryGetValue(kv.Key, out hp) && hp <= 0)
                destroyed += kv.Value;
        }
        return total == 0 ? 0 : (int)(destroyed * 100 / total);
    }
}
