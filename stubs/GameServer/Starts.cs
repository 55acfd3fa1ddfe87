// Game server stand-in: the starting player, chosen by the server's setting GAME_START (read by
// Program.cs): "new" (the default) is a new player as the server makes one, the newbie guide ahead
// and a barracks for its first mission; "guide-done" the same player with the guide behind him and
// no barracks yet; "further" a player further on: the guide
// done, a home base of level 3 with the buildings such a base has built (types and numbers within
// the level-3 limits of src/BuildNumLimitData.cs, sizes and levels from the building table),
// soldiers of two researched types trained at the barracks, and resources enough for every job,
// within stores (level 3) that hold them with room to spare.
using System;
using System.Collections.Generic;

public enum PlayerStart
{
    New,
    GuideDone,
    Further,
}

internal static class PlayerStarts
{
    /// <summary>The base grid's cells a side (the client's Map.Size).</summary>
    public const int MapSize = 50;

    /// <summary>The start a GAME_START value names (null or empty: a new player); false for an
    /// unknown one.</summary>
    public static bool TryParse(string text, out PlayerStart start)
    {
        switch (string.IsNullOrEmpty(text) ? "new" : text.Trim().ToLowerInvariant())
        {
            case "new": start = PlayerStart.New; return true;
            case "guide-done": start = PlayerStart.GuideDone; return true;
            case "further": start = PlayerStart.Further; return true;
        }
        start = PlayerStart.New;
        return false;
    }
}

internal sealed partial class Player
{
    /// <summary>The buildings of the further-on base besides those a new player has, with their
    /// levels: a second gas mine and two supply depots, the stores (level 3, as the gas store),
    /// the barracks, the fusion lab, the alliance station, the armoury and two defences.</summary>
    static readonly KeyValuePair<string, int>[] FurtherBuildings =
    {
        new KeyValuePair<string, int>("b1002", 2), new KeyValuePair<string, int>("b1003", 2), new KeyValuePair<string, int>("b1003", 2),
        new KeyValuePair<string, int>("b1004", 3), new KeyValuePair<string, int>("b1006", 3), new KeyValuePair<string, int>("b1007", 2),
        new KeyValuePair<string, int>("b1014", 1), new KeyValuePair<string, int>("b1020", 1), new KeyValuePair<string, int>("b1010", 1),
        new KeyValuePair<string, int>("b1009", 1), new KeyValuePair<string, int>("b1016", 1),
    };

    /// <summary>Turns the new player into the start chosen.</summary>
    public void Begin(PlayerStart start, int now)
    {
        if (start == PlayerStart.New)
        {
            // The barracks where the guide's first mission (1001) trains its machine-gunners, below
            // the home base, a free row between them, and a supply depot of level 1 on its left
            // (a free column between them), which gives them room.
            AddBuilding("b1007", 1, 20, 25, now);
            AddBuilding("b1003", 1, 16, 25, now);
            return;
        }
        FinishGuide(now);
        if (start == PlayerStart.Further)
            MoveFurtherOn(now);
    }

    /// <summary>The guide behind him: its last step stored with a finish time, as the client sends
    /// them at its end (NewbieGuideRpc.SendFinish).</summary>
    void FinishGuide(int now)
    {
        GuideStep = 5;
        GuideData = new Dictionary<string, object> { { "finishTime", (long)now } };
    }

    /// <summary>Home base level 3, the new player's mine at level 2 and store at level 3, the
    /// further buildings each on the first free cells nearest the home base (a free row around
    /// each), the first soldier type researched to level 2 and the second (s003, the fusion lab's
    /// level 1) to level 1 with soldiers of both in the army, some experience, and resources
    /// enough for every job (founding an alliance takes 80000 mineral), which the stores hold.</summary>
    void MoveFurtherOn(int now)
    {
        foreach (Building b in Buildings.Values)
            b.Level = b.Type == "b1001" || b.Type == "b1005" ? 3 : 2;
        foreach (KeyValuePair<string, int> kv in FurtherBuildings)
        {
            int size = GameData.Row(kv.Key, kv.Value).Size;
            int[] cell = FreeCell(size);
            AddBuilding(kv.Key, kv.Value, cell[0], cell[1], now);
        }
        SoldierLevels["s001"] = 2;
        SoldierLevels["s003"] = 1;
        Army["s001"] = 10;
        Army["s003"] = 5;
        Exp = 400;
        Mineral = 150000;
        Gas = 100000;
        Gold = 5000;
        Dark = 10000;
        // White blueprints from the VIP gifts that a player so far on has taken: researched, they
        // give the credits of one blueprint exchange.
        Pictures[1] = 12;
    }

    /// <summary>The free corner cell nearest the home base's centre where a building of the size
    /// stands on the map with a free cell all round it.</summary>
    int[] FreeCell(int size)
    {
        Building home = null;
        foreach (Building b in Buildings.Values)
            if (b.Type == "b1001")
                home = b;
        double cx = home.X + GameData.Row("b1001", 1).Size / 2.0, cy = home.Y + GameData.Row("b1001", 1).Size / 2.0;
        int[] best = null;
        double bestDistance = double.MaxValue;
        for (int y = 1; y + size < PlayerStarts.MapSize; y++)
        {
            for (int x = 1; x + size < PlayerStarts.MapSize; x++)
            {
                double d = Math.Pow(x + size / 2.0 - cx, 2) + Math.Pow(y + size / 2.0 - cy, 2);
                if (d < bestDistance && IsFree(x - 1, y - 1, size + 2))
                {
                    best = new[] { x, y };
                    bestDistance = d;
                }
            }
        }
        return best;
    }

    /// <summary>Whether no building stands on the square of cells at x, y.</summary>
    bool IsFree(int x, int y, int size)
    {
        foreach (Building b in Buildings.Values)
        {
            int bs = GameData.Row(b.Type, Math.Max(1, b.Level)).Size;
            if (x < b.X + bs && b.X < x + size && y < b.Y + bs && b.Y < y + size)
                return false;
        }
        return true;
    }
}
