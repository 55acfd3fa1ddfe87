// Game server stand-in: the rankings other than the arena (Ranking's lists, asked by [first place,
// how many]), the hall of fame (FamouseMan: four lists that come as login activities 8, 20, 22 and
// 23) and the visit of another base (VisitCtrl). Players rank by military merit, by gold spent, by
// money paid (none: the store platform's stand-in never completes a payment) and by fighting power
// (the client's own scores of soldiers and armed weapons, src/ArmyScoreData.cs and
// src/WeaponScoreData.cs), in the order they came on equal amounts; alliances by their quarks (none
// earned yet: in order of founding). The prizes of the military board's top places are the gold of
// the client's own table (src/MilitaryRankPrizeData.cs, the rewardMap's gold), each a row's prize
// [item "gold" (the picture table's gold row, whose icon the board shows), amount].
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

internal sealed partial class GameSession
{
    static int[] Page(List<object> args)
    {
        int start = Math.Max(1, args.Count > 0 ? Convert.ToInt32(args[0]) : 1);
        int count = Math.Max(1, args.Count > 1 ? Convert.ToInt32(args[1]) : 10);
        return new[] { start, count };
    }

    static readonly Regex PrizeRow = new Regex(@"\{\s*(\d+)\s*,\s*new Dictionary<object, object>\(\)\s*\{\s*\{\s*""rewardMap""\s*,\s*new object\[\]\s*\{([^}]*)\}");
    static Dictionary<int, int> prizeGold;

    /// <summary>The prizes of a place of the military board: [["gold", amount]] for a place of
    /// the prize table, none for the others.</summary>
    static List<object> MilitaryPrize(int place)
    {
        lock (PrizeRow)
        {
            if (prizeGold == null)
            {
                prizeGold = new Dictionary<int, int>();
                string path = GameData.SourceFile("MilitaryRankPrizeData.cs");
                foreach (Match m in PrizeRow.Matches(path == null ? string.Empty : File.ReadAllText(path)))
                    prizeGold[int.Parse(m.Groups[1].Value)] = int.Parse(m.Groups[2].Value.Split(',')[2].Trim());
            }
        }
        int gold;
        return prizeGold.TryGetValue(place, out gold) && gold > 0 ? new List<object> { new List<object> { "gold", gold } } : new List<object>();
    }

    /// <summary>[[own merit, own place, rows from the first place asked, first place, players]], a
    /// row [uid, nickname, merit, alliance id, alliance icon, prizes].</summary>
    void MilitaryRanking(List<object> args)
    {
        int[] page = Page(args);
        List<Player> all = server.accounts.AllPlayers();
        List<Player> ranked = new List<Player>(all);
        ranked.Sort((a, b) => b.Jungong != a.Jungong ? b.Jungong.CompareTo(a.Jungong) : all.IndexOf(a).CompareTo(all.IndexOf(b)));
        List<object> rows = new List<object>();
        for (int i = page[0] - 1; i < ranked.Count && i < page[0] - 1 + page[1]; i++)
        {
            Player p = ranked[i];
            rows.Add(new List<object> { p.Uid.ToString(), p.Nickname, p.Jungong, p.LeagueId >= 0 ? p.LeagueId.ToString() : string.Empty, string.Empty, MilitaryPrize(i + 1) });
        }
        Push(1021, new List<object> { new List<object> { player.Jungong, ranked.IndexOf(player) + 1, rows, page[0], ranked.Count } });
    }

    /// <summary>Players by gold spent (1023) or money paid (1042): [[own alliance id, its name, own
    /// amount, own place, rows, first place, players]], a row [uid, nickname, level, amount,
    /// alliance id, alliance name].</summary>
    void AmountRanking(List<object> args, int pushId, Func<Player, int> amount)
    {
        int[] page = Page(args);
        List<Player> all = server.accounts.AllPlayers();
        List<Player> ranked = new List<Player>(all);
        ranked.Sort((a, b) => amount(b) != amount(a) ? amount(b).CompareTo(amount(a)) : all.IndexOf(a).CompareTo(all.IndexOf(b)));
        List<object> rows = new List<object>();
        for (int i = page[0] - 1; i < ranked.Count && i < page[0] - 1 + page[1]; i++)
        {
            Player p = ranked[i];
            Alliance a;
            server.accounts.Alliances.TryGetValue(p.LeagueId, out a);
            rows.Add(new List<object> { p.Uid.ToString(), p.Nickname, GameData.Level(p.Exp), amount(p), a == null ? string.Empty : a.Id.ToString(), a == null ? string.Empty : a.Name });
        }
        Alliance own = OwnAlliance();
        Push(pushId, new List<object> { new List<object>
        {
            own == null ? string.Empty : own.Id.ToString(), own == null ? string.Empty : own.Name, amount(player), ranked.IndexOf(player) + 1,
            rows, page[0], ranked.Count,
        } });
    }

    /// <summary>[[own alliance id, its name, its quarks, its place, rows, first place, alliances]],
    /// a row [id, name, level, members, quarks]; [[]] while there is no alliance (the client's "no
    /// data").</summary>
    void AllianceRanking(List<object> args)
    {
        int[] page = Page(args);
        List<object> board;
        lock (server.accounts)
        {
            List<Alliance> all = new List<Alliance>(server.accounts.Alliances.Values);
            Alliance own = OwnAlliance();
            List<object> rows = new List<object>();
            for (int i = page[0] - 1; i < all.Count && i < page[0] - 1 + page[1]; i++)
                rows.Add(new List<object> { all[i].Id.ToString(), all[i].Name, 1, all[i].Members.Count, 0 });
            board = all.Count == 0 ? new List<object>() : new List<object>
            {
                own == null ? string.Empty : own.Id.ToString(), own == null ? string.Empty : own.Name, 0, own == null ? 0 : all.IndexOf(own) + 1,
                rows, page[0], all.Count,
            };
        }
        Push(1022, new List<object> { board });
    }

    // ---------------------------------------------------------------- hall of fame

    /// <summary>Places a list of the hall of fame shows.</summary>
    const int FamePlaces = 10;

    /// <summary>The players by a figure, the higher first, in the order they came on equal figures.</summary>
    List<Player> RankedBy(Func<Player, int> figure)
    {
        List<Player> all = server.accounts.AllPlayers();
        List<Player> ranked = new List<Player>(all);
        ranked.Sort((a, b) => figure(b) != figure(a) ? figure(b).CompareTo(figure(a)) : all.IndexOf(a).CompareTo(all.IndexOf(b)));
        return ranked;
    }

    /// <summary>The data of a hall of fame list: its text, the player's place (0 when not listed)
    /// and the first places' rows.</summary>
    Dictionary<string, object> FameList(string desc, List<Player> ranked, Func<Player, List<object>> row)
    {
        List<object> rows = new List<object>();
        for (int i = 0; i < ranked.Count && i < FamePlaces; i++)
            rows.Add(row(ranked[i]));
        int place = ranked.IndexOf(player) + 1;
        return new Dictionary<string, object> { { "desc", desc }, { "my_rank", place <= FamePlaces ? place : 0 }, { "rank_info", rows } };
    }

    /// <summary>The hall of fame's lists: military merit (8), fighting power (20), the arena in its
    /// order (22, Arena.cs's ranking) and money paid (23), each
    /// [uid, figure, nickname] ([uid, nickname] for the arena).</summary>
    [Activity]
    void HallOfFame(Dictionary<string, object> list, int now)
    {
        List<Player> arena;
        lock (ArenaLock)
            arena = ArenaOrder();
        list["8"] = ActivityEntry(now, 21, "军功榜", "军衔提升：按军功排名", FameList("按军功排名，军功越高排名越前",
            RankedBy(p => p.Jungong), p => new List<object> { p.Uid, p.Jungong, p.Nickname }));
        list["20"] = ActivityEntry(now, 22, "战神榜", "按战斗力排名", FameList("按战斗力排名：士兵和已装备武器的战斗力之和",
            RankedBy(FightingPower), p => new List<object> { p.Uid, FightingPower(p), p.Nickname }));
        list["22"] = ActivityEntry(now, 23, "竞技场霸主", "竞技场排名", FameList("竞技场排名",
            arena, p => new List<object> { p.Uid, p.Nickname }));
        list["23"] = ActivityEntry(now, 24, "土豪集结号", "按充值排名", FameList("按充值金额排名",
            RankedBy(p => p.ChargedAmount), p => new List<object> { p.Uid, p.ChargedAmount, p.Nickname }));
    }

    static readonly Regex ScoreRow = new Regex(@"""(\w+_\d\d)"",\s*new Dictionary<(?:System\.)?[Oo]bject,\s*(?:System\.)?[Oo]bject>\(\)\s*\{\s*\{\s*""score"",\s*(\d+)\s*\}");
    static Dictionary<string, int> armyScores, weaponScores;

    static Dictionary<string, int> Scores(string file)
    {
        Dictionary<string, int> scores = new Dictionary<string, int>();
        string path = GameData.SourceFile(file);
        foreach (Match m in ScoreRow.Matches(path == null ? string.Empty : File.ReadAllText(path)))
            scores[m.Groups[1].Value] = int.Parse(m.Groups[2].Value);
        return scores;
    }

    /// <summary>Fighting power as FamouseMan counts it: each soldier's score at its type's level
    /// (level 1 at least) and each armed weapon's score by its quality and level.</summary>
    static int FightingPower(Player p)
    {
        lock (ScoreRow)
        {
            if (armyScores == null)
            {
                armyScores = Scores("ArmyScoreData.cs");
                weaponScores = Scores("WeaponScoreData.cs");
            }
        }
        int power = 0, score;
        foreach (KeyValuePair<string, int> kv in p.Army)
        {
            int level;
            p.SoldierLevels.TryGetValue(kv.Key, out level);
            if (armyScores.TryGetValue(string.Format("{0}_{1:d2}", kv.Key, Math.Max(1, level)), out score))
                power += score * kv.Value;
        }
        foreach (WeaponPart w in p.WeaponParts.Values)
        {
            GameData.WeaponRow row = w.Armed ? GameData.Weapons().Find(r => r.Type == w.Type && r.Level == w.Level) : null;
            if (row != null && weaponScores.TryGetValue(string.Format("{0}_{1:d2}", row.Quality, w.Level), out score))
                power += score;
        }
        return power;
    }

    /// <summary>[uid]: another player's base as VisitCtrl shows it, or one generated for an id
    /// that is no player (as for an attack).</summary>
    void VisitHome(List<object> args)
    {
        string id = Convert.ToString(args[0]);
        Player other = server.accounts.AllPlayers().Find(p => p.Uid.ToString() == id);
        Fight look = new Fight();
        Dictionary<string, object> side;
        if (other != null)
            lock (other)
                side = DefenceSide(look, new List<Building>(other.Buildings.Values), other.Nickname, GameData.Level(other.Exp));
        else
            side = DefenceSide(look, GeneratedBase(Seed(id), 3 * GameData.Level(player.Exp)), "指挥官" + id, GameData.Level(player.Exp));
        side["jungong"] = other == null ? 0 : other.Jungong;
        side["vip_level"] = other == null ? 0 : other.VipLevel();
        Push(1027, new List<object> { side });
    }
}
