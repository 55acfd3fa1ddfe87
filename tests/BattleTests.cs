/*
 * Drives the fight logic by hand. NewFight resets shared soldier state and installs an inactive
 * FightCtrl, FillSoldierTable writes fixed stats for a test type and the medic type, NewSoldier
 * registers soldiers straight into the SoldierUtil maps, and Tick steps every soldier frame by
 * frame. The deploy and rob tests run no frames and check only population and resource arithmetic.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// Battle rules through Soldier, its orders and actions, the deploy manager and the rob manager.
/// The fight controller is present but inactive: Tick runs the fight frames as FightCtrl.SCUpdate
/// does, so the number of frames is exact.
public class BattleTests : System.IDisposable
{
    const string TYPE = "s900";
    const string DOCTOR = "s002";

    // The game's own medic row, which the tests' doctor takes the place of while a test runs.
    readonly object gameDoctorRow = ArmyNatureData.GetData()[DOCTOR + "_01"];

    /// <summary>The soldier table is the game's, read by the tests that follow (the research panel
    /// shows the medic's top level from it): the game's own medic row comes back.</summary>
    public void Dispose()
    {
        ArmyNatureData.GetData()[DOCTOR + "_01"] = gameDoctorRow;
    }

    // speed 3 units/s, hits 10 every 0.5 s within 2 units, 4 population
    static void FillSoldierTable()
    {
        Dictionary<object, object> table = ArmyNatureData.GetData();
        if (table == null)
        {
            table = new Dictionary<object, object>();
            typeof(ArmyNatureData).GetField("data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, table);
        }
        // Both rows get the same stats, and the heal test counts on the doctor's 2-unit range and
        // 0.5 s interval.
        foreach (string id in new[] { TYPE + "_01", DOCTOR + "_01" })
        {
            table[id] = new Dictionary<object, object>
            {
                { "hp", 100 }, { "ground_damage", 10 }, { "air_damage", 10 }, { "range", 2f }, { "move_type", 1 },
                { "attackInterval", 0.5f }, { "speed", 3f }, { "population", 4 }, { "Nav_Radius", 0.5f },
            };
        }
    }

    static void NewFight(bool autoAI)
    {
        Player.Reset();
        SoldierUtil.Init();
        FBManager.Clear();
        FillSoldierTable();
        GameObject ctrl = new GameObject("FightCtrl");
        // Inactive, so its own update does not run and only Tick advances Frame and the soldiers.
        ctrl.SetActive(false);
        FightCtrl.instance = ctrl.AddComponent<FightCtrl>();
        FightCtrl.instance.fightLogic = new FightLogic();
        FightCtrl.instance.fightLogic.InitFightSync();
        FightCtrl.instance.isAutoAI = autoAI;
    }

    static Soldier NewSoldier(Side side, float x, float z, string type = TYPE)
    {
        GameObject go = new GameObject();
        go.transform.position = new Vector3(x, 0, z);
        // The collider lets the guard test hand this soldier to OnAttackRangeEnter as a Collider.
        go.AddComponent<SphereCollider>();
        Soldier s = SoldierUtil.AddSoldierComp(go);
        // IdBase grows with each soldier, so ids stay unique within a fight.
        s.Id = SoldierUtil.IdBase++;
        go.name = s.Id.ToString();
        s.Init(type, 1);
        s.side = side;
        SoldierUtil.soldierMap[s.Id] = s;
        (side == Side.attackSide ? SoldierUtil.attackSoldierMap : SoldierUtil.defenseSoldierMap)[s.Id] = s;
        return s;
    }

    static void Tick(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            FightCtrl.instance.Frame++;
            // Iterates a copy, so an update that adds or removes soldiers from the map cannot
            // break the enumeration.
            foreach (Soldier s in new List<Soldier>(SoldierUtil.soldierMap.Values))
            {
                s.SCUpdate();
            }
        }
    }

    [Fact]
    public void MoveOrderWalksToThePointAtTheSoldiersSpeed()
    {
        NewFight(false);
        Soldier s = NewSoldier(Side.attackSide, 10, 10);
        s.GiveMoveOrder(new Vector2(13, 14));

        // 5 units at 3 units/s take 84 steps of 0.02 s
        Tick(60);
        // After 60 steps, 3.6 of the 5 units are covered, leaving 1.4.
        Assert.True((s.GetV2Pos() - new Vector2(13, 14)).magnitude > 1f);
        Assert.Equal(MoveStatus.POINT2POINT, s.moveHandler.moveStatus);
        // 90 steps are past the 84 needed, so the soldier has stopped on the point and dropped the
        // move order.
        Tick(30);
        Assert.Equal(13f, s.transform.position.x, 3);
        Assert.Equal(14f, s.transform.position.z, 3);
        Assert.Equal(MoveStatus.STOPPED, s.moveHandler.moveStatus);
        Assert.NotEqual(OrderType.MoveTo, s.OrderType);
    }

    [Fact]
    public void ChaseAttackOrderClosesInThenTakesHpDownEachInterval()
    {
        NewFight(false);
        Soldier attacker = NewSoldier(Side.attackSide, 10, 10);
        Soldier enemy = NewSoldier(Side.defenseSide, 20, 10);
        attacker.GiveChaseAttackSoldierOrder(enemy);

        Tick(50);
        Assert.Equal(ActionType.ChaseSoldier, attacker.ActionType);
        Assert.Equal(100, enemy.Hp);

        // 8 units to close at 0.06 a step, then a blow of 10 every 0.5 s = 25 steps
        int frames = 0;
        // The 200-frame cap keeps a broken chase from looping forever; closing takes about 134
        // steps in all, 50 of them already run.
        while (enemy.Hp == 100 && frames < 200)
        {
            Tick(1);
            frames++;
        }
        Assert.Equal(90, enemy.Hp);
        Assert.Equal(ActionType.AttackSoldier, attacker.ActionType);
        Assert.True((attacker.GetV2Pos() - enemy.GetV2Pos()).magnitude <= 2f);
        // The next blow lands 25 steps after the first: none at 24, one at 25.
        Tick(24);
        Assert.Equal(90, enemy.Hp);
        Tick(1);
        Assert.Equal(80, enemy.Hp);
    }

    [Fact]
    public void AutoSoldierTurnsOnAnEnemyEnteringItsRangeUnderAGuardOrder()
    {
        NewFight(true);
        Soldier s = NewSoldier(Side.attackSide, 10, 10);
        Soldier enemy = NewSoldier(Side.defenseSide, 30, 10);
        // The enemy is 20 units away, beyond the 2-unit range, so the auto soldier takes a
        // build-attack order.
        Tick(5);
        Assert.Equal(OrderType.MoveToAttackBuild, s.OrderType);
        Assert.Equal(100, enemy.Hp);

        enemy.transform.position = new Vector3(11.5f, 0, 10);
        // Tick runs no physics, so the trigger callback is called directly once the enemy sits 1.5
        // units away, inside the range.
        s.OnAttackRangeEnter(enemy.GetComponent<Collider>());
        Tick(1);
        Assert.Equal(OrderType.Guard, s.OrderType);
        Assert.Equal(ActionType.AttackSoldier, s.ActionType);
        Assert.Same(enemy, s.target);
        // The switch to Guard and the first blow both happen within a single frame.
        Assert.Equal(90, enemy.Hp);
        Assert.Contains(s, enemy.attackMeSoldierList);
    }

    [Fact]
    public void DoctorWalksToAHurtAllyAndHealsItUpToFullHpOnly()
    {
        NewFight(false);
        Soldier doctor = NewSoldier(Side.attackSide, 10, 10, DOCTOR);
        Soldier ally = NewSoldier(Side.attackSide, 15, 10);
        ally.Hp = 50;

        // 40 steps cover 2.4 of the 3 units, so no heal yet.
        Tick(40);
        Assert.Equal(OrderType.Heal, doctor.OrderType);
        Assert.Equal(ActionType.ChaseSoldier, doctor.ActionType);
        Assert.Equal(50, ally.Hp);

        // 3 units to close, then 10 hp every 25 steps: five heals
        Tick(200);
        // Five heals of 10 take hp from 50 to exactly the 100 maximum, after which the doctor has
        // no action left.
        Assert.Equal(100, ally.Hp);
        Assert.Equal(ActionType.Null, doctor.ActionType);
        Assert.True((doctor.GetV2Pos() - ally.GetV2Pos()).magnitude <= 2f);
    }

    [Fact]
    public void DeployingStopsWhenTheRoundPopulationIsFull()
    {
        FillSoldierTable();
        SoldierDeployManager deploy = new FightLogic().deployManager;
        // At 4 population per soldier, 12 fits three of the five queued.
        deploy.MaxPopulation = 12;
        for (int i = 0; i < 5; i++)
        {
            deploy.AddSoldier("id" + i, TYPE, 1, 100);
        }
        int onePopulation = deploy.typeQueueMap[TYPE].population;

        int deployed = 0;
        // Room is checked before popping, so a fourth soldier stays queued once the round is full.
        while (deploy.GetCurRoundLeftPop() >= onePopulation && deploy.PopSoldier(TYPE) != null)
        {
            deploy.AddRoundPopulation(onePopulation);
            deployed++;
        }
        Assert.Equal(3, deployed);
        Assert.True(deploy.currRoundReachedMax);
        Assert.Equal(2, deploy.GetAmountByType(TYPE));
        Assert.Equal(0, deploy.GetCurRoundLeftPop());
        Assert.False(deploy.HasNoMoreSoldier());
    }

    [Fact]
    public void RobbedAmountFollowsTheHpLostByTheListedBuildings()
    {
        RobManager cash = new RobManager(0, new List<string> { "b1001", "b1004" });
        cash.AddHp(600, "b1001");
        cash.AddHp(400, "b1004");
        cash.AddHp(5000, "b1010");
        cash.InitResource(2000);

        cash.SubHp(250, "b1001");
        cash.SubHp(999, "b1010");
        // Losing 250 of the 1000 listed hp robs a quarter of the 2000 resource, and b1010, not
        // listed, adds nothing.
        Assert.Equal(500, cash.GetRobAmount());
        Assert.True(cash.IsShow());
        cash.Show();
        Assert.False(cash.IsShow());

        cash.SubHp(2000, "b1004");
        // A loss larger than b1004's 400 hp brings the amount to the whole 2000, although b1001
        // still has hp left.
        Assert.Equal(2000, cash.GetRobAmount());
    }
}
