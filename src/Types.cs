// 战斗中使用的运动方式
public enum MoveWay : int
{
    None = 0,
    /// <summary>
    /// Implicit values follow None, so MoveGround is 1 and MoveAir is 2.
    /// </summary>
    MoveGround,
    MoveAir,
}

// 动作方式
public enum OperationType : byte
{
    Null = 0,                   // 空操作
    Move,                       // 移动到
    AttackBuilding,             // 攻击建筑
    AttackSoldier,              // 攻击士兵或机甲
}

// 兵的状态
public enum SoldierState : int
{
    UnActive = 0,     // 未激活（兵被选中之前都是这种状态）
    Locked,           // 已锁定（兵被选中后的状态）
    UnLocked,         // 未锁定
    Top,              // 最高级状态，也是最终状态。
}
