// Game server stand-in: the rankings other than the arena (Ranking's lists, asked by [first place,
// how many]) and the visit of another base (VisitCtrl). Players rank by military merit, by gold
// spent and by money paid (none: the store platform's stand-in never completes a payment), in the
// order they came on equal amounts; alliances by their quarks (none earned yet: in order of
// founding). The prizes of the top places are the client's own table; the server adds none.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    static int[] Page(List<object> args)
    {
        int start = Math.Max(1, args.Count > 0 ? Convert.ToInt32(args[0]) : 1);
        int count = Math.Max(1, args.Count > 1 ? Convert.ToInt32(args[1]) : 10);
        return new[] { start, count };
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
            rows.Add(new List<object> { p.Uid.ToString(), p.Nickname, p.Jungong, p.LeagueId >= 0 ? p.LeagueId.ToString() : string.Empty, string.Empty, new List<object>() });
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
    /// a row [id, name, level, members, quarks].</summary>
    void AllianceRanking(List<object> args)
    {
        int[] page = Page(args);
        List<Alliance> all = new List<Alliance>(server.accounts.Alliances.Values);
        Alliance own = OwnAlliance();
        List<object> rows = new List<object>();
        for (int i = page[0] - 1; i < all.Count && i < page[0] - 1 + page[1]; i++)
            rows.Add(new List<object> { all[i].Id.ToString(), all[i].Name, 1, all[i].Members.Count, 0 });
        Push(1022, new List<object> { new List<object>
        {
            own == null ? string.Empty : own.Id.ToString(), own == null ? string.Empty : own.Name, 0, own == null ? 0 : all.IndexOf(own) + 1,
            rows, page[0], all.Count,
        } });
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
        side["vip_level"] = 0;
        Push(1027, new List<object> { side });
    }
}
