/*
 * Flies a projectile to a target Transform along an arc. Init sets the launch vector and the
 * steering rates. Each FixedUpdate then moves the bullet and calls Steer to blend its velocity
 * toward the target, and it fires HitTargetCallBack once the bullet is close enough or has been
 * flagged as past the target.
 */
using UnityEngine;

public class BulletFlyCurve : MonoBehaviour {
	public float speed;
	public float minSpeed;
	public float maxSpeed;
	public Transform targetT;
	public Vector3 speedVector;
	
	public delegate void OnHitTarget(Transform target);
	public OnHitTarget HitTargetCallBack;
	public float hitRadius = 0.5f;//命中半径
	
	public float steerSpeed;//转向速度(角速度)
	public float minSteerSpeed;//转向的最小速度
	private BulletMoveWay moveWay;//子弹运动方式
	private Vector3 original;//有向运动的起点到终点的距离
	private float distance;//有向运动距离
	private bool destroyAtNextFrame = false;//偏离太大，再下一个FixedUpdate后销毁
	
	/// <summary>
	/// Flattens the aim, then sets the height to the horizontal distance times startAngle. Example:
	/// a target 8 units away with 0.625 gives (8, 5, 0) before scaling to speed, while 100 launches
	/// almost straight up.
	/// </summary>
	private void InitSpeedVector(float startAngle)//default :6 / 10 = 0.625f
	{
		speedVector = targetT.position - transform.position;
		speedVector.y = 0;
		Vector2 tmp = new Vector2(speedVector.x,speedVector.z);
		speedVector.y = tmp.magnitude * startAngle;
		speedVector = speedVector.normalized * speed;
	}
	
	public void Init(Transform targetT, float speed, BulletMoveWay moveWay)
	{
		if (transform == null || targetT == null)
		{
			return;
		}
		this.speed = speed;
		// Steering is a per-step blend factor: speed 20 gives 0.4, a minimum of 0.04 and a
		// maxSpeed of 24.
		steerSpeed = speed * 0.1f * 0.2f;
		minSteerSpeed = steerSpeed * 0.1f;
		maxSpeed = speed * 1.2f;
		minSpeed = speed * 0.7f;
		this.targetT = targetT;
		InitSpeedVector(moveWay == BulletMoveWay.CurveLine ? 0.625f : 100f);
		transform.LookAt(transform.position + speedVector);
		this.moveWay = moveWay;
		hitRadius = moveWay == BulletMoveWay.Directional ? 3f:0.5f;
		original = targetT.position - transform.position;
		distance = original.magnitude;
	}
	
	private void Steer()
	{
		Vector3 dir = (targetT.position - transform.position).normalized * maxSpeed;
		float	tmpSteerSpeed = steerSpeed;
		if(moveWay == BulletMoveWay.Directional)
		{
			// Remaining distance measured along the launch axis, so ratio goes from 0 at launch to
			// 1 at the target's plane; distance 10 with 4 left gives 0.6. Steering grows from
			// minSteerSpeed toward steerSpeed as ratio rises.
			float besideIdx = Vector3.Dot(targetT.position - transform.position, original) / distance;
			float ratio = (distance - besideIdx) / distance;//0:在目标处，1：在起始未知
			tmpSteerSpeed = Mathf.Lerp(minSteerSpeed,steerSpeed,ratio);
			if(ratio >= 1)//子弹运动超过终点，毁坏子弹
			{
				destroyAtNextFrame = true;
			}
		}
		
		speedVector += (dir - speedVector) * tmpSteerSpeed;
		
		transform.LookAt(transform.position + speedVector);
	}
	
	public  void FixedUpdate()
	{
		if (targetT == null || HitTargetCallBack == null)
		{
			BulletManager.RecycleBullet(transform);
			Destroy(this);
			return;
		}
		
		if ((targetT.position - transform.position).magnitude <= hitRadius || destroyAtNextFrame
			|| FightCtrl.instance == null)
		{
			// Destroy only removes this component at frame end, so the callback below still runs.
			Destroy(this);
			HitTargetCallBack(targetT);
			return;
		}
		
		transform.position += speedVector * Time.fixedDeltaTime;
		
		Steer();
	}
}
