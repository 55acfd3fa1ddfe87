using UnityEngine;

/// <summary>
/// Follows an enemy soldier: the move target is renewed whenever the enemy has moved more than
/// half a unit from it, and the soldier halts once the enemy is inside its attack radius (the
/// order then decides to attack). Ends when the enemy dies.
/// </summary>
public class ChaseSoldierAction : Action
{
    const float RETARGET_DIST = 0.5f;

    public Soldier targetSoldier;
    Vector2 aimPos;
    bool moving;

    public ChaseSoldierAction(Soldier soldier, Soldier targetSoldier)
    {
        actionType = ActionType.ChaseSoldier;
        this.soldier = soldier;
        this.target = targetSoldier;
        this.targetSoldier = targetSoldier;
    }

    public override void SCUpdate()
    {
        if (targetSoldier == null || targetSoldier.Hp <= 0)
        {
            soldier.moveHandler.Stop();
            End();
            return;
        }

        Vector2 enemyPos = targetSoldier.GetV2Pos();
        float dist = (enemyPos - soldier.GetV2Pos()).magnitude;
        if (dist <= soldier.AttackRadius)
        {
            if (moving)
            {
                moving = false;
                soldier.moveHandler.Stop();
                soldier.PlayStandAni();
            }
            soldier.ChangeFaceDirection(enemyPos - soldier.GetV2Pos());
            return;
        }

        if (!moving || (enemyPos - aimPos).magnitude > RETARGET_DIST
            || soldier.moveHandler.moveStatus == MoveStatus.STOPPED)
        {
            aimPos = enemyPos;
            moving = true;
            soldier.moveHandler.MoveTo(aimPos);
            soldier.PlayRunAni();
        }
    }
}
