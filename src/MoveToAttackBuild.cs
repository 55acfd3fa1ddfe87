using UnityEngine;

/// <summary>
/// Marches on one building and strikes it once within the attack radius of its wall (the attack
/// sensor may start the strike earlier, see Soldier.OnAttackRangeEnter). Ends when the building is
/// destroyed, so the soldier picks the next nearest; with no building in reach the soldier stands by
/// (Soldier.UpdateAttackSideOrder still turns it on enemies that come near).
/// </summary>
public class MoveToAttackBuild : Order
{
    public MoveToAttackBuild(Soldier soldier, FightBuilding building)
    {
        orderType = OrderType.MoveToAttackBuild;
        this.soldier = soldier;
        this.target = building;
    }

    public override void SCUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (target.Hp <= 0)
        {
            Finish();
            return;
        }
        if (soldier.action != null && soldier.action.actionType == ActionType.AttackBuild)
        {
            return;
        }
        if (DistanceTo(target) <= soldier.AttackRadius)
        {
            soldier.action = new AttackBuildAction(soldier, target);
            return;
        }
        if (soldier.action == null || soldier.action.actionType != ActionType.MoveTo
            || ((MoveToAction)soldier.action).IsDone)
        {
            soldier.action = new MoveToAction(soldier, target.GetV2Pos());
        }
    }
}
