using UnityEngine;

/// <summary>
/// Attack-side stand: the soldier holds its ground and strikes the nearest enemy its sensor holds.
/// The order ends once no enemy is in range and the soldier has not been hit for 15 frames, so the
/// soldier goes back to its attack orders.
/// </summary>
public class GuardOrder : Order
{
    const int CALM_FRAMES = 15;

    public GuardOrder(Soldier soldier)
    {
        orderType = OrderType.Guard;
        this.soldier = soldier;
    }

    public override void SCUpdate()
    {
        if (targetSoldier != null && (targetSoldier.Hp <= 0 || soldier.action == null))
        {
            targetSoldier = null;
        }
        if (targetSoldier != null)
        {
            return;
        }

        targetSoldier = GetInAttackRangeTarget();
        target = targetSoldier;
        if (targetSoldier != null)
        {
            soldier.moveHandler.Stop();
            soldier.action = new AttackSoldierAction(soldier, targetSoldier);
            return;
        }

        int frame = FightCtrl.instance != null ? FightCtrl.instance.Frame : 0;
        if (soldier.lastAttackedFrame == 0 || frame - soldier.lastAttackedFrame >= CALM_FRAMES)
        {
            Finish();
        }
    }
}
