using UnityEngine;

/// <summary>
/// Hunts one enemy soldier until it dies: chase while it is out of the attack radius, strike while
/// inside. A target range, when set, gives up the hunt once the enemy is farther away than that.
/// Without force, an enemy that comes into the sensor on the way takes over as the target.
/// </summary>
public class ChaseAttackSoldierOrder : Order
{
    float targetRange = -1;
    bool isForce;

    public ChaseAttackSoldierOrder(Soldier soldier, Soldier targetSoldier, bool isForce)
    {
        orderType = OrderType.ChaseAttackSoldier;
        this.soldier = soldier;
        this.targetSoldier = targetSoldier;
        this.target = targetSoldier;
        this.isForce = isForce;
    }

    public void SetTargetRange(float range)
    {
        targetRange = range;
    }

    public override void SCUpdate()
    {
        if (targetSoldier == null || targetSoldier.Hp <= 0)
        {
            Finish();
            return;
        }

        float dist = DistanceTo(targetSoldier);
        if (targetRange > 0 && dist > targetRange)
        {
            Finish();
            return;
        }

        if (!isForce && (soldier.action == null || soldier.action.actionType != ActionType.AttackSoldier))
        {
            Soldier inRange = GetInAttackRangeTarget();
            if (inRange != null && inRange != targetSoldier)
            {
                targetSoldier = inRange;
                target = inRange;
                dist = DistanceTo(inRange);
                soldier.action = null;
            }
        }

        bool inReach = dist <= soldier.AttackRadius;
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
