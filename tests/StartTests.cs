// The program's start as a player meets it: the boot scene against a game server of its own, the
// login panel and the server list, then the home base (MainInfo's panel, the buildings from the
// server's data), a screen opened from the panel's buttons, and a tap on a building.
using System;
using UnityEngine;
using static ClientPlay;

public class StartTests : ClientAgainstServer
{
    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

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

    [Fact]
    public void ATapOnTheHomeBuildingSelectsItAndShowsItsMenu()
    {
        LogInToTheHomeBase();
        BuildingBase home = CityBuildingCtrl.Instance.TypedBuildings["b1001"][0];

        Vector2 point = Camera.main.WorldToScreenPoint(home.transform.position);
        Input.SetTouches(new Touch(0, point, TouchPhase.Began));
        Player.Frame();
        Input.SetTouches(new Touch(0, point, TouchPhase.Ended));
        Player.Frame();
        Input.SetTouches();
        Player.Frames(30);

        Assert.Same(home, CityBuildingCtrl.Instance.SelectedBuilding);
        Transform menu = GameObject.Find(Stretch + "/BuildingMenu/Container").transform;
        Assert.True(menu.Find("btn01").gameObject.activeSelf);
    }
}
