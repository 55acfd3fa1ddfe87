/*
 * Collects the transforms caught in a sphere of the given range around center and leaves out some
 * soldiers. The layer mask depends on side and attackType. Only side 0 with attackType 0 also hits
 * the BuildingObstacle layer. Every other case searches UnitSelect alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class AoeHelper
{
    /// <summary>
    /// 应该是给某个士兵用的
    /// </summary>
    public static List<Transform> GetAffectedUnit(int side, int attackType, float range, Vector3 center)
    {
        LayerMask layerMask;
        if (side == 0)  //如果是玩家用AOE
        {
            if (attackType == 0)
            {
                layerMask = (1 << LayerMask.NameToLayer("UnitSelect")) | (1 << LayerMask.NameToLayer("BuildingObstacle"));
            }
            else
            {
                layerMask = 1 << LayerMask.NameToLayer("UnitSelect");
            }
        }
        else   //如果是AI用AOE
        {
            layerMask = 1 << LayerMask.NameToLayer("UnitSelect");
        }

        Collider[] colliderArray;
        colliderArray = Physics.OverlapSphere(center, range, layerMask);

        List<Transform> ret = new List<Transform>();
        // attackType 0 leaves out soldiers whose moveWay is 2, and any other attackType leaves out
        // moveWay 1. For example, attackType 1 skips a soldier with moveWay 1 even if it is on the
        // other side.
        int moveWay = 0;
        if (attackType == 0)
        {
            moveWay = 2;
        }
        else
        {
            moveWay = 1;
        }

        foreach (Collider collider in colliderArray)
        {
            // FightBuilding的parent是空的，只有FightBuilding的子节点才有parent
            if (collider.transform.parent != null)
            {
                Soldier soldier = collider.transform.parent.GetComponent<Soldier>();
				if(soldier != null && (int)soldier.moveWay == moveWay)
					continue;
				// A soldier on the caller's side is dropped. A parent that has no Soldier
				// component passes both checks and is kept.
				if (soldier != null && (int)soldier.side == side)
					continue;
				else 
					ret.Add(collider.transform);	
            }
            else
            {
                ret.Add(collider.transform);
            }
        }

        return ret;
    }
}
