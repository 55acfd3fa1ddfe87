// Game server stand-in: what the members of an alliance do together. The daily check-in
// (AllianceCheckin: who checked in today, four packages that open as more members check in, each
// picked once a day by each member) and the troops members give each other: every member asks for
// troops in the alliance channel of the chat (a message carrying the piece #<JieBing;uid|population>#
// that the client shows with DonateTroops), others give soldiers of their army from the chat's
// donation list (call 2041), which walk into the receiver's base (push 1040) and are his. Each
// member online learns a request's progress with it and when troops are given (push 1046: the
// population received, and what he gave that member, for the chat's n/5).
// The game's data has no table of check-in packages nor a capacity of the alliance station, so
// the figures below are the stand-in's own; the packages' rewards are rows of the client's reward
// table (src/LoginRewardDataRows.cs).
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed partial class Alliance
{
    /// <summary>The day (local yyyymmdd) of the check-ins below; who checked in, in order; the
    /// packages each member picked that day.</summary>
    public int CheckinDay;
    public readonly List<Player> CheckedIn = new List<Player>();
    public readonly Dictionary<Player, HashSet<int>> Picked = new Dictionary<Player, HashSet<int>>();
    /// <summary>Population each member received, and what each giver gave each receiver.</summary>
    public readonly Dictionary<Player, int> Received = new Dictionary<Player, int>();
    public readonly Dictionary<KeyValuePair<Player, Player>, int> Given = new Dictionary<KeyValuePair<Player, Player>, int>();

    /// <summary>Packages 1 to 4: [members checked in that open it, reward id].</summary>
    public static readonly int[][] CheckinPackages = { new[] { 2, 57 }, new[] { 5, 60 }, new[] { 10, 65 }, new[] { 20, 68 } };

    /// <summary>A new day starts the check-in over.</summary>
    public void SettleDay(int day)
    {
        if (CheckinDay == day)
            return;
        CheckinDay = day;
        CheckedIn.Clear();
        Picked.Clear();
    }

    /// <summary>The highest package the check-ins open (0 none).</summary>
    public int RewardLevel()
    {
        int level = 0;
        for (int i = 0; i < CheckinPackages.Length; i++)
            if (CheckedIn.Count >= CheckinPackages[i][0])
                level = i + 1;
        return level;
    }
}

internal sealed partial class GameSession
{
    const int C_CHECKIN_DONE = 2025, C_CHECKIN_PICKED = 2026, C_CHECKIN_INFO = 2027, C_NEW_DONATE_SOLDIER = 1040, C_TROOPS_GIVEN = 1046;
    /// <summary>Population a member asks for, for each level of his alliance station, and the
    /// soldiers one member gives another at most (DonateTroopListWnd shows n/5).</summary>
    const int TroopRequestPerStationLevel = 10, MostGivenToOne = 5;
    const int ChatAllianceChannel = 1;

    static int Day(int now)
    {
        DateTime d = DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().DateTime;
        return d.Year * 10000 + d.Month * 100 + d.Day;
    }

    /// <summary>[checked in, names checked in, package level open, packages picked, {package:
    /// [members needed, [reward id]]}] as p sees it.</summary>
    List<object> CheckinInfo(Alliance a, Player p)
    {
        Dictionary<string, object> packages = new Dictionary<string, object>();
        for (int i = 0; i < Alliance.CheckinPackages.Length; i++)
            packages[(i + 1).ToString()] = new List<object> { Alliance.CheckinPackages[i][0], new List<object> { Alliance.CheckinPackages[i][1] } };
        HashSet<int> picked;
        a.Picked.TryGetValue(p, out picked);
        return new List<object>
        {
            a.CheckedIn.Contains(p), a.CheckedIn.ConvertAll(m => (object)m.Nickname), a.RewardLevel(),
            picked == null ? new List<object>() : new List<object>(new List<int>(picked).ConvertAll(i => (object)i)), packages,
        };
    }

    [Call(2026)]
    void GetCheckinInfo(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null)
            {
                Push(C_CHECKIN_INFO, new List<object> { player.Uid, -1 });
                return;
            }
            a.SettleDay(Day(now));
            Push(C_CHECKIN_INFO, new List<object> { player.Uid, CheckinInfo(a, player) });
        }
    }

    /// <summary>Checks in once a day: 1; -1 in no alliance, -2 checked in already. The others see
    /// the new list when they next ask for it (the client asks on opening the check-in).</summary>
    [Call(2024)]
    void CheckIn(List<object> args, int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a != null)
                a.SettleDay(Day(now));
            int result = a == null ? -1 : a.CheckedIn.Contains(player) ? -2 : 1;
            if (result == -2)
                Tip("今天已经签到");
            if (result == 1)
                a.CheckedIn.Add(player);
            Push(C_CHECKIN_DONE, new List<object> { player.Uid, result });
        }
    }

    /// <summary>[package]: the package's reward once a day when the check-ins open it:
    /// [uid, 1, [reward id]]; -1 when it is not open or picked already.</summary>
    [Call(2025)]
    void PickCheckinPackage(List<object> args, int now)
    {
        int package = args.Count > 0 ? Convert.ToInt32(args[0]) : 0;
        int reward = 0;
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a != null)
                a.SettleDay(Day(now));
            HashSet<int> picked = null;
            if (a != null && !a.Picked.TryGetValue(player, out picked))
                a.Picked[player] = picked = new HashSet<int>();
            if (a != null && package >= 1 && package <= a.RewardLevel() && picked.Add(package))
                reward = Alliance.CheckinPackages[package - 1][1];
        }
        if (reward == 0)
        {
            Tip("该礼包不能领取");
            Push(C_CHECKIN_PICKED, new List<object> { player.Uid, -1 });
            return;
        }
        GiveReward(reward);
        Push(C_CHECKIN_PICKED, new List<object> { player.Uid, 1, new List<object> { reward } });
    }

    // ---------------------------------------------------------------- troops given

    /// <summary>The population a member asks for: by the level of his alliance station.</summary>
    static int TroopRequestSize(Player p)
    {
        int level = 0;
        foreach (Building b in p.Buildings.Values)
            if (b.Type == "b1020")
                level = Math.Max(level, b.Level);
        return level * TroopRequestPerStationLevel;
    }

    int Received(Alliance a, Player p)
    {
        int n;
        a.Received.TryGetValue(p, out n);
        return n;
    }

    /// <summary>A member's request for troops, as his message in the alliance channel.</summary>
    static Dictionary<string, object> TroopRequestMessage(Player p, int now)
    {
        return new Dictionary<string, object>
        {
            { "uid", p.Uid.ToString() }, { "nickname", p.Nickname },
            { "time", DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().ToString("HH:mm") },
            { "words", string.Format("请求支援部队#<JieBing;{0}|{1}>#", p.Uid, TroopRequestSize(p)) }, { "inte", 0 }, { "prio", 0 },
        };
    }

    /// <summary>The open requests for troops (members who have room for more) shown in the
    /// alliance channel: the player's to the members online, theirs to him.</summary>
    void PostTroopRequests(int now)
    {
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            if (a == null)
                return;
            foreach (Player p in a.Members)
            {
                if (p != player && Received(a, p) < TroopRequestSize(p))
                {
                    PushChat(player, TroopRequestMessage(p, now));
                    PushTroopsGiven(a, player, p);
                }
                if (Received(a, player) < TroopRequestSize(player))
                {
                    PushChat(p, TroopRequestMessage(player, now));
                    PushTroopsGiven(a, p, player);
                }
            }
        }
    }

    /// <summary>To a member: the troops of a request, [receiver uid, population received, {the
    /// member's uid: soldiers he gave the receiver, 0 when none, so that the client forgets
    /// what the server forgot}] (Chat.OnTroopsGiven).</summary>
    void PushTroopsGiven(Alliance a, Player to, Player receiver)
    {
        int given;
        a.Given.TryGetValue(new KeyValuePair<Player, Player>(to, receiver), out given);
        Dictionary<string, object> gifts = new Dictionary<string, object> { { to.Uid.ToString(), given } };
        foreach (GameSession s in SessionsOf(to))
            s.Push(C_TROOPS_GIVEN, new List<object> { receiver.Uid, Received(a, receiver), gifts });
    }

    [AtHomeBase]
    void TroopRequestsAtHome(int now)
    {
        PostTroopRequests(now);
    }

    void PushChat(Player to, Dictionary<string, object> message)
    {
        foreach (GameSession s in SessionsOf(to))
            s.Push(2004, new List<object> { ChatAllianceChannel, message });
    }

    /// <summary>What leaves with a member: what he received and gave.</summary>
    void DropDonations(Alliance a, Player p)
    {
        a.Received.Remove(p);
        foreach (KeyValuePair<Player, Player> k in new List<KeyValuePair<Player, Player>>(a.Given.Keys))
            if (k.Key == p || k.Value == p)
                a.Given.Remove(k);
        a.CheckedIn.Remove(p);
        a.Picked.Remove(p);
    }

    /// <summary>[receiver uid, soldier type, number]: soldiers of the giver's army go to a member
    /// of his alliance who has room for them, at most MostGivenToOne from one giver to one
    /// receiver. The giver's army shrinks (train info); the soldiers walk into the receiver's base
    /// (push 1040, then his train info) and are his; every member online learns the request's
    /// progress (push 1046). A tip tells each of them; one tells the giver why it cannot be
    /// done.</summary>
    [Call(2041)]
    void GiveTroops(List<object> args, int now)
    {
        string uid = Convert.ToString(args.Count > 0 ? args[0] : string.Empty);
        string type = Convert.ToString(args.Count > 1 ? args[1] : string.Empty);
        int n = args.Count > 2 ? Convert.ToInt32(args[2]) : 1;
        Player receiver;
        string refusal = null;
        lock (server.accounts)
        {
            Alliance a = OwnAlliance();
            receiver = a == null ? null : a.Members.Find(p => p.Uid.ToString() == uid);
            Dictionary<string, object> row = SoldierRow(type);
            int population = Math.Max(1, SourceTables.Int(row, "population")) * n;
            int have, given = 0;
            player.Army.TryGetValue(type, out have);
            KeyValuePair<Player, Player> pair = new KeyValuePair<Player, Player>(player, receiver);
            if (receiver != null)
                a.Given.TryGetValue(pair, out given);
            if (receiver == null || receiver == player)
                refusal = "只能向本联盟的其他成员捐兵";
            else if (n <= 0 || row == null || have < n)
                refusal = "兵力不足";
            else if (given + n > MostGivenToOne)
                refusal = string.Format("最多向同一成员捐赠{0}个士兵", MostGivenToOne);
            else if (Received(a, receiver) + population > TroopRequestSize(receiver))
                refusal = "对方的援兵已满";
            else if (!Monitor.TryEnter(receiver, 2000))
                refusal = "对方正忙，请稍后再试";
            else
            {
                try
                {
                    player.Army[type] = have - n;
                    int theirs;
                    receiver.Army.TryGetValue(type, out theirs);
                    receiver.Army[type] = theirs + n;
                    a.Received[receiver] = Received(a, receiver) + population;
                    a.Given[pair] = given + n;
                    foreach (GameSession s in SessionsOf(receiver))
                        s.SoldiersArrive(type, theirs, n, now);
                }
                finally
                {
                    Monitor.Exit(receiver);
                }
                foreach (Player m in a.Members)
                    PushTroopsGiven(a, m, receiver);
            }
        }
        if (refusal != null)
        {
            Tip(refusal);
            return;
        }
        PushTrainInfo(now);
        Tip(string.Format("已向{0}捐赠{1}个士兵", receiver.Nickname, n));
        TipTo(receiver, string.Format("{0}向你捐赠了{1}个士兵", player.Nickname, n));
    }

    /// <summary>On the receiver's session: the soldiers given (his soldiers of the type from
    /// number before) walking from the edge of his base to where they stand.</summary>
    void SoldiersArrive(string type, int before, int n, int now)
    {
        Dictionary<string, object> inBase = SoldiersInBase();
        List<object> arriving = new List<object>();
        for (int i = before + 1; i <= before + n; i++)
        {
            object o;
            if (!inBase.TryGetValue(type + "-" + i, out o))
                continue;
            Dictionary<string, object> s = (Dictionary<string, object>)o;
            arriving.Add(new List<object> { type + "-" + i, type, s["level"], s["pos"] });
        }
        if (arriving.Count > 0)
            Push(C_NEW_DONATE_SOLDIER, arriving);
        PushTrainInfo(now);
    }
}
