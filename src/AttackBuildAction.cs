using UnityEngine;

/// <summary>
/// Strikes a building at the soldier's attack pace with its ground attack cut by the building's
/// defence (FightUtil.DamageFormula, no counter factor). Ends when the building is destroyed.
/// </summary>
public class AttackBuildAction : Action
{
    public AttackBuildAction(Soldier soldier, FightUnit building)
    {
        actionType = ActionType.AttackBuild;
        this.soldier = soldier;
        this.target = building;
        soldier.moveHandler.Stop();
        soldier.OnTargetChanged(building);
    }

    public override void SCUpdate()
    {
        if (target == null || target.Hp <= 0)
        {
            End();
            return;
        }
        if (!AttackTick(target))
        {
            return;
        }
        Strike(target, FightUtil.DamageFormula(soldier.GroundAttack, target.Defense, 1f));
    }
}
