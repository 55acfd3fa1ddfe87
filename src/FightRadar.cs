/*
 * Keeps a single radar trigger volume that records which attacking soldiers are inside it.
 * InitInstance replaces any earlier radar with a fresh prefab copy centred at (25, 0.1, 25) and
 * scaled by size. OnTriggerEnter adds living soldiers that are not on the defense side to both
 * maps by Id. OnTriggerExit removes them only from soldierMap, so enteredSoldierMap keeps every
 * arrival until ClearEnteredSoldierMap or DeleteSoldier. The static accessors hand out the live
 * maps, or a new empty one when no radar exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightRadar : MonoBehaviour
{
	public static FightRadar instance = null;

	public static FightRadar InitInstance(int size)
	{
		Clear();

		Object obj = AssetManager.GetAsset("Colliders/FightRadar.prefab");
		GameObject fightRadar = (GameObject)Object.Instantiate(obj);
		instance = fightRadar.AddComponent<FightRadar>();
		instance.transform.position = new Vector3(25, 0.1f, 25);

		instance.transform.localScale = new Vector3(size, size, size);

		Animator[] animators = fightRadar.GetComponentsInChildren<Animator>();
		for (int i = 0; i < animators.Length; i++)
		{
			animators[i].enabled = false;
		}
		return instance;
	}

	public static Dictionary<int, Soldier> GetSoldierMap()
	{
		if (instance == null) return new Dictionary<int, Soldier>();
		return instance.soldierMap;
	}
	public static Dictionary<int, Soldier> GetEnteredSoldierMap()
	{
		if (instance == null) return new Dictionary<int, Soldier>();
		return instance.enteredSoldierMap;
	}

	public static void ClearEnteredSoldierMap()
	{
		if (instance == null) return;
		// A new dictionary replaces the old one, so a map obtained earlier from
		// GetEnteredSoldierMap keeps its entries.
		instance.enteredSoldierMap = new Dictionary<int, Soldier>();
	}

	Dictionary<int, Soldier> soldierMap = new Dictionary<int, Soldier>();
	Dictionary<int, Soldier> enteredSoldierMap = new Dictionary<int, Soldier>();

	public static void Clear()
	{
		if (instance != null)
		{
			Object.Destroy(instance.gameObject);
			instance = null;
		}
	}

	public static bool InRange(Soldier soldier)
	{
		if (instance == null) return false;
		// Dead soldiers and defenders never count, even if they are still in the map.
		if (soldier == null || soldier.Hp <= 0 || soldier.side == Side.defenseSide) return false;
		return instance.soldierMap.ContainsKey(soldier.Id);
    }

    public void OnTriggerEnter(Collider col)
    {
        Soldier soldier = SoldierUtil.GetSoldierFromCol(col);
        if (soldier == null)
			return;

		if(soldier.side == Side.defenseSide) return;
		if(soldier.Hp > 0) 
		{
			// Indexer assignment overwrites the entry on re-entry instead of throwing on a
			// duplicate Id.
			soldierMap[soldier.Id] = soldier;
			enteredSoldierMap[soldier.Id] = soldier;
		}
    }
    public static void DeleteSoldier(Soldier soldier)
    {
        if (instance == null) return;
        int id = soldier.Id;
        if(instance.enteredSoldierMap.ContainsKey(id))
            instance.enteredSoldierMap.Remove(id);
        if(instance.soldierMap.ContainsKey(id))
            instance.soldierMap.Remove(id);
    }

	public void OnTriggerExit(Collider col)
	{
		Soldier soldier = SoldierUtil.GetSoldierFromCol(col);
		if (soldier == null)
			return;
		if (soldier.side == Side.defenseSide) return;
		// Removing an Id that was never added, such as a soldier that entered already dead, does
		// nothing.
		soldierMap.Remove(soldier.Id);
	}
}
