/*
 * Shop category keys numbered from 1, fund item and fund states as byte enums, and a fund item
 * record.
 */
using System;

public enum ShopBuildTypeKey : int
{
    ResBuild = 1,
    ArmyBuild = 2,
    DefendBuild = 3,
    OtherBuild = 4,
}

public enum ShopGoodTypeKey : int
{
    ArmyFee = 1,
    ResGood = 2,
    Protect = 3,
    Times = 4,
    Vip = 5,
    Random = 6,
}

public enum StarcraftFundItemState : byte
{
    UnFinish = 0,
    Finished = 1,
    Picked = 2,
}

public enum StarcraftFundState : byte
{
    UnReach = 0,
    Canbuy = 1,
    Buyed = 2,
}

public struct StarcraftFundItemData
{
    public int Id;
    public int Level;
    public int Fund;
    /// <summary>
    /// An unassigned State reads as UnFinish, because that member is zero.
    /// </summary>
    public StarcraftFundItemState State;
}
