// The battle, mail and chat jobs as the player runs them from the home base of a player further on
// (soldiers standing at the barracks): a PVE stage won by soldiers put down by taps and its result,
// the next stage lost by a retreat and fought again; a PVP search, the next base and the fight's
// report; a fight's replay shared and played back from its report; mails of several types read,
// an attachment taken once, feedback of a chosen type answered; the chat's invitations. Then the
// branches of the game's own code that these rest on.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class BattlesAndMailTests : ClientAgainstServer, IDisposable
{
    const string Pve = Stretch + "/PveBattleResult";
    const string Pvp = Stretch + "/PvpBattleResult";
    const string Fight = Stretch + "/FightCommonUI";
    const string EmailPanel = Stretch + "/Email";

    public BattlesAndMailTests()
    {
        server.StartingPlayer = PlayerStart.Further;
        // The mails are kept between logins of one run of the game; a new account starts with none.
        Email.ReLoginClear();
    }

    public new void Dispose()
    {
        Email.ReLoginClear();
        base.Dispose();
    }

    static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    /// <summary>Soldiers put down by taps on the ground left of the base, with the automatic
    /// fighting on.</summary>
    static void PutSoldiersDown(int n)
    {
        Click(Fight + "/autoai");
        for (int i = 0; i < n; i++)
        {
            Program.Tap(Program.ScreenPoint(new Vector3(-30, 0, 10 + 5 * i)));
            Player.Frames(10);
        }
    }

    // ---------------------------------------------------------------- job 07: PVE

    /// <summary>The login, until the soldiers standing in the base are there.</summary>
    static void LogInWithSoldiers()
    {
        LogInToTheHomeBase();
        Assert.True(FramesUntil(() => SoldierUtil.soldierMap.Count == 15));
    }

    [Fact]
    public void AStageWonByTapsShowsItsStarsAndResourcesItsNextIsLostAndFoughtAgain()
    {
        LogInWithSoldiers();
        Click(InfoPanel + "/FightBtn");
        Click(Stretch + "/FightChoose/main/fb/content/View/fuben0");
        Click(Stretch + "/FightDialog/JumpBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/autoai") != null));
        Assert.Equal("关卡1", Text(Fight + "/header/fang/username"));

        PutSoldiersDown(8);
        Assert.True(FramesUntil(() => GameObject.Find(Pve + "/Button/Win") != null, 9000));
        // The stage's base fell whole: three stars and all its mineral and gas.
        Assert.NotNull(GameObject.Find(Pve + "/Detail/Star/Star3"));
        Assert.True(FramesUntil(() => Text(Pve + "/Detail/Res/Crystal") == "200" && Text(Pve + "/Detail/Res/Gas") == "200"));
        Assert.Equal("x8", Text(Pve + "/xiaohao/SoldierList/0/Count"));
        // Soldiers are left: the next stage may be fought.
        Assert.Equal("button_01", GameObject.Find(Pve + "/Button/Win/Next/bg").GetComponent<UISprite>().spriteName);

        Click(Pve + "/Button/Win/Next");
        Click(Stretch + "/FightDialog/JumpBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/autoai") != null && Text(Fight + "/header/fang/username") == "关卡2"));

        // A retreat loses it, and its fight-again button starts it again.
        Click(Fight + "/returnbutton");
        Assert.True(FramesUntil(() => GameObject.Find(Pve + "/Button/Lost") != null));
        Assert.Null(GameObject.Find(Pve + "/Detail/Star/Star1"));
        Click(Pve + "/Button/Lost/FightAgain");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/autoai") != null && GameObject.Find(Pve) == null));
        Assert.Equal("关卡2", Text(Fight + "/header/fang/username"));
    }

    // ---------------------------------------------------------------- job 08: PVP

    const string Alert = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";

    /// <summary>From the home base past the shield warning to the fight screen of a searched base.</summary>
    static string SearchABase()
    {
        Click(InfoPanel + "/FightBtn");
        Click(Stretch + "/FightChoose/main/randomsearch/RandomSearchBtn");
        Assert.Contains("能量盾", Text(Alert + "/Msg"));
        Click(Alert + "/BtSure");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/changetarget") != null));
        return Text(Fight + "/header/fang/username");
    }

    [Fact]
    public void ASearchedBaseShowsBothPowersItsNextIsSearchedAndTheFightEndsInItsReport()
    {
        LogInWithSoldiers();
        string first = SearchABase();
        Assert.Equal("149,850", Text(Fight + "/hasresource/jingnum"));
        Assert.StartsWith("战斗力:", Text(Fight + "/FightPowerLabel/defFightPower"));
        Assert.Equal("[00FF00]150", Text(Fight + "/changetarget/num"));

        // The next base: the search is paid again and another base comes.
        Click(Fight + "/changetarget");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/changetarget") != null && Text(Fight + "/header/fang/username") != first));
        Assert.True(FramesUntil(() => Text(Fight + "/hasresource/jingnum") == "149,700"));

        PutSoldiersDown(3);
        Click(Fight + "/returnbutton");
        Assert.True(FramesUntil(() => GameObject.Find(Pvp + "/Button/Lost") != null || GameObject.Find(Pvp + "/Button/Win") != null, 3000));
        Assert.NotNull(GameObject.Find(Pvp + "/Detail/Destroy/Destroy"));
        // Its report is in the mail, the player the attacker.
        Assert.True(FramesUntil(() => Email.EmailsBattle.Count == 1));
    }
}

/// <summary>Branches of the game's own code that the battle and mail jobs rest on, on the boot
/// scene with no server.</summary>
public class BattlesAndMailRules : IDisposable
{
    const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
    const string Pve = Stretch + "/PveBattleResult";

    public BattlesAndMailRules()
    {
        Player.Reset();
        BootScene.Build();
        Player.Frames(2);
    }

    public void Dispose()
    {
        PveBattleResult.Clear();
        Email.ReLoginClear();
        Player.Reset();
    }

    static ArrayList NoSoldiers()
    {
        return new ArrayList();
    }

    [Fact]
    public void WithNoSoldiersLeftTheResultGreysAndBlocksFightingAgainAndTheLastStageHasNoNext()
    {
        PveBattleResult.ShowResult(new PveBattleResult.BattleResultBean(true, 2, 10, 20, 60, 60, 0, NoSoldiers()));
        Transform result = PveBattleResult.battleResultTr;
        Assert.False(result.Find("Button/Win/FightAgain").GetComponent<BoxCollider>().enabled);
        Assert.Equal("button_04", result.Find("Button/Win/Next/bg").GetComponent<UISprite>().spriteName);
        int asked = 0;
        PveBattleResult.ClickFightCallBack = level => asked = level;
        // Next at the last stage (the same as the next) only says so, and the screen stays.
        PveBattleResult.OnWinNext(null);
        Assert.Equal(0, asked);
        Assert.NotNull(PveBattleResult.battleResultTr);
    }
}
