/*
 * Drives a defending soldier each tick around its original position. When it has no target or no
 * action, it attacks a soldier already in attack range; failing that, it chases one picked from
 * the radar map; failing that, it walks back to originalPos and stops there. While chasing, it
 * switches to attacking once a target comes into range. It gives up and returns home when
 * FightRadar.InRange no longer counts the chased soldier.
 */
using UnityEngine;

public class GuardDefenseOrder : Order
{
    public GuardDefenseOrder(Soldier soldier)
    {
        this.soldier = soldier;
        orderType = OrderType.GuardDefense;
    }

    public override void SCUpdate()
    {
        // Distance in 3D from the guard post, height included.
        float dist = Vector3.Distance(soldier.transform.position, soldier.originalPos);

        // A dead target is dropped so that a new one is chosen below.
        if (targetSoldier != null && targetSoldier.Hp <= 0)
            targetSoldier = null;
        if (targetSoldier == null || soldier.action == null)
        {
            target = GetInAttackRangeTarget();
            if (target != null && target.Hp > 0)
            {
                // The cast requires the in-range target to be a Soldier.
                targetSoldier = (Soldier)target;
                soldier.action = new AttackSoldierAction(soldier, (Soldier)target);
                soldier.moveHandler.Stop();
                return;
            }
            else if (targetSoldier == null || targetSoldier.Hp <= 0)
            {
                // Runs only when no one is in range and the old target is gone; a living target
                // with no action is simply chased again.
                targetSoldier = FightUtil.SelectTarget(soldier, FightRadar.GetSoldierMap());

            }

            if (targetSoldier != null && targetSoldier.Hp > 0)
            {
                soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
                
            }
            else
            {
                if (dist > 0.01f)
                {
                    // The move home is created once rather than restarted every tick.
                    if (soldier.action == null || soldier.action.actionType != ActionType.MoveTo)
                    {
                        soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
                    }
                }

                // Arrival within 0.01 units ends the move and stops the soldier.
                if (soldier.action != null && soldier.action.actionType == ActionType.MoveTo
                     && dist < 0.01f)
                {
                    soldier.action = null;
                    soldier.moveHandler.Stop();

                    
                }
            }

            return;
        }

        if (soldier.action.actionType == ActionType.ChaseSoldier)
        {
            target = GetInAttackRangeTarget();
            if (target == null)
            {
                // InRange is false for dead soldiers, defenders and soldiers outside the radar, so
                // any of these sends the guard home.
                if (!FightRadar.InRange(targetSoldier))
                {
                    targetSoldier = null;
                    soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
                }
            }
            else if (target.Hp > 0)
            {
                targetSoldier = (Soldier)target;
                soldier.action = new AttackSoldierAction(soldier, (Soldier)target);
                soldier.moveHandler.Stop();
            }
        }
     }

}
