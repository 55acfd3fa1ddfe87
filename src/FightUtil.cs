/*
 * Stateless combat helpers: picking the nearest live soldier the selector can attack, computing
 * damage from defense and a type restraint factor, and classifying fight unit ids by numeric
 * range.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightUtil
{
    public static float CalcSoldierSelectWeight(Soldier selector, Soldier soldier)
    {
        return (soldier.GetV2Pos() - selector.GetV2Pos()).sqrMagnitude;
    }

    public static Soldier SelectTarget(Soldier selector, Dictionary<int, FightUnit> inRangeSoldierMap)
    {
        // The smallest squared distance wins, and on a tie the first one found is kept. The
        // starting bound of 1e8 means a candidate 10000 units or more away is never picked. Null
        // is returned when nothing qualifies.
        float beMinWeight = 100000000;
        float weight = 0;
        Soldier practicedTarget = null;

        foreach (KeyValuePair<int, FightUnit> kv in inRangeSoldierMap)
        {
            // A map value that is not a Soldier makes this cast throw; a null value passes the
            // cast and is skipped below.
            Soldier soldier = (Soldier)kv.Value;
            if (soldier == null)
            {
                continue;
            }

            if (soldier.Hp <= 0)
            {
                continue;
            }

            if (!selector.CanAttack(soldier))
                continue;

            weight = CalcSoldierSelectWeight(selector, soldier);

            if (weight < beMinWeight)
            {
                practicedTarget = soldier;
                beMinWeight = weight;
            }
        }

        return practicedTarget;
    }

    public static Soldier SelectTarget(Soldier selector, Dictionary<int, Soldier> inRangeSoldierMap)
    {
        float beMinWeight = 100000000;
        float weight = 0;
        Soldier practicedTarget = null;

        foreach (KeyValuePair<int, Soldier> kv in inRangeSoldierMap)
        {
            Soldier soldier = kv.Value;
            if (soldier == null)
            {
                continue;
            }

            if (soldier.Hp <= 0)
            {
                continue;
            }

            if (!selector.CanAttack(soldier))
                continue;

            weight = CalcSoldierSelectWeight(selector, soldier);

            if (weight < beMinWeight)
            {
                practicedTarget = soldier;
                beMinWeight = weight;
            }
        }

        return practicedTarget;
    }

    public static int DamageFormula(int attack, int defense, float restrainFactor)
    {
        // Attack is divided by 1 + defense/100 and floored, then multiplied by the restraint
        // factor and floored again, never going below 1. Attack 200, defense 100 and factor 1.5
        // give floor(200/2) = 100, then 150.
        return UtilMath.FloorToInt(Mathf.Max(1, UtilMath.FloorToInt(attack / (1f + 0.01f * defense))*restrainFactor));
    }

    public static int GetSoldier2SoldierAttack(string attackType, int attack, Soldier underAttacker)
    {
        // The restraint factor is looked up by attacker type and then defender type, and converted
        // through double to float.
        string underAttackType = underAttacker.Type;
            //获取克制系数
        float restrain = (float)System.Convert.ToDouble(ArmyRestrainData.GetValueByKey(attackType, underAttackType));
		return DamageFormula(attack, underAttacker.Defense, restrain);
    }

    public static void MakeAllSoldierIdle()
    {
    }

    public static void DestroyAllBullets()
    {

    }

    /// <summary>
    /// Ids 10000 through 19999 are soldiers and ids 20000 and up are fight buildings; an id below
    /// 10000 is neither.
    /// </summary>
    public static bool IsSoldierId(int fightUnitId)
    {
        return (fightUnitId >= 10000 && fightUnitId < 20000);
    }

    public static bool IsFightBuildingId(int fightUnitId)
    {
        return fightUnitId >= 20000;
    }
}
