/*
 * Homes a bullet in a straight line onto a target that may move, re-aiming every physics step; if
 * the target or the callback is missing, the bullet is recycled instead.
 */
using UnityEngine;

public class BulletFlyStraight : MonoBehaviour {
    private Transform targetT = null;
    private Vector3 direction = Vector3.zero;
    private float speed;
    public delegate void OnHitTarget(Transform target); 
    public OnHitTarget HitTargetCallBack;
    float hitRadiusSqr = 0.25f;
    float hitRadius = 0.5f;

    public void Init(Transform targetT, float speed)
    {
        if (transform == null || targetT == null)
        {
            return;
        }
        this.speed = speed;
        this.targetT = targetT;
        transform.LookAt(targetT.position);
    }

    public void FixedUpdate()
    {
        if (HitTargetCallBack == null || targetT == null)
        {
			BulletManager.RecycleBullet(transform);
            Destroy(this);
            return;
        }

        direction = targetT.position - transform.position;
        Vector3 tDir = targetT.position - transform.position;
        float movement = speed * Time.fixedDeltaTime;

        // The second test stops the bullet before it overshoots: speed 30 at a 0.02 s step moves
        // 0.6, so any gap under 0.6 counts as a hit.
        if (tDir.magnitude <= hitRadius || tDir.magnitude < speed * Time.fixedDeltaTime)
        {
            Destroy(this);
            HitTargetCallBack(targetT);
            return;
        }
        transform.position += direction.normalized * movement;
    }
}
