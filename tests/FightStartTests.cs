// A PVE fight as the player runs it from the home base: soldiers trained at a barracks, the stage
// screen, the first stage started past its story, soldiers put down by taps and the won fight's
// way home, or a retreat, the lost fight's result screen and the way back to the stage screen.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class FightStartTests : ClientAgainstServer
{
    /// <summary>A barracks built and finished at once, and soldiers trained there and finished at
    /// once, through the calls the building and training screens send.</summary>
    static void TrainSoldiers()
    {
        TcpRpc.Call(1004, new List<object> { "b1007", 30, 20, 0 });
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1007")));
        BuildingBase barracks = CityBuildingCtrl.Instance.TypedBuildings["b1007"][0];
        TcpRpc.Call(1007, new List<object> { barracks.Uid });
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.TypedBuildings["b1007"][0].Level >= 1));
        TcpRpc.Call(1012, new List<object> { barracks.Uid, "s001", 5 });
        TcpRpc.Call(1014, new List<object> { barracks.Uid });
        Assert.True(FramesUntil(() => UserData.Instance.GetCurPopulation() > 0));
    }

    /// <summary>From the home base with soldiers to the first stage's fight screen.</summary>
    static void StartTheFirstStage()
    {
        LogInToTheHomeBase();
        TrainSoldiers();

        // The fight button's handler past its soldier check (the server lists no soldiers standing
        // in the base, which that check counts).
        FightChooseCtrl.Open();
        Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/FightChoose/main/fb/content/View/fuben9") != null));
        Assert.Equal(RankInfo.GetNameByJungong(0), GameObject.Find(Stretch + "/FightChoose/main/rankname").GetComponent<UILabel>().text);

        Click(Stretch + "/FightChoose/main/fb/content/View/fuben0");
        // The stage's story comes first; its skip button goes past it to the fight.
        Click(Stretch + "/FightDialog/JumpBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/FightCommonUI") != null));
    }

    [Fact]
    public void TheFirstStageRunsFromTheFightScreenToItsResultAndBackHome()
    {
        StartTheFirstStage();
        // With the automatic fighting on, taps on the ground put the selected troop's soldiers
        // down, and they go for the buildings on their own.
        Click(Stretch + "/FightCommonUI/autoai");
        Assert.True(FightCtrl.instance.isAutoAI);
        for (int i = 0; i < 5; i++)
        {
            Program.Tap(Program.ScreenPoint(new Vector3(-30, 0, 10 + 10 * i)));
            Player.Frames(20);
        }
        Assert.Equal(5, SoldierUtil.soldierMap.Count);

        // The fight ends and the server's result shows on the result screen.
        Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/PveBattleResult/Button") != null, 9000));
        Assert.NotNull(GameObject.Find(Stretch + "/PveBattleResult/Detail/Win"));

        // Its home button goes back to the home base, the buildings back in it.
        Click(Stretch + "/PveBattleResult/Button/Win/Home");
        Assert.True(FramesUntil(() => GameObject.Find(InfoPanel) != null && GameObject.Find("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel") == null));
        Assert.Null(GameObject.Find(Stretch + "/PveBattleResult"));
        Assert.True(FramesUntil(() => !FightCtrl.IsExitingFight));
        Assert.Equal(CityBuildingCtrl.Instance.transform, CityBuildingCtrl.Instance.TypedBuildings["b1001"][0].transform.parent);
    }

    [Fact]
    public void ARetreatLosesTheStageAndItsResultLeadsBackToTheFightScreen()
    {
        StartTheFirstStage();

        Click(Stretch + "/FightCommonUI/returnbutton");
        Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/PveBattleResult/Button") != null));
        Assert.NotNull(GameObject.Find(Stretch + "/PveBattleResult/Detail/Lost"));

        // Its fight-screen button goes home and opens the stage screen there.
        Click(Stretch + "/PveBattleResult/Button/Lost/FightChoose");
        Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/FightChoose/main/fb") != null));
        Assert.Null(GameObject.Find(Stretch + "/PveBattleResult"));
        Assert.NotNull(CityBuildingCtrl.Instance.TypedBuildings["b1001"][0]);
    }
}
