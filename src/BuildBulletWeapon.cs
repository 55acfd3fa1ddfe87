/*
 * Gives a building a projectile attack. AttackTarget either fires at once or, when the owner has a
 * nonzero WaitAttackAniTime, plays the shot animation and marks the weapon as waiting, so a later
 * call fires. ActualAttack clears that waiting state and turns the building toward the target. It
 * then takes a pooled bullet and gives it a BulletUnit carrying the owner's damage settings. The
 * owner must be a FightBuilding and targets must be Soldiers, since both are cast directly.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BuildBulletWeapon : BuildWeapon {
    private float bulletSpeed;
    private string hitEffectId = string.Empty;
    public BuildBulletWeapon(FightUnit owner, string bulletPath, string shotEffectId) {
        this.owner = owner;
        this.BulletPrefabPath = bulletPath;
        this.shotEffectId = shotEffectId;
        GroundAttack = owner.GroundAttack;
        AirAttack = owner.AirAttack;
        bulletSpeed = ((FightBuilding)owner).bulletSpeed;
        AoePercent = owner.AoePercent;
        WaitAttackAniTime = owner.WaitAttackAniTime;
    }
    public string BulletPrefabPath {
        get;
        set;
    }

    public string BulletId
    {
        get;
        set;
    }

    public override void AttackTarget(FightUnit fightUnit)
    {
        // Dead targets are skipped before any animation or bullet is started.
        if (fightUnit.Hp <= 0) {
            return;
        }
        // A call made while waiting fires at the target passed now and ends the wait.
        if (IsWaitAttackAni) {
            ActualAttack(fightUnit);
            return;
        }
        // The epsilon test treats a wait time of zero as no animation delay, so the bullet fires
        // in the same call.
        if (Math.Abs(WaitAttackAniTime) > float.Epsilon) {
            IsWaitAttackAni = true;
            AttackAnimStartTime = Time.fixedTime;
            WaitingTarget = fightUnit;
            ((FightBuilding)owner).PlayShotAnim();
        } else {
            ActualAttack(fightUnit);
        }
    }

    public override void ActualAttack(FightUnit fightUnit)
    {
        IsWaitAttackAni = false;
        AttackAnimStartTime = -1;
        WaitingTarget = null;

        FightBuilding bornMonster = (FightBuilding)owner;
		bornMonster.AttackPartLookAt(fightUnit.GetV2Pos());

        owner.PlayShotEffect();
        owner.PlayShotAudio();

        // Bullets come from a pool keyed by prefab path, so each one is reactivated and moved to
        // the owner's current shot position.
        GameObject bulletObj = BulletManager.PopBullet(BulletPrefabPath).gameObject;
        bulletObj.SetActive(true);
        bulletObj.transform.position = owner.GetLastShotPos();
        BulletUnit tree = bulletObj.AddComponent<BulletUnit>();
        // Air targets take AirAttack; all other move ways take GroundAttack.
        tree.attack = ((Soldier)fightUnit).moveWay == MoveWay.MoveAir ? AirAttack : GroundAttack;
        tree.target = fightUnit;
        tree.damageType = owner.damageType;
        tree.damageAffectRange = owner.damageAffectRange;
        tree.AoePercent = owner.AoePercent;
        tree.HitAudio = owner.HitAudio;
        tree.AoeHitEffect = owner.HitEffectId;
        tree.hitEffectId = owner.HitEffectId;
        tree.ownerId = owner.StrId;
        tree.side = Side.defenseSide;

        var unit = (Soldier)fightUnit;
        if (unit.moveWay == MoveWay.MoveAir) {
            tree.attack = AirAttack;
        }

            // The flight style is read from the building's data row under its StrId.
            BulletMoveWay bulletMoveway = (BulletMoveWay)(byte)FightBuildingDataInfo.GetInt(bornMonster.StrId, "BulletMoveWay");
            tree.bMoveway = bulletMoveway;

        // Speed comes from the building, and the target's targetPointT is the aim point.
        BulletUnit.AddBulletMoveComponent(bulletObj, unit.targetPointT, tree, bulletMoveway, bornMonster.bulletSpeed);

       
        //cache data for display attack range
        unit.AddAttackMeBuilding(bornMonster);
    }
}
