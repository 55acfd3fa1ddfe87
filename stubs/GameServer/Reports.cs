// Game server stand-in: battle reports and revenge. A fight against a base (PVP) ends in a report
// in the attacker's mail and, when the base is another player's, in the defender's mail too (a
// mail of type 2, which BattleReportItem and BattleReportInfo read); the defender may then strike
// back once at his attacker (1050 lists whom, message 19 starts the fight). A report's details are
// {battle id: [time, won, attacker uid, attacker name, defender uid, defender name, stars, share
// destroyed in percent, {cash, mine, dark robbed}, merit the attacker won, merit the defender lost,
// defender's merit, attacker's merit]}. Its fight may be shared to the world channel (1080), whose
// replay the client uploads (Replays.cs).
using System;
using System.Collections.Generic;

internal sealed class Report
{
    public int Id;
    public int Time;
    public bool Read;
    public string BattleId;
    public List<object> Battle;
    /// <summary>What the fight looked like, for its share: attacker, defender, share destroyed.</summary>
    public string AttackerName, DefenderName;
    public int Percent;
}

internal sealed partial class Player
{
    /// <summary>Battle reports, among the mail (their ids are mail keys).</summary>
    public readonly List<Report> Reports = new List<Report>();
    /// <summary>Players who attacked this one and may be struck back once.</summary>
    public readonly List<string> Revengeable = new List<string>();
    /// <summary>Battle ids whose fight was shared.</summary>
    public readonly HashSet<string> Shared = new HashSet<string>();

    public Report AddReport(string battleId, List<object> battle, int now)
    {
        Report r = new Report { Id = nextMailId++, Time = now, BattleId = battleId, Battle = battle };
        Reports.Add(r);
        return r;
    }

    public Report FindReport(string battleId)
    {
        return Reports.Find(r => r.BattleId == battleId);
    }
}

internal sealed partial class GameSession
{
    /// <summary>The end of this session's PVP fight as a report.</summary>
    void Fought(Fight f, bool win, int stars, int percent, int cash, int mine, int dark, int merit, Dictionary<string, object> soldiers, int now)
    {
        string defenderName = f.Opponent != null ? f.Opponent.Nickname : "指挥官" + f.OpponentId;
        WriteFightReport(player, f.Opponent, f.OpponentId, defenderName, f.BattleId, win, stars, percent, cash, mine, dark, merit, soldiers, now);
    }

    /// <summary>Writes the report of a fight's end into the attacker's mail and, when the defender
    /// is a player, into his (who may then strike back), and tells both their new mail if they are
    /// on line. Any fight against a base ends so (the arena, a fight for another player's star and
    /// a challenge too): attacker, defender (null for a base of no player, named by defenderId and
    /// defenderName), won, stars, share destroyed in percent, resources robbed, merit won, soldiers
    /// sent (type to number).</summary>
    internal void WriteFightReport(Player attacker, Player defender, string defenderId, string defenderName, string battleId, bool win, int stars,
        int percent, int cash, int mine, int dark, int merit, Dictionary<string, object> soldiers, int now)
    {
        List<object> battle = new List<object>
        {
            now, win ? 1 : 0, attacker.Uid.ToString(), attacker.Nickname, defender != null ? defender.Uid.ToString() : defenderId, defenderName,
            stars, percent, new Dictionary<string, object> { { "cash", cash }, { "mine", mine }, { "dark", dark }, { "soldiers", soldiers } },
            merit, defender != null ? merit : 0, defender != null ? defender.Jungong : 0, attacker.Jungong,
        };
        foreach (Player p in defender != null ? new[] { attacker, defender } : new[] { attacker })
        {
            Report r;
            lock (p)
            {
                r = p.AddReport(battleId, battle, now);
                r.AttackerName = attacker.Nickname;
                r.DefenderName = defenderName;
                r.Percent = percent;
                if (p == defender)
                {
                    p.Revengeable.Remove(attacker.Uid.ToString());
                    p.Revengeable.Add(attacker.Uid.ToString());
                }
            }
            GameSession s = SessionOf(p);
            if (s != null)
                s.NewReport(r);
        }
    }

    GameSession SessionOf(Player p)
    {
        if (p == player)
            return this;
        lock (server.sessions)
            return server.sessions.Find(s => s.PlayerOfSession == p);
    }

    void NewReport(Report r)
    {
        Push(C_EMAIL_INFO, new List<object> { ReportJson(r) });
        PushMailCounts();
        PushRevengeList();
    }

    static Dictionary<string, object> ReportJson(Report r)
    {
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["mailKey"] = r.Id.ToString();
        d["type"] = MailTypeBattle;
        d["status"] = r.Read ? 1 : 0;
        d["create_time"] = r.Time;
        d["expire_time"] = r.Time + 30 * 24 * 3600;
        d["title"] = "战报";
        d["details"] = new Dictionary<string, object> { { r.BattleId, r.Battle } };
        d["resource"] = new Dictionary<string, object> { { "dark", 0 }, { "cash", 0 }, { "gold", 0 }, { "mine", 0 } };
        d["accessory"] = new Dictionary<string, object>
        {
            { "soldierList", new List<object>() }, { "weaponList", new List<object>() }, { "pictureList", new List<object>() },
        };
        return d;
    }

    /// <summary>Whom the player may strike back at (EmailBattleReport.S2CRevangeList).</summary>
    void PushRevengeList()
    {
        Push(2035, new List<object>(player.Revengeable));
    }

    /// <summary>[attacker uid]: the attack back at one who attacked, once.</summary>
    void Revenge(string opponentId, int now)
    {
        if (!player.Revengeable.Contains(opponentId))
        {
            Tip("无法复仇");
            PushRevengeList();
            return;
        }
        player.Revengeable.Remove(opponentId);
        StartPvp(opponentId, now);
        if (fight == null)
            player.Revengeable.Add(opponentId);
        PushRevengeList();
    }

    /// <summary>[battle id]: the player's fight told to the world channel with its replay (once).</summary>
    [Call(1080)]
    void ShareFight(List<object> args, int now)
    {
        string battleId = args.Count > 0 ? Convert.ToString(args[0]) : string.Empty;
        Report r = player.FindReport(battleId);
        if (r == null || !player.Shared.Add(battleId))
        {
            Tip(r == null ? "战报不存在" : "已经分享过了");
            return;
        }
        string words = string.Format("{0} 进攻 {1}，摧毁了{2}%", r.AttackerName, r.DefenderName, r.Percent);
        ChatShortcut(ChatWorld, ShareVideo, new List<object> { battleId, words }, now);
    }
}
