// The home base's rules through its classes as the game joins them: the building shop's number
// limit and resource check, and missions pushed by the server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using static ClientPlay;

public class HomeBaseTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary directory for the database file.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), "home-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// Player.Reset runs before anything is built; then a database with one level-1 building row
    /// per shop good is written, and DataManager is pointed at it.
    /// </summary>
    public HomeBaseTests()
    {
        Player.Reset();
        Directory.CreateDirectory(dir);
        // Level 1 of the light laser (shop good s3001) costs 5000 minerals and 100 gas.
        using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(dir, DataManager.DATA_BASE_FILE_NAME)))
        {
            c.Open();
            SqliteCommand cmd = c.CreateCommand();
            // Every shop good's level-1 building costs 900 minerals; the light laser (s3001, b1016)
            // costs 5000 minerals and 100 gas.
            cmd.CommandText = "create table building (ID text, Cost text, Size integer, ResourceId text, Name text, CostTime integer);";
            // One insert per shop good is appended to the create statement, and the whole batch
            // runs in one ExecuteNonQuery; for good s3001 the type is b1016, giving ('b1016_01',
            // '[5000, 100, 0, 0]', 2, 'b1016', 'b1016', 60).
            foreach (object good in BuildShopData.GetData().Keys)
            {
                string type = BuildShopInfo.GetBuildType((string)good);
                cmd.CommandText += string.Format("insert into building values ('{0}_01', '{1}', 2, '{0}', '{0}', 60);",
                    type, type == "b1016" ? "[5000, 100, 0, 0]" : "[900, 0, 0, 0]");
            }
            cmd.ExecuteNonQuery();
        }
        // Releases the pooled connection so neither DataManager nor the later Directory.Delete
        // meets a file that is still open.
        SqliteConnection.ClearAllPools();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", dir);
        DataManager.InitDatabase();
    }

    public void Dispose()
    {
        Player.Reset();
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", null);
        SqliteConnection.ClearAllPools();
        Directory.Delete(dir, true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Builds name/Camera/Stretch/StretchPanel, with Camera and UICamera on the camera object and a
    /// UIPanel on the panel; the UIRoot and TopUIRoot made from it start every UI path the tests
    /// look up.
    /// </summary>
    static void BuildUIRoot(string name)
    {
        GameObject camera = Child(new GameObject(name), "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        Child(Child(camera, "Stretch"), "StretchPanel").AddComponent<UIPanel>();
    }

    /// <summary>
    /// A home base at home level 1 with the given light lasers, and a player holding the minerals.
    /// </summary>
    static CityBuildingCtrl StartBase(int lasers, int mineral)
    {
        BuildUIRoot("UIRoot");
        BuildUIRoot("TopUIRoot");
        Child(new GameObject("3dUiRoot"), "3dUiPanel");
        new GameObject("AudioManager").AddComponent<AudioManager>();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        GameObject camera = new GameObject("MainCamera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();
        GameObject ground = new GameObject("Ground");
        ground.tag = "BuildArea";
        ground.AddComponent<BuildingArea>();
        // Gas is 1000, more than the laser's 100, so in these tests only minerals can fall short.
        UserData user = new GameObject("UserData").AddComponent<UserData>();
        user.Mineral = mineral;
        user.Gas = 1000;
        user.ProductTotalList = 1;
        // Buildings go straight into TypedBuildings under their type, and a level-1 home under
        // b1001 is always present.
        CityBuildingCtrl ctrl = new GameObject("CityBuildingCtrl").AddComponent<CityBuildingCtrl>();

        BuildingBase home = new GameObject("home").AddComponent<BuildingBase>();
        home.Type = "b1001";
        home.Level = 1;
        ctrl.TypedBuildings["b1001"] = new List<BuildingBase>() { home };
        // With no lasers the b1016 key is left out entirely rather than given an empty list.
        if (lasers > 0)
        {
            ctrl.TypedBuildings["b1016"] = new List<BuildingBase>();
            for (int i = 0; i < lasers; i++)
            {
                BuildingBase laser = new GameObject("laser").AddComponent<BuildingBase>();
                laser.Type = "b1016";
                laser.Level = 1;
                ctrl.TypedBuildings["b1016"].Add(laser);
            }
        }
        return ctrl;
    }

    [Fact]
    public void ShopRefusesABuildingPastTheHomeLevelsLimit()
    {
        // With 100000 minerals the cost is covered, so the refusal can come only from the count
        // limit.
        StartBase(1, 100000);

        // A level 1 home allows one light laser; the next one comes with a level 3 home.
        Assert.False(BuildingShop.CreatNewBuilding(new ArrayList() { "s3001", null }));
        Assert.Equal("需要主基地 3 级!", TipText());
        Player.Frames(3);
        Assert.Null(CityBuildingCtrl.GetSelectedBuilding());
    }

    [Fact]
    public void AShopRowShowsItsLimitAndAClickOnItAsksToBuy()
    {
        StartBase(1, 100000);
        BuildingShop.OpenDefendBuildingShop();

        Transform row = BuildingShop.GetItemTransformByGoodId("s3001");
        Assert.Equal("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3001", UtilUnity.GetFullPath(row));
        // The count reads built over allowed, 1/1 here, and is coloured red by NGUI's
        // [FF0000]...[-] tag.
        Assert.Equal("[FF0000]1/1[-]", row.Find("Front/Count").GetComponent<UILabel>().text);
        Assert.True(row.Find("Front/Lock").gameObject.activeSelf);
        Assert.Equal("需要主基地 3 级", row.Find("Front/Lock/Label").GetComponent<UILabel>().text);

        // Clicking the locked row gives the same tip as a refused CreatNewBuilding call.
        UICamera.Click(row.gameObject);
        Assert.Equal("需要主基地 3 级!", TipText());
    }

    [Fact]
    public void ShopRefusesABuildingWithoutTheResourcesAndOffersGold()
    {
        // 1000 minerals against the 5000 that the constructor's table charges for b1016; the 1000
        // gas covers its 100.
        StartBase(0, 1000);

        Assert.False(BuildingShop.CreatNewBuilding(new ArrayList() { "s3001", null }));
        // 4000 minerals are missing: the dialog offers them for gold instead.
        Transform msg = UIManager.GetUITransformForAnyRoot("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg");
        // The offer dialog sits under TopUIRoot, the second root that StartBase builds.
        Assert.Contains("补足资源", msg.GetComponent<UILabel>().text);
        Player.Frames(3);
        Assert.Null(CityBuildingCtrl.GetSelectedBuilding());
    }

    [Fact]
    public void ShopPlacesAnUnconfirmedBuildingWhenAllowedAndPaid()
    {
        // No laser stands yet, so the limit of one for a level-1 home is not reached, and 100000
        // minerals cover the cost.
        StartBase(0, 100000);

        Assert.True(BuildingShop.CreatNewBuilding(new ArrayList() { "s3001", null }));
        // Two frames pass before the new building is the selected one.
        Player.Frames(2);
        BuildingBase placed = CityBuildingCtrl.GetSelectedBuilding();
        Assert.NotNull(placed);
        Assert.True(placed.IsUnconfirmed);
        Assert.Equal("b1016", placed.Type);
    }

    /// <summary>
    /// Collects the names of active buttons under BuildingMenu/Container and sorts them, so the
    /// expected lists do not depend on child order.
    /// </summary>
    static List<string> ShownMenuButtons()
    {
        List<string> shown = new List<string>();
        foreach (Transform button in UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container"))
        {
            if (button.gameObject.activeSelf)
            {
                shown.Add(button.name);
            }
        }
        shown.Sort();
        return shown;
    }

    [Fact]
    public void TheMenuOfASelectedBuildingFollowsItsState()
    {
        CityBuildingCtrl ctrl = StartBase(1, 100000);
        BuildingBase laser = ctrl.TypedBuildings["b1016"][0];

        CityBuildingCtrl.SetSelectedBuidlingLogic(laser);
        Assert.Equal(new List<string>() { "btn01", "btn27" }, ShownMenuButtons());

        // Upgrading: info, move, cancel, speed up and finish now.
        laser.State = BuildingState.Upgrading;
        // Refresh is called after State changes so the menu is rebuilt for the new state.
        BuildingMenu.Refresh();
        Assert.Equal(new List<string>() { "btn03", "btn04", "btn27", "btn29", "btn30" }, ShownMenuButtons());
        Assert.Equal("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn04/Main", UtilUnity.GetFullPath(BuildingMenu.FinishImmediatelyButton));

        // Deselecting hides the buttons once the delay and their hide effect are over.
        CityBuildingCtrl.DeselectBuildings();
        Player.Frames(15);
        Assert.Empty(ShownMenuButtons());
    }

    [Fact]
    public void ABuildMissionGuidesThroughTheShopToTheConfirmButton()
    {
        CityBuildingCtrl ctrl = StartBase(0, 100000);
        // InfoPanel/CreateBtn under StretchPanel, with a collider and a UIEventSender so it can be
        // clicked, is the first object the mission guide waits on.
        GameObject infoPanel = new GameObject("InfoPanel");
        infoPanel.transform.parent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel");
        GameObject createBtn = new GameObject("CreateBtn");
        createBtn.transform.parent = infoPanel.transform;
        createBtn.AddComponent<BoxCollider>();
        createBtn.AddComponent<UIEventSender>();

        // Mission 1003: have one fusion research building (b1014, good s2007 of the army tab).
        BaseMissionGuide.StartGuide("1003");
        Assert.IsType<CreateBuildingGuide>(BaseMissionGuide.Instance);
        Assert.Same(createBtn.transform, BaseMissionGuide.Instance.WaitingTransformToBeClicked);

        UICamera.Click(createBtn);
        // Each click is followed by a few frames so the next panel is open before the guide's new
        // target is checked: first the army tab, then the GetBtn of good s2007, then the HUD's
        // create button.
        Player.Frames(3);
        Transform armyTab = UIManager.GetUITransform(UIBuildingShop.PATH_BUILDING_ARMY_BTN);
        Assert.Same(armyTab, BaseMissionGuide.Instance.WaitingTransformToBeClicked);

        UICamera.Click(armyTab.gameObject);
        Player.Frames(3);
        Transform buy = BuildingShop.GetItemTransformByGoodId("s2007").Find("GetBtn");
        Assert.Same(buy, BaseMissionGuide.Instance.WaitingTransformToBeClicked);

        UICamera.Click(buy.gameObject);
        Player.Frames(6);
        Assert.Equal("b1014", CityBuildingCtrl.GetSelectedBuilding().Type);
        Assert.Same(BuildingHud.BuildingCreateBtn, BaseMissionGuide.Instance.WaitingTransformToBeClicked);

        // The server's new building ends the sub-guide; the mission's guide then points at it.
        UICamera.Click(BuildingHud.BuildingCreateBtn.gameObject);
        // The building a server would report is made here by hand: upgrading, with its own
        // transform as Hud3D, and registered in TypedBuildings. OnNewBuildingCreated then swaps
        // the guide for a FinishNBuildingGuide waiting on that transform.
        BuildingBase built = new GameObject("b1014").AddComponent<BuildingBase>();
        built.Type = "b1014";
        built.State = BuildingState.Upgrading;
        built.Hud3D = built.transform;
        ctrl.TypedBuildings["b1014"] = new List<BuildingBase>() { built };
        BaseMissionGuide.Instance.OnNewBuildingCreated("b1014");
        Assert.IsType<FinishNBuildingGuide>(BaseMissionGuide.Instance);
        Assert.Same(built.transform, BaseMissionGuide.Instance.WaitingTransformToBeClicked);
        BaseMissionGuide.Instance.Stop();
    }

    [Fact]
    public void AMissionUpdateReachesMissionCtrlsList()
    {
        // Only TopUIRoot is built for this test, with no base.
        BuildUIRoot("TopUIRoot");
        MissionCtrl missions = new GameObject("MissionCtrl").AddComponent<MissionCtrl>();
        Assert.False(missions.AreMissionsAllFinished());

        // The update handler is called directly from s2cRpcTab. Its argument list holds one
        // dictionary from mission id to three numbers, here 0, 1 and 3, which come out as state
        // Unfinish, progress 1 and target 3.
        RpcDispatch.s2cRpcTab[RpcDispatch.RPC_CLIENT_UPDATE_MISSION](new List<object>()
        {
            new Dictionary<string, object>() { { "1006", new List<object>() { 0L, 1L, 3L } } },
        });

        TaskEntity task = missions.Missions["1006"];
        Assert.Equal(TaskEntity.MissionState.Unfinish, task.State);
        Assert.Equal(1, task.CurrentProgress);
        Assert.Equal(3, task.TargetAmount);
        Assert.Same(task, missions.GetCurrentTask());

        // Deleting the only mission leaves none open, and AreMissionsAllFinished turns true.
        RpcDispatch.s2cRpcTab[RpcDispatch.RPC_CLIENT_DELETE_MISSION](new List<object>() { "1006" });
        Assert.True(missions.AreMissionsAllFinished());
    }
}
