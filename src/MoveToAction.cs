using UnityEngine;

/// <summary>
/// Walks the soldier to a ground point (x, z) through its move handler; IsDone turns true once the
/// handler has stopped on the point.
/// </summary>
public class MoveToAction : Action
{
    public Vector2 targetPos;
    public bool IsDone { get; private set; }

    bool started;

    public MoveToAction(Soldier soldier, Vector2 targetPos)
    {
        actionType = ActionType.MoveTo;
        this.soldier = soldier;
        this.targetPos = targetPos;
    }

    public override void SCUpdate()
    {
        if (IsDone)
        {
            return;
        }
        if (!started)
        {
            started = true;
            soldier.moveHandler.MoveTo(targetPos);
            soldier.PlayRunAni();
            return;
        }
        if (soldier.moveHandler.moveStatus == MoveStatus.STOPPED)
        {
            IsDone = true;
            soldier.PlayStandAni();
        }
    }
}
