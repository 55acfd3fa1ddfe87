// Game server stand-in: the arena (its ranking pages).
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    // ---------------------------------------------------------------- arena

    /// <summary>[page]: six players a page, in the order they came to the server (no arena fight
    /// has moved anyone yet): [[rows, own rank, players]], a row [uid, level, military merit,
    /// name, win streak, attack wins, defence wins].</summary>
    void ArenaRanking(List<object> args)
    {
        int page = Math.Max(1, args.Count > 0 ? Convert.ToInt32(args[0]) : 1);
        List<Player> all = server.accounts.AllPlayers();
        List<object> rows = new List<object>();
        for (int i = (page - 1) * 6; i < all.Count && i < page * 6; i++)
        {
            Player p = all[i];
            rows.Add(new List<object> { p.Uid.ToString(), GameData.Level(p.Exp), p.Jungong, p.Nickname, 0, 0, 0 });
        }
        Push(1017, new List<object> { new List<object> { rows, all.IndexOf(player) + 1, all.Count } });
    }
}
