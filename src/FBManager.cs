using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registry of the fight's buildings (FightBuilding), keyed by their fight id from 20000 up
/// (FightUtil.IsFightBuildingId). towerMap holds those that shoot. Buildings are made here and
/// entered into SimplePathFinder so that soldiers walk round them; Clear drops the registry.
/// </summary>
public class FBManager
{
    static FBManager instance;
    public static int IdBase = 20000;

    public Dictionary<int, FightBuilding> fightBuildingMap = new Dictionary<int, FightBuilding>();
    public Dictionary<int, FightBuilding> towerMap = new Dictionary<int, FightBuilding>();

    public static FBManager Instance()
    {
        if (instance == null)
        {
            instance = new FBManager();
        }
        return instance;
    }

    public static void Clear()
    {
        instance = null;
        SimplePathFinder.Clear();
    }

    /// <summary>
    /// Builds a defence building of type and level with its corner on grid cell (x, y).
    /// </summary>
    public FightBuilding NewFightBuilding(string serverId, string type, int level, int x, int y)
    {
        string strId = UtilString.GetIdFromTypeLevel(type, level);
        Object prefab = AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath(BuildingInfo.GetResourceId(strId)));
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        go.tag = "Building";

        FightBuilding fb = go.AddComponent<FightBuilding>();
        FightUnitComponent comp = go.AddComponent<FightUnitComponent>();
        comp.fightUnit = fb;
        fb.fightUnitComp = comp;
        fb.Id = IdBase++;
        fb.ServerId = serverId;
        go.name = string.Format("{0}", fb.Id);
        fb.Init(type, level, x, y);

        Add(fb);
        return fb;
    }

    public void Add(FightBuilding fb)
    {
        fightBuildingMap[fb.Id] = fb;
        if (fb.IsTower())
        {
            towerMap[fb.Id] = fb;
        }
        SimplePathFinder.Instance().AddBuilding(fb.WorldCoor, fb.Size);
    }

    public void Remove(int id)
    {
        fightBuildingMap.Remove(id);
        towerMap.Remove(id);
    }

    /// <summary>
    /// The building whose footprint covers grid cell (x, y), or null.
    /// </summary>
    public FightBuilding GetBuildingByCoor(int x, int y)
    {
        foreach (FightBuilding fb in fightBuildingMap.Values)
        {
            if (fb == null)
            {
                continue;
            }
            if (x >= fb.Coor.x && x < fb.Coor.x + fb.Size && y >= fb.Coor.y && y < fb.Coor.y + fb.Size)
            {
                return fb;
            }
        }
        return null;
    }

    public List<FightBuilding> GetBuildingListByType(string type)
    {
        List<FightBuilding> list = new List<FightBuilding>();
        foreach (FightBuilding fb in fightBuildingMap.Values)
        {
            if (fb != null && fb.BldType == type)
            {
                list.Add(fb);
            }
        }
        return list;
    }
}
