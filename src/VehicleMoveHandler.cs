/*
 * Steers a vehicle soldier toward a target point by summing weighted forces on each steering step.
 * These are a pull toward the control point, repulsion from moving neighbours of the same side and
 * move way, alignment with their velocities, and pushes away from the nearest obstacle and from
 * touched obstacles. The capped sum sets a wished facing, which FaceDirectionUpdate rotates toward
 * over later calls. The velocity always points along lastFaceDirection, so the vehicle turns
 * gradually instead of sliding. SetTarget must come first, as it resets the position, speed and
 * radii every step uses.
 */
using UnityEngine;
using System.Collections.Generic;

public class VehicleMoveHandler : MoveHandler
{
    protected float rotateSpeed;

    protected float targetDist;

    int totalChangeDirFrame;

    int changeFaceDirFrameCounter;

    int lastTryChangeFrame;

    public VehicleMoveHandler(Soldier soldier):base(soldier)
    {


    }

	public override void SetTarget(Vector2 target)
	{
        startPos = pos = lastPos = soldier.GetV2Pos();
        targetPos = target;
        // The straight-line distance is kept so HandlePoint2Point can tell when the vehicle has
        // gone too far.
        targetDist = (targetPos - pos).magnitude;

        maxSpeed = baseSpeed * 1.2f;

        // With baseSpeed 2, maxSpeed is 2.4 and the scale is max(3.5, 3.6) = 3.6;
        // TryChangeFaceDirection later replaces rotateSpeed with its own factor.
        float rotateScale = Mathf.Max(3.5f, maxSpeed * 1.5f);
        rotateSpeed = baseRotateSpeed * rotateScale;

        moveStatus = MoveStatus.INACTIVE;

        pathIndex = -1;

        ChangeFaceDirection(targetPos - soldier.GetV2Pos());

        lastShuffleStopFrame = 0;
        
        wayPointList = null;

        // A waypoint counts as reached within one move interval's travel plus half the body
        // radius, and the squared value is kept as well.
        reachRadius = maxSpeed * MoveHandler.moveInterval + soldier.BodyRadius / 2;
        reachRadiusSq = reachRadius * reachRadius;
    }

    /// <summary>
    /// Repulsion falls off with distance and grows with the square of the size ratio; a neighbour
    /// at the same position gives no force.
    /// </summary>
    Vector2 SteerOneNeighbor(Soldier neighbor)
    {
        Transform tf = neighbor.transform;
        Vector2 v2 = new Vector2(tf.position.x, tf.position.z);

        Vector2 selfV2 = new Vector2(soldier.transform.position.x, soldier.transform.position.z);

        float scale = 1f * neighbor.BodyRadius / soldier.BodyRadius;

        Vector2 diff = selfV2 - v2;
        float distance = diff.magnitude;
        if (distance <= 0f)
        {
            return Vector2.zero;
        }
        // A neighbour with twice this soldier's radius, at distance 0.5, gives a force of 1 / 0.5
        // * 2 * 2 = 8 pointing away from it.
        return diff.normalized / distance * scale * scale;
    }

    Vector2 SteerAvoidNeighbors()
    {
        Vector2 steerForce = Vector2.zero;
        foreach (KeyValuePair<int, Soldier> v in closeNeighborMap)
        {
            Soldier n = v.Value;
            if (n.side != soldier.side || n.moveWay != soldier.moveWay)
            {
                continue;
            }
            if(n == null || n.Hp <= 0)
			{
				continue;
			}
            if (n.moveHandler == null)
            {
                continue;
            }
            // A stopped neighbour is handled before the POINT2POINT filter below, so it can end
            // this soldier's move or be shoved aside, but it adds no repulsion.
            if (n.moveHandler.moveStatus == MoveStatus.STOPPED)
            {
                Vector2 diff = n.moveHandler.targetPos - targetPos;
                // If the neighbour stopped within the last 0.2 seconds on a move order to nearly
                // the same target, this soldier counts as arrived too: it switches to NAVIGATE and
                // drops its speed.
                if (diff.magnitude < 0.5f && 
                    n.order != null && n.order.orderType == OrderType.MoveTo
                     && n.moveHandler.lastStopTime >= Time.realtimeSinceStartup - 0.2f) 
                {
                    moveStatus = MoveStatus.NAVIGATE;
                    speedVector = Vector2.zero;
                    continue;
                }

                Vector2 beHitForce = Vector2.zero;
                float size = soldier.Size / 2;

                // Our position is projected three fixed steps ahead. If we are moving toward the
                // stopped neighbour and that point is closer than 0.7 of the two radii added, the
                // neighbour is shuffled two of its own radii away along that line.
                Vector2 selfV2 = soldier.GetV2Pos() + speedVector * Time.fixedDeltaTime * 3;
                Vector2 diffEndPos = n.GetV2Pos() - selfV2;

                beHitForce = n.GetV2Pos() - selfV2;

                    //attacked by neighbor
                if (Vector2.Dot(beHitForce, speedVector) > 0 && 
                    diffEndPos.magnitude < (n.BodyRadius + soldier.BodyRadius) * 0.7f)
                {
                    n.moveHandler.MoveShuffle(n.GetV2Pos() + beHitForce.normalized * n.BodyRadius * 2f);
                    n.DeleteShotEffect();
                }
            }
            if (n.moveHandler.moveStatus != MoveStatus.POINT2POINT)
            {
                continue;
            }
            steerForce += SteerOneNeighbor(n);
        }
        return steerForce;
    }

    Vector2 SteerTarget()
    {
        // The pull is six times the full-speed vector toward the control point, minus half the
        // current velocity to damp it.
        Vector2 v = (controlPoint - pos).normalized * maxSpeed;
        return (v* 6f - 0.5f*speedVector) * 1.0f;
    }

    Vector2 SteerCoherence()
    {
        Vector2 steerForce = Vector2.zero;
        foreach (KeyValuePair<int, Soldier> v in closeNeighborMap)
        {
            Soldier n = v.Value;
            if (n.side != soldier.side || n.moveWay != soldier.moveWay)
            {
                continue;
            }
            if (n == null || n.Hp <= 0)
            {
                continue;
            }
            if (n.moveHandler == null)
            {
                continue;
            }
            if (n.moveHandler.moveStatus == MoveStatus.STOPPED)
            {
                continue;
            }
            steerForce += n.moveHandler.speedVector;
        }
        // With no moving neighbour the sum is zero and normalizing keeps it zero, so no alignment
        // force is added.
        return steerForce.normalized * maxSpeed * 3;
    }

    protected override void Steer()
	{
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }
        Vector2 totalForce = Vector2.zero;

		Vector2 obstOfMove = SteerObstacle ();
        Vector2 target = SteerTarget();
        Vector2 separate = Vector2.zero;
        separate = SteerAvoidNeighbors();

        //整体移动
        Vector2 perform = SteerCoherence();

        float targetScale = 1.5f;
        float separateScale = 1.5f;
        float obstOfMoveScale = 0;
        float performWeight = 1.0f;

        // Checked again because SteerAvoidNeighbors can switch the status to NAVIGATE, in which
        // case the forces just computed are dropped.
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }

		Vector2 controlPointDir = soldier.GetV2Pos() - controlPoint;
        if (obstOfMove != Vector2.zero)
        {
            // An obstacle opens a window of frames in which the target pull and separation are
            // eased; with baseSpeed 3 and a fixed step of 0.02 that is floor(1.5 / 3 / 0.02 + 1) =
            // 26 frames.
            nextSteerFrame = moveFrame + UtilMath.FloorToInt(1.5f/baseSpeed/Time.fixedDeltaTime + 1);
            obstOfMoveScale = 3;
        }
        if (moveFrame >= nextSteerFrame)
        {
            // Within seven body radii of the control point, the pull shrinks in proportion: radius
            // 0.5 and distance 3 give 0.4 * 3 / 3.5 ≈ 0.34, never below 0.2.
            if (controlPointDir.magnitude < (soldier.BodyRadius * 7.0f))
            {
                targetScale = 0.4f * controlPointDir.magnitude / (soldier.BodyRadius * 7.0f);
                if (targetScale < 0.2f)
                {
                    targetScale = 0.2f;
                }
                separateScale = 1.4f;
            }
            else
            {
                targetScale = 1.0f;
            }
        }
        else
        {
            targetScale = 1.0f;
            separateScale = 0.2f;
        }

        bool canWalk = false;
        Obstacle obst = null;
        Vector2 escapeWalkableForce = Vector2.zero;

        // Each touched obstacle adds a vector from it to this soldier, so the sum points away from
        // everything in contact.
        foreach (KeyValuePair<int, Obstacle> v in contactObstacleMap)
        {
			Obstacle o = v.Value;
			if (o == null) 
			{
				continue;
			}
            obst = o;
            escapeWalkableForce += soldier.GetV2Pos() - obst.GetV2Pos();
            canWalk = true;
        }

        
        // When the facing does not point against that escape direction, the escape push is added
        // at triple full speed, the target pull is raised to 10 and separation is switched off.
        if (canWalk && Vector2.Dot(this.direction, escapeWalkableForce) >= 0f)
        {
        	targetScale = 10;
            escapeWalkableForce = escapeWalkableForce.normalized * maxSpeed * 3;
            obstOfMoveScale += 1.5f;
            totalForce += escapeWalkableForce;
            separateScale = 0.0f;
        }

		totalForce += obstOfMove * obstOfMoveScale;
		totalForce += target * targetScale;
        totalForce += separate * separateScale;
        totalForce += perform * performWeight;

		Vector2 newDirection = speedVector + totalForce;
		if (newDirection.magnitude > maxSpeed)
		{
			newDirection = newDirection.normalized * maxSpeed;		
		}

		TryChangeFaceDirection (newDirection);

		speedVector = newDirection.magnitude * lastFaceDirection.normalized;
   }

    float GetRotateSpeedFactor(float angle)
    {
        // Bigger turns get a bigger factor, from 0.9 in the smallest band to 2.2 in the largest,
        // so the per-frame turn step grows with the turn.
        if (angle < 3.14f / 12)
        {
            return 0.9f;
        }
        else if (angle < 3.14f / 6)
        {
            return 1.2f;
        }
        else if (angle < 3.14f / 3)
        {
            return 1.4f;
        }
        else if (angle < 3.14f * 100f / 180)
        {
            return 1.8f;
        }
        else
        {
            return 2.2f;
        }
    }

    float RotateSpeedDistFactor()
    {
        return 1;
    }

    void TryChangeFaceDirection(Vector2 faceDirection)
	{
        int frameInterval = moveFrame - lastTryChangeFrame;
        float change = V2SignedAngle(lastFaceDirection, faceDirection);
        float changeAngle = Mathf.Abs(change);

        float targetChangeAngle = V2SignedAngle(lastFaceDirection, targetFaceDirection);

        // The factor replaces rotateSpeed outright, and it is raised by half while an obstacle
        // window is open.
        rotateSpeed = GetRotateSpeedFactor(changeAngle);
        rotateSpeed *= RotateSpeedDistFactor();
        if (moveFrame < nextSteerFrame)
        {
            rotateSpeed *= 1.5f;
        }

        lastTryChangeFrame = moveFrame;
		
		targetFaceDirection = faceDirection.normalized;
		totalChangeDirFrame = UtilMath.ToInt(changeAngle / rotateSpeed);
		changeFaceDirFrameCounter = 0;

	}

	protected override void FaceDirectionUpdate() 
	{
        if (moveStatus != MoveStatus.POINT2POINT)
        {
            return;
        }
		// Vector2.Angle gives degrees, and a gap under 0.02 degrees counts as no turn.
		float angle = Vector2.Angle(targetFaceDirection, lastFaceDirection);
		if(angle < 0.02f)
		{
			return;
		}
		changeFaceDirFrameCounter++;
		
		float rotateSpeedPerFrame = rotateSpeed;
		// Each call moves the facing at most rotateSpeed toward the target: at 10 degrees off and
		// a speed of 1.4, t is 0.14 and the new facing is a blend 14 percent of the way over.
		float newAngle = Mathf.Min(angle, rotateSpeedPerFrame);
		
		float t = newAngle / angle;
        if (t > 1.0f)
        {
            t = 1.0f;
        }
		Vector2 newDirection = Vector2.Lerp(lastFaceDirection, targetFaceDirection, t);
		ChangeFaceDirection(newDirection);
		
	}

    protected override void ChangeFaceDirection(Vector2 direction)
    {
        base.ChangeFaceDirection(direction);
        changeFaceDirFrameCounter = 0;
    }


    protected override void HandlePoint2Point()
    {
        lastPos = pos;
        Steer();

        if (ReachedWayPoint())
        {
            moveStatus = MoveStatus.NAVIGATE;
            speedVector = Vector2.zero;
            return;
        }

        Vector2 dist = lastPos - startPos;
        float dirAngle = Vector2.Angle(dist, direction);

        //可能撞到边界或走过头，重新设置目标点
        if (dirAngle > 45.0f || dist.magnitude >= 1.05f * targetDist)
        {
            SetTarget(targetPos);
        }
    }

    protected override void HandleShuffle()
    {

        if (soldier == null || soldier.Hp <= 0)
            return;
        lastPos = pos;


        // On arrival the soldier stops, plays its stand animation and keeps its facing; one
        // attacking a building turns to face that building instead.
        if (ReachedWayPoint())
        {
            ChangeFaceDirection(direction);

            moveStatus = MoveStatus.STOPPED;
            speedVector = Vector2.zero;
            lastShuffleStopFrame = moveFrame;

            soldier.PlayStandAni();
            soldier.ChangeFaceDirection(direction);
            if(soldier.action != null && soldier.action.actionType == ActionType.AttackBuild)
            {
                soldier.ChangeFaceDirection(soldier.order.target.GetV2Pos() - soldier.GetV2Pos());
            }
        }
    }

    Vector2 SteerObstacle()
    {
        Obstacle minOb = null;
        float minDist = 99999;
        foreach (KeyValuePair<int, Obstacle> v in closeObstacleMap)
        {
			Obstacle ob = v.Value;
			if (ob == null) 
			{
				continue;
			}

            float dist = (ob.transform.position - soldier.transform.position).magnitude;
            if (ob.fightUnit != null && ob.fightUnit.Hp <= 0)
            {
                continue;
            }
            if (dist < minDist)
            {
                minOb = ob;
                minDist = dist;
            }
        }

        if (minOb != null)
        {
            // The building being attacked gives no avoidance force, so the soldier can close in on
            // it.
            if(soldier.order != null && soldier.order.orderType == OrderType.MoveToAttackBuild)
            {
                FightBuilding b = (FightBuilding)soldier.order.target;
                if(minOb == b.obstacle)
                {
                    return Vector2.zero;
                }
            }
            return steerOneObstacle(minOb);
        }
        return Vector2.zero;
    }

    Vector2 steerOneObstacle(Obstacle ob)
    {
        // With maxSpeed 2, body radius 0.5 and obstacle radius 1, the scale is 12.
        float scale = maxSpeed * 12.0f * soldier.BodyRadius * ob.radius;
        ObstDetector detector = soldier.GetObstDetector();
        Vector2 detactorLine = soldier.detectorDirection.normalized * detector.length;
        Vector2 obstaclePos = ob.GetV2Pos() - soldier.GetV2Pos();
        // The detector line is projected onto the obstacle direction, and what remains is its
        // sideways part. The force therefore pushes across the obstacle on the side the detector
        // already leans, plus a forward push three quarters as strong.
        Vector2 newDetector = obstaclePos.normalized * Vector2.Dot(detactorLine, obstaclePos.normalized);
        Vector2 diffV2 = detactorLine - newDetector;
        Vector2 force = diffV2.normalized * scale;
        force += speedVector.normalized * scale * 0.75f;

        return force;
    }

    
}
