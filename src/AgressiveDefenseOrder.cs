/*
 * Chooses one target soldier and keeps it from one SCUpdate to the next, turning the distance to
 * it into the soldier's action: an attack within AttackRadius, a chase outside it. When no target
 * is found, the soldier walks back to originalPos and then stands there.
 */
using UnityEngine;

/// <summary>
/// Defender that leaves its post for any enemy: it attacks what is in range, else chases the
/// nearest attacking soldier anywhere on the field, and walks back to its post when none is left.
/// </summary>
public class AgressiveDefenseOrder : Order
{
    public AgressiveDefenseOrder(Soldier soldier)
    {
        orderType = OrderType.AgressiveDefense;
        this.soldier = soldier;
    }

    public override void SCUpdate()
    {
        // A target is dropped once it has died or once the soldier's action was cleared elsewhere,
        // so that a new target is picked on this same call.
        if (targetSoldier != null && (targetSoldier.Hp <= 0 || soldier.action == null))
        {
            targetSoldier = null;
        }

        if (targetSoldier == null)
        {
            targetSoldier = GetInAttackRangeTarget();
            if (targetSoldier == null)
            {
                targetSoldier = FightUtil.SelectTarget(soldier, SoldierUtil.attackSoldierMap);
            }
            target = targetSoldier;
            if (targetSoldier == null)
            {
                ReturnToPost();
                return;
            }
            // Clearing the action makes the checks below build a new attack or chase aimed at the
            // new target, even if the old action had the same type.
            soldier.action = null;
        }

        bool inReach = DistanceTo(targetSoldier) <= soldier.AttackRadius;
        // An action is replaced only when its type has to change, so a running attack or chase is
        // not restarted on every update.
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

    void ReturnToPost()
    {
        float dist = Vector3.Distance(soldier.transform.position, soldier.originalPos);
        // Within 0.01 units the soldier counts as home. The stop and the stand pose happen only
        // once, because the action is null afterwards.
        if (dist > 0.01f)
        {
            if (soldier.action == null || soldier.action.actionType != ActionType.MoveTo)
            {
                soldier.action = new MoveToAction(soldier, new Vector2(soldier.originalPos.x, soldier.originalPos.z));
            }
        }
        else if (soldier.action != null)
        {
            soldier.action = null;
            soldier.moveHandler.Stop();
            soldier.PlayStandAni();
        }
    }
}
