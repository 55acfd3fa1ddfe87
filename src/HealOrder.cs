/*
 * Keeps one wounded ally as target across SCUpdate calls. It picks a new one by lowest selection
 * weight when the old one dies or is fully healed, then walks to it or acts on it depending on
 * distance. With nobody to heal, it stops and stands.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Doctor's order (s002, s006): heals the nearest hurt soldier of its own side, walking up to it
/// first; with nobody hurt it stands by.
/// </summary>
public class HealOrder : Order
{
    public HealOrder(Soldier soldier)
    {
        orderType = OrderType.Heal;
        this.soldier = soldier;
    }

    Soldier FindHurtSoldier()
    {
        Dictionary<int, Soldier> side = soldier.side == Side.attackSide
            ? SoldierUtil.attackSoldierMap : SoldierUtil.defenseSoldierMap;
        Soldier best = null;
        float bestWeight = float.MaxValue;
        foreach (Soldier s in side.Values)
        {
            // Skips empty slots, the soldier itself, the dead, anyone at or above MaxHp and anyone
            // that CanAttack rejects. Of the rest, the lowest weight wins, and on a tie the first
            // one found stays.
            if (s == null || s == soldier || s.Hp <= 0 || s.Hp >= s.MaxHp || !soldier.CanAttack(s))
            {
                continue;
            }
            float weight = FightUtil.CalcSoldierSelectWeight(soldier, s);
            if (weight < bestWeight)
            {
                best = s;
                bestWeight = weight;
            }
        }
        return best;
    }

    public override void SCUpdate()
    {
        // The action is cleared along with the target so that a fresh action is built for the next
        // patient instead of the old one carrying on.
        if (targetSoldier != null && (targetSoldier.Hp <= 0 || targetSoldier.Hp >= targetSoldier.MaxHp))
        {
            targetSoldier = null;
            soldier.action = null;
        }
        if (targetSoldier == null)
        {
            targetSoldier = FindHurtSoldier();
            target = targetSoldier;
            if (targetSoldier == null)
            {
                if (soldier.action != null)
                {
                    soldier.action = null;
                    soldier.moveHandler.Stop();
                    soldier.PlayStandAni();
                }
                return;
            }
        }

        bool inReach = DistanceTo(targetSoldier) <= soldier.AttackRadius;
        // The same AttackSoldierAction that fighters use is aimed at the ally here. It is replaced
        // only when the action type has to change.
        if (inReach && (soldier.action == null || soldier.action.actionType != ActionType.AttackSoldier))
        {
            soldier.moveHandler.Stop();
            soldier.action = new AttackSoldierAction(soldier, targetSoldier);
        }
        else if (!inReach && (soldier.action == null || soldier.action.actionType != ActionType.ChaseSoldier))
        {
            soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
        }
    }
}
