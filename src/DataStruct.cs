/// <summary>
/// Small enums for battle side, navigation target kind, unit orders and replay unit state; each
/// zero member is that type's default.
/// </summary>
public enum Side : int
{
    attackSide = 0,
    defenseSide = 1,
}

public enum NavTargetType : int
{
    Direction = 0,
    Target = 1,
}

public enum OrderType : int
{
    Null = 0,
    MoveTo = 1,
    MoveToAttackBuild = 2,
    Guard = 3,
    Heal = 4,
    GuardDefense = 5,
    PositionDefense = 6,
    AgressiveDefense = 7,
    ChaseAttackSoldier = 8,
    PlayerAttackBuild = 9,
}

public enum ReplayState : byte
{
    Idle = 0,
    Moving = 1,
    Attacking = 2,
    Dead = 3,
}
