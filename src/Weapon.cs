/*
 * Base for weapons owned by a fight unit. The static spawn methods build the concrete weapon type
 * for a building, and subclasses override target selection, attack and per-tick hooks. Those
 * subclasses share the attack values, frame counter, delayed-hit fields and area damage helper
 * defined here.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Weapon
{
    public int GroundAttack;
    public int AirAttack;

    protected float range;
    protected FightUnit target;

    protected int frame;

    protected float attackIntervalTime = 2.0f;
    protected int attackIntervalFrame = 45;

    protected string shotEffectId;
    public float AoePercent;

    /// <summary>
    /// These four fields hold a hit that waits for its attack animation; BuildWeapon.SCUpdate
    /// resolves it against Time.fixedTime.
    /// </summary>
    public float AttackAnimStartTime = -1;
    public float WaitAttackAniTime = 0;
    public bool IsWaitAttackAni = false;
    protected FightUnit WaitingTarget = null;

    public FightUnit owner;

    protected Weapon()
    {

    }

    /// <summary>
    /// Only building units get a weapon; any other unit type gets null.
    /// </summary>
    public static Weapon SpawnWeapon(FightUnit owner)
    {
        if (owner.UnitType == FightUnitType.Build)
        {
            return SpawnBuildingWeapon(owner);
        }

        return null;
    }

    public static Weapon SpawnBuildingWeapon(FightUnit owner)
    {
        FightBuilding build = (FightBuilding)owner;
        string shotEffectId = FightBuildingDataInfo.GetShotEffectId(build.StrId);
        string bullet = FightBuildingDataInfo.GetBullet(build.StrId);

        // A building with no bullet configured, whether null or empty, gets a weapon without a
        // projectile.
        if (bullet == null || bullet.Length == 0)
        {
            NoBulletBuildWeapon noBulletWeapon = new NoBulletBuildWeapon(owner, shotEffectId);
            UtilLog.LogNormal("SpawnNoBulletWeapon");
            return noBulletWeapon;
        }

        UtilLog.LogNormal("SpawnBulletWeapon"+((FightBuilding)owner).BldType);
        return new BuildBulletWeapon(owner, bullet, shotEffectId);
    }

    protected int GetFrameCnt()
    {
        return frame;
    }


    protected virtual void PlayShotEffect()
    {

    }

    //弹道特效
    protected virtual void PlayTrajectoryEffect(FightUnit target)
    {

    }

    public virtual void OnColliderEnter(Collider col)
    {

    }

    public virtual void OnColliderExit(Collider col)
    {

    }
    
    /// <summary>
    /// Both overloads return GroundAttack whatever the argument.
    /// </summary>
    public int GetActualAttack(int defense)
    {
        return GroundAttack;
    }
    
    public int GetActualAttack(FightUnit fightUnit)
    {
        return GroundAttack;
    }

    protected bool InAttackRange(FightUnit target)
    {
        return false;
    }

    protected virtual void SelectTarget()
    {

    }

    public virtual void AttackTarget(FightUnit target)
    {

    }
    public virtual void ActualAttack(FightUnit target)
    {

    }

    public virtual void SCUpdate()
    {

    }

    /// <summary>
    /// Each transform's parent must carry the Soldier. The current target takes full damage and any
    /// other soldier takes AoePercent of it, with AirAttack used for air soldiers. With AirAttack
    /// 25 and AoePercent 0.5, a splashed air soldier loses 12, as the int cast drops the fraction.
    /// </summary>
    protected void HandleAoeDamage(List<Transform> trs)
    {
        foreach(Transform t in trs)
        {
            if(t.parent == null)
            {
                continue;
            }
            Soldier soldier = t.parent.GetComponent<Soldier>();
            float percent = 0f;
            if (soldier == target.GetComponent<Soldier>())
            {
                percent = 1f;
            }
            else
            {
                percent = AoePercent;
            }


            if(soldier != null)
            {
                int attack = GroundAttack;
                if(soldier.moveWay == MoveWay.MoveAir)
                {
                    attack = AirAttack;
                }
                int damage = (int)(attack * percent);
                soldier.Hp -= damage;
            }
        }
    }




}
