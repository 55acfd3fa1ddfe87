// Game server stand-in: main-line missions (src/MissionData.cs: each opens once those in its
// "pre" are done) and daily missions (challenge_task of Database.sql), in the shapes of MissionCtrl:
// id to [state, progress, target], state 0 open, 1 finished, 2 reward picked. Progress is worked
// out from the player's state by mission type (BaseMissionGuide.MissionType); a mission that asks
// for a view to be opened (OpenUi) is done once it is open, since the server sees no views.
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const int MissionBuild = 1, MissionUpgrade = 2, MissionOpenUi = 3, MissionFuben = 4, MissionCollectGas = 5,
        MissionTrain = 6, MissionChangeName = 7, MissionCollectMineral = 8, MissionJoinLeague = 10, MissionPvp = 11,
        MissionTrainSoldier = 14, MissionTrainTruck = 15, MissionTrainAirforce = 16, MissionResearch = 17;
    const int DailyFreePicks = 5, DailyExtraPickGold = 8;

    /// <summary>[progress, target] of a mission of a type; daily counts collects and attacks of
    /// the day.</summary>
    int[] MissionProgress(int type, string buildType, int amount, string soldierType, int level, int fuben)
    {
        int have = 0, need = Math.Max(1, amount);
        int v;
        switch (type)
        {
            case MissionBuild:
                foreach (Building b in player.Buildings.Values)
                    if (b.Type == buildType && b.Level > 0)
                        have++;
                break;
            case MissionUpgrade:
                need = Math.Max(1, level);
                foreach (Building b in player.Buildings.Values)
                    if (b.Type == buildType)
                        have = Math.Max(have, b.Level);
                break;
            case MissionOpenUi: have = need; break;
            case MissionFuben: need = Math.Max(1, fuben); have = player.PveMax; break;
            case MissionCollectGas:
            case MissionCollectMineral:
                player.Collects.TryGetValue(buildType, out have);
                break;
            case MissionTrain:
            case MissionTrainSoldier:
            case MissionTrainTruck:
            case MissionTrainAirforce:
                player.Army.TryGetValue(soldierType, out have);
                break;
            case MissionChangeName: have = player.NicknameChanges; break;
            case MissionJoinLeague: have = player.LeagueId >= 0 ? 1 : 0; break;
            case MissionPvp: have = player.Attacks; break;
            case MissionResearch:
                need = Math.Max(1, level);
                have = player.SoldierLevels.TryGetValue(soldierType, out v) ? v : 0;
                break;
        }
        return new[] { Math.Min(have, need), need };
    }

    static Dictionary<string, Dictionary<string, object>> MainMissions()
    {
        return SourceTables.Get("MissionData.cs");
    }

    int[] MainMissionProgress(string id)
    {
        Dictionary<string, object> m = MainMissions()[id];
        int type = SourceTables.Int(m, "type");
        int amount = SourceTables.Int(m, type == MissionBuild ? "buildAmount" : "soldierAmount");
        int level = SourceTables.Int(m, type == MissionUpgrade ? "buildLevel" : "soldierLevel");
        return MissionProgress(type, SourceTables.Text(m, "buildType"), amount, SourceTables.Text(m, "soldierType"), level, SourceTables.Int(m, "fbId"));
    }

    /// <summary>Opens the main-line missions whose earlier ones are all done.</summary>
    void OpenMissions()
    {
        foreach (KeyValuePair<string, Dictionary<string, object>> m in MainMissions())
        {
            if (player.Missions.ContainsKey(m.Key) || player.MissionsDone.Contains(m.Key))
                continue;
            bool open = true;
            foreach (object pre in SourceTables.List(m.Value, "pre"))
                open &= player.MissionsDone.Contains(Convert.ToString(pre));
            if (open)
                player.Missions[m.Key] = new[] { -1, 0, 0 };
        }
    }

    /// <summary>Works out the open missions again; those that changed, as the mission push reads them.</summary>
    Dictionary<string, object> ChangedMissions()
    {
        Dictionary<string, object> changed = new Dictionary<string, object>();
        foreach (string id in new List<string>(player.Missions.Keys))
        {
            int[] p = MainMissionProgress(id);
            int[] now = new[] { p[0] >= p[1] ? 1 : 0, p[0], p[1] };
            int[] was = player.Missions[id];
            if (was[0] == 1)
                now[0] = 1;
            if (now[0] != was[0] || now[1] != was[1] || now[2] != was[2])
            {
                player.Missions[id] = now;
                changed[id] = new List<object> { now[0], now[1], now[2] };
            }
        }
        return changed;
    }

    /// <summary>After any call, the main-line missions it moved (once the client has asked for them).</summary>
    void PushChangedMissions()
    {
        if (player.Missions.Count == 0)
            return;
        Dictionary<string, object> changed = ChangedMissions();
        if (changed.Count > 0)
            Push(2009, new List<object> { changed });
    }

    void PushMissions()
    {
        OpenMissions();
        ChangedMissions();
        Dictionary<string, object> all = new Dictionary<string, object>();
        foreach (KeyValuePair<string, int[]> kv in player.Missions)
            all[kv.Key] = new List<object> { kv.Value[0], kv.Value[1], kv.Value[2] };
        Push(2008, new List<object> { all });
    }

    /// <summary>Gives a mission's reward: resources, experience, soldiers.</summary>
    void Reward(int mineral, int gas, int gold, int exp, string soldierType, int soldiers, int now)
    {
        player.Mineral += mineral;
        player.Gas += gas;
        player.Gold += gold;
        player.Exp += exp;
        PushChange(mineral, gas, gold, 0);
        PushUserData();
        if (!string.IsNullOrEmpty(soldierType) && soldiers > 0)
        {
            AddSoldiers(soldierType, soldiers);
            PushTrainInfo(now);
        }
    }

    /// <summary>[mission id]: the reward of a finished main-line mission; the mission goes and the
    /// ones after it open.</summary>
    void PickMissionReward(List<object> args, int now)
    {
        string id = Convert.ToString(args[0]);
        int[] state;
        if (!player.Missions.TryGetValue(id, out state) || state[0] != 1)
        {
            Tip("任务尚未完成");
            return;
        }
        Dictionary<string, object> m = MainMissions()[id];
        player.Missions.Remove(id);
        player.MissionsDone.Add(id);
        Reward(SourceTables.Int(m, "cash"), SourceTables.Int(m, "food"), SourceTables.Int(m, "gold"), SourceTables.Int(m, "exp"),
            SourceTables.Text(m, "reward_soldierTpye"), SourceTables.Int(m, "reward_soldierAmount"), now);
        Push(2010, new List<object> { id });
        List<string> before = new List<string>(player.Missions.Keys);
        OpenMissions();
        Dictionary<string, object> changed = ChangedMissions();
        foreach (KeyValuePair<string, int[]> kv in player.Missions)
            if (!before.Contains(kv.Key))
                changed[kv.Key] = new List<object> { kv.Value[0], kv.Value[1], kv.Value[2] };
        if (changed.Count > 0)
            Push(2009, new List<object> { changed });
    }

    // ---------------------------------------------------------------- daily missions

    /// <summary>A new day clears the picked missions and the day's counts.</summary>
    void SettleDay(int now)
    {
        if (now < player.DailyRefresh)
            return;
        player.DailyPicked.Clear();
        player.Collects.Clear();
        player.Attacks = 0;
        player.GoodsBought.Clear();
        player.DailyRefresh = now - now % 86400 + 86400;
    }

    List<object> DailyState(GameData.DailyRow d)
    {
        int[] p = MissionProgress(d.Type, d.BuildType, d.Amount, string.Empty, 0, 0);
        return new List<object> { p[0] >= p[1] ? 1 : 0, p[0], p[1] };
    }

    /// <summary>The day's missions not picked yet, how many were picked and when the day ends.</summary>
    void PushDailyMissions(int now)
    {
        SettleDay(now);
        Dictionary<string, object> missions = new Dictionary<string, object>();
        foreach (GameData.DailyRow d in GameData.DailyMissions())
            if (!player.DailyPicked.Contains(d.Id))
                missions[d.Id] = DailyState(d);
        Push(2031, new List<object> { new Dictionary<string, object>
        {
            { "finished", player.DailyPicked.Count }, { "refresh_time", player.DailyRefresh }, { "missions", missions },
        } });
    }

    /// <summary>[mission id]: the reward of a finished daily mission; past the day's free picks
    /// each costs gold (DailyTaskItem's pay dialog).</summary>
    void PickDailyReward(List<object> args, int now)
    {
        SettleDay(now);
        string id = Convert.ToString(args[0]);
        GameData.DailyRow d = GameData.DailyMissions().Find(r => r.Id == id);
        if (d == null || player.DailyPicked.Contains(id) || Convert.ToInt32(DailyState(d)[0]) != 1)
        {
            Tip("任务尚未完成");
            return;
        }
        if (player.DailyPicked.Count >= DailyFreePicks && !Pay(new[] { 0, 0, DailyExtraPickGold, 0 }, 0))
            return;
        player.DailyPicked.Add(id);
        Reward(d.Mineral, d.Gas, d.Gold, d.Exp, null, 0, now);
        Push(2033, new List<object> { id });
    }
}
