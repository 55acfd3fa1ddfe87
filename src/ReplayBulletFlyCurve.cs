/*
 * Flies a bullet along a steered arc. Init sets speed limits and steering rates, tilts the
 * starting velocity upward and records the starting offset to the target. Each FixedUpdate moves
 * the bullet by speedVector, then Steer bends the velocity toward the target. The bullet is
 * destroyed and HitTargetCallBack is invoked when it comes within hitRadius or Steer flags it;
 * with no target or no callback it is destroyed without a hit.
 */
using UnityEngine;

//BulletGameObject飞行,导弹类型的弹道的飞行脚本，修正类型使其MonoBehaviour化
public class ReplayBulletFlyCurve : MonoBehaviour
{
    #region FlyModeCurve

    #region member var

    public float speed;
    public float minSpeed;
    public float maxSpeed;
    public Transform targetT;
    public Vector3 speedVector;

    public float steerSpeed;
    public float minSteerSpeed; //steerSpeed at the end of the flight

    // 方向性
    private BulletMoveWay moveWay;
    private Vector3 original; //初始方向与距离
    private float distance;

    // 下一帧销毁
    bool destroyAtNextFrame;

    #endregion

    #region--VerifyTargetCallStack--

    public delegate void OnHitTarget(Transform target);

    public OnHitTarget HitTargetCallBack;
    public float hitRadius = 0.5f;

    #endregion

    #endregion

    #region API
    /// <summary>
    /// The upward part is the horizontal distance times startAngle: a target 8 units away with
    /// 0.625 gives a height of 5 before the vector is normalized and scaled to speed.
    /// </summary>
    void InitSpeedVector(float startAngle)
    {
        speedVector = targetT.position - transform.position;
        speedVector.y = 0;
        Vector2 flat = new Vector2(speedVector.x, speedVector.z);
        speedVector.y = flat.magnitude*startAngle;
        speedVector = speedVector.normalized*speed;
    }
    //子弹的初始化,设置速度、转向速度、目标和飞行方式
    public void Init(Transform t, float s, BulletMoveWay m)
    {
        if (transform == null)
        {
            return;
        }
        speed = s;
        // With speed 10 this gives steerSpeed 0.2, minSteerSpeed 0.02, maxSpeed 12 and minSpeed 7.
        steerSpeed = speed*0.1f*0.2f;
        minSteerSpeed = steerSpeed*0.1f;
        maxSpeed = speed*1.2f;
        minSpeed = speed*0.7f;
        targetT = t;
        moveWay = m;
        // CurveLine launches at a moderate slope; any other way uses 100, which is nearly straight
        // up.
        InitSpeedVector((moveWay == BulletMoveWay.CurveLine) ? 0.625f : 100);
        hitRadius = moveWay == BulletMoveWay.Directional ? 3 : 0.5f;
        transform.LookAt(transform.position + speedVector);

        this.original = this.targetT.position - this.transform.position;
        this.distance = this.original.magnitude;
    }
    #endregion
    #region--VerifyTargetCallStack--
    //飞行方向，目标和当前的方向更新
    void Steer()
    {
        Vector3 targetPos = (this.targetT.position - this.transform.position).normalized*this.maxSpeed;
        float usedSteerSpeed = this.steerSpeed;

        // 只对导弹起作用
        if (moveWay == BulletMoveWay.Directional)
        {
            // usedDistance is the fraction of the original distance covered along the starting
            // line. Directional bullets steer harder as it grows, and they are flagged once it
            // reaches 1, having passed the target's plane.
            float ratio = (Vector3.Dot(targetT.position - transform.position, original) / this.distance);
            float usedDistance = (this.distance - ratio) / distance;
            usedSteerSpeed = Mathf.Lerp(this.minSteerSpeed, this.steerSpeed, usedDistance);
            if (usedDistance >= 1f)
            {
                this.destroyAtNextFrame = true;
            }
        }
        // Each step moves the velocity that fraction of the way toward the target direction at
        // maxSpeed.
        speedVector += (targetPos - speedVector)*usedSteerSpeed;
        transform.LookAt(transform.position + speedVector);
    }
    #endregion
    //飞行轨迹逻辑
    public void FixedUpdate()
    {
        if (targetT == null || HitTargetCallBack == null)
        {
            Destroy(this.gameObject);
            return;
        }
        if (((targetT.position - transform.position).magnitude <= hitRadius) || this.destroyAtNextFrame)
        {
            Destroy(this.gameObject);
            HitTargetCallBack(targetT);
            return;
        }
        else
        {
            this.transform.position += speedVector * Time.fixedDeltaTime;
            Steer();
        }
    }
}
