using UnityEngine;

/// <summary>
/// A soldier's standing instruction. Soldier.OrderUpdate runs SCUpdate once per fight frame, and
/// the order sets soldier.action to the single step (move, chase, attack) it needs next. An order
/// that is done clears soldier.order, so Soldier.AIUpdate asks for a new one on the next frame.
/// </summary>
public class Order
{
    public OrderType orderType = OrderType.Null;
    public Soldier soldier;
    public FightUnit target;
    public Soldier targetSoldier;

    /// <summary>
    /// Set for orders the player gave by hand; automatic retargeting leaves them alone.
    /// </summary>
    public bool IsManual { get; set; }

    public virtual void SCUpdate()
    {
    }

    /// <summary>
    /// True while the soldier's attack sensor holds the enemy.
    /// </summary>
    protected bool InAttackRange(Soldier enemy)
    {
        if (enemy == null)
        {
            return false;
        }
        return soldier.InAttackRange(enemy);
    }

    /// <summary>
    /// The nearest living unit in the sensor that the soldier can attack, or null.
    /// </summary>
    protected Soldier GetInAttackRangeTarget()
    {
        return FightUtil.SelectTarget(soldier, soldier.inAttackRangeMap);
    }

    /// <summary>
    /// Ground distance from the soldier to a unit, less the unit's own half size, so a building is
    /// reached at its wall and not at its centre.
    /// </summary>
    protected float DistanceTo(FightUnit unit)
    {
        float dist = (unit.GetV2Pos() - soldier.GetV2Pos()).magnitude;
        if (unit.UnitType == FightUnitType.Build)
        {
            dist -= unit.Radius;
        }
        return dist;
    }

    /// <summary>
    /// Ends the order: the soldier drops its step and stands until it gets a new order.
    /// </summary>
    protected void Finish()
    {
        target = null;
        targetSoldier = null;
        if (soldier.order == this)
        {
            soldier.order = null;
        }
        soldier.action = null;
        soldier.moveHandler.Stop();
        soldier.PlayStandAni();
    }
}
