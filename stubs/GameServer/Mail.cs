// Game server stand-in: the player's mail (list, read, attachment, counts, feedback and its
// answer; battle reports are in Reports.cs) and the chat channels (world, alliance, loudspeaker),
// which reach every open session, with their shortcut messages (push 2036: invitations to visit,
// to fight and to join an alliance, shared fights).
using System;
using System.Collections.Generic;

internal sealed partial class Player
{
    /// <summary>Mails that answer the player's feedback (mail type 1), with the feedback they answer.</summary>
    public readonly Dictionary<int, string> FeedbackAnswers = new Dictionary<int, string>();
    /// <summary>When the player last sent an alliance invitation.</summary>
    public int LastAllianceInvite;
}

internal sealed partial class GameSession
{
    // ---------------------------------------------------------------- mail

    /// <summary>Mail types (Email.MAIL_TYPE_*): system, feedback answer, battle report.</summary>
    const int MailTypeSystem = 0, MailTypeFeedback = 1, MailTypeBattle = 2;
    /// <summary>The feedback types, in the order of the feedback view's type list (1 first).</summary>
    static readonly string[] FeedbackTypes = { "游戏建议", "问题反馈", "充值问题", "其他" };

    /// <summary>A mail as the mail views read it; status 0 unread, 1 read, 2 attachment taken.</summary>
    Dictionary<string, object> MailJson(Mail m)
    {
        Dictionary<string, object> resource = new Dictionary<string, object>();
        foreach (string key in new[] { "dark", "cash", "gold", "mine" })
        {
            int amount;
            m.Accessory.TryGetValue(key, out amount);
            resource[key] = m.AccessoryPicked ? 0 : amount;
        }
        Dictionary<string, object> d = new Dictionary<string, object>();
        d["mailKey"] = m.Id.ToString();
        string question;
        bool answer = player.FeedbackAnswers.TryGetValue(m.Id, out question);
        d["type"] = answer ? MailTypeFeedback : MailTypeSystem;
        d["status"] = m.AccessoryPicked ? 2 : m.Read ? 1 : 0;
        d["create_time"] = m.Time;
        d["expire_time"] = m.Time + 30 * 24 * 3600;
        d["title"] = m.Title;
        // A system mail's text is its content; a feedback answer holds the question and the answer.
        d["details"] = answer ? new Dictionary<string, object> { { "question", question }, { "answer", m.Content }, { "from", m.From } }
            : new Dictionary<string, object> { { "content", m.Content }, { "from", m.From } };
        d["resource"] = resource;
        d["accessory"] = new Dictionary<string, object>
        {
            { "soldierList", new List<object>() }, { "weaponList", new List<object>() }, { "pictureList", new List<object>() },
        };
        return d;
    }

    List<object> MailList()
    {
        List<object> list = new List<object>();
        foreach (Mail m in player.Mails)
            list.Add(MailJson(m));
        foreach (Report r in player.Reports)
            list.Add(ReportJson(r));
        return list;
    }

    Mail FindMail(List<object> args)
    {
        foreach (Mail m in player.Mails)
            if (args.Count > 0 && m.Id.ToString() == Convert.ToString(args[0]))
                return m;
        Tip("邮件不存在");
        return null;
    }

    void ReadMail(List<object> args)
    {
        Report r = args.Count > 0 ? player.Reports.Find(x => x.Id.ToString() == Convert.ToString(args[0])) : null;
        if (r != null)
        {
            r.Read = true;
            Push(C_EMAIL_INFO, new List<object> { ReportJson(r) });
            PushMailCounts();
            return;
        }
        Mail m = FindMail(args);
        if (m == null)
            return;
        m.Read = true;
        Push(C_EMAIL_INFO, new List<object> { MailJson(m) });
        PushMailCounts();
    }

    void PickMailAccessory(List<object> args)
    {
        Mail m = FindMail(args);
        if (m == null || m.AccessoryPicked)
            return;
        int v;
        int mineral = m.Accessory.TryGetValue("cash", out v) ? v : 0;
        int gas = m.Accessory.TryGetValue("mine", out v) ? v : 0;
        int gold = m.Accessory.TryGetValue("gold", out v) ? v : 0;
        int dark = m.Accessory.TryGetValue("dark", out v) ? v : 0;
        AddInStorage(mineral, gas, gold, dark);
        m.Read = true;
        m.AccessoryPicked = true;
        Push(C_EMAIL_INFO, new List<object> { MailJson(m) });
    }

    /// <summary>[unread mails, unread battle reports, mails held].</summary>
    void PushMailCounts()
    {
        int unread = 0, reports = 0;
        foreach (Mail m in player.Mails)
            if (!m.Read)
                unread++;
        foreach (Report r in player.Reports)
            if (!r.Read)
                reports++;
        Push(C_EMAIL_NEW_NUM, new List<object> { unread, reports, player.Mails.Count + player.Reports.Count });
    }

    /// <summary>[words, type 1-4]: the feedback kept, answered by a mail of its type.</summary>
    [Call(1021)]
    void Feedback(List<object> args, int now)
    {
        string words = args.Count > 0 ? Convert.ToString(args[0]) : string.Empty;
        int type = args.Count > 1 ? Convert.ToInt32(args[1]) : 0;
        if (string.IsNullOrEmpty(words) || words.Length > 500 || type < 1 || type > FeedbackTypes.Length)
        {
            Tip(string.IsNullOrEmpty(words) ? "发送内容不能为空" : words.Length > 500 ? "内容过长" : "请选择反馈类型");
            return;
        }
        Mail m = player.AddMail("客服", "调查反馈", string.Format("您的{0}已收到，我们会尽快处理。", FeedbackTypes[type - 1]), now, null);
        player.FeedbackAnswers[m.Id] = words;
        Push(C_EMAIL_INFO, new List<object> { MailJson(m) });
        PushMailCounts();
    }

    // ---------------------------------------------------------------- chat

    /// <summary>Shortcut messages (Chat.ChatFlag).</summary>
    const int AllianceInvite = 0, VisitInvite = 1, FightInvite = 2, ShareVideo = 4;
    /// <summary>An invitation to fight or to join an alliance costs gold (Chat.LABA_MSG_PRICE); an
    /// alliance invitation may follow the last after AllianceInviteInterval seconds.</summary>
    const int InvitePrice = 10, AllianceInviteInterval = 30;

    /// <summary>A shortcut message to everyone on a channel: [channel, {uid, nickname, type, time, data}].</summary>
    void ChatShortcut(int channel, int type, List<object> data, int now)
    {
        Dictionary<string, object> message = new Dictionary<string, object>
        {
            { "uid", player.Uid.ToString() }, { "nickname", player.Nickname }, { "type", type },
            { "time", DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().ToString("HH:mm") }, { "data", data },
        };
        List<GameSession> all;
        lock (server.sessions)
            all = new List<GameSession>(server.sessions);
        foreach (GameSession s in all)
            if (s.PlayerOfSession != null)
                s.Push(2036, new List<object> { channel, message });
    }

    /// <summary>Pays a price in gold for a message; false (and the tip) when short of it.</summary>
    bool PayForMessage(int gold)
    {
        if (player.Gold < gold)
        {
            Tip("军费不足!");
            return false;
        }
        player.Gold -= gold;
        player.GoldSpent += gold;
        PushChange(0, 0, -gold, 0);
        return true;
    }

    /// <summary>The player invites everyone to visit his base.</summary>
    [Call(1060)]
    void InviteToVisit(List<object> args, int now)
    {
        ChatShortcut(ChatWorld, VisitInvite, new List<object> { player.Uid.ToString() }, now);
    }

    /// <summary>The player challenges everyone to a fight (paid).</summary>
    [Call(1061)]
    void InviteToFight(List<object> args, int now)
    {
        if (PayForMessage(InvitePrice))
            ChatShortcut(ChatWorld, FightInvite, new List<object> { player.Uid.ToString() }, now);
    }

    /// <summary>[0]: the player's alliance invites everyone to join (paid, a member only, not
    /// twice within the interval).</summary>
    [Call(2035)]
    void InviteToAlliance(List<object> args, int now)
    {
        Alliance a;
        if (player.LeagueId < 0 || !server.accounts.Alliances.TryGetValue(player.LeagueId, out a))
        {
            Tip("指挥官还未加入联盟!");
            return;
        }
        if (now - player.LastAllianceInvite < AllianceInviteInterval)
        {
            Tip("【联盟邀请】功能需要间隔30秒才能使用，请一会再试！");
            return;
        }
        if (!PayForMessage(InvitePrice))
            return;
        player.LastAllianceInvite = now;
        ChatShortcut(ChatWorld, AllianceInvite, new List<object> { a.Id.ToString(), a.Name }, now);
    }

    public const int ChatWorld = 0, ChatAlliance = 1, ChatLaba = 2;
    /// <summary>A laba (loudspeaker) message costs gold and may follow the last one only after
    /// some seconds; any message has at most MaxChatLength characters.</summary>
    const int LabaPrice = 10, LabaInterval = 20, MaxChatLength = 60;
    internal Player PlayerOfSession { get { return player; } }

    /// <summary>[channel, words]: the result code to the sender (1 sent, -2 no such channel for
    /// him, -3 too long, -4 too soon, -5 not enough gold), the message to everyone on the
    /// channel (an alliance message to the alliance's members).</summary>
    void Chat(List<object> args, int now)
    {
        int channel = args.Count > 1 ? Convert.ToInt32(args[0]) : -1;
        string words = args.Count > 1 ? Convert.ToString(args[1]) : string.Empty;
        int result = 1;
        if (channel != ChatWorld && channel != ChatAlliance && channel != ChatLaba || channel == ChatAlliance && player.LeagueId < 0)
            result = -2;
        else if (words.Length > MaxChatLength)
            result = -3;
        else if (channel == ChatLaba && now - player.LastLaba < LabaInterval)
            result = -4;
        else if (channel == ChatLaba && player.Gold < LabaPrice)
            result = -5;
        Push(2003, new List<object> { result });
        if (result != 1)
            return;
        if (channel == ChatLaba)
        {
            player.LastLaba = now;
            player.Gold -= LabaPrice;
            player.GoldSpent += LabaPrice;
            PushChange(0, 0, -LabaPrice, 0);
        }
        Dictionary<string, object> message = new Dictionary<string, object>
        {
            { "uid", player.Uid.ToString() }, { "nickname", player.Nickname },
            { "time", DateTimeOffset.FromUnixTimeSeconds(now).ToLocalTime().ToString("HH:mm") },
            // A loudspeaker message holds the home screen's ticker until the next one may be sent.
            { "words", words }, { "inte", channel == ChatLaba ? LabaInterval : 0 }, { "prio", 0 },
        };
        List<GameSession> all;
        lock (server.sessions)
            all = new List<GameSession>(server.sessions);
        foreach (GameSession s in all)
        {
            Player p = s.PlayerOfSession;
            if (p != null && (channel != ChatAlliance || p.LeagueId == player.LeagueId))
                s.Push(2004, new List<object> { channel, message });
        }
    }
}
