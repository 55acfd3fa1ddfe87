// Game server stand-in: the alliances of the server (create, list, search, join, view, leave,
// dismiss) and the answers that the client's AllianceDataStore reads: [uid, result code] or
// [uid, data].
using System;
using System.Collections.Generic;

internal sealed class Alliance
{
    /// <summary>Mineral that founding an alliance costs (the price the client checks).</summary>
    public const int FoundingCost = 80000;
    /// <summary>Members an alliance holds (the stand-in's alliances do not level up).</summary>
    public const int MaxMembers = 30;
    public const int TitleMember = 0, TitlePresident = 64;

    public int Id;
    public string Name;
    public bool AcceptJoin;
    public bool NeedApprove;
    public int NeedJungong;
    public string Announcement;
    public string QQ;
    public readonly List<Player> Members = new List<Player>();

    public Dictionary<string, object> Brief(int rank)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["name"] = Name;
        d["member_amount"] = Members.Count;
        d["max_amount"] = MaxMembers;
        d["need_jungong"] = NeedJungong;
        d["title"] = Announcement;
        d["quarks"] = 0;
        d["next_level_quarks"] = 0;
        d["need_approve"] = NeedApprove;
        d["accept_join"] = AcceptJoin;
        d["level"] = 1;
        d["alliance_top"] = rank;
        return d;
    }

    /// <summary>[uid, name, title, level, rank, military merit].</summary>
    public static List<object> MemberRow(Player p)
    {
        return new List<object> { p.Uid, p.Nickname, p.Title, GameData.Level(p.Exp), 0, p.Jungong };
    }

    public Dictionary<string, object> Info()
    {
        Dictionary<string, object> d = Brief(0);
        d["id"] = Id;
        d["quarks"] = new Dictionary<string, object> { { "battle", 0 }, { "donate", 0 } };
        d["number"] = QQ;
        List<object> members = new List<object>();
        foreach (Player p in Members)
            members.Add(MemberRow(p));
        d["members"] = members;
        return d;
    }
}

internal sealed partial class GameSession
{
    const int C_USER_ALLIANCE_INFO = 2028;

    Alliance OwnAlliance()
    {
        Alliance a;
        return player.LeagueId >= 0 && server.accounts.Alliances.TryGetValue(player.LeagueId, out a) ? a : null;
    }

    void SetAlliance(int leagueId, int title)
    {
        player.LeagueId = leagueId;
        player.Title = title;
        Push(C_USER_ALLIANCE_INFO, new List<object> { new Dictionary<string, object> { { "league_id", leagueId }, { "title", title } } });
    }

    int HelpersInAlliance()
    {
        Alliance a = OwnAlliance();
        return a == null ? 0 : a.Members.Count - 1;
    }

    /// <summary>[name, accept join, need approval, military merit needed, announcement, "", qq]:
    /// 1 founded, -3 already in an alliance, -4 short of mineral, -5 name taken or empty.</summary>
    void CreateAlliance(List<object> args)
    {
        string name = Convert.ToString(args[0]).Trim();
        int result = 1;
        lock (server.accounts)
        {
            foreach (Alliance other in server.accounts.Alliances.Values)
                if (other.Name == name)
                    result = -5;
            if (name.Length == 0)
                result = -5;
            if (player.Mineral < Alliance.FoundingCost)
                result = -4;
            if (OwnAlliance() != null)
                result = -3;
            if (result == 1)
            {
                Alliance a = new Alliance
                {
                    Id = server.accounts.NextAllianceId++, Name = name, AcceptJoin = Convert.ToInt32(args[1]) != 0,
                    NeedApprove = Convert.ToInt32(args[2]) != 0, NeedJungong = Convert.ToInt32(args[3]),
                    Announcement = Convert.ToString(args[4]), QQ = args.Count > 6 ? Convert.ToString(args[6]) : string.Empty,
                };
                a.Members.Add(player);
                server.accounts.Alliances[a.Id] = a;
                player.Mineral -= Alliance.FoundingCost;
                PushChange(-Alliance.FoundingCost, 0, 0, 0);
                SetAlliance(a.Id, Alliance.TitlePresident);
            }
        }
        Push(2011, new List<object> { player.Uid, result });
    }

    /// <summary>[alliance id]: the member row when joined; -3 already in one, -8 no such alliance,
    /// -4 not taking members, -9 full, -10 too little military merit, 2 a request left for approval
    /// (the stand-in keeps no requests, so it is only answered).</summary>
    void JoinAlliance(List<object> args)
    {
        int id = args.Count > 0 ? Convert.ToInt32(args[0]) : -1;
        object answer;
        lock (server.accounts)
        {
            Alliance a;
            if (OwnAlliance() != null)
                answer = -3;
            else if (!server.accounts.Alliances.TryGetValue(id, out a))
                answer = -8;
            else if (!a.AcceptJoin)
                answer = -4;
            else if (a.Members.Count >= Alliance.MaxMembers)
                answer = -9;
            else if (player.Jungong < a.NeedJungong)
                answer = -10;
            else if (a.NeedApprove)
                answer = 2;
            else
            {
                a.Members.Add(player);
                SetAlliance(a.Id, Alliance.TitleMember);
                answer = Alliance.MemberRow(player);
            }
        }
        Push(2012, new List<object> { player.Uid, answer });
    }

    void ViewAlliance()
    {
        Alliance a = OwnAlliance();
        Push(2023, new List<object> { player.Uid, a == null ? (object)(-1) : a.Info() });
    }

    /// <summary>Alliances whose name holds the text, at most n, by id: {id: brief}.</summary>
    Dictionary<string, object> AllianceBriefs(string text, int n)
    {
        Dictionary<string, object> found = new Dictionary<string, object>();
        lock (server.accounts)
        {
            int rank = 0;
            foreach (Alliance a in server.accounts.Alliances.Values)
            {
                rank++;
                if (found.Count < n && a.Name.Contains(text))
                    found[a.Id.ToString()] = a.Brief(rank);
            }
        }
        return found;
    }

    void LeaveAlliance()
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null || player.Title == Alliance.TitlePresident)
            {
                Push(2014, new List<object> { player.Uid, -1 });
                return;
            }
            a.Members.Remove(player);
            SetAlliance(-1, Alliance.TitleMember);
        }
        Push(2014, new List<object> { player.Uid, 1 });
    }

    /// <summary>The president dissolves the alliance; its members are left without one.</summary>
    void DismissAlliance()
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null || player.Title != Alliance.TitlePresident)
                return;
            server.accounts.Alliances.Remove(a.Id);
            foreach (Player p in a.Members)
            {
                p.LeagueId = -1;
                p.Title = Alliance.TitleMember;
            }
            SetAlliance(-1, Alliance.TitleMember);
        }
        Push(2013, new List<object> { player.Uid, 1 });
    }
}
