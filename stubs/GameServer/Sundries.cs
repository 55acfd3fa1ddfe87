// Game server stand-in: the war debris in the home base (SundriesManager): the debris with the home
// base (1057), removal started for its gas (the "mine" cost, which the client checks against gas)
// and cancelled with the gas given back (each answered by 1058 [sid, info]), and a removal whose
// time is up taken away (1059 [sid]). A removal holds a place in the build queue, as an upgrade
// does, until it ends or is cancelled (each change told by the build queue's push first). The
// client has only the kinds' names and models (SundriesData); where each piece lies, its cost and
// its time are the server's, so a new player's base gets the stand-in's own five pieces, one of
// each kind.
using System;
using System.Collections.Generic;

/// <summary>A piece of war debris: its kind (SundriesData id), where it lies (world x, z), what its
/// removal costs and takes, and when its removal started (0: not being removed).</summary>
internal sealed class Debris
{
    public string Type;
    public int X, Y, CostTime, CostGas, Start;
}

internal sealed partial class Player
{
    /// <summary>The debris in the base by id (null until the base is first shown).</summary>
    public SortedDictionary<string, Debris> Debris;
}

internal sealed partial class GameSession
{
    const int C_ALL_SUNDRIES = 1057, C_SUNDRY_CHANGED = 1058, C_SUNDRY_REMOVED = 1059;

    /// <summary>A new base's debris: kind, x, z, seconds and gas to remove it.</summary>
    static readonly int[][] FirstDebris =
    {
        new[] { 1, -18, -15, 120, 2000 },
        new[] { 2, -12, 14, 90, 1000 },
        new[] { 3, 12, -16, 30, 200 },
        new[] { 4, 16, 12, 60, 1500 },
        new[] { 5, -20, 4, 180, 6000 },
    };

    static Dictionary<string, object> DebrisJson(Debris d)
    {
        return new Dictionary<string, object>
        {
            { "type", d.Type }, { "status", d.Start }, { "cost_time", d.CostTime },
            { "cost_resource", new Dictionary<string, object> { { "mine", d.CostGas } } },
            { "coordinate", new List<object> { d.X, d.Y } },
        };
    }

    [AtHomeBase]
    void PushDebris(int now)
    {
        if (player.Debris == null)
        {
            player.Debris = new SortedDictionary<string, Debris>(StringComparer.Ordinal);
            for (int i = 0; i < FirstDebris.Length; i++)
            {
                int[] f = FirstDebris[i];
                player.Debris[(i + 1).ToString()] = new Debris { Type = f[0].ToString(), X = f[1], Y = f[2], CostTime = f[3], CostGas = f[4] };
            }
        }
        Dictionary<string, object> all = new Dictionary<string, object>();
        foreach (KeyValuePair<string, Debris> kv in player.Debris)
            all[kv.Key] = DebrisJson(kv.Value);
        Push(C_ALL_SUNDRIES, new List<object> { all });
    }

    Debris FindDebris(List<object> args, out string sid)
    {
        sid = Convert.ToString(args[0]);
        Debris d = null;
        if (player.Debris == null || !player.Debris.TryGetValue(sid, out d))
            Tip("废料不存在");
        return d;
    }

    /// <summary>[sid]: the removal starts, paid in gas, while the build queue has a free place.</summary>
    [Call(1072)]
    void StartRemovingDebris(List<object> args, int now)
    {
        string sid;
        Debris d = FindDebris(args, out sid);
        if (d == null)
            return;
        if (d.Start > 0)
        {
            Tip("正在移除");
            return;
        }
        if (!QueueFree() || !Pay(new[] { 0, d.CostGas, 0, 0 }, 0))
            return;
        d.Start = now;
        PushProductList();
        Push(C_SUNDRY_CHANGED, new List<object> { sid, DebrisJson(d) });
    }

    /// <summary>[sid]: the removal stops and its gas comes back.</summary>
    [Call(1073)]
    void CancelRemovingDebris(List<object> args, int now)
    {
        string sid;
        Debris d = FindDebris(args, out sid);
        if (d == null || d.Start <= 0)
            return;
        d.Start = 0;
        player.Gas += d.CostGas;
        PushChange(0, d.CostGas, 0, 0);
        PushProductList();
        Push(C_SUNDRY_CHANGED, new List<object> { sid, DebrisJson(d) });
    }

    /// <summary>[sid]: the client's countdown is over; the debris goes once its time is up (the
    /// client asks again each second until then).</summary>
    [Call(1074)]
    void FinishRemovingDebris(List<object> args, int now)
    {
        string sid;
        Debris d = FindDebris(args, out sid);
        if (d == null || d.Start <= 0 || now < d.Start + d.CostTime)
            return;
        player.Debris.Remove(sid);
        PushProductList();
        Push(C_SUNDRY_REMOVED, new List<object> { sid });
    }
}
