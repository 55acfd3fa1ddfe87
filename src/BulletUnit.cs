using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A shot in flight in a fight: the fly component (BulletFlyStraight or BulletFlyCurve) carries the
/// bullet to the target and calls OnHitTarget, which deals the damage (to the target alone, or for
/// damageType 2 to every enemy within damageAffectRange: the target in full, the others AoePercent
/// of it), plays the hit, and returns the bullet to the pool.
/// </summary>
public class BulletUnit : MonoBehaviour
{
    public int attack;
    public FightUnit target;
    public int damageType;
    public float damageAffectRange;
    public float AoePercent;
    public string HitAudio;
    public string AoeHitEffect;
    public string hitEffectId;
    public string ownerId;
    public Side side;
    public BulletMoveWay bMoveway;

    /// <summary>
    /// Starts the bullet flying to targetT: straight for StraightLine and Laser, on a curve for
    /// CurveLine and Directional.
    /// </summary>
    public static void AddBulletMoveComponent(GameObject bulletObj, Transform targetT, BulletUnit unit,
        BulletMoveWay moveWay, float speed)
    {
        if (moveWay == BulletMoveWay.CurveLine || moveWay == BulletMoveWay.Directional)
        {
            BulletFlyCurve fly = bulletObj.AddComponent<BulletFlyCurve>();
            fly.Init(targetT, speed, moveWay);
            fly.HitTargetCallBack = unit.OnHitTarget;
        }
        else
        {
            BulletFlyStraight fly = bulletObj.AddComponent<BulletFlyStraight>();
            fly.Init(targetT, speed);
            fly.HitTargetCallBack = unit.OnHitTarget;
        }
    }

    public void OnHitTarget(Transform targetT)
    {
        HitUnit(target, attack, damageType, damageAffectRange, AoePercent, side, hitEffectId);
        if (!string.IsNullOrEmpty(HitAudio))
        {
            AudioManager.PlayFightAudio(HitAudio);
        }
        BulletManager.RecycleBullet(transform);
        Destroy(this);
    }

    /// <summary>
    /// Deals a blow from the given side to enemy; splash (damageType 2) reaches the enemies of that
    /// side's foe around it in the same layer (air or ground) as the target.
    /// </summary>
    public static void HitUnit(FightUnit enemy, int damage, int damageType, float range, float aoePercent,
        Side side, string hitEffectId)
    {
        if (enemy == null || enemy.Hp <= 0)
        {
            return;
        }
        enemy.PlayHitEffect(hitEffectId);
        if (damageType != 2)
        {
            enemy.Hp -= damage;
            return;
        }

        bool air = enemy is Soldier && ((Soldier)enemy).moveWay == MoveWay.MoveAir;
        HashSet<FightUnit> hitUnits = new HashSet<FightUnit>();
        hitUnits.Add(enemy);
        enemy.Hp -= damage;
        foreach (Transform t in AoeHelper.GetAffectedUnit((int)side, air ? 1 : 0, range, enemy.transform.position))
        {
            FightUnit unit = t.parent == null ? null : t.parent.GetComponent<FightUnit>();
            if (unit == null || unit.side == side || unit.Hp <= 0 || !hitUnits.Add(unit))
            {
                continue;
            }
            unit.Hp -= (int)(damage * aoePercent);
        }
    }
}
