// Game server stand-in: the player's account: the nickname, chosen once for free (in the newbie
// guide, or the first rename) and changed afterwards for gold, and a free name offered.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    /// <summary>Gold that a rename costs once the name was chosen (the game's data names no price:
    /// the stand-in's own).</summary>
    const int RenameGold = 100;

    // ---------------------------------------------------------------- nickname

    /// <summary>[name]: 0 changed, 1 not a legal name (empty, too long, other than letters and
    /// digits), 2 taken by another player, 3 a paid rename without the gold for it. The change is
    /// told with the number of changes so far (firstSetNickname, 0 while the next one is free).</summary>
    void ChangeNickname(List<object> args)
    {
        string name = args.Count > 0 ? Convert.ToString(args[0]).Trim() : string.Empty;
        bool legal = name.Length > 0 && name.Length <= 12;
        foreach (char c in name)
            legal &= char.IsLetterOrDigit(c);
        int gold = player.NicknameChanges > 0 ? RenameGold : 0;
        int result = !legal ? 1 : server.accounts.NicknameTaken(name, player) ? 2 : gold > player.Gold ? 3 : 0;
        Push(1009, new List<object> { result });
        if (result != 0)
            return;
        if (gold > 0)
            Pay(new[] { 0, 0, gold, 0 }, 0);
        player.Nickname = name;
        player.NicknameChanges++;
        PushNickname();
    }

    /// <summary>The name and the number of changes so far (the client learns whether the next rename
    /// is free only from 1008): after a rename, and with the home base at the login.</summary>
    void PushNickname()
    {
        Push(1008, new List<object> { new Dictionary<string, object> { { "nickname", player.Nickname }, { "firstSetNickname", player.NicknameChanges } } });
    }

    string FreeNickname()
    {
        while (true)
        {
            string name;
            lock (random)
                name = "指挥官" + random.Next(1000, 10000);
            if (!server.accounts.NicknameTaken(name, player))
                return name;
        }
    }
}
