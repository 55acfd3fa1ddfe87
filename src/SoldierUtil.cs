/*
 * Creates, registers and removes soldiers for a fight. NewAttackSoldier and NewDefenseSoldier both
 * go through NewSoldier, which loads the prefab, adds the Soldier and FightUnitComponent, and
 * assigns a sequential Id. NewSoldier also records the soldier in soldierMap, soldierList and the
 * per-type counter, after which the side-specific creator adds it to its side map and applies
 * buffs. The GameObject is named after its Id and tagged "Soldier", which GetSoldierFromCol relies
 * on to map a collider back to its soldier. Init empties the soldier collections before a fight,
 * and DestroySoldier or DeleteSoldier take a soldier out of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoldierUtil
{
    /// <summary>
    /// Incremented by each NewSoldier; Init does not reset it, so ids keep rising across fights.
    /// </summary>
    public static int IdBase = 10000;

    public static System.Collections.Generic.Dictionary<int, Soldier> soldierMap = new System.Collections.Generic.Dictionary<int, Soldier>();
    public static System.Collections.Generic.Dictionary<int, Soldier> defenseSoldierMap = new System.Collections.Generic.Dictionary<int, Soldier>();
    public static System.Collections.Generic.Dictionary<int, Soldier> attackSoldierMap = new System.Collections.Generic.Dictionary<int, Soldier>();

    /// <summary>
    /// Counts soldiers created per type since Init; DeleteSoldier never decrements it.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, int> soldierTypeAmountMap = new System.Collections.Generic.Dictionary<string, int>();
    
    public static BetterList<Soldier> soldierList = new BetterList<Soldier>();

    private static Transform soldierParent = null;


    /// <summary>
    /// Ids from IdBase start at 10000, so this holds only while fewer than 10000 soldiers have
    /// been created since startup.
    /// </summary>
    public static bool IsSoldierId(int id)
    {
        return id >= 10000 && id < 20000;
    }

    public static Object LoadSoldierPrefab(string path)
    {
        Object o = AssetManager.GetAsset(path);
        return o;
    }

    public static Soldier GetSoldier(int id)
    {
        Soldier soldier = null;
        // Returns null when the Id is not registered, as TryGetValue leaves the out value at its
        // default.
        soldierMap.TryGetValue(id, out soldier);

        return soldier;
    }

    public static System.Collections.Generic.Dictionary<string, int> GetSoldierTypeAmountMap()
    {
        return soldierTypeAmountMap;
    }

    public static List<Soldier> GetSoldiersByTypeAndSide(string type, Side side)
    {
        System.Collections.Generic.Dictionary<int, Soldier> map = GetSoldierMap();
        List<Soldier> retList = new List<Soldier>();
        if (map == null)
        {
            return retList;
        }
        foreach (Soldier soldier in map.Values)
        {
            if (soldier.side == side && soldier.Type == type)
            {
                retList.Add(soldier);
            }
        }

        return retList;
    }

    public static Transform SoldierParent
    {
        get
        {
            // Found by name once and cached; Unity's null comparison also reports a destroyed
            // Transform as null, so it is looked up again in that case.
            if (soldierParent == (Transform)null)
            {
                GameObject go = GameObject.Find("SoldierParent");
                soldierParent = go.transform;
            }

            return soldierParent;
        }
    }

    private static Vector3 GetSoldierPutPos(Vector3 pos)
    {
        // Spreads spawns so units created at one point do not sit on top of each other: x and z
        // each shift by up to just under one unit, while y stays.
        return new Vector3(pos.x + Random.Range(-0.99f, 0.99f), 
               pos.y,
               pos.z + Random.Range(-0.99f, 0.99f));
    }

    public static void Init()
    {
        soldierList.Clear();
        soldierMap.Clear();
        attackSoldierMap.Clear();
        defenseSoldierMap.Clear();
        soldierTypeAmountMap.Clear();
    }

    public static void DeleteSoldier(Soldier soldier)
    {
        int id = soldier.Id;
        // Any soldier not on the attack side is taken out of the defense map.
        if (soldier.side == Side.attackSide)
        {
            attackSoldierMap.Remove(id);
        }
        else
        {
            defenseSoldierMap.Remove(id);
        }

        soldierMap.Remove(id);
        soldierList.Remove(soldier);
        FightRadar.DeleteSoldier(soldier);
    }


    public static int GetAttackSoldierAmount()
    {
        return attackSoldierMap.Count;
    }

    public static string MakeSoldierName(int id)
    {
        return string.Format("{0}", id);
    }

    public static Soldier GetSoldierFromCol(Collider col)
    {
        // Only colliders tagged "Soldier" are looked up; the name is parsed as the Id set in
        // NewSoldier, and a name that is not a number makes Convert.ToInt32 throw.
        if (!col.tag.Equals("Soldier"))
        {
            return null;
        }
        int id = GetSoldierIdByName(col.name);
        Soldier soldier = null;
        soldierMap.TryGetValue(id, out soldier);
        return soldier;
    }

    public static int GetSoldierIdByName(string name)
    {
        return System.Convert.ToInt32(name);
    }
    
    public static GameObject NewSoldierGObj(string type)
    {
        // The prefab is chosen by the icon of the type at level 1, so every level of a type shares
        // one model.
        string icon = ArmyNatureInfo.GetIcon(UtilString.GetIdFromTypeLevel(type, 1));
        Object obj = SoldierUtil.LoadSoldierPrefab(string.Format("Role/{0}.prefab", icon));
        GameObject go = (GameObject)GameObject.Instantiate(obj);
        return go;
    }
    
    
    public static Soldier AddSoldierComp(GameObject soldierGo)
    {
        Soldier soldier = soldierGo.AddComponent<Soldier>();
        FightUnitComponent fightUnitComponent = soldierGo.AddComponent<FightUnitComponent>();
        fightUnitComponent.fightUnit = soldier;
        soldier.fightUnitComp = fightUnitComponent;

        return soldier;
    }
    
    public static Soldier NewSoldier(string Id, Vector3 pos)
    {
        string type = SoldierUtil.GetSoldierTypeFromId(Id);
        int level = SoldierUtil.GetSoldierLevelFromId(Id);
        pos = GetSoldierPutPos(pos);

        GameObject go = NewSoldierGObj(type);
        Soldier soldier = AddSoldierComp(go);

        soldier.Id = IdBase++;
        soldier.transform.position = pos;
        soldier.tag = "Soldier";
        soldier.gameObject.name = SoldierUtil.MakeSoldierName(soldier.Id);
        soldier.createTime = Time.realtimeSinceStartup;

        soldier.Init(type, level);
        soldier.InitHpBar();
        // This sets the defense layer; NewAttackSoldier changes it afterwards.
        soldier.gameObject.layer = LayerMask.NameToLayer("DefSoldier");

        soldier.transform.parent = SoldierParent;
        soldierMap[soldier.Id] = soldier;
        // Starts the counter at zero the first time a type is seen, so the increment below never
        // hits a missing key.
        if (!soldierTypeAmountMap.ContainsKey(soldier.Type))
        {
            soldierTypeAmountMap[soldier.Type] = 0;
        }
        soldierTypeAmountMap[soldier.Type]++;
        soldierList.Add(soldier);
        
        return soldier;
    }

    public static Soldier NewDefenseSoldier(
        string serverId, string type, int level, int hp,
        Vector2 pos, int aiState = 0)
    {

        string id = UtilString.GetIdFromTypeLevel(type, level);
        // The 2D position maps to x and z on the ground plane, with y at zero.
        Soldier soldier = NewSoldier(id, new Vector3(pos.x, 0, pos.y));
        // The given hp replaces whatever Init set, and the bar is refreshed to match.
        soldier.hp = hp;
        soldier.RefreshHpBar(); 
        soldier.ServerId = serverId;
        soldier.side = Side.defenseSide;
        soldier.SetCommandState((SoldierCommandState)aiState);
        
        soldier.ShowCommandStateIcon(true);
        soldier.gameObject.layer = LayerMask.NameToLayer("DefSoldier");
        soldier.InitSensor();
        soldier.InitHpBar();
        defenseSoldierMap[soldier.Id] = soldier;

        // Buffs are applied only when a BuffManager exists; they are looked up by soldier type in
        // the defense container.
        if (BuffManager.Instance() != null)
        {
            List<Buff> soldierBuffList =
                BuffManager.Instance().defenseSoldierBuffContainer.GetBuffList(soldier.Type);

            soldier.HandleBuffList(soldierBuffList);
        }


        return soldier;
    }

    public static Soldier NewAttackSoldier(string serverId, string type, int level, int hp, Vector2 pos)
    {
        string id = UtilString.GetIdFromTypeLevel(type, level);;
        Soldier soldier = NewSoldier(id, new Vector3(pos.x, 0, pos.y));
        soldier.hp = hp;
        soldier.RefreshHpBar();
        soldier.ServerId = serverId;
        soldier.side = Side.attackSide;
        soldier.gameObject.layer = LayerMask.NameToLayer("AtkSoldier");
        soldier.InitSensor();
        soldier.InitHpBar();
        soldier.PlayStandAni();
        attackSoldierMap[soldier.Id] = soldier;
        if (BuffManager.Instance() != null)
        {
            List<Buff> soldierBuffList =
                BuffManager.Instance().attackSoldierBuffContainer.GetBuffList(soldier.Type);

            soldier.HandleBuffList(soldierBuffList);
        }
        return soldier;
    }

    public static string GetSoldierTypeFromId(string id)
    {
        // The id is split from its end: everything before the last three characters is the type,
        // and the last two characters are the level, so the character third from the end belongs
        // to neither.
        return id.Substring(0, id.Length-3);
    }

    public static int GetSoldierLevelFromId(string id)
    {
        return UtilMath.ToInt(id.Substring(id.Length - 2, 2));
    }

    public static void DestroySoldier(Soldier soldier)
    {
        if (soldier == (Soldier)null)
        {
            return;
        }
        int id = soldier.Id;
        // Unity destroys the object at the end of the frame, so the soldier's Id and side are
        // still readable in DeleteSoldier.
        Object.Destroy(soldier.gameObject);
        DeleteSoldier(soldier);
    }

    public static System.Collections.Generic.Dictionary<int, Soldier> GetSoldierMap()
    {
        return soldierMap;
    }

    public static List<Soldier> GetSoldiersByType(string type)
    {
        List<Soldier> list = new List<Soldier>();
        if (soldierMap == null)
        {
            return list;
        }
        // Entries Unity reports as destroyed are skipped, and each call builds a new list.
        foreach (Soldier soldier in soldierMap.Values)
        {
            if (soldier == (Soldier)null)
            {
                continue;
            }
            if (soldier.Type == type)
            {
                list.Add(soldier);
            }
        }
        return list;
    }

    public static void RpcNewDonateSoldier(object paras)
    {
        UtilLog.LogDebug("RpcNewDonateSoldier~~~~~~~~~~~~~~~~~~~~~");
        // Each entry is a list of server id, type, level as a long, and a two-item position list
        // of longs.
        List<object> soldierParaList = (List<object>)paras;
        foreach (object p in soldierParaList)
        {
            List<object> soldierPara = (List<object>)p;
            string sId = (string)soldierPara[0];
            string type = (string)soldierPara[1];
            int level = (int)(long)soldierPara[2];
            List<object> posPara = (List<object>)soldierPara[3];
            // Positions arrive in tenths of a unit: a raw 125 becomes 12.5.
            Vector2 pos = new Vector2((float)((int)(long)posPara[0]) / 10f, (float)((int)(long)posPara[1]) / 10f);

            string id = UtilString.GetIdFromTypeLevel(type, level);
            int hp = ArmyNatureInfo.GetSoldierHp(id);
            // The soldier spawns at the origin and is then ordered to walk to the sent position.
            Soldier soldier = SoldierUtil.NewDonateSoldier(sId, type, level, hp, new Vector2(0, 0));
            soldier.GiveMoveOrder(pos, false);
        }
    }
    
    public static Soldier NewDonateSoldier(string serverId, string type, int level, int hp,
        Vector2 pos, int aiState = 0)
    {
        Soldier soldier = NewAttackSoldier(serverId, type, level, hp, pos);
        soldier.SetCommandState((SoldierCommandState)aiState);
        soldier.ShowCommandStateIcon(true);
        // Registered by server id, so a repeated id replaces the earlier entry.
        MassPointCtrl.soldierTable[serverId] = soldier;
        return soldier;
    }
    
    public static List<Soldier> GetSoldiersBySide(Side side)
    {
        List<Soldier> list = new List<Soldier>();
        if (soldierMap == null)
        {
            return list;
        }
        foreach (Soldier soldier in soldierMap.Values)
        {
            if (soldier == (Soldier)null)
            {
                continue;
            }
            if (soldier.side == side)
            {
                list.Add(soldier);
            }
        }
        return list;
    }


    /// <summary>
    /// Only defense soldiers are touched; attack and donated soldiers keep their icons.
    /// </summary>
    public static void HideAllDefendSoldierCommandIcon()
    {
        foreach (Soldier v in defenseSoldierMap.Values)
        {
            v.ShowCommandStateIcon(false);
        }
    }
    
}
