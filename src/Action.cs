using UnityEngine;

/// <summary>
/// One step of an order (move to a point, chase a soldier, attack a soldier or a building).
/// Soldier.ActionUpdate runs SCUpdate once per fight frame while the soldier has an order.
/// </summary>
public class Action
{
    public ActionType actionType = ActionType.Null;
    public Soldier soldier;
    public FightUnit target;

    public virtual void SCUpdate()
    {
    }

    int hitFrame = -1;

    /// <summary>
    /// Paces the soldier's blows: a blow starts when attackIntervalFrame frames have passed since
    /// the last one (the soldier turns to the enemy and plays its attack), and lands
    /// waitAttackAniTime seconds of fixed frames later. Returns true on the frame it lands.
    /// </summary>
    protected bool AttackTick(FightUnit enemy)
    {
        int frame = FightCtrl.instance != null ? FightCtrl.instance.Frame : Time.frameCount;
        if (hitFrame >= 0)
        {
            if (frame < hitFrame)
            {
                return false;
            }
            hitFrame = -1;
            return true;
        }
        if (soldier.lastAttackFrame != 0 && frame - soldier.lastAttackFrame < soldier.attackIntervalFrame)
        {
            return false;
        }
        soldier.lastAttackFrame = frame;
        soldier.ChangeFaceDirection(enemy.GetV2Pos() - soldier.GetV2Pos());
        soldier.PlayAttack();
        int wait = (int)(soldier.GetWaitAttackAniTime() / Time.fixedDeltaTime);
        if (wait > 0)
        {
            hitFrame = frame + wait;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Delivers a blow of the given size: by bullet when the soldier has one, else at once, to the
    /// target alone or, for splash units (damageType 2), to every enemy around it.
    /// </summary>
    protected void Strike(FightUnit enemy, int damage)
    {
        if (!string.IsNullOrEmpty(soldier.bulletPrefabPath))
        {
            Transform bulletT = BulletManager.PopBullet(soldier.bulletPrefabPath);
            if (bulletT != null)
            {
                GameObject bulletObj = bulletT.gameObject;
                bulletObj.SetActive(true);
                bulletObj.transform.position = soldier.GetLastShotPos();
                BulletUnit bullet = bulletObj.AddComponent<BulletUnit>();
                bullet.attack = damage;
                bullet.target = enemy;
                bullet.damageType = soldier.damageType;
                bullet.damageAffectRange = soldier.damageAffectRange;
                bullet.AoePercent = soldier.AoePercent;
                bullet.HitAudio = soldier.HitAudio;
                bullet.AoeHitEffect = soldier.HitEffectId;
                bullet.hitEffectId = soldier.HitEffectId;
                bullet.ownerId = soldier.StrId;
                bullet.side = soldier.side;
                bullet.bMoveway = soldier.bulletMoveWay;
                BulletUnit.AddBulletMoveComponent(bulletObj, enemy.targetPointT, bullet, soldier.bulletMoveWay, soldier.bulletSpeed);
                return;
            }
        }
        BulletUnit.HitUnit(enemy, damage, soldier.damageType, soldier.damageAffectRange, soldier.AoePercent,
            soldier.side, soldier.HitEffectId);
    }

    /// <summary>
    /// Drops this step if it is still the soldier's current one.
    /// </summary>
    protected void End()
    {
        if (soldier.action == this)
        {
            soldier.action = null;
        }
    }
}
