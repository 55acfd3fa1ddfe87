// Game server stand-in: soldier research in the fusion lab (b1014), the calls of ArmyResearchItem
// and NormalBuilding, with the costs, times and lab levels of src/ArmyResearchData.cs. The lab's
// building push carries the running research (bld_tech_research_info); the train info push
// carries the researched levels (soldier_level_map: each type researched here, 0 where not yet).
using System;
using System.Collections.Generic;

internal sealed partial class GameSession
{
    const string FusionLab = "b1014";

    /// <summary>The research of a soldier type to a level ("s002_01"), or null past its top.</summary>
    static Dictionary<string, object> ResearchRow(string type, int level)
    {
        Dictionary<string, object> row;
        return SourceTables.Get("ArmyResearchData.cs").TryGetValue(string.Format("{0}_{1:d2}", type, level), out row) ? row : null;
    }

    static int[] ResearchCost(Dictionary<string, object> row)
    {
        int[] cost = new int[4];
        List<object> list = SourceTables.List(row, "Cost");
        for (int i = 0; i < 4 && i < list.Count; i++)
            cost[i] = Convert.ToInt32(list[i]);
        return cost;
    }

    Building FusionLabOf(List<object> args)
    {
        Building b = Find(args);
        if (b != null && (b.Type != FusionLab || b.Level <= 0))
        {
            Tip("该建筑不能研究");
            return null;
        }
        return b;
    }

    void FinishResearch(Building b)
    {
        int level;
        player.SoldierLevels.TryGetValue(b.ResearchTarget, out level);
        player.SoldierLevels[b.ResearchTarget] = level + 1;
        b.ResearchTarget = null;
        b.ResearchStart = 0;
        b.ResearchNeed = 0;
    }

    /// <summary>Ends every research whose time is up.</summary>
    void SettleResearch(int now)
    {
        foreach (Building b in player.Buildings.Values)
            if (b.Researching && b.ResearchStart + b.ResearchNeed <= now)
                FinishResearch(b);
    }

    /// <summary>[lab uid, soldier type, gold for missing resources]: starts the research of the
    /// type's next level, if the lab is free and has the level the research needs.</summary>
    void BeginResearch(List<object> args, int now)
    {
        Building b = FusionLabOf(args);
        if (b == null)
            return;
        string type = Convert.ToString(args[1]);
        int level;
        player.SoldierLevels.TryGetValue(type, out level);
        Dictionary<string, object> row = ResearchRow(type, level + 1);
        if (b.Researching || b.Upgrading || row == null)
        {
            Tip(row == null ? "研究已满级" : "研究所正忙");
            return;
        }
        if (SourceTables.Int(row, "LevelLimit") > b.Level)
        {
            Tip("研究所等级不足");
            return;
        }
        if (!Pay(ResearchCost(row), args.Count > 2 ? Convert.ToInt32(args[2]) : 0))
            return;
        b.ResearchTarget = type;
        b.ResearchStart = now;
        b.ResearchNeed = SourceTables.Int(row, "CostTime");
        if (b.ResearchNeed <= 0)
        {
            FinishResearch(b);
            PushTrainInfo(now);
        }
        PushBuilding(b);
    }

    /// <summary>[lab uid, soldier type]: stops the research and gives half its cost back.</summary>
    void CancelResearch(List<object> args)
    {
        Building b = FusionLabOf(args);
        if (b == null || !b.Researching)
            return;
        int level;
        player.SoldierLevels.TryGetValue(b.ResearchTarget, out level);
        int[] cost = ResearchCost(ResearchRow(b.ResearchTarget, level + 1));
        b.ResearchTarget = null;
        b.ResearchStart = 0;
        b.ResearchNeed = 0;
        player.Mineral += cost[0] / 2;
        player.Gas += cost[1] / 2;
        player.Gold += cost[2] / 2;
        player.Dark += cost[3] / 2;
        PushChange(cost[0] / 2, cost[1] / 2, cost[2] / 2, cost[3] / 2);
        PushBuilding(b);
    }

    /// <summary>[lab uid, soldier type]: ends the research at once for a gold a started 300
    /// seconds left (UtilMath.ConvertResearchTimeToGold).</summary>
    void FinishResearchNow(List<object> args, int now)
    {
        Building b = FusionLabOf(args);
        if (b == null || !b.Researching)
            return;
        int left = Math.Max(0, b.ResearchStart + b.ResearchNeed - now);
        if (!Pay(new[] { 0, 0, (left + 299) / 300, 0 }, 0))
            return;
        FinishResearch(b);
        PushBuilding(b);
        PushTrainInfo(now);
    }

    /// <summary>[lab uid]: the client asks when the countdown ends; the research ends if its time
    /// is up.</summary>
    void UpdateResearch(List<object> args, int now)
    {
        Building b = Find(args);
        if (b == null)
            return;
        SettleResearch(now);
        PushBuilding(b);
        PushTrainInfo(now);
    }
}
