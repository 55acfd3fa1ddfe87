using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the server's attacker and defender dictionaries into a FightData, with the same keys as
/// FightLogic.InitAttack and InitDefense: "soldierList" entries {id, type, level, hp} (defenders
/// also "pos" in tenths and an optional "state"), and "buildingList" entries {id, type, level, pos}
/// with pos a grid cell. Subclasses add what their fight kind sends.
/// </summary>
public class FightInitializer
{
    public FightData FightData = new FightData();

    public FightData Init(Dictionary<string, object> attackDict, Dictionary<string, object> defenseDict)
    {
        InitAttackerData(attackDict);
        InitDefenderData(defenseDict);
        return FightData;
    }

    protected virtual void InitAttackerData(Dictionary<string, object> dict)
    {
        foreach (object entry in (List<object>)dict["soldierList"])
        {
            Dictionary<string, object> info = (Dictionary<string, object>)entry;
            FightData.AttackSoldiers.Add(new DeploySoldierData((string)info["id"], (string)info["type"],
                (int)(long)info["level"], (int)(long)info["hp"]));
        }
    }

    protected virtual void InitDefenderData(Dictionary<string, object> dict)
    {
        foreach (object entry in (List<object>)dict["soldierList"])
        {
            Dictionary<string, object> info = (Dictionary<string, object>)entry;
            List<object> pos = (List<object>)info["pos"];
            int aiState = info.ContainsKey("state") ? (int)(long)info["state"] : 1;
            FightData.DefenseSoldiers.Add(new DefenseSoldierData((string)info["id"], (string)info["type"],
                (int)(long)info["level"], (int)(long)info["hp"],
                new Vector2((int)(long)pos[0] / 10.0f, (int)(long)pos[1] / 10.0f), aiState));
        }
        foreach (object entry in (List<object>)dict["buildingList"])
        {
            Dictionary<string, object> info = (Dictionary<string, object>)entry;
            List<object> pos = (List<object>)info["pos"];
            FightData.DefenseBuildings.Add(new DefenseBuildingData((string)info["id"], (string)info["type"],
                (int)(long)info["level"], new Int2((int)(long)pos[0], (int)(long)pos[1])));
        }
    }
}
