/*
 * Checks that soldier stats come from the ArmyNatureData table, both when a battle spawns a
 * soldier and when the training screen sums population and time. Each test resets the shared
 * Player state first, and the training test gives back what it adds to TrainArmyCtrl's static
 * population.
 */
using System.Collections.Generic;
using UnityEngine;

/// The soldiers' natures as the battle and the training screen read them.
public class ArmyNatureDataTests
{
    [Fact]
    public void BattleSoldiersTakeTheirNatureFromTheTableByTypeAndLevel()
    {
        Player.Reset();
        SoldierUtil.Init();
        new GameObject("SoldierParent");

        Soldier tank = SoldierUtil.NewSoldier("s011_03", new Vector3(10, 0, 10));
        // A new soldier starts at full hp, so Hp equals MaxHp.
        Assert.Equal(558, tank.MaxHp);
        Assert.Equal(558, tank.Hp);
        Assert.Equal(54, tank.GroundAttack);
        Assert.Equal(0, tank.AirAttack);
        Assert.Equal(9f, tank.AttackRadius);
        Assert.Equal(6f, tank.speed);
        Assert.Equal(3, tank.population);
        Assert.Equal(MoveWay.MoveGround, tank.moveWay);
        Assert.Equal("cannon01.prefab", tank.bulletPrefabPath);

        // an air unit flies at the fixed height
        Soldier wraith = SoldierUtil.NewSoldier("s015_01", new Vector3(10, 0, 10));
        Assert.Equal(110, wraith.MaxHp);
        Assert.Equal(MoveWay.MoveAir, wraith.moveWay);
        // The soldier was asked for at y 0, so the 4.5 comes from NewSoldier and not from the
        // spawn point.
        Assert.Equal(4.5f, wraith.transform.position.y);
        Assert.Equal(10f, wraith.speed);
    }

    [Fact]
    public void TrainingQueueCountsLevelOnePopulationAndTheTimeOfEachUnit()
    {
        Player.Reset();
        UserData user = new GameObject("UserData").AddComponent<UserData>();
        user.InitUnlockSoldierMap(new Dictionary<string, object> { { "s001", 3L }, { "s011", 2L } });
        user.InitArmyMap(new Dictionary<string, object> { { "s001", 10L }, { "s011", 2L } });
        // Population counts each unit at its level-one cost whatever its unlocked level: 10 of
        // s001 at 1 and 2 of s011 at 3 give 16.
        Assert.Equal(16, user.GetCurPopulation());

        MilitaryBuilding barracks = new GameObject("b1013").AddComponent<MilitaryBuilding>();
        // The static queued population may hold what other tests left, so only the growth over it
        // is checked.
        int queued = TrainArmyCtrl.GetCostPopulation();
        barracks.InitTrainData(new Dictionary<string, object> {
            { "train_list", new List<object> { new List<object> { "s001", 5L }, new List<object> { "s011", 2L } } },
            { "train_start_tm", 0L } });

        Assert.Equal(queued + 5 * 1 + 2 * 3, TrainArmyCtrl.GetCostPopulation());
        // Time is summed per unit, 5 × 20 + 2 × 150 = 400, and the first unit waiting is an s001
        // at 20.
        Assert.Equal(5 * 20 + 2 * 150, barracks.GetTrainCostTime());
        Assert.Equal(20, barracks.GetFirstCostTime());
        // Adds the negative difference to put the static counter back.
        TrainArmyCtrl.AddCostPopulation(queued - TrainArmyCtrl.GetCostPopulation());
    }
}
