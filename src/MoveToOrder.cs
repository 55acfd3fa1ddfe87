using UnityEngine;

/// <summary>
/// Walks the soldier to a ground point and ends there; the soldier then gets the default order of
/// its side from Soldier.AIUpdate.
/// </summary>
public class MoveToOrder : Order
{
    public Vector2 targetPos;
    MoveToAction moveAction;

    public MoveToOrder(Soldier soldier, Vector2 targetPos)
    {
        orderType = OrderType.MoveTo;
        this.soldier = soldier;
        this.targetPos = targetPos;
    }

    public override void SCUpdate()
    {
        if (moveAction == null || soldier.action != moveAction)
        {
            moveAction = new MoveToAction(soldier, targetPos);
            soldier.action = moveAction;
            return;
        }
        if (moveAction.IsDone)
        {
            Finish();
        }
    }
}
