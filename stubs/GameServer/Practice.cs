// Game server stand-in: the challenge between two players (Chat's fight invitation). A player
// pays gold to invite everyone on the world channel (call 1061, Mail.cs: the shortcut message
// 2036 with his uid, a link in every open chat); one who takes it (message 13 [inviter's uid]) attacks the inviter's base, answered by 10 [inviter's uid, own army, the base, battle id].
// A challenge robs nothing and loses no soldier ("约战战斗，不会有资源损失"); its end (message 7,
// which Fights.cs hands to EndChallengeFight) is answered by 11 [soldiers sent by type, won, share
// destroyed in percent], and a battle report in both players' mail (Reports.cs), whose replay may
// be shared. The teaching fights and the exercise run in the client alone.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    // ---------------------------------------------------------------- challenge

    const int TO_CHALLENGE = 10, TO_CHALLENGE_END = 11;

    /// <summary>The challenge fight of this session (also in fight, whose end Fights.cs hands on).</summary>
    Fight challengeFight;

    /// <summary>[inviter's uid]: the attack on another player's base.</summary>
    [Message(13)]
    void TakeChallenge(object data, int now)
    {
        string id = Convert.ToString(data);
        Player inviter = server.accounts.AllPlayers().Find(p => p.Uid.ToString() == id && p != player);
        if (fight != null || inviter == null)
        {
            Tip(fight != null ? "正在战斗中" : "约战的指挥官不存在");
            return;
        }
        Fight f = new Fight { Opponent = inviter, OpponentId = id, BattleId = Guid.NewGuid().ToString("N") };
        Dictionary<string, object> self = AttackSide(f);
        Dictionary<string, object> enemy;
        lock (inviter)
            enemy = DefenceSide(f, new List<Building>(inviter.Buildings.Values), inviter.Nickname, GameData.Level(inviter.Exp));
        fight = challengeFight = f;
        send(TO_CHALLENGE, new List<object> { id, self, enemy, f.BattleId });
    }

    /// <summary>The end of this session's challenge, when f is it (Fights.cs EndFight hands every
    /// fight's end here first): won at half the buildings destroyed.</summary>
    bool EndChallengeFight(Fight f, int now)
    {
        if (f == null || f != challengeFight)
            return false;
        challengeFight = null;
        double share = DestroyedShare(f);
        bool win = share >= 0.5;
        int percent = (int)Math.Round(100 * share);
        // Its battle report (Reports.cs) keeps the replay that the result shares.
        WriteFightReport(player, f.Opponent, f.OpponentId, f.Opponent.Nickname, f.BattleId, win, win ? 1 : 0, percent, 0, 0, 0, 0, SentSoldiers(f), now);
        send(TO_CHALLENGE_END, new List<object> { SentSoldiers(f), win ? 1 : 0, percent });
        return true;
    }

    // ---------------------------------------------------------------- a fight's outcome

    /// <summary>The share of the defending buildings destroyed (as Fights.cs counts it).</summary>
    static double DestroyedShare(Fight f)
    {
        int destroyed = 0;
        foreach (int hp in f.BuildingHp.Values)
            if (hp <= 0)
                destroyed++;
        return f.BuildingHp.Count == 0 ? 0 : (double)destroyed / f.BuildingHp.Count;
    }

    /// <summary>The soldiers put down, by type.</summary>
    static Dictionary<string, object> SentSoldiers(Fight f)
    {
        Dictionary<string, object> sent = new Dictionary<string, object>();
        foreach (string id in f.Deployed)
        {
            string type = f.SoldierType[id];
            object n;
            sent[type] = (sent.TryGetValue(type, out n) ? Convert.ToInt32(n) : 0) + 1;
        }
        return sent;
    }
}
