// Game server stand-in: the player's account (nickname changes, a free name offered).
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    // ---------------------------------------------------------------- nickname

    /// <summary>[name]: 0 changed, 1 not a legal name (empty, too long, other than letters and
    /// digits), 2 taken by another player.</summary>
    void ChangeNickname(List<object> args)
    {
        string name = args.Count > 0 ? Convert.ToString(args[0]).Trim() : string.Empty;
        bool legal = name.Length > 0 && name.Length <= 12;
        foreach (char c in name)
            legal &= char.IsLetterOrDigit(c);
        int result = !legal ? 1 : server.accounts.NicknameTaken(name, player) ? 2 : 0;
        Push(1009, new List<object> { result });
        if (result != 0)
            return;
        player.Nickname = name;
        player.NicknameChanges++;
        Push(1008, new List<object> { new Dictionary<string, object> { { "nickname", name }, { "firstSetNickname", player.NicknameChanges } } });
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
