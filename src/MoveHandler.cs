using UnityEngine;
using System.Collections.Generic;
using Seldenor.Pathfinding;

/// <summary>
/// Moves one soldier over the ground, one step per fight frame. SetTarget starts a move (INACTIVE);
/// the way points come from the grid pathfinder (AstarPath, when the scene has one: WAITFORPATH
/// until it answers) or from SimplePathFinder around the fight buildings; air units fly straight.
/// NAVIGATE takes the next way point as controlPoint, POINT2POINT steers to it, and STOPPED is
/// reached on the target. SHUFFLE is a short push aside of a standing soldier.
/// </summary>
public class MoveHandler
{
    /// <summary>
    /// Seconds per move step: soldiers move in the fixed update.
    /// </summary>
    public static float moveInterval
    {
        get { return Time.fixedDeltaTime; }
    }

    public Soldier soldier;
    public MoveStatus moveStatus = MoveStatus.STOPPED;
    public Vector2 speedVector = Vector2.zero;
    public Vector2 targetPos;
    public float lastStopTime;

    protected Vector2 startPos;
    protected Vector2 pos;
    protected Vector2 lastPos;
    protected Vector2 controlPoint;
    protected Vector2 direction;
    protected Vector2 lastFaceDirection = Vector2.up;
    protected Vector2 targetFaceDirection = Vector2.up;

    protected float baseSpeed;
    protected float maxSpeed;
    // Turn per frame, in radians, before the subclass scales it.
    protected float baseRotateSpeed = 0.1f;

    protected List<Vector2> wayPointList;
    protected int pathIndex = -1;
    protected float reachRadius;
    protected float reachRadiusSq;

    protected int moveFrame;
    protected int nextSteerFrame;
    protected int lastShuffleStopFrame;

    // Filled by the neighbour and obstacle sensors of subclasses that steer around them.
    protected Dictionary<int, Soldier> closeNeighborMap = new Dictionary<int, Soldier>();
    protected Dictionary<int, Obstacle> closeObstacleMap = new Dictionary<int, Obstacle>();
    protected Dictionary<int, Obstacle> contactObstacleMap = new Dictionary<int, Obstacle>();

    int pathRequestId;

    public MoveHandler(Soldier soldier)
    {
        this.soldier = soldier;
        baseSpeed = maxSpeed = soldier.speed;
        pos = lastPos = startPos = targetPos = soldier.GetV2Pos();
    }

    public MoveWay moveWay
    {
        get { return soldier.moveWay; }
    }

    /// <summary>
    /// Starts a move to target from where the soldier stands.
    /// </summary>
    public virtual void SetTarget(Vector2 target)
    {
        startPos = pos = lastPos = soldier.GetV2Pos();
        targetPos = target;
        baseSpeed = soldier.speed;
        maxSpeed = baseSpeed;
        moveStatus = MoveStatus.INACTIVE;
        pathIndex = -1;
        wayPointList = null;
        speedVector = Vector2.zero;
        reachRadius = maxSpeed * moveInterval;
        reachRadiusSq = reachRadius * reachRadius;
        ChangeFaceDirection(targetPos - pos);
        targetFaceDirection = lastFaceDirection;
    }

    /// <summary>
    /// Pushes a standing soldier to a point nearby; it stands again when there.
    /// </summary>
    public virtual void MoveShuffle(Vector2 to)
    {
        startPos = pos = lastPos = soldier.GetV2Pos();
        controlPoint = to;
        direction = (controlPoint - pos).normalized;
        maxSpeed = soldier.speed;
        speedVector = direction * maxSpeed;
        reachRadius = maxSpeed * moveInterval;
        reachRadiusSq = reachRadius * reachRadius;
        moveStatus = MoveStatus.SHUFFLE;
    }

    public virtual void Stop()
    {
        moveStatus = MoveStatus.STOPPED;
        speedVector = Vector2.zero;
        wayPointList = null;
        pathIndex = -1;
        lastStopTime = Time.realtimeSinceStartup;
    }

    public virtual void SCUpdate()
    {
        moveFrame++;
        if (moveStatus == MoveStatus.INACTIVE)
        {
            RequestPath();
        }
        if (moveStatus == MoveStatus.NAVIGATE)
        {
            NextWayPoint();
        }
        if (moveStatus == MoveStatus.POINT2POINT)
        {
            HandlePoint2Point();
        }
        else if (moveStatus == MoveStatus.SHUFFLE)
        {
            HandleShuffle();
        }
        FaceDirectionUpdate();

        if (moveStatus == MoveStatus.POINT2POINT || moveStatus == MoveStatus.SHUFFLE)
        {
            pos += speedVector * moveInterval;
            soldier.Move(pos);
        }
    }

    void RequestPath()
    {
        Vector2 from = soldier.GetV2Pos();
        if (soldier.moveWay == MoveWay.MoveAir)
        {
            OnWayPoints(null);
            return;
        }
        if (AstarPath.Instance != null && AstarPath.Instance.Graph != null && InGrid(from) && InGrid(targetPos))
        {
            moveStatus = MoveStatus.WAITFORPATH;
            int requestId = ++pathRequestId;
            AstarPath.Instance.StartPath(new Vector3(from.x, 0, from.y), new Vector3(targetPos.x, 0, targetPos.y),
                Mathf.Max(1, soldier.Size), p => OnPathComplete(p, requestId));
            return;
        }
        Int2 start = new Int2(Mathf.FloorToInt(from.x), Mathf.FloorToInt(from.y));
        Int2 end = new Int2(Mathf.FloorToInt(targetPos.x), Mathf.FloorToInt(targetPos.y));
        OnWayPoints(SimplePathFinder.Instance().FindPath(start, end));
    }

    static bool InGrid(Vector2 p)
    {
        return p.x >= 0 && p.x < 50 && p.y >= 0 && p.y < 50;
    }

    void OnPathComplete(Path p, int requestId)
    {
        // A path asked for before the last SetTarget or Stop is stale.
        if (moveStatus != MoveStatus.WAITFORPATH || requestId != pathRequestId)
        {
            return;
        }
        List<Vector2> points = new List<Vector2>();
        if (p.State == PathState.Complete && p.Nodes != null)
        {
            foreach (GridNode node in p.Nodes)
            {
                points.Add(SimplePathFinder.GetPathPoint(node.X, node.Y));
            }
        }
        OnWayPoints(points);
    }

    /// <summary>
    /// The way points end on the exact target rather than on its cell centre.
    /// </summary>
    void OnWayPoints(List<Vector2> points)
    {
        wayPointList = points != null ? points : new List<Vector2>();
        if (wayPointList.Count > 0)
        {
            wayPointList[wayPointList.Count - 1] = targetPos;
        }
        else
        {
            wayPointList.Add(targetPos);
        }
        pathIndex = -1;
        moveStatus = MoveStatus.NAVIGATE;
    }

    void NextWayPoint()
    {
        pathIndex++;
        if (wayPointList == null || pathIndex >= wayPointList.Count)
        {
            Stop();
            soldier.PlayStandAni();
            return;
        }
        startPos = pos = soldier.GetV2Pos();
        controlPoint = wayPointList[pathIndex];
        direction = (controlPoint - pos).normalized;
        moveStatus = MoveStatus.POINT2POINT;
    }

    protected virtual void Steer()
    {
        speedVector = (controlPoint - pos).normalized * maxSpeed;
        if (speedVector != Vector2.zero)
        {
            targetFaceDirection = speedVector.normalized;
        }
    }

    protected virtual void HandlePoint2Point()
    {
        lastPos = pos;
        if (ReachedWayPoint())
        {
            ArriveAtControlPoint();
            moveStatus = MoveStatus.NAVIGATE;
            NextWayPoint();
            if (moveStatus != MoveStatus.POINT2POINT)
            {
                return;
            }
        }
        Steer();
    }

    protected virtual void HandleShuffle()
    {
        lastPos = pos;
        if (ReachedWayPoint())
        {
            ArriveAtControlPoint();
            moveStatus = MoveStatus.STOPPED;
            speedVector = Vector2.zero;
            lastShuffleStopFrame = moveFrame;
            lastStopTime = Time.realtimeSinceStartup;
            soldier.PlayStandAni();
        }
    }

    void ArriveAtControlPoint()
    {
        pos = controlPoint;
        soldier.Move(pos);
        speedVector = Vector2.zero;
    }

    /// <summary>
    /// True when the control point is within one step (reachRadius) of the soldier.
    /// </summary>
    protected bool ReachedWayPoint()
    {
        return (controlPoint - pos).sqrMagnitude <= reachRadiusSq;
    }

    /// <summary>
    /// Turns towards targetFaceDirection; the base turns at once.
    /// </summary>
    protected virtual void FaceDirectionUpdate()
    {
        if (targetFaceDirection != lastFaceDirection && targetFaceDirection != Vector2.zero)
        {
            ChangeFaceDirection(targetFaceDirection);
        }
    }

    protected virtual void ChangeFaceDirection(Vector2 direction)
    {
        if (direction == Vector2.zero)
        {
            return;
        }
        lastFaceDirection = direction.normalized;
        soldier.ChangeFaceDirection(lastFaceDirection);
    }

    /// <summary>
    /// Angle from a to b in radians, positive counter-clockwise, in (-pi, pi].
    /// </summary>
    protected float V2SignedAngle(Vector2 a, Vector2 b)
    {
        return Mathf.Atan2(a.x * b.y - a.y * b.x, a.x * b.x + a.y * b.y);
    }
}
