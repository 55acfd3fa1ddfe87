// The home base's jobs as the player runs them against the server stand-in: buildings upgraded,
// cancelled, finished at once (with the build queue full, through the finish-now panel), moved and
// collected from; a barracks built from the shop and soldiers trained there; a soldier type
// researched in the fusion lab; the barracks' mass point set and the soldiers standing in the base
// selected and given orders. Then the branches of the game's code these jobs rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class HomeBaseJobsTests : ClientAgainstServer
{
    const string Menu = Stretch + "/BuildingMenu/Container/";
    const string Dialog = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/";
    const string Research = Stretch + "/ArmyResearchPanel/";

    // The further player's buildings by uid (stubs/GameServer/Starts.cs): the home base, a gas mine
    // and store, then a second gas mine, two supply depots, the mineral store, the dark matter
    // store, the barracks, the fusion lab, the alliance station, the armoury, the bunker and the
    // light laser.
    const string Barracks = "9", Lab = "10", Armoury = "12", Bunker = "13", Laser = "14", MineralStore = "7";

    readonly List<string> traffic = new List<string>();

    public HomeBaseJobsTests()
    {
        // The server's clock goes with the game's, which runs faster than the wall clock here.
        long wall = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        server.Clock = () => (int)(wall + Time.realtimeSinceStartup);
        server.Log = line =>
        {
            lock (traffic)
                traffic.Add(line);
        };
    }

    void LogInAs(PlayerStart start)
    {
        server.StartingPlayer = start;
        LogInToTheHomeBase();
        Player.Frames(30);
    }

    bool Sent(string prefix)
    {
        lock (traffic)
            return traffic.Exists(line => line.StartsWith(prefix, StringComparison.Ordinal));
    }

    static BuildingBase Building(string uid)
    {
        return CityBuildingCtrl.Instance.GetBuildingByKey(uid);
    }

    /// <summary>A finger's tap on the screen where the main camera sees the point.</summary>
    static void TapAt(Vector3 world)
    {
        Program.Tap(Program.ScreenPoint(world));
        Player.Frames(30);
    }

    static void Select(string uid)
    {
        TapAt(Building(uid).transform.position);
        Assert.Same(Building(uid), CityBuildingCtrl.Instance.SelectedBuilding);
    }

    static void Confirm()
    {
        Click(Dialog + "BtSure");
    }

    /// <summary>The building's info panel from its menu, and there its upgrade button.</summary>
    static void Upgrade(string uid)
    {
        Select(uid);
        Click(Menu + "btn01/Main");
        Click(Stretch + "/BuildingInfoPanel/UpgradeBtn");
    }

    static string Tip()
    {
        return Text("/TopUIRoot/TinyTip/Label");
    }

    // ---------------------------------------------------------------- the jobs

    [Fact]
    public void UpgradesFillTheQueueWhoseFinishNowPanelMakesRoomAndAnUpgradeIsCancelledOrFinished()
    {
        LogInAs(PlayerStart.Further);
        int mineral = UserData.Instance.Mineral, gold = UserData.Instance.Gold;

        // The laser's info panel: its next level's costs and its figures with the next level's gain.
        Select(Laser);
        Click(Menu + "btn01/Main");
        Assert.Equal("轻型激光炮", Text(Stretch + "/BuildingInfoPanel/InfoValues/Name"));
        Assert.Equal("[00FF00]1,600[-]", Text(Stretch + "/BuildingInfoPanel/InfoValues/MineralExpenseLabel"));
        Assert.Equal("[00FF00]+100[-]", Text(Stretch + "/BuildingInfoPanel/Infos/Hp/PlusValue"));
        Click(Stretch + "/BuildingInfoPanel/UpgradeBtn");
        Upgrade(Armoury);
        Assert.True(FramesUntil(() => Building(Armoury).State == BuildingState.Upgrading));
        Assert.Equal("2/2", Text(InfoPanel + "/UserInfo/pruductlist"));
        Assert.Equal(mineral - 1600 - 1200, UserData.Instance.Mineral);

        // A third upgrade finds the queue full: the panel offers to finish one of the two (its
        // model shown), for a gold a five minutes of its half hour, past the VIP's free five
        // minutes, and then starts the bunker's upgrade.
        Upgrade(Bunker);
        Transform model = GameObject.Find(Stretch + "/CompletedImmediately/ScrollView/model").transform.GetChild(0);
        BuildingBase finished = Building(model.name.Replace("(Clone)", string.Empty));
        BuildingBase other = finished == Building(Laser) ? Building(Armoury) : Building(Laser);
        Assert.Equal(BuildingState.Upgrading, finished.State);
        Assert.Null(GameObject.Find(Stretch + "/CompletedImmediately/certain/VipTip"));
        Assert.Equal("6", Text(Stretch + "/CompletedImmediately/certain/tip/junfei"));
        Click(Stretch + "/CompletedImmediately/certain");
        Assert.True(FramesUntil(() => finished.Level == 2 && Building(Bunker).State == BuildingState.Upgrading));
        Assert.Null(GameObject.Find(Stretch + "/CompletedImmediately"));
        Assert.Equal(gold - 6, UserData.Instance.Gold);

        // The other's upgrade cancelled gives half its cost back.
        Select(other.Uid);
        Click(Menu + "btn03/Main");
        Assert.Equal("是否取消升级，将返还50%资源", Text(Dialog + "Msg"));
        Confirm();
        Assert.True(FramesUntil(() => other.State == BuildingState.Normal));
        Assert.Equal(1, other.Level);
        Assert.Equal(mineral - 1600 - 1200 - 1600 + (other == Building(Laser) ? 800 : 600), UserData.Instance.Mineral);

        // The bunker's finished at once, for its gold.
        Select(Bunker);
        Click(Menu + "btn04/Main");
        Assert.Equal("是否花费[00FF00]6[-]军费立即完成建造", Text(Dialog + "Msg"));
        Confirm();
        Assert.True(FramesUntil(() => Building(Bunker).Level == 2));
        Assert.Equal("0/2", Text(InfoPanel + "/UserInfo/pruductlist"));
        Assert.Equal(gold - 12, UserData.Instance.Gold);
    }

    [Fact]
    public void ABarracksBuiltFromTheShopTrainsSoldiersOnceASupplyDepotGivesThemRoom()
    {
        LogInAs(PlayerStart.GuideDone);
        BuyAndFinish("ArmyBtn", "s2001", "b1007");
        BuildingBase barracks = CityBuildingCtrl.Instance.TypedBuildings["b1007"][0];
        Select(barracks.Uid);
        Click(Menu + "btn05/Main");
        string panel = Stretch + "/TrainPanel/";
        Assert.Equal("兵营", Text(panel + "Title/Name"));
        Assert.Equal("0/0", Text(panel + "Population/Num"));

        // No supply depot: no room for a soldier. A type not researched yet, with no lab.
        Click(panel + "SoldierList/AddSoldierItem0");
        Assert.Equal("人口不足，需要更多的补给站！", Tip());
        Click(panel + "SoldierList/AddSoldierItem1");
        Assert.Equal("请先建造聚变研究所", Tip());
        Click(panel + "CloseBtn");

        BuyAndFinish("ResBtn", "s1002", "b1003");
        Select(barracks.Uid);
        Click(Menu + "btn05/Main");
        int gas = UserData.Instance.Gas;
        for (int i = 0; i < 3; i++)
            Click(panel + "SoldierList/AddSoldierItem0");
        Assert.True(FramesUntil(() => Text(panel + "TrainList/Item0/Num") == "[b]X [FF0000]3"));
        Assert.Equal("3/20", Text(panel + "Population/Num"));
        Assert.Equal(gas - 3 * 25, UserData.Instance.Gas);

        // One taken back, the two left finished at once (free within the VIP's training time).
        Click(panel + "TrainList/Item0");
        Assert.True(FramesUntil(() => Text(panel + "TrainList/Item0/Num") == "[b]X [FF0000]2"));
        Assert.Equal(gas - 2 * 25, UserData.Instance.Gas);
        Click(panel + "FinishBtn");
        Assert.Equal("[FF0000]使用vip特权加速！[-]", Text(Dialog + "Msg"));
        Confirm();
        Assert.True(FramesUntil(() => MassPointCtrl.soldierTable.Count == 2));
        Assert.Equal("2/20", Text(panel + "Population/Num"));
        Assert.Equal("s001", MassPointCtrl.soldierTable["s001-2"].Type);
    }

    /// <summary>Buys a building of the shop's tab and places it where the shop puts it, then
    /// finishes its building at once.</summary>
    void BuyAndFinish(string tab, string good, string type)
    {
        int had = CityBuildingCtrl.Instance.GetCurBuildNumByType(type);
        Click(InfoPanel + "/CreateBtn");
        Click(Stretch + "/BuildingShopPanel/LeftPart/" + tab);
        Click(Stretch + "/BuildingShopPanel/MidPart/ContentLists/ScrollParent/" + good + "/GetBtn");
        Click(Stretch + "/BuildingHud/Create");
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.GetCurBuildNumByType(type) > had));
        BuildingBase built = CityBuildingCtrl.Instance.TypedBuildings[type][had];
        Assert.True(FramesUntil(() => built.State == BuildingState.Upgrading));
        Select(built.Uid);
        Click(Menu + "btn04/Main");
        Confirm();
        Assert.True(FramesUntil(() => built.Level == 1));
    }

    [Fact]
    public void ASoldierTypeIsResearchedCancelledAndFinishedWithGoldInTheLab()
    {
        LogInAs(PlayerStart.Further);
        int mineral = UserData.Instance.Mineral, gold = UserData.Instance.Gold;
        Select(Lab);
        Click(Menu + "btn08/Main");
        string item = Research + "LeftContent/Content/Lists/s010/";
        Assert.True(FramesUntil(() => GameObject.Find(item + "ActionButton/ResearchBtn") != null));
        Assert.Equal("[FFFFFF]9800", Text(item + "ArmyResearchDetail/CostMineral/Price"));
        // A type the lab's level is too low for offers no research.
        Assert.Equal("需要研究所\n达到4级", Text(Research + "LeftContent/Content/Lists/s004/Tip"));
        Assert.Null(GameObject.Find(Research + "LeftContent/Content/Lists/s004/ActionButton/ResearchBtn"));

        Click(item + "ActionButton/ResearchBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Research + "CurResearchItem") != null));
        Assert.Equal("秃鹰战车", Text(Research + "CurResearchItem/name"));
        Assert.Equal(mineral - 9800, UserData.Instance.Mineral);

        Click(Research + "CurResearchItem/ActionButton/CancelBtn");
        Assert.Equal("是否取消研究，将返还50%费用", Text(Dialog + "Msg"));
        Confirm();
        Assert.True(FramesUntil(() => GameObject.Find(Research + "NoCurResearch") != null));
        Assert.Equal(mineral - 4900, UserData.Instance.Mineral);

        // Begun again (after the button's one-second guard) and finished at once: 350 seconds
        // left cost two gold.
        Player.Frames(30);
        Click(item + "ActionButton/ResearchBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Research + "CurResearchItem") != null));
        Click(Research + "CurResearchItem/ActionButton/FinishBtn");
        Assert.Equal("是否花费[00FF00]2[-]军费立即完成研究", Text(Dialog + "Msg"));
        Confirm();
        Assert.True(FramesUntil(() => UserData.Instance.GetSoldierLevel("s010") == 1));
        Assert.Equal("秃鹰战车解锁成功!", Tip());
        Assert.Equal(gold - 2, UserData.Instance.Gold);
        Assert.Equal("1", Text(item + "ArmyIcon/Level"));
    }

    [Fact]
    public void TheLabRisenToLevelTwoOffersTheMedicsResearchAtOnce()
    {
        LogInAs(PlayerStart.Further);
        string medic = Research + "LeftContent/Content/Lists/s002/";
        Select(Lab);
        Click(Menu + "btn08/Main");
        Assert.True(FramesUntil(() => GameObject.Find(Research + "LeftContent/Content/Lists/s010/ActionButton/ResearchBtn") != null));
        Assert.Equal("需要研究所\n达到2级", Text(medic + "Tip"));
        Assert.Null(GameObject.Find(medic + "ActionButton/ResearchBtn"));
        Click(Research + "CloseBtn");

        // The lab's upgrade finished at once: the medic's research is offered without a new login.
        Upgrade(Lab);
        Assert.True(FramesUntil(() => Building(Lab).State == BuildingState.Upgrading));
        Select(Lab);
        Click(Menu + "btn04/Main");
        Confirm();
        Assert.True(FramesUntil(() => Building(Lab).Level == 2));
        Select(Lab);
        Click(Menu + "btn08/Main");
        Assert.True(FramesUntil(() => GameObject.Find(medic + "ActionButton/ResearchBtn") != null));
        Assert.Equal("解锁", Text(medic + "ActionButton/ResearchBtn/Label"));
    }

    [Fact]
    public void TheBarracksMassPointIsDraggedAndSoldiersSelectedThereTakeOrders()
    {
        LogInAs(PlayerStart.Further);
        Assert.True(FramesUntil(() => MassPointCtrl.soldierTable.Count == 15));

        // The mass point set: the marker dragged to 12,30 and confirmed.
        Select(Barracks);
        Click(Menu + "btn18/Main");
        Assert.NotNull(GameObject.Find(Menu + "btn19"));
        Transform marker = GameObject.Find("/Main/CityBuildingCtrl/MassPoint").transform;
        Program.Drag(Program.ScreenPoint(marker.position), Program.ScreenPoint(new Vector3(12, 0, 30)));
        Click(Menu + "btn19/Main");
        Assert.True(Sent("c2s: [2,[1017,[\"9\",120,300]]]"));

        // The soldiers walk to their places there, in rows of five.
        Soldier first = MassPointCtrl.soldierTable["s001-1"];
        Assert.True(FramesUntil(() => Vector3.Distance(first.transform.position, new Vector3(10, 0, 30)) < 1f, 900));

        // A tap selects one soldier and opens the army menu; a double tap all of its type.
        TapAt(Building("1").transform.position);
        TapAt(first.transform.position);
        Assert.Equal("s001", Assert.Single(SelectArmy.GetSelectedSoldiers()).Type);
        Assert.NotNull(GameObject.Find(Stretch + "/ArmyMenu/Btn2/Btn_2_Defense"));
        Soldier second = MassPointCtrl.soldierTable["s001-2"];
        Program.Tap(Program.ScreenPoint(second.transform.position));
        Program.Tap(Program.ScreenPoint(second.transform.position));
        Player.Frames(30);
        Assert.Equal(10, SelectArmy.GetSelectedSoldiers().Count);

        // Attack: the server keeps the order and the soldiers show its mark; the others keep
        // defending.
        Click(Stretch + "/ArmyMenu/Btn3/Btn_3_Attack");
        Assert.True(FramesUntil(() => second.commandState == SoldierCommandState.Attack));
        Assert.NotNull(GameObject.Find("/SoldierParent/" + second.name + "/CommandStateIcon " + second.name + "/Attack"));
        Assert.Equal(SoldierCommandState.Defense, MassPointCtrl.soldierTable["s003-1"].commandState);

        // A tap on the ground sends them there.
        TapAt(new Vector3(5, 0, 5));
        Assert.True(Sent("c2s: [2,[1018,[{\"s001-1\":[50,50]"));
        Assert.True(FramesUntil(() => Vector3.Distance(second.transform.position, new Vector3(5, 0, 5)) < 1.5f, 900));
        Click(Stretch + "/ArmyMenu/Btn4/Btn_4_Cancel");
        Assert.Empty(SelectArmy.GetSelectedSoldiers());
    }

    // ---------------------------------------------------------------- the rules they rest on

    [Fact]
    public void TheHomeIsNotUpgradedBeforeTheCommandersLevelAllowsIt()
    {
        LogInAs(PlayerStart.GuideDone);
        Select("1");
        Click(Menu + "btn01/Main");
        string panel = Stretch + "/BuildingInfoPanel/";
        Assert.Equal("[FF0000]需要指挥官 3 级", Text(panel + "InfoValues/RequireLevel"));
        Assert.NotNull(GameObject.Find(panel + "UpgradeBtn/Bg_DisAva"));
        Assert.Null(GameObject.Find(panel + "UpgradeBtn/Bg_Ava"));
        Assert.Null(GameObject.Find(panel + "InfoValues/MineralExpenseLabel"));

        Click(panel + "UpgradeBtn");
        Assert.Equal("需要指挥官 3 级!", Tip());
        Assert.False(Sent("c2s: [2,[1005,"));
        Assert.Equal(BuildingState.Normal, Building("1").State);
    }

    [Fact]
    public void AStoreAtItsTopLevelShowsItsStockAgainstItsOwnCapacity()
    {
        LogInAs(PlayerStart.Further);
        // The laser's panel first, with its next level's gain, which the store's must not keep.
        Select(Laser);
        Click(Menu + "btn01/Main");
        Assert.Equal("[00FF00]+100[-]", Text(Stretch + "/BuildingInfoPanel/Infos/Hp/PlusValue"));
        Click(Stretch + "/BuildingInfoPanel/CloseBtn");
        Select(MineralStore);
        Click(Menu + "btn01/Main");
        Assert.Equal(string.Empty, Text(Stretch + "/BuildingInfoPanel/Infos/Hp/PlusValue"));
        string capacity = Stretch + "/BuildingInfoPanel/Infos/Capacity/";
        ResourceBuilding store = (ResourceBuilding)Building(MineralStore);
        Assert.Equal(store.Resources[CapacityType.Mineral] + "/200000", Text(capacity + "Value"));
        Assert.Equal(string.Empty, Text(capacity + "PlusValue"));
        Assert.Null(GameObject.Find(Stretch + "/BuildingInfoPanel/UpgradeBtn"));
    }

    /// <summary>The further player's stores hold what he has with room to spare: a minute on, the
    /// home's crystal is collected, and the shop refills a tenth of the room left.</summary>
    [Fact]
    public void AFurtherPlayersStoresHaveRoomToCollectAndRefill()
    {
        LogInAs(PlayerStart.Further);
        Player.Frames(61 * 30);
        string icon = "/3dUiRoot/3dUiPanel/b1001_03/ResourceCollectionIcon";
        Assert.True(FramesUntil(() => GameObject.Find(icon) != null));
        int mineral = UserData.Instance.Mineral;
        Click(icon);
        Assert.True(FramesUntil(() => UserData.Instance.Mineral > mineral));

        mineral = UserData.Instance.Mineral;
        Click(InfoPanel + "/ShopBtn");
        Click(Stretch + "/CashShopPanel/MidPart/ResBtn");
        Click(Stretch + "/CashShopPanel/MidPart/ContentLists/ScrollParent/g2001/Front/GetBtn");
        Confirm();
        Assert.True(FramesUntil(() => UserData.Instance.Mineral > mineral));
        Assert.InRange(UserData.Instance.Mineral - mineral, 1, (CityBuildingCtrl.GetMineralTotalCapacity() - mineral) / 10);
    }

    [Fact]
    public void CancellingABuildingStillBeingBuiltTakesItAwayForGood()
    {
        LogInAs(PlayerStart.GuideDone);
        int gas = UserData.Instance.Gas;
        Click(InfoPanel + "/CreateBtn");
        Click(Stretch + "/BuildingShopPanel/LeftPart/ResBtn");
        Click(Stretch + "/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1003/GetBtn");
        Click(Stretch + "/BuildingHud/Create");
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.GetCurBuildNumByType("b1004") == 1
            && CityBuildingCtrl.Instance.TypedBuildings["b1004"][0].State == BuildingState.Upgrading));
        BuildingBase store = CityBuildingCtrl.Instance.TypedBuildings["b1004"][0];
        Assert.Equal(gas - 200, UserData.Instance.Gas);

        Select(store.Uid);
        Click(Menu + "btn03/Main");
        Confirm();
        Assert.Equal(0, CityBuildingCtrl.Instance.GetCurBuildNumByType("b1004"));
        Assert.True(FramesUntil(() => UserData.Instance.Gas == gas - 100));
        Assert.Equal("0/2", Text(InfoPanel + "/UserInfo/pruductlist"));

        // The home base asked for again does not bring it back.
        TcpRpc.Call(1001, null);
        Assert.True(FramesUntil(() => Sent("s2c: [2,[1045,")));
        Player.Frames(30);
        Assert.Null(CityBuildingCtrl.Instance.GetBuildingByKey(store.Uid));
    }

    [Fact]
    public void ABuildingDroppedOnAnotherGoesBackAndOneDroppedOnFreeCellsMovesWhenLetGo()
    {
        LogInAs(PlayerStart.Further);
        BuildingBase bunker = Building(Bunker);
        Int2 from = new Int2(bunker.Coordinate);

        // Onto the laser: the move is not sent, and the bunker goes back when deselected.
        Select(Bunker);
        Program.Drag(Program.ScreenPoint(bunker.transform.position), Program.ScreenPoint(Building(Laser).transform.position));
        Player.Frames(10);
        TapAt(Building("1").transform.position);
        Assert.Equal(from, bunker.Coordinate);
        Assert.False(Sent("c2s: [2,[1002,"));

        // Onto free cells near the map's corner.
        Select(Bunker);
        Program.Drag(Program.ScreenPoint(bunker.transform.position), Program.ScreenPoint(new Vector3(5, 0, 5)));
        Player.Frames(10);
        Int2 to = new Int2(bunker.Coordinate);
        Assert.NotEqual(from, to);
        TapAt(Building("1").transform.position);
        string echo = string.Format("s2c: [2,[1002,[\"{0}\",{1},{2}]", Bunker, to.x, to.y);
        Assert.True(FramesUntil(() => Sent(echo)));
        Assert.Equal(to, bunker.Coordinate);
    }

    [Fact]
    public void AMineIsNotCollectedFromWhileItsStoreIsFull()
    {
        LogInAs(PlayerStart.GuideDone);
        // A minute on, both mines have output: the home's mineral (no mineral store: nothing can
        // be full) and the gas mine's gas (the gas store is full, 5000 of 5000).
        Player.Frames(61 * 30);
        string gasIcon = "/3dUiRoot/3dUiPanel/b1002_01/ResourceCollectionIcon";
        Assert.True(FramesUntil(() => GameObject.Find(gasIcon) != null));
        Click(gasIcon);
        Assert.Equal("天然气仓库已满!", Tip());
        Assert.False(Sent("c2s: [2,[1008,"));
        Assert.NotNull(GameObject.Find(gasIcon));

        int mineral = UserData.Instance.Mineral;
        // Its whole intervals' output since the player started: 10 mineral each.
        Click("/3dUiRoot/3dUiPanel/b1001_01/ResourceCollectionIcon");
        Assert.True(FramesUntil(() => UserData.Instance.Mineral > mineral));
        Assert.Equal(0, (UserData.Instance.Mineral - mineral) % 10);
        Assert.Null(GameObject.Find("/3dUiRoot/3dUiPanel/b1001_01/ResourceCollectionIcon"));

        // Gas spent on a mineral store leaves room: the gas mine's output comes in.
        Click(InfoPanel + "/CreateBtn");
        Click(Stretch + "/BuildingShopPanel/LeftPart/ResBtn");
        Click(Stretch + "/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1003/GetBtn");
        Click(Stretch + "/BuildingHud/Create");
        Assert.True(FramesUntil(() => UserData.Instance.Gas == 4800));
        Player.Frames(30);
        Click(gasIcon);
        Assert.True(FramesUntil(() => UserData.Instance.Gas > 4800));
        Assert.Equal(0, (UserData.Instance.Gas - 4800) % 8);
    }

    [Fact]
    public void ResearchCostingMoreThanTheStoresHoldIsRefusedBeforeItIsSent()
    {
        LogInAs(PlayerStart.GuideDone);
        BuyAndFinish("ArmyBtn", "s2007", "b1014");
        Select(CityBuildingCtrl.Instance.TypedBuildings["b1014"][0].Uid);
        Click(Menu + "btn08/Main");
        string item = Research + "LeftContent/Content/Lists/s010/";
        Assert.True(FramesUntil(() => GameObject.Find(item + "ActionButton/ResearchBtn") != null));
        Assert.Equal("[FF0000]9800", Text(item + "ArmyResearchDetail/CostMineral/Price"));

        // 9800 mineral is more than the home alone holds (no mineral store).
        Click(item + "ActionButton/ResearchBtn");
        Assert.Equal("资源超过仓库上限，请先升级仓库!", Text(Dialog + "Msg"));
        Assert.False(Sent("c2s: [2,[1009,"));
    }
}
