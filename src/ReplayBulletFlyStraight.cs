using UnityEngine;

//BulletGameObject飞行，直线从当前点移动到目标点
public class ReplayBulletFlyStraight : MonoBehaviour
{
    #region member var

    Transform target;
    Vector3 direction;
    float speed;

    /// <summary>
    /// 导弹到目标距离小于hitRadius时，发射成功，销毁模型，播放hit播放等动画
    /// </summary>
    
    float hitRadius = 0.5f;
    

    public delegate void OnHitTarget(Transform target);
    public OnHitTarget HitTargetCallBack;

    #endregion

    #region API
    public void Init(Transform t, float s)
    {
        if (transform == null)
        {
            return;
        }
        speed = s;
        target = t;
        //模型朝向目标点
        transform.LookAt(target.position);
    }
    //飞行轨迹逻辑
    public void Update()
    {
        if (HitTargetCallBack == null || target == null)
        {
            Destroy(this.gameObject);
            return;
        }
        // hitRadius用于定义能够碰撞的距离
        direction = target.position - transform.position;

        Vector3 diff = target.position - transform.position;
        float moveDistance = speed*Time.deltaTime;

        // Counts as a hit when within hitRadius or within this frame's step, so a long
        // frame step reaches the target instead of passing it.
        if (diff.magnitude <= hitRadius || diff.magnitude <= moveDistance)
        {
            Destroy(this.gameObject);
            HitTargetCallBack(target);
            return;
        }
        else
        {
            //根据帧数加入采样时间间隔，避免掉帧时移动过多
            transform.position += direction.normalized * moveDistance;
        }
    }
    #endregion
}
