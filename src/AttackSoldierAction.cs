using UnityEngine;

/// <summary>
/// Strikes one soldier at the soldier's attack pace while it stays within reach (attack radius plus
/// the target's body radius) or in the soldier's attack sensor, which the orders that strike what
/// the sensor holds (GuardOrder, GuardDefenseOrder) go by: the sensor feels the target's collider,
/// which may reach a little farther than its body radius. An enemy loses the attack value for its
/// layer (air or ground) cut by defence and the counter factor (FightUtil.GetSoldier2SoldierAttack);
/// a doctor's target on its own side is healed by that value instead. Ends when the target dies, is
/// fully healed or gets away.
/// </summary>
public class AttackSoldierAction : Action
{
    public Soldier targetSoldier;

    public AttackSoldierAction(Soldier soldier, Soldier targetSoldier)
    {
        actionType = ActionType.AttackSoldier;
        this.soldier = soldier;
        this.target = targetSoldier;
        this.targetSoldier = targetSoldier;
        soldier.OnTargetChanged(targetSoldier);
    }

    bool IsHeal()
    {
        return targetSoldier.side == soldier.side;
    }

    public override void SCUpdate()
    {
        if (targetSoldier == null || targetSoldier.Hp <= 0 || (IsHeal() && targetSoldier.Hp >= targetSoldier.MaxHp))
        {
            End();
            return;
        }
        float dist = (targetSoldier.GetV2Pos() - soldier.GetV2Pos()).magnitude;
        if (dist > soldier.AttackRadius + targetSoldier.BodyRadius && !soldier.InAttackRange(targetSoldier))
        {
            End();
            return;
        }
        if (!AttackTick(targetSoldier))
        {
            return;
        }

        int attack = targetSoldier.moveWay == MoveWay.MoveAir ? soldier.AirAttack : soldier.GroundAttack;
        if (IsHeal())
        {
            targetSoldier.Hp += attack;
            return;
        }
        targetSoldier.lastAttackedFrame = FightCtrl.instance != null ? FightCtrl.instance.Frame : Time.frameCount;
        targetSoldier.AddAttackMeSoldier(soldier);
        Strike(targetSoldier, FightUtil.GetSoldier2SoldierAttack(soldier.Type, attack, targetSoldier));
    }
}
