/*
 * Builds a replay bullet from a prefab, attaches the matching flight component and wires that
 * component's hit callback back to the bullet. On a hit, the bullet applies its stored damage and
 * hit effect to the unit that owns the struck transform.
 */
using UnityEngine;

/// <summary>
/// A shot in flight in a replay: spawned at the shooter's shot point, carried by
/// ReplayBulletFlyStraight or ReplayBulletFlyCurve (which remove the bullet on arrival), and on the
/// hit takes damage off the ReplayBuilding or ReplaySoldier that owns the target point.
/// </summary>
public class ReplayBulletUnit : MonoBehaviour
{
    public int damage;
    public string hitEffectId;
    public string ownerId;
    public int side;

    public static ReplayBulletUnit SpawnBullet(string bulletPath, BulletMoveWay moveWay, int damage, Transform target,
        string hitEffectId, Vector3 shotPos, string ownerId, int side, float speed)
    {
        // Without a target nothing is spawned and null is returned, so callers must check the
        // result.
        if (target == null)
        {
            return null;
        }
        Object prefab = AssetManager.GetAsset(string.Format("Bullets/{0}", bulletPath));
        // If the prefab cannot be loaded, an empty object named after the path is used instead.
        // The shot still flies and deals damage, only unseen.
        GameObject bulletObj = prefab != null
            ? (GameObject)Object.Instantiate(prefab, shotPos, Quaternion.identity) : new GameObject(bulletPath);
        bulletObj.transform.position = shotPos;
        bulletObj.SetActive(true);

        ReplayBulletUnit unit = bulletObj.AddComponent<ReplayBulletUnit>();
        unit.damage = damage;
        unit.hitEffectId = hitEffectId;
        unit.ownerId = ownerId;
        unit.side = side;

        // CurveLine and Directional share the curved mover, which is also given the way; every
        // other value flies straight.
        if (moveWay == BulletMoveWay.CurveLine || moveWay == BulletMoveWay.Directional)
        {
            ReplayBulletFlyCurve fly = bulletObj.AddComponent<ReplayBulletFlyCurve>();
            fly.Init(target, speed, moveWay);
            fly.HitTargetCallBack = unit.OnHitTarget;
        }
        else
        {
            ReplayBulletFlyStraight fly = bulletObj.AddComponent<ReplayBulletFlyStraight>();
            fly.Init(target, speed);
            fly.HitTargetCallBack = unit.OnHitTarget;
        }
        return unit;
    }

    public void OnHitTarget(Transform target)
    {
        if (target == null || target.parent == null)
        {
            return;
        }
        // The unit is looked up on the target's parent, which is why a target without a parent is
        // ignored. Hp is lowered by the full damage, with no floor at zero.
        ReplayBuilding building = target.parent.GetComponent<ReplayBuilding>();
        if (building != null)
        {
            building.PlayHitEffect(hitEffectId);
            building.Hp -= damage;
            building.UpdateHp();
        }
        ReplaySoldier soldier = target.parent.GetComponent<ReplaySoldier>();
        if (soldier != null)
        {
            soldier.PlayHitEffect(hitEffectId);
            soldier.Hp -= damage;
            soldier.UpdateHp();
        }
    }
}
