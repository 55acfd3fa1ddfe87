/*
 * Fetches one cell of the TableFightBuilding table by row id and column, both passed as text,
 * giving null on any failure.
 */
using System;
using UnityEngine;

public class FightBuildingData : ScriptableObject {
    public static object GetValueByKey(object id, object key) {
        try {
            return DataManager.GetTable<TableFightBuilding>().GetCell<object>(id.ToString(), key.ToString());
        }
        catch (Exception) {
            return null;
        }
    }
}
