using UnityEngine;

/// <summary>
/// The soldier's move component (Soldier.InitMoveHandler adds it). It drives a MoveHandler from the
/// soldier's update and shows its state to the orders and to neighbours that steer around it.
/// </summary>
public class NavMoveHandler : MonoBehaviour
{
    MoveHandler handler;
    public MoveWay moveWay;

    public void Init(Soldier soldier)
    {
        handler = new MoveHandler(soldier);
        moveWay = soldier.moveWay;
    }

    public MoveStatus moveStatus
    {
        get { return handler == null ? MoveStatus.STOPPED : handler.moveStatus; }
    }

    public Vector2 targetPos
    {
        get { return handler == null ? Vector2.zero : handler.targetPos; }
    }

    public Vector2 speedVector
    {
        get { return handler == null ? Vector2.zero : handler.speedVector; }
    }

    public float lastStopTime
    {
        get { return handler == null ? 0 : handler.lastStopTime; }
    }

    public void MoveTo(Vector2 target)
    {
        handler.SetTarget(target);
    }

    public void MoveShuffle(Vector2 to)
    {
        handler.MoveShuffle(to);
    }

    public void Stop()
    {
        if (handler != null)
        {
            handler.Stop();
        }
    }

    public void SCUpdate()
    {
        if (handler != null)
        {
            handler.SCUpdate();
        }
    }
}
