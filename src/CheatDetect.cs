// 反作弊系统将塔和兵的属性同步到服务器上
public class CheatDetect
{
    /// <summary>
    /// Queues the soldier's server id, hp, ground and air attack and attack interval on the current
    /// fight's FightSync. Does nothing when FightCtrl or its fight logic is null.
    /// </summary>
    public static void SyncSoldierInfo(Soldier soldier)
    {
        if (FightCtrl.instance == null || FightCtrl.instance.fightLogic == null)
        {
            return;
        }

        FightSync fSync = FightCtrl.instance.fightLogic.fightSync;
        fSync.AddSoldierInfoEvent(soldier.ServerId, soldier.Hp, soldier.GroundAttack, soldier.AirAttack, soldier.attackInterval);
    }

    /// <summary>
    /// Same as SyncSoldierInfo, using a building's stats.
    /// </summary>
    public static void SyncBuildInfo(FightBuilding building)
    {
        if (FightCtrl.instance == null || FightCtrl.instance.fightLogic == null)
        {
            return;
        }

        FightSync fSync = FightCtrl.instance.fightLogic.fightSync;
        fSync.AddBuildingInfoEvent(building.ServerId, building.Hp, building.GroundAttack, building.AirAttack, building.attackInterval);
    }
}
