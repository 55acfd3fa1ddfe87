// Game server stand-in: the alliances of the server (create, list, search, join, requests and their
// approval, view, members' titles, kick, modify, leave, dismiss, the application for president) and
// the answers that the client's AllianceDataStore reads: [uid, result code] or [uid, data]. What
// one member does is pushed to the other members online (their AllianceDataStore keeps a copy).
using System;
using System.Collections.Generic;

internal sealed partial class Alliance
{
    /// <summary>Mineral that founding an alliance costs (the price the client checks).</summary>
    public const int FoundingCost = 80000;
    /// <summary>Members an alliance holds (the stand-in's alliances do not level up).</summary>
    public const int MaxMembers = 30;
    /// <summary>The titles (AllianceConsts.AllianceTitle): a higher value is a higher rank.</summary>
    public const int TitleMember = 0, TitleAdvisor = 16, TitleVicePresident = 32, TitlePresident = 64;
    /// <summary>Vice presidents, and advisors, an alliance has at most (the member list shows n/2).</summary>
    public const int OfficersOfATitle = 2;

    public int Id;
    public string Name;
    public bool AcceptJoin;
    public bool NeedApprove;
    public int NeedJungong;
    public string Announcement;
    public string QQ;
    public readonly List<Player> Members = new List<Player>();
    /// <summary>Players who asked to join, waiting for an officer's answer, in the order they asked.</summary>
    public readonly List<Player> Requests = new List<Player>();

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
        d["number"] = QQ;
        return d;
    }

    /// <summary>The members by military merit, the higher first, in the order they came on equal
    /// merit: a member's rank is his place here.</summary>
    public List<Player> ByMerit()
    {
        List<Player> ranked = new List<Player>(Members);
        ranked.Sort((a, b) => b.Jungong != a.Jungong ? b.Jungong.CompareTo(a.Jungong) : Members.IndexOf(a).CompareTo(Members.IndexOf(b)));
        return ranked;
    }

    /// <summary>[uid, name, title, level, rank, military merit].</summary>
    public List<object> MemberRow(Player p)
    {
        return new List<object> { p.Uid, p.Nickname, p.Title, GameData.Level(p.Exp), ByMerit().IndexOf(p) + 1, p.Jungong };
    }

    /// <summary>[uid, name, level, military merit]: a request as the request list shows it.</summary>
    public static List<object> RequestRow(Player p)
    {
        return new List<object> { p.Uid, p.Nickname, GameData.Level(p.Exp), p.Jungong };
    }

    public int CountOf(int title)
    {
        int n = 0;
        foreach (Player p in Members)
            if (p.Title == title)
                n++;
        return n;
    }

    public Player President()
    {
        return Members.Find(p => p.Title == TitlePresident);
    }

    /// <summary>The alliance with its members, each row ending in [last seen, seconds offline]
    /// (0 while online).</summary>
    public Dictionary<string, object> Info(Func<Player, int> offlineSeconds)
    {
        Dictionary<string, object> d = Brief(0);
        d["id"] = Id;
        d["quarks"] = new Dictionary<string, object> { { "battle", 0 }, { "donate", 0 } };
        List<object> members = new List<object>();
        foreach (Player p in Members)
        {
            List<object> row = MemberRow(p);
            row.Add(new List<object> { p.LastSeen, offlineSeconds(p) });
            members.Add(row);
        }
        d["members"] = members;
        return d;
    }
}

internal sealed partial class Player
{
    /// <summary>When the player was last seen (at the home base or in an alliance call), for the
    /// time his fellow members see him offline.</summary>
    public int LastSeen;
}

internal sealed partial class GameSession
{
    const int C_USER_ALLIANCE_INFO = 2028;
    const int C_ALLIANCE_JOIN = 2012, C_ALLIANCE_DISMISS = 2013, C_ALLIANCE_LEAVE = 2014, C_ALLIANCE_KICK = 2015;
    const int C_ALLIANCE_APPOINT = 2016, C_ALLIANCE_APPROVE = 2017, C_ALLIANCE_DISAPPROVE = 2018, C_ALLIANCE_REQUESTS = 2019;
    const int C_ALLIANCE_MODIFY = 2022, C_ALLIANCE_VIEW = 2023, C_ALLIANCE_NEW_REQUEST = 2024, C_ALLIANCE_REQUEST_TREATED = 2029;
    const int C_ALLIANCE_VIEW_BY_ID = 2030, C_ALLIANCE_PRESIDENT_STATUS = 2105;
    /// <summary>Days the president is away before a member may apply to take his place.</summary>
    const int PresidentAwayDays = 3;

    Alliance OwnAlliance()
    {
        Alliance a;
        return player.LeagueId >= 0 && server.accounts.Alliances.TryGetValue(player.LeagueId, out a) ? a : null;
    }

    void SetAlliance(int leagueId, int title)
    {
        SetAlliance(player, leagueId, title);
    }

    /// <summary>A player's alliance and title, pushed to him when he is online.</summary>
    void SetAlliance(Player p, int leagueId, int title)
    {
        p.LeagueId = leagueId;
        p.Title = title;
        PushTo(p, C_USER_ALLIANCE_INFO, new List<object> { new Dictionary<string, object> { { "league_id", leagueId }, { "title", title } } });
    }

    int HelpersInAlliance()
    {
        Alliance a = OwnAlliance();
        return a == null ? 0 : a.Members.Count - 1;
    }

    /// <summary>The sessions open for a player (none while he is offline).</summary>
    List<GameSession> SessionsOf(Player p)
    {
        List<GameSession> found = new List<GameSession>();
        lock (server.sessions)
            foreach (GameSession s in server.sessions)
                if (s.player == p)
                    found.Add(s);
        return found;
    }

    /// <summary>A push to a player wherever he is online: [his uid, data].</summary>
    void PushTo(Player p, int pushId, object data)
    {
        foreach (GameSession s in SessionsOf(p))
            s.Push(pushId, new List<object> { p.Uid, data });
    }

    /// <summary>A push to the members of an alliance online (but one, when given).</summary>
    void PushToMembers(Alliance a, int pushId, object data, Player except = null)
    {
        foreach (Player p in new List<Player>(a.Members))
            if (p != except)
                PushTo(p, pushId, data);
    }

    void TipTo(Player p, string text)
    {
        foreach (GameSession s in SessionsOf(p))
            s.Tip(text);
    }

    void PushToOfficers(Alliance a, int pushId, object data, Player except = null)
    {
        foreach (Player p in new List<Player>(a.Members))
            if (p != except && p.Title != Alliance.TitleMember)
                PushTo(p, pushId, data);
    }

    int OfflineSeconds(Player p)
    {
        return SessionsOf(p).Count > 0 ? 0 : Math.Max(1, server.Now() - p.LastSeen);
    }

    [AtHomeBase]
    void SeenAtHome(int now)
    {
        player.LastSeen = now;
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
                WithdrawRequests(player);
            }
        }
        Push(2011, new List<object> { player.Uid, result });
        if (result == 1)
            PostTroopRequests(server.Now());
    }

    /// <summary>[alliance id]: the member row when joined (to the members too); -3 already in one,
    /// -8 no such alliance, -4 not taking members, -9 full, -10 too little military merit, 2 a
    /// request left for the officers (pushed to those online).</summary>
    void JoinAlliance(List<object> args)
    {
        int id = args.Count > 0 ? Convert.ToInt32(args[0]) : -1;
        object answer;
        Alliance a = null;
        lock (server.accounts)
        {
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
            {
                answer = 2;
                if (!a.Requests.Contains(player))
                {
                    a.Requests.Add(player);
                    PushToOfficers(a, C_ALLIANCE_NEW_REQUEST, Alliance.RequestRow(player));
                }
            }
            else
            {
                Enter(a, player);
                answer = null;
            }
        }
        string tip;
        if (answer != null && JoinTips.TryGetValue(Convert.ToInt32(answer), out tip))
            Tip(tip);
        if (answer != null)
            Push(C_ALLIANCE_JOIN, new List<object> { player.Uid, answer });
        else
            PostTroopRequests(server.Now());
    }

    static readonly Dictionary<int, string> JoinTips = new Dictionary<int, string>
    {
        { -3, "已经加入了联盟" }, { -8, "联盟不存在" }, { -4, "该联盟不允许加入" }, { -9, "联盟成员已满" },
        { -10, "军功不足，不能加入该联盟" }, { 2, "申请已发送，请等待批准" },
    };

    /// <summary>A player becomes a member: his own client fetches the alliance, the members online
    /// add his row; his requests to other alliances are withdrawn.</summary>
    void Enter(Alliance a, Player p)
    {
        a.Requests.Remove(p);
        WithdrawRequests(p);
        a.Members.Add(p);
        SetAlliance(p, a.Id, Alliance.TitleMember);
        PushToMembers(a, C_ALLIANCE_JOIN, a.MemberRow(p));
    }

    /// <summary>A player's requests leave every alliance; their officers online drop them.</summary>
    void WithdrawRequests(Player p)
    {
        foreach (Alliance other in server.accounts.Alliances.Values)
            if (other.Requests.Remove(p))
                PushToOfficers(other, C_ALLIANCE_REQUEST_TREATED, new List<object> { p.Uid });
    }

    /// <summary>The request of an applicant (by uid) to the officer's alliance, or null (with a
    /// code to the officer) when there is none or he may not answer it.</summary>
    Player Request(List<object> args, int pushId, out Alliance a)
    {
        a = OwnAlliance();
        string uid = Convert.ToString(args.Count > 0 ? args[0] : string.Empty);
        Player applicant = a == null || player.Title == Alliance.TitleMember ? null : a.Requests.Find(p => p.Uid.ToString() == uid);
        if (applicant == null)
            Push(pushId, new List<object> { player.Uid, -12 });
        return applicant;
    }

    /// <summary>[applicant uid]: an officer lets him in: 1 (the members get his row, the other
    /// officers drop the request); -12 no such request (or no longer: he is in an alliance, which
    /// drops it), -9 the alliance is full.</summary>
    [Call(2017)]
    void ApproveRequest(List<object> args, int now)
    {
        int result = 1;
        lock (server.accounts)
        {
            Alliance a;
            Player applicant = Request(args, C_ALLIANCE_APPROVE, out a);
            if (applicant == null)
                return;
            a.Requests.Remove(applicant);
            PushToOfficers(a, C_ALLIANCE_REQUEST_TREATED, new List<object> { applicant.Uid }, player);
            if (applicant.LeagueId >= 0)
                result = -12;
            else if (a.Members.Count >= Alliance.MaxMembers)
                result = -9;
            else
                Enter(a, applicant);
            Push(C_ALLIANCE_APPROVE, new List<object> { player.Uid, result });
            if (result == 1)
                TipTo(applicant, string.Format("你已加入联盟【{0}】", a.Name));
        }
        if (result == 1)
            PostTroopRequests(now);
        else
            Tip(result == -9 ? "联盟成员已满" : "对方已加入其他联盟");
    }

    /// <summary>[applicant uid]: an officer turns him away: 1 (the other officers drop the request,
    /// the applicant is told when online); -12 no such request.</summary>
    [Call(2018)]
    void RefuseRequest(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a;
            Player applicant = Request(args, C_ALLIANCE_DISAPPROVE, out a);
            if (applicant == null)
                return;
            a.Requests.Remove(applicant);
            PushToOfficers(a, C_ALLIANCE_REQUEST_TREATED, new List<object> { applicant.Uid }, player);
            Push(C_ALLIANCE_DISAPPROVE, new List<object> { player.Uid, 1 });
            TipTo(applicant, string.Format("联盟【{0}】拒绝了你的申请", a.Name));
        }
    }

    /// <summary>The alliance and its members; to an officer also its requests (the client asks for
    /// no list of them: they come with the alliance and one by one as players ask).</summary>
    void ViewAlliance()
    {
        player.LastSeen = server.Now();
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            Push(C_ALLIANCE_VIEW, new List<object> { player.Uid, a == null ? (object)(-1) : a.Info(OfflineSeconds) });
            if (a != null && player.Title != Alliance.TitleMember)
                Push(C_ALLIANCE_REQUESTS, new List<object> { player.Uid, a.Requests.ConvertAll(p => (object)Alliance.RequestRow(p)) });
        }
    }

    /// <summary>[alliance id]: another alliance as the ranking's detail shows it.</summary>
    [Call(2027)]
    void ViewAllianceById(List<object> args, int now)
    {
        int id = args.Count > 0 ? Convert.ToInt32(args[0]) : -1;
        lock (server.accounts)
        {
            Alliance a;
            Push(C_ALLIANCE_VIEW_BY_ID, new List<object> { player.Uid, server.accounts.Alliances.TryGetValue(id, out a) ? a.Info(OfflineSeconds) : (object)(-8) });
        }
    }

    /// <summary>Who of the alliance is online: the client reads no answer to this call (RpcDispatch
    /// has no handler for such a list); the members' rows of 2023 carry it, so it is only taken.</summary>
    [Call(2010)]
    void OnlineMembers(List<object> args, int now)
    {
        player.LastSeen = now;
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

    /// <summary>[member uid]: an officer puts a member of lower title out: every member online
    /// (the one put out too) gets {uid, nick_name}; -1 to the officer when he may not.</summary>
    [Call(2015)]
    void KickMember(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            string uid = Convert.ToString(args.Count > 0 ? args[0] : string.Empty);
            Player target = a == null ? null : a.Members.Find(p => p.Uid.ToString() == uid);
            if (target == null || target == player || !MayKick(player.Title, target.Title))
            {
                Push(C_ALLIANCE_KICK, new List<object> { player.Uid, -1 });
                Tip("无权踢出该成员");
                return;
            }
            Dictionary<string, object> who = new Dictionary<string, object> { { "uid", target.Uid }, { "nick_name", target.Nickname } };
            PushToMembers(a, C_ALLIANCE_KICK, who);
            a.Members.Remove(target);
            SetAlliance(target, -1, Alliance.TitleMember);
            DropDonations(a, target);
        }
    }

    /// <summary>The president puts out anyone, a vice president advisors and members, an advisor
    /// members (AllianceMemberItem.RefreshPermission).</summary>
    static bool MayKick(int title, int target)
    {
        if (title == Alliance.TitlePresident)
            return true;
        if (title == Alliance.TitleVicePresident)
            return target == Alliance.TitleAdvisor || target == Alliance.TitleMember;
        return title == Alliance.TitleAdvisor && target == Alliance.TitleMember;
    }

    /// <summary>[member uid, title]: the president gives any title (making another president
    /// makes him a member), a vice president makes advisors and members of those below him; at most
    /// two of each officer title. Every member online gets [uid, name, [[uid, name, title], ...]]
    /// of the titles changed; -1 to the one who may not.</summary>
    [Call(2016)]
    void AppointMember(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            string uid = Convert.ToString(args.Count > 0 ? args[0] : string.Empty);
            int title = args.Count > 1 ? Convert.ToInt32(args[1]) : -1;
            Player target = a == null ? null : a.Members.Find(p => p.Uid.ToString() == uid);
            bool known = title == Alliance.TitleMember || title == Alliance.TitleAdvisor || title == Alliance.TitleVicePresident || title == Alliance.TitlePresident;
            bool allowed = target != null && target != player && known && target.Title != title &&
                (player.Title == Alliance.TitlePresident ||
                 player.Title == Alliance.TitleVicePresident && target.Title < Alliance.TitleVicePresident && title < Alliance.TitleVicePresident);
            bool room = title == Alliance.TitleMember || title == Alliance.TitlePresident || a.CountOf(title) < Alliance.OfficersOfATitle;
            if (!allowed || !room)
            {
                Push(C_ALLIANCE_APPOINT, new List<object> { player.Uid, -1 });
                Tip(allowed ? "该职位人数已满" : "无权任命该成员");
                return;
            }
            List<Player> changed = new List<Player> { target };
            if (title == Alliance.TitlePresident)
                changed.Add(player);
            target.Title = title;
            if (title == Alliance.TitlePresident)
                player.Title = Alliance.TitleMember;
            PushTitles(a, changed);
        }
    }

    /// <summary>The titles changed, to every member online.</summary>
    void PushTitles(Alliance a, List<Player> changed)
    {
        List<object> rows = changed.ConvertAll(p => (object)new List<object> { p.Uid, p.Nickname, p.Title });
        PushToMembers(a, C_ALLIANCE_APPOINT, new List<object> { player.Uid, player.Nickname, rows });
    }

    /// <summary>[accept join, need approval, military merit needed, announcement, qq]: the
    /// president changes the alliance: 1, or -1 when he is not the president.</summary>
    [Call(2022)]
    void ModifyAlliance(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null || player.Title != Alliance.TitlePresident)
            {
                Push(C_ALLIANCE_MODIFY, new List<object> { player.Uid, -1 });
                return;
            }
            a.AcceptJoin = Convert.ToBoolean(args[0]);
            a.NeedApprove = Convert.ToBoolean(args[1]);
            a.NeedJungong = Math.Max(0, Convert.ToInt32(args[2]));
            a.Announcement = Convert.ToString(args[3]);
            a.QQ = Convert.ToString(args[4]);
        }
        Push(C_ALLIANCE_MODIFY, new List<object> { player.Uid, 1 });
    }

    /// <summary>Whether a member may apply to be president: the president has been away (offline)
    /// for PresidentAwayDays.</summary>
    bool MayApplyForPresident(Alliance a)
    {
        Player president = a == null ? null : a.President();
        return president != null && president != player && OfflineSeconds(president) >= PresidentAwayDays * 86400;
    }

    /// <summary>Whether the player may apply to be president (a bare bool).</summary>
    [Call(2029)]
    void PresidentApplyStatus(List<object> args, int now)
    {
        player.LastSeen = now;
        lock (server.accounts)
            Push(C_ALLIANCE_PRESIDENT_STATUS, MayApplyForPresident(OwnAlliance()));
    }

    /// <summary>A member takes the place of a president away for PresidentAwayDays, who becomes
    /// a member: the titles to every member online; a tip when he may not.</summary>
    [Call(2028)]
    void ApplyForPresident(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (!MayApplyForPresident(a))
            {
                Tip(string.Format("会长离线超过{0}天才能申请", PresidentAwayDays));
                Push(C_ALLIANCE_PRESIDENT_STATUS, false);
                return;
            }
            Player president = a.President();
            president.Title = Alliance.TitleMember;
            player.Title = Alliance.TitlePresident;
            PushTitles(a, new List<Player> { player, president });
            Push(C_ALLIANCE_PRESIDENT_STATUS, false);
        }
    }

    /// <summary>A member other than the president leaves: 1 to him, {uid, nick_name} to the members
    /// online; -1 for the president (he dismisses) or one in no alliance.</summary>
    void LeaveAlliance()
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null || player.Title == Alliance.TitlePresident)
            {
                Push(C_ALLIANCE_LEAVE, new List<object> { player.Uid, -1 });
                return;
            }
            a.Members.Remove(player);
            SetAlliance(-1, Alliance.TitleMember);
            DropDonations(a, player);
            PushToMembers(a, C_ALLIANCE_LEAVE, new Dictionary<string, object> { { "uid", player.Uid }, { "nick_name", player.Nickname } });
        }
        Push(C_ALLIANCE_LEAVE, new List<object> { player.Uid, 1 });
    }

    /// <summary>The president dissolves the alliance; its members are left without one (told when
    /// online), its requests dropped.</summary>
    void DismissAlliance()
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null || player.Title != Alliance.TitlePresident)
                return;
            server.accounts.Alliances.Remove(a.Id);
            a.Requests.Clear();
            foreach (Player p in a.Members)
            {
                SetAlliance(p, -1, Alliance.TitleMember);
                PushTo(p, C_ALLIANCE_DISMISS, 1);
            }
        }
    }
}
