// The program's start as a player meets it: the boot scene against a game server of its own, the
// login panel and the server list, then the home base (MainInfo's panel, the buildings from the
// server's data), a screen opened from the panel's buttons, and the host's commands: taps on
// buildings, their menus, a path with spaces.
using System;
using UnityEngine;
using static ClientPlay;

public class StartTests : ClientAgainstServer
{
    [Fact]
    public void TheLoginLeadsToTheHomeBaseWithThePlayersPanelAndBuildings()
    {
        LogInToTheHomeBase();

        // The panel shows the player of the server: name, rank, the build queue (none busy of two)
        // and the unread welcome mail on the mail button.
        Assert.Equal("player", Text(InfoPanel + "/UserInfo/NickName"));
        Assert.Equal(RankInfo.GetNameByJungong(0), Text(InfoPanel + "/UserInfo/Rank"));
        Assert.Equal("0/2", Text(InfoPanel + "/UserInfo/pruductlist"));
        Assert.Null(GameObject.Find("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel"));

        // The home building of the server's data stands as an object with its head-up marks.
        BuildingBase home = CityBuildingCtrl.Instance.TypedBuildings["b1001"][0];
        Assert.Equal(20, home.Coordinate.x);
        Assert.Equal(20, home.Coordinate.y);
        Assert.Equal(CityBuildingCtrl.Instance.transform, home.transform.parent);
        Assert.Equal("b1001_01", home.Hud3D.name);
        Assert.Null(home.StaticBase.Find("Guangquan"));

        // The main button slides the bar of buttons out; its mail button opens the mail.
        Click(InfoPanel + "/MainCtrlBtn");
        Player.Frames(30);
        Assert.Equal("1", Text(InfoPanel + "/Horizontal/Btn3/NewCount/Label"));
        Click(InfoPanel + "/Horizontal/Btn3");
        Assert.NotNull(GameObject.Find(Stretch + "/Email/CenterPanel/EmailInbox"));
    }

    /// <summary>Runs a host command, then frames until what it leads to is there.</summary>
    static void Command(string line, Func<bool> then)
    {
        Assert.True(Program.Run(line));
        Assert.True(FramesUntil(then), line);
    }

    [Fact]
    public void TheHostsCommandsLogInTapBuildingsAndClickAPathWithASpace()
    {
        server.StartingPlayer = PlayerStart.Further;
        Assert.True(FramesUntil(() => Shown(Stretch + "/LoginPanel/SDKLoginCtrl/LoginBt")));
        Command("click " + Stretch + "/LoginPanel/SDKLoginCtrl/LoginBt", () => Shown("/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Default/BeginGameBtn"));
        Command("click /TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Default/BeginGameBtn",
            () => Shown(InfoPanel) && !Shown("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel"));

        // A tap on the barracks selects it; its train button opens the training panel.
        string barracks = "/Main/CityBuildingCtrl/" + CityBuildingCtrl.Instance.TypedBuildings["b1007"][0].Uid;
        Command("tap " + barracks, () => Shown(Stretch + "/BuildingMenu/Container/btn05"));
        Player.Frames(20); // the menu's buttons pop in
        Command("click " + Stretch + "/BuildingMenu/Container/btn05/Main", () => Shown(Stretch + "/TrainPanel/SoldierList"));
        Command("click " + Stretch + "/TrainPanel/CloseBtn", () => !Shown(Stretch + "/TrainPanel"));

        // The alliance station's menu opens the alliance list, whose creation button has a path
        // with spaces.
        string station = "/Main/CityBuildingCtrl/" + CityBuildingCtrl.Instance.TypedBuildings["b1020"][0].Uid;
        Command("tap " + station, () => Shown(Stretch + "/BuildingMenu/Container/btn11"));
        Player.Frames(20);
        Command("click " + Stretch + "/BuildingMenu/Container/btn11/Main", () => Shown(Stretch + "/AllianceMainPanel/MidPart/Alliance List"));
        Command("click " + Stretch + "/AllianceMainPanel/MidPart/Alliance List/CreationBtn", () => Shown(Stretch + "/AllianceMainPanel/MidPart/Create Alliance"));
        Assert.Contains("/Create Alliance/CreateBtn", Program.Dump(Stretch + "/AllianceMainPanel"));
        Command("click " + Stretch + "/AllianceMainPanel/RightPart/CloseBtn", () => Shown(InfoPanel));
    }
}
