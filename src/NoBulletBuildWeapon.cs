/*
 * Gives a building an instant-hit attack with no projectile. It uses the same optional
 * shot-animation wait as the bullet weapon. ActualAttack then applies damage on the spot, either
 * to the one target or to the attack-side units found around it. Shot and trajectory effects are
 * overridden to do nothing.
 */
using System;
using UnityEngine;

public class NoBulletBuildWeapon : BuildWeapon {
    public NoBulletBuildWeapon(FightUnit owner, string shotEffectId) {
        this.owner = owner;
        this.shotEffectId = shotEffectId;
        GroundAttack = owner.GroundAttack;
        AirAttack = owner.AirAttack;
        AoePercent = owner.AoePercent;
        WaitAttackAniTime = owner.WaitAttackAniTime;
    }

    protected override void PlayShotEffect()
    {

    }
    protected override void PlayTrajectoryEffect(FightUnit target)
    {
    }
    /// <summary>
    /// Unlike the bullet weapon, no Hp check is made before attacking.
    /// </summary>
    public override void AttackTarget(FightUnit fightUnit) {
        if (IsWaitAttackAni) {
            ActualAttack(fightUnit);
            return;
        }
        if (Math.Abs(WaitAttackAniTime) > float.Epsilon) {
            IsWaitAttackAni = true;
            AttackAnimStartTime = Time.fixedTime;
            WaitingTarget = fightUnit;
            ((FightBuilding)owner).PlayShotAnim();
        } else {
            ActualAttack(fightUnit);
        }
    }

    public override void ActualAttack(FightUnit target)
    {
        IsWaitAttackAni = false;
        AttackAnimStartTime = -1;
        WaitingTarget = null;

        // Non-ground targets keep AirAttack. For example, with GroundAttack 30, a single-target
        // hit drops a ground Soldier with 100 Hp to 70.
        int attack = AirAttack;
        Soldier component = (Soldier)target;
        if (component.moveWay == MoveWay.MoveGround) {
            attack = GroundAttack;
        }

        // damageType 2 selects area damage. Attack-side units within damageAffectRange of the
        // target, filtered with 1 for air and 0 otherwise, go to HandleAoeDamage instead of the
        // single Hp subtraction.
        if (owner.damageType == 2) {
            var objs = AoeHelper.GetAffectedUnit((int)Side.attackSide,
                component.moveWay == MoveWay.MoveAir ? 1 : 0, owner.damageAffectRange, component.transform.position);
            HandleAoeDamage(objs);
        } else {
            target.Hp -= attack;
        }

        PlayShotEffect();
        component.PlayHitEffect(owner.HitEffectId);
        owner.PlayShotAudio();
        PlayTrajectoryEffect(target);

        var building = (FightBuilding)owner;
        building.AttackPartLookAt(target.GetV2Pos());

        //cache data for display attack range
        component.AddAttackMeBuilding(building);
    }
}
