/*
 * Runs each tick for a soldier told to hold a position: defenders chase and fight enemies near
 * originalPos and walk back when idle or drawn away, while attackers only fight what is already in
 * reach. SCUpdate first checks the current target and action, dropping or switching them, and
 * then, with no target, picks a new one or a move home. A leash of 1.5 × AttackRadius around
 * originalPos limits both how far a defender strays and which targets it accepts.
 */
using UnityEngine;

public class PositionDefenseOrder : Order
{
    public PositionDefenseOrder(Soldier soldier)
    {
        orderType = OrderType.PositionDefense;
        this.soldier = soldier;
    }

    public override void SCUpdate()
    {
        // Measured once at the start of the tick, so later branches use the soldier's position
        // from before any action set this tick.
        float dis = Vector3.Distance(soldier.transform.position, soldier.originalPos);

        if (targetSoldier != null && soldier.action != null) 
        {
            if (soldier.action.actionType == ActionType.AttackSoldier)
            {
                if (targetSoldier.Hp <= 0 || !InAttackRange(targetSoldier))
                {
                    targetSoldier = null;
                    soldier.action = null;
                }
            }
            else if (soldier.action.actionType == ActionType.ChaseSoldier)
            {
                float disTmp = Vector3.Distance(soldier.transform.position, targetSoldier.transform.position);
                if (disTmp <= soldier.AttackRadius)
                {
                    soldier.action = new AttackSoldierAction(soldier, targetSoldier);
                    soldier.moveHandler.Stop();
                }

                // This leash check runs after the attack switch above, so a target beyond it
                // replaces even a just-started attack with a move home.
                float disOriTarSol = Vector3.Distance(soldier.originalPos, targetSoldier.transform.position);
                if (disOriTarSol > soldier.AttackRadius * 1.5f)
                {
                    targetSoldier = null;
                    // Positions use the XZ plane, so z becomes the Vector2's y.
                    soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
                }
            }
        }

        if (targetSoldier == null)
        {
            if (soldier.side == Side.defenseSide)
            {
                if (dis > soldier.AttackRadius * 1.5f)
                {
                    // An existing MoveTo is left running rather than reissued every tick.
                    if (soldier.action == null || soldier.action.actionType != ActionType.MoveTo)
                    {
                        soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
                    }
                    return;
                }

                target = GetInAttackRangeTarget();
                if (target == null || target.Hp <= 0)
                {
                    target = FightUtil.SelectTarget(soldier, FightRadar.GetSoldierMap());
                }

                if (target != null && target.Hp >= 0)
                {
                    float tmp = Vector3.Distance(target.transform.position, soldier.originalPos);
                    // A target is accepted only if it stands within the leash of originalPos, not
                    // of the soldier's current spot.
                    if (tmp <= soldier.AttackRadius * 1.5f)
                    {
                        targetSoldier = (Soldier)target;
                        soldier.action = new ChaseSoldierAction(soldier, targetSoldier);
                    }
                }
                else
                {
                    // The 0.01 threshold counts the soldier as home; once there, a lingering
                    // MoveTo is cleared and movement stopped.
                    if (dis >0.01f)
                    {
                        if (soldier.action == null || soldier.action.actionType != ActionType.MoveTo)
                        {
                            soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z) );
                        }
                          
                    }

                    if (soldier.action != null  && soldier.action.actionType == ActionType.MoveTo && dis <0.01f)
                    {
                        soldier.action = null;
                        soldier.moveHandler.Stop();
                    }
                }
            }
            else // 攻击方
            {
                target = GetInAttackRangeTarget();
                // Attackers never chase under this order: a target must already be within
                // AttackRadius, and movement stops as the attack begins.
                if (target != null && target.Hp >= 0 && Vector3.Distance(target.transform.position, soldier.transform.position) <= soldier.AttackRadius)
                {
                    targetSoldier = (Soldier)target;
                    soldier.action = new AttackSoldierAction(soldier, targetSoldier);
                    soldier.moveHandler.Stop();
                }
            }
        }
    }
}
