// Game server stand-in: the rank search (PvpFightChoose, "军衔搜索": call 1025 answered by push
// 1010): the other players that may be attacked (not under protection), the ten whose military
// merit is nearest the player's (in the order they came on equal distance), each as
// RefleshPvpAllList reads it: uid -> [what may be robbed {cash, mine, dark}, merit, level, name].
// A row's fight button starts the attack on that player (message 5, Fights.cs StartPvp); the
// panel's random tab is the paid search of Fights.cs (message 17).
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const int RankSearchRows = 10;

    [Call(1025)]
    void RankSearchList(List<object> args, int now)
    {
        List<Player> all = server.accounts.AllPlayers();
        List<Player> targets = all.FindAll(p => p != player && p.ProtectTime <= now);
        targets.Sort((a, b) =>
        {
            int da = Math.Abs(a.Jungong - player.Jungong), db = Math.Abs(b.Jungong - player.Jungong);
            return da != db ? da.CompareTo(db) : all.IndexOf(a).CompareTo(all.IndexOf(b));
        });
        Dictionary<string, object> rows = new Dictionary<string, object>();
        foreach (Player p in targets.GetRange(0, Math.Min(RankSearchRows, targets.Count)))
        {
            Dictionary<string, object> loot = new Dictionary<string, object>
            {
                { "cash", p.Mineral / RobbedShare }, { "mine", p.Gas / RobbedShare }, { "dark", p.Dark / RobbedShare },
            };
            rows[p.Uid.ToString()] = new List<object> { loot, p.Jungong, GameData.Level(p.Exp), p.Nickname };
        }
        Push(1010, new List<object> { rows });
    }
}
