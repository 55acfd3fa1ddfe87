// Game server stand-in: the soldiers standing in the home base, as the train info push carries
// them (soldier_fight_info, read by MassPointCtrl.CheckUpdateSoldier): each trained soldier by a
// server id of its own ("s001-3": its type and number), with its type, researched level, hit
// points (ArmyNatureData) and where it stands, [x, y] scaled by ten. Soldiers gather at the mass
// point of the first building of their type's training building (bldType), in rows of five, until
// the player moves them (call 1018, SelectArmy.MoveSoldiersTo). Each keeps the order the army menu
// gave it (call 1035, ArmyMenu: 0 wait, 1 defend, 2 attack; state, sent once an order was given).
// While a fight is on, the army is out fighting and none stands in the base.
using System;
using System.Collections.Generic;

internal sealed partial class Player
{
    /// <summary>Where the player sent each soldier of the base, by its server id ([x, y] scaled by ten).</summary>
    public readonly Dictionary<string, int[]> SoldierPositions = new Dictionary<string, int[]>();
    /// <summary>The order given to each soldier of the base, by its server id (none: waiting).</summary>
    public readonly Dictionary<string, int> SoldierStates = new Dictionary<string, int>();
}

internal sealed partial class GameSession
{
    const int SoldiersInARow = 5, PosScale = 10;

    /// <summary>The soldiers standing in the base by server id (soldier_fight_info).</summary>
    Dictionary<string, object> SoldiersInBase()
    {
        Dictionary<string, object> soldiers = new Dictionary<string, object>();
        if (fight != null)
            return soldiers;
        List<string> types = new List<string>(player.Army.Keys);
        types.Sort(StringComparer.Ordinal);
        foreach (string type in types)
        {
            int level;
            player.SoldierLevels.TryGetValue(type, out level);
            int hp = SourceTables.Int(SoldierRow(type), "hp");
            int[] point = GatherPoint(type);
            for (int i = 0; i < player.Army[type]; i++)
            {
                string id = type + "-" + (i + 1);
                int[] pos;
                if (!player.SoldierPositions.TryGetValue(id, out pos))
                    pos = new[] { point[0] + (i % SoldiersInARow - SoldiersInARow / 2) * PosScale, point[1] - i / SoldiersInARow * PosScale };
                Dictionary<string, object> soldier = new Dictionary<string, object>
                {
                    { "type", type }, { "level", Math.Max(1, level) }, { "hp", hp }, { "pos", new List<object> { pos[0], pos[1] } },
                };
                int state;
                if (player.SoldierStates.TryGetValue(id, out state))
                    soldier["state"] = state;
                soldiers[id] = soldier;
            }
        }
        // The positions and orders of soldiers that are no more (fallen in a fight) go with them.
        foreach (string id in new List<string>(player.SoldierPositions.Keys))
            if (!soldiers.ContainsKey(id))
                player.SoldierPositions.Remove(id);
        foreach (string id in new List<string>(player.SoldierStates.Keys))
            if (!soldiers.ContainsKey(id))
                player.SoldierStates.Remove(id);
        return soldiers;
    }

    /// <summary>Where the soldiers of a type gather, scaled by ten: the mass point set for the
    /// first building that trains them, else one cell in front of it as the client places an unset
    /// point (MassPointCtrl.GetMassPoint); in front of the home base when there is no such building.</summary>
    int[] GatherPoint(string type)
    {
        string trainedAt = SourceTables.Text(SoldierRow(type), "bldType");
        Building at = null, home = null;
        foreach (Building b in player.Buildings.Values)
        {
            if (at == null && b.Level > 0 && b.Type == trainedAt)
                at = b;
            if (home == null && b.Type == "b1001")
                home = b;
        }
        at = at ?? home;
        int[] point;
        if (player.MassPoints.TryGetValue(at.Uid, out point))
            return point;
        int size = GameData.Row(at.Type, at.Level).Size;
        return new[] { (at.X * 2 + size) * PosScale / 2, (at.Y - 1) * PosScale };
    }

    /// <summary>[{server id: [x, y] scaled by ten}]: where the player moved soldiers of the base;
    /// the train info push gives them their new places.</summary>
    [Call(1018)]
    void MoveSoldiers(List<object> args, int now)
    {
        Dictionary<string, object> moves = (Dictionary<string, object>)args[0];
        Dictionary<string, object> inBase = SoldiersInBase();
        foreach (KeyValuePair<string, object> kv in moves)
        {
            List<object> pos = (List<object>)kv.Value;
            if (inBase.ContainsKey(kv.Key))
                player.SoldierPositions[kv.Key] = new[] { Convert.ToInt32(pos[0]), Convert.ToInt32(pos[1]) };
        }
        PushTrainInfo(now);
    }

    /// <summary>[{server id: order}]: the order the army menu gave soldiers of the base (0 wait, 1
    /// defend, 2 attack: SoldierCommandState); the train info push shows it on them.</summary>
    [Call(1035)]
    void SetSoldierStates(List<object> args, int now)
    {
        Dictionary<string, object> states = (Dictionary<string, object>)args[0];
        Dictionary<string, object> inBase = SoldiersInBase();
        foreach (KeyValuePair<string, object> kv in states)
        {
            int state = Convert.ToInt32(kv.Value);
            if (inBase.ContainsKey(kv.Key) && state >= 0 && state <= 2)
                player.SoldierStates[kv.Key] = state;
        }
        PushTrainInfo(now);
    }
}
