// Game server stand-in: the player's mail (list, read, attachment, counts) and the chat channels
// (world, alliance, loudspeaker), which reach every open session.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    // ---------------------------------------------------------------- mail

    /// <summary>A mail as the mail views read it; status 0 unread, 1 read, 2 attachment taken.</summary>
    static Dictionary<string, object> MailJson(Mail m)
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
        d["type"] = 0;
        d["status"] = m.AccessoryPicked ? 2 : m.Read ? 1 : 0;
        d["create_time"] = m.Time;
        d["expire_time"] = m.Time + 30 * 24 * 3600;
        d["title"] = m.Title;
        d["details"] = new Dictionary<string, object> { { "content", m.Content }, { "from", m.From } };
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
        player.Mineral += mineral;
        player.Gas += gas;
        player.Gold += gold;
        player.Dark += dark;
        m.Read = true;
        m.AccessoryPicked = true;
        PushChange(mineral, gas, gold, dark);
        Push(C_EMAIL_INFO, new List<object> { MailJson(m) });
    }

    /// <summary>[unread mails, unread battle reports, mails held].</summary>
    void PushMailCounts()
    {
        int unread = 0;
        foreach (Mail m in player.Mails)
            if (!m.Read)
                unread++;
        Push(C_EMAIL_NEW_NUM, new List<object> { unread, 0, player.Mails.Count });
    }

    // ---------------------------------------------------------------- chat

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
