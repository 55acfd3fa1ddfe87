/*
 * Stretches the beam along its local z axis toward the target until it spans the Init distance
 * plus one unit, then reports the hit; the target's later movement isn't tracked.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
    private float dist;

    public delegate void OnHitTarget(Transform target);
    public OnHitTarget HitTargetCallBack;
    private Transform targetT;
    private float speed = 50f;
    private float length = 1f;

    public void Init(Transform targetT, float speed = 50)
    {
        if (transform == null || targetT == null)
        {
            return;
        }
        this.speed = speed;
        Vector3 tPos = targetT.position;
        Vector3 curPos = transform.position;
        Vector3 tDir = tPos - curPos;
        dist = tDir.magnitude + 1f;
        this.targetT = targetT;
        transform.LookAt(tPos);
    }

    public void FixedUpdate()
    {
        if (HitTargetCallBack == null || targetT == null)
        {
			BulletManager.RecycleBullet(transform);
            Destroy(this);
            return;
        }
        Vector3 ori = transform.localScale;

        // Speed 50 at a 0.02 s step adds 1 per step, so dist 11 is reached on the tenth step.
        length += speed * Time.fixedDeltaTime;
        transform.localScale = new Vector3(ori.x, ori.y, length);

        if (length >= dist)
        {
            Destroy(this);
            HitTargetCallBack(targetT);
        }
    }
}
