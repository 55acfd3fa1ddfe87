// Game server stand-in: main-line missions (src/MissionData.cs: each opens once those in its
// "pre" are done), daily missions (the day's five drawn from challenge_task of Database.sql) and
// achievements (achievement of Database.sql), in the shapes of MissionCtrl and TaskCtrl: id to
// [state, progress, target], state 0 open, 1 finished, 2 reward picked. Progress is worked out from
// the player's state by mission type (BaseMissionGuide.MissionType); a mission that asks for a view
// to be opened (OpenUi) is done once it is open, since the server sees no views. The achievement
// table names no type: each of its ids counts what its text says (1001 buildings built, 1002 stages
// won, 1003 crystal collected from the mines).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

internal sealed partial class GameSession
{
    const int MissionBuild = 1, MissionUpgrade = 2, MissionOpenUi = 3, MissionFuben = 4, MissionCollectGas = 5,
        MissionTrain = 6, MissionChangeName = 7, MissionCollectMineral = 8, MissionJoinLeague = 10, MissionPvp = 11,
        MissionTrainSoldier = 14, MissionTrainTruck = 15, MissionTrainAirforce = 16, MissionResearch = 17;
    const int DailyFreePicks = 5, DailyExtraPickGold = 8, DailyRefreshGold = 8, DailyMissionsADay = 5;
    const int C_UPDATE_ACHIEVE = 1060, C_DEL_ACHIEVE = 1061, C_ACHIEVE_DATA = 1062;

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

    /// <summary>After any call, the main-line missions and achievements it moved (once the client
    /// has asked for them).</summary>
    void PushChangedMissions()
    {
        PushChangedAchievements();
        PushChangedDailyMissions();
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

    /// <summary>Gives a mission's reward: resources (up to the storage, as every reward), experience,
    /// soldiers.</summary>
    void Reward(int mineral, int gas, int gold, int exp, string soldierType, int soldiers, int now)
    {
        AddInStorage(mineral, gas, gold, 0);
        player.Exp += exp;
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

    /// <summary>A new day clears the picked missions, the day's draw and counts.</summary>
    void SettleDay(int now)
    {
        if (now < player.DailyRefresh)
            return;
        player.DailyPicked.Clear();
        player.DailyMissionIds = null;
        player.DailyRefreshed = false;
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

    /// <summary>The day's missions: those kept, and the rest of the five drawn at random from the
    /// table's missions that are neither kept nor picked today.</summary>
    void DrawDailyMissions(List<string> keep)
    {
        List<string> pool = new List<string>();
        foreach (GameData.DailyRow d in GameData.DailyMissions())
            if (!keep.Contains(d.Id) && !player.DailyPicked.Contains(d.Id))
                pool.Add(d.Id);
        player.DailyMissionIds = new List<string>(keep);
        while (player.DailyMissionIds.Count < DailyMissionsADay && pool.Count > 0)
        {
            int i;
            lock (random)
                i = random.Next(pool.Count);
            player.DailyMissionIds.Add(pool[i]);
            pool.RemoveAt(i);
        }
    }

    List<GameData.DailyRow> TodaysMissions(int now)
    {
        SettleDay(now);
        if (player.DailyMissionIds == null)
            DrawDailyMissions(new List<string>());
        return GameData.DailyMissions().FindAll(d => player.DailyMissionIds.Contains(d.Id));
    }

    /// <summary>The day's missions not picked yet, how many were picked, when the day ends and
    /// whether the list was refreshed today.</summary>
    void PushDailyMissions(int now)
    {
        Dictionary<string, object> missions = new Dictionary<string, object>();
        player.DailySent = new Dictionary<string, string>();
        foreach (GameData.DailyRow d in TodaysMissions(now))
        {
            if (player.DailyPicked.Contains(d.Id))
                continue;
            missions[d.Id] = DailyState(d);
            player.DailySent[d.Id] = string.Join(",", DailyState(d));
        }
        Push(2031, new List<object> { new Dictionary<string, object>
        {
            { "finished", player.DailyPicked.Count }, { "refresh_time", player.DailyRefresh }, { "missions", missions },
            { "refreshed", player.DailyRefreshed ? 1 : 0 },
        } });
    }

    /// <summary>Each of the day's missions sent whose progress moved since (MissionCtrl's one
    /// changed daily mission: [id, [state, progress, target]]).</summary>
    void PushChangedDailyMissions()
    {
        if (player.DailySent == null || player.DailyMissionIds == null)
            return;
        foreach (GameData.DailyRow d in GameData.DailyMissions())
        {
            string was;
            if (!player.DailySent.TryGetValue(d.Id, out was) || player.DailyPicked.Contains(d.Id))
                continue;
            List<object> state = DailyState(d);
            if (string.Join(",", state) == was)
                continue;
            player.DailySent[d.Id] = string.Join(",", state);
            Push(2032, new List<object> { d.Id, state });
        }
    }

    /// <summary>The day's missions not finished are drawn again: the first refresh of the day is
    /// free, each later one costs gold (DailyTask's pay dialog).</summary>
    [Call(2034)]
    void RefreshDailyMissions(List<object> args, int now)
    {
        List<string> keep = new List<string>();
        foreach (GameData.DailyRow d in TodaysMissions(now))
            if (!player.DailyPicked.Contains(d.Id) && Convert.ToInt32(DailyState(d)[0]) == 1)
                keep.Add(d.Id);
        if (player.DailyRefreshed && !Pay(new[] { 0, 0, DailyRefreshGold, 0 }, 0))
            return;
        player.DailyRefreshed = true;
        DrawDailyMissions(keep);
        PushDailyMissions(now);
    }

    /// <summary>[mission id]: the reward of a finished daily mission; past the day's free picks
    /// each costs gold (DailyTaskItem's pay dialog).</summary>
    void PickDailyReward(List<object> args, int now)
    {
        string id = Convert.ToString(args[0]);
        GameData.DailyRow d = TodaysMissions(now).Find(r => r.Id == id);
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


    // ---------------------------------------------------------------- achievements

    /// <summary>An achievement (achievement of Database.sql): the rewards it gives
    /// (LoginRewardData ids) and the amount to reach.</summary>
    internal sealed class AchievementRow
    {
        public string Id;
        public List<int> Rewards = new List<int>();
        public int Amount;
    }

    static List<AchievementRow> achievementRows;

    static List<AchievementRow> Achievements()
    {
        lock (typeof(AchievementRow))
        {
            if (achievementRows != null)
                return achievementRows;
            achievementRows = new List<AchievementRow>();
            using (SqliteConnection db = GameData.OpenDatabase())
            {
                if (db == null)
                    return achievementRows;
                SqliteCommand select = db.CreateCommand();
                select.CommandText = "select id, reward_id, amount from achievement order by id";
                using (SqliteDataReader r = select.ExecuteReader())
                {
                    while (r.Read())
                    {
                        AchievementRow row = new AchievementRow { Id = r.GetString(0), Amount = r.GetInt32(2) };
                        foreach (string s in r.GetString(1).Trim('[', ']').Split(','))
                        {
                            int id;
                            if (int.TryParse(s.Trim(), out id))
                                row.Rewards.Add(id);
                        }
                        achievementRows.Add(row);
                    }
                }
            }
            return achievementRows;
        }
    }

    /// <summary>[state, progress, target] of an achievement not picked yet.</summary>
    int[] AchievementState(AchievementRow a)
    {
        int have = 0;
        switch (a.Id)
        {
            case "1001":
                foreach (Building b in player.Buildings.Values)
                    if (b.Level > 0)
                        have++;
                break;
            case "1002":
                foreach (int stars in player.PveStars.Values)
                    if (stars > 0)
                        have++;
                break;
            case "1003": have = player.MineralCollected; break;
        }
        have = Math.Min(have, a.Amount);
        return new[] { have >= a.Amount ? 1 : 0, have, a.Amount };
    }

    /// <summary>The achievements not picked yet, as TaskCtrl.InitAchieveData reads them.</summary>
    [Call(2100)]
    void PushAchievements(List<object> args, int now)
    {
        player.AchievementsSent = new Dictionary<string, int[]>();
        Dictionary<string, object> all = new Dictionary<string, object>();
        foreach (AchievementRow a in Achievements())
        {
            if (player.AchievementsPicked.Contains(a.Id))
                continue;
            int[] s = AchievementState(a);
            player.AchievementsSent[a.Id] = s;
            all[a.Id] = new List<object> { s[0], s[1], s[2] };
        }
        Push(C_ACHIEVE_DATA, all);
    }

    /// <summary>The achievements whose state moved since they were sent (TaskCtrl.UpdateAchieveData).</summary>
    void PushChangedAchievements()
    {
        if (player.AchievementsSent == null)
            return;
        Dictionary<string, object> changed = new Dictionary<string, object>();
        foreach (AchievementRow a in Achievements())
        {
            int[] was;
            if (player.AchievementsPicked.Contains(a.Id) || !player.AchievementsSent.TryGetValue(a.Id, out was))
                continue;
            int[] s = AchievementState(a);
            if (s[0] == was[0] && s[1] == was[1])
                continue;
            player.AchievementsSent[a.Id] = s;
            changed[a.Id] = new List<object> { s[0], s[1], s[2] };
        }
        if (changed.Count > 0)
            Push(C_UPDATE_ACHIEVE, changed);
    }

    /// <summary>[achievement id]: the rewards of a reached achievement, once; it leaves the list.</summary>
    [Call(2101)]
    void PickAchievement(List<object> args, int now)
    {
        string id = Convert.ToString(args[0]);
        AchievementRow a = Achievements().Find(r => r.Id == id);
        if (a == null || player.AchievementsPicked.Contains(id) || AchievementState(a)[0] != 1)
        {
            Tip("成就尚未达成");
            return;
        }
        player.AchievementsPicked.Add(id);
        if (player.AchievementsSent != null)
            player.AchievementsSent.Remove(id);
        foreach (int reward in a.Rewards)
            GiveReward(reward);
        PushUserData();
        Push(C_DEL_ACHIEVE, new List<object> { id });
    }
}

internal sealed partial class Player
{
    /// <summary>The day's daily missions (null until drawn) and whether they were refreshed today.</summary>
    public List<string> DailyMissionIds;
    public bool DailyRefreshed;
    /// <summary>The day's missions' states last sent (null until the client asks for the list).</summary>
    public Dictionary<string, string> DailySent;
    /// <summary>Achievements whose reward was picked; the states last sent (null until the client asks).</summary>
    public readonly HashSet<string> AchievementsPicked = new HashSet<string>();
    public Dictionary<string, int[]> AchievementsSent;
    /// <summary>The crystal collected from the mines in all (achievement 1003).</summary>
    public int MineralCollected;
}
