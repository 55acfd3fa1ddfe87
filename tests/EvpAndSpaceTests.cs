// The space fortress (EVP) and space as the player further on reaches them: the event button and
// the lobby, a chapter fought to its end, repairs bought during one; the star systems map, the
// space panel, a star won by a fight, held, collected and given up, another player's star taken
// and the fight's replay shared and played, transmit points bought. The server's clock is set to a Wednesday (the event runs Monday to
// Friday) and moved on where an hour must pass.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class EvpAndSpaceTests : ClientAgainstServer
{
    /// <summary>Fights end by message 7, which Fights.cs takes: it reaches the EVP and star rules
    /// (EndEvpFight, EndStarFight) once its end case asks them first; a bare number sent with a call
    /// (2094's count) reaches the rules once GameSession keeps it. See the branch's report.</summary>

    const string TinyTip = "/TopUIRoot/TinyTip/Label";
    const string Lobby = Stretch + "/EvpUI";
    const string Space = Stretch + "/SpacePanel";

    static readonly int Wednesday = (int)new DateTimeOffset(2026, 12, 16, 11, 30, 0, TimeSpan.Zero).ToUnixTimeSeconds();
    int now = Wednesday;

    public EvpAndSpaceTests()
    {
        server.StartingPlayer = PlayerStart.Further;
        server.Clock = () => now;
    }

    static string Text(string path)
    {
        return UIManager.GetUITransformForAnyRoot(path).GetComponent<UILabel>().text;
    }

    // ------------------------------------------------------------------ space fortress

    static void OpenTheLobby()
    {
        LogInToTheHomeBase();
        Assert.True(FramesUntil(() => Shown(InfoPanel + "/EvpBtn")));
        Click(InfoPanel + "/EvpBtn");
        Assert.True(FramesUntil(() => Shown(Lobby + "/main/main/guan")));
    }

    /// <summary>The next chapter from the lobby, past its start screen.</summary>
    static void FightTheNextChapter()
    {
        if (Shown(Lobby + "/directions/close"))
            Click(Lobby + "/directions/close");
        Click(Lobby + "/main/play");
        Assert.True(FramesUntil(() => Shown(Stretch + "/EvpFightStart/play")));
        Click(Stretch + "/EvpFightStart/play");
        Assert.True(FramesUntil(() => Shown(Stretch + "/EvpFighting/completed/precent")));
    }

    /// <summary>The chapter paused from its home button: the server is told (message 16) and the
    /// fight is left for the lobby, the chapter still to be fought.</summary>
    static void LeaveTheChapter()
    {
        Click(Stretch + "/EvpFighting/HomeBtn");
        Assert.Equal("指挥官是否决定暂停本关防守？", Text("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg"));
        Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
        Assert.True(FramesUntil(() => FightCtrl.instance == null && Shown(Lobby + "/main/main/guan") && !Shown("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel")));
        Assert.Equal("0/27", Text(Lobby + "/main/main/guan"));
    }

    [Fact]
    public void TheEventButtonShowsWhileTheEventRunsAndTheLobbyListsTheChapters()
    {
        OpenTheLobby();
        Assert.Equal("0/27", Text(Lobby + "/main/main/guan"));
        // The next chapter, its rewards and its attackers (EvpBaseData 1: five machine-gunners of
        // level 6), the best chapter's rewards, the event's end (Saturday) in 2 days 12 hours and a half.
        Assert.Equal("1", Text(Lobby + "/main/main/level"));
        Assert.Equal("1000", Text(Lobby + "/main/main/jing"));
        Assert.Equal("s001", GameObject.Find(Lobby + "/main/main/table/item0/icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("5", Text(Lobby + "/main/main/table/item0/num"));
        Assert.Equal("6", Text(Lobby + "/main/main/table/item0/star"));
        Assert.False(Shown(Lobby + "/main/main/table/item1/icon"));
        Assert.Equal("0", Text(Lobby + "/main/prefect/level"));
        Assert.Equal("活动结束倒计时： [FF0000]" + "2天12小时" + "[-]", Text(Lobby + "/main/Countdown"));
        // A first visit shows the directions; play is on while the event runs.
        Assert.True(Shown(Lobby + "/directions/bg"));
        Assert.True(Shown(Lobby + "/main/play"));

        Click(Lobby + "/main/close");
        Assert.False(Shown(Lobby));
        Assert.True(Shown(InfoPanel));
    }

    [Fact]
    public void OnTheRankingDayTheLobbyOpensWithoutPlay()
    {
        now = Wednesday + 3 * 86400;
        OpenTheLobby();
        Assert.False(Shown(Lobby + "/main/play"));
    }

    [Fact]
    public void OnSundayTheEventButtonIsGone()
    {
        now = Wednesday + 4 * 86400;
        LogInToTheHomeBase();
        Player.Frames(60);
        Assert.False(Shown(InfoPanel + "/EvpBtn"));
        Assert.True(Shown(InfoPanel + "/StarSysBtn"));
    }

    [Fact]
    public void TheFortressIsRefusedBelowHomeLevelThree()
    {
        server.StartingPlayer = PlayerStart.GuideDone;
        LogInToTheHomeBase();
        Click(InfoPanel + "/EvpBtn");
        Assert.Equal("指挥官主城等级未到[FF0000]三[-]级，不能进入太空堡垒！", Text("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg"));
        Assert.False(Shown(Lobby));
    }

    [Fact]
    public void RepairsHealTheBaseUntilTheGoldRunsOut()
    {
        OpenTheLobby();
        FightTheNextChapter();
        // The attackers come at the base, its soldiers kept away; a repair puts every building
        // back to full hit points.
        FightBuilding hit = null;
        Assert.True(FramesUntil(() =>
        {
            HerdTheDefendersAway();
            Player.Frames(60);
            foreach (FightBuilding fb in FightCtrl.instance.fightLogic.AllBuildings.Values)
                if (fb.hp > 0 && fb.hp < fb.MaxHp / 2)
                    hit = fb;
            return hit != null;
        }));
        // (The fight's user data starts from nothing: the changes the server pushes are counted.)
        int gold = UserData.Instance.Gold;
        for (int i = 1; i <= 9; i++)
        {
            HerdTheDefendersAway();
            int hp = hit.hp;
            Click(Stretch + "/EvpFighting/RepairBtn");
            Assert.Equal(string.Format("指挥官是否需要使用[00FF00]{0}[-]军费,超时空修复基地？", i * 100f), Text("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg"));
            ClientPlay.Tap("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
            Assert.True(FramesUntil(() => EvpCtrl.buy_fix_cnt == i, 60));
            if (i == 1)
                Assert.True(hit.hp > hp);
            gold -= i * 100;
            Player.Frames(30);
        }
        Assert.True(FramesUntil(() => UserData.Instance.Gold == gold));

        // 500 of the 5000 gold left, the tenth costs 1000: the server refuses and the client offers
        // the shop.
        Click(Stretch + "/EvpFighting/RepairBtn");
        Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
        Assert.True(FramesUntil(() => Shown("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog") && Text("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Title") == "军费不足!"));
        Assert.Equal(9, EvpCtrl.buy_fix_cnt);
        Assert.Equal(gold, UserData.Instance.Gold);
        Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel");
        LeaveTheChapter();
    }

    [Fact]
    public void SelectAllTakesThePlayersOwnSoldiersAndNoInvader()
    {
        OpenTheLobby();
        FightTheNextChapter();
        // Soldiers are selectable two seconds after they came into the fight.
        Assert.True(FramesUntil(() => SoldierUtil.attackSoldierMap.Count > 0));
        Player.Frames(60);
        Click(Stretch + "/EvpFighting/selectall");
        List<Soldier> selected = EvpArmy.GetSelectedSoldiers();
        Assert.Equal(15, selected.Count);
        Assert.All(selected, s => Assert.Equal(Side.defenseSide, s.side));
        Click(Stretch + "/EvpFighting/UnselectSoldier");
        Assert.Empty(EvpArmy.GetSelectedSoldiers());
        LeaveTheChapter();
    }

    /// <summary>All the player's soldiers, selected, sent to the far corner of the map: away from
    /// the base, which the invaders then have to themselves until the soldiers walk back.</summary>
    static void HerdTheDefendersAway()
    {
        if (!EvpArmy.GetSelectedSoldiers().Exists(s => s != null))
        {
            Assert.True(FramesUntil(() => SoldierUtil.attackSoldierMap.Count > 0));
            Player.Frames(60); // soldiers are selectable two seconds after they came
            Click(Stretch + "/EvpFighting/selectall");
        }
        Program.Tap(Program.ScreenPoint(new Vector3(-20, 0, 60)));
    }

    [Fact]
    public void AChapterIsWonWhenTheDefendersKillTheInvadersAndTheNextOpens()
    {
        OpenTheLobby();
        FightTheNextChapter();
        // The soldiers in the base and its guns meet the five invaders of the first chapter.
        Assert.True(FramesUntil(() => Shown(Stretch + "/EvpFightEndWin/nextbtn"), 12000));
        Assert.Empty(SoldierUtil.attackSoldierMap);
        Assert.Equal("1000", Text(Stretch + "/EvpFightEndWin/detail/jing"));
        Assert.Equal("1000", Text(Stretch + "/EvpFightEndWin/detail/gas"));
        Click(Stretch + "/EvpFightEndWin/nextbtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/EvpFightStart/play") && !Shown(Stretch + "/EvpFightEndWin")));
        Assert.Equal("2", Text(Stretch + "/EvpFightStart/level"));
        Click(Stretch + "/EvpFightStart/returnhome");
        Assert.True(FramesUntil(() => Shown(Lobby + "/main/main/guan") && !Shown("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel")));
        Assert.Equal("1/27", Text(Lobby + "/main/main/guan"));
        Assert.Equal("2", Text(Lobby + "/main/main/level"));
    }

    [Fact]
    public void AChapterIsLostWhenHalfTheBaseFalls()
    {
        OpenTheLobby();
        FightTheNextChapter();
        // The soldiers kept away from the base: at half the base the fight ends, lost.
        Assert.True(FramesUntil(() =>
        {
            HerdTheDefendersAway();
            Player.Frames(60);
            return Shown(Stretch + "/EvpFightEndLost/returnhome");
        }, 200));
        Click(Stretch + "/EvpFightEndLost/returnhome");
        Assert.True(FramesUntil(() => Shown(Lobby + "/main/main/guan") && !Shown("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel")));
        Assert.Equal("0/27", Text(Lobby + "/main/main/guan"));
        Assert.Equal("1", Text(Lobby + "/main/main/level"));
    }

    // ------------------------------------------------------------------ star systems map

    [Fact]
    public void TheStarSystemsMapFindsThePlayersAround()
    {
        LogInToTheHomeBase();
        Click(InfoPanel + "/StarSysBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/StarSystem/Map/Seacher/StarSystemItem/Name")));
        Assert.False(Shown(Stretch + "/StarSystem/Citys"));
        Assert.Equal("player", Text(Stretch + "/StarSystem/Map/Seacher/StarSystemItem/Name"));

        // The player himself: his details without the attack button.
        Click(Stretch + "/StarSystem/Map/Seacher/StarSystemItem");
        Assert.Equal(UserData.GetUserID().ToString(), Text(Stretch + "/StarSystem/StarUserInfo/Name"));
        Assert.False(Shown(Stretch + "/StarSystem/StarUserInfo/Type/AttackBt"));
        Click(Stretch + "/StarSystem/StarUserInfo/CloseBt");
        Click(Stretch + "/StarSystem/Map/BackBtn");
        Assert.False(Shown(Stretch + "/StarSystem"));
    }

    [Fact]
    public void TheStarSystemsMapIsRefusedBelowLevelThree()
    {
        server.StartingPlayer = PlayerStart.GuideDone;
        LogInToTheHomeBase();
        Click(InfoPanel + "/StarSysBtn");
        Assert.True(FramesUntil(() => Shown("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog")));
        Assert.Equal("等级不足", Text("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg"));
        Assert.False(Shown(Stretch + "/StarSystem"));
    }

    // ------------------------------------------------------------------ space

    static void OpenSpace()
    {
        Program.Tap(Program.ScreenPoint(GameObject.Find("/StaticShow/SpaceEntry").transform.position));
        Assert.True(FramesUntil(() => Shown(Space + "/Stars/star_1/Name")));
    }

    /// <summary>A star attacked from its details, soldiers put down by taps on the ground.</summary>
    static void AttackStar(int star, int soldiers)
    {
        Click(Space + "/Stars/star_" + star + "/StarBtn");
        Click(Space + "/StarInfo/Attack");
        Assert.True(FramesUntil(() => Shown(Stretch + "/FightCommonUI/autoai")));
        Click(Stretch + "/FightCommonUI/autoai");
        for (int i = 0; i < soldiers; i++)
        {
            Program.Tap(Program.ScreenPoint(new Vector3(-30, 0, 4 * i)));
            Player.Frames(10);
        }
    }

    static void HomeFromTheResult(string outcome)
    {
        Click(Stretch + "/PvpBattleResult/Button/" + outcome + "/Home");
        Assert.True(FramesUntil(() => Shown(InfoPanel) && !Shown("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel")));
    }

    [Fact]
    public void TheSpacePanelListsTheStarsInViewAndItsSearchNeedsAName()
    {
        LogInToTheHomeBase();
        OpenSpace();
        Assert.True(FramesUntil(() => Text(Space + "/TransPoint") == "传送点数:[00FF00]10/10[-]"));
        Assert.False(Shown(Space + "/BuyPoint"));
        // The stars within the view around 0,0: the first two of the table (the third is at x 500).
        Assert.Equal("阿尔法气田", Text(Space + "/Stars/star_1/Name"));
        Assert.Equal("qikuang", GameObject.Find(Space + "/Stars/star_1/ResIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal("贝塔晶矿", Text(Space + "/Stars/star_2/Name"));
        Assert.False(Shown(Space + "/Stars/star_3"));

        Click(Space + "/Stars/star_2/StarBtn");
        Assert.Equal("贝塔晶矿(未被占领)", Text(Space + "/StarInfo/Name"));
        Assert.Equal("生产率:180/小时", Text(Space + "/StarInfo/Productivity"));

        Click(Space + "/Search");
        Click(Space + "/SearchPanel/Button");
        Assert.Equal("搜索关键字不能为空", Text(TinyTip));
        Assert.True(Shown(Space + "/SearchPanel"));
        GameObject.Find(Space + "/SearchPanel/Input").GetComponent<UIInput>().value = "贝塔";
        Click(Space + "/SearchPanel/Button");
        Assert.False(Shown(Space + "/SearchPanel"));

        Click(Space + "/Help");
        Click(Stretch + "/SpaceHelp/Close");
        Assert.False(Shown(Stretch + "/SpaceHelp"));
        Click(Space + "/Close");
        Assert.False(Shown(Space));
    }

    [Fact]
    public void AFreeStarIsWonHeldCollectedAndGivenUp()
    {
        LogInToTheHomeBase();
        OpenSpace();
        AttackStar(1, 5);
        Assert.True(FramesUntil(() => Shown(Stretch + "/PvpBattleResult/Button/Win/Home"), 12000));
        Assert.Equal("100", Text(Stretch + "/PvpBattleResult/Detail/Destroy/Destroy"));
        HomeFromTheResult("Win");

        OpenSpace();
        Assert.Equal("player", Text(Space + "/Stars/star_1/Name"));
        Assert.Equal("传送点数:[00FF00]9/10[-]", Text(Space + "/TransPoint"));
        Assert.False(Shown(Space + "/Stars/star_1/Collect"));
        Click(Space + "/Occupy");
        Assert.Equal("正在生产资源", Text(Space + "/StarInfo/Collecting"));
        Assert.False(Shown(Space + "/StarInfo/Collect"));
        Click(Space + "/StarInfo/Close");

        // An hour on: the star (gas, 5 every 100 seconds) has yielded 180. The player's gas store is
        // full (the shop's refill), so the details refuse to collect; the star's own button collects.
        TcpRpc.Call(1028, new List<object> { "g2004", 1 });
        Assert.True(FramesUntil(() => UserData.Instance.GetGas() == CityBuildingCtrl.GetGasTotalCapacity()));
        now += 3600;
        Click(Space + "/Close");
        OpenSpace();
        Click(Space + "/Occupy");
        Assert.Equal("资源可以收集", Text(Space + "/StarInfo/Collecting"));
        Click(Space + "/StarInfo/Collect");
        Assert.Equal("资源仓库已满", Text(TinyTip));
        Click(Space + "/StarInfo/Close");
        int gas = UserData.Instance.GetGas();
        Click(Space + "/Stars/star_1/Collect");
        Assert.True(FramesUntil(() => UserData.Instance.GetGas() == gas + 180));
        Assert.True(FramesUntil(() => !Shown(Space + "/Stars/star_1/Collect")));

        Click(Space + "/Occupy");
        Click(Space + "/StarInfo/GiveUp");
        Assert.True(FramesUntil(() => Shown(Space + "/StarInfo/Attack")));
        Assert.Equal("阿尔法气田(未被占领)", Text(Space + "/StarInfo/Name"));
        Click(Space + "/Occupy");
        Assert.Equal("你还没有占领星球", Text(TinyTip));
    }

    [Fact]
    public void AnotherPlayersStarIsTakenWithWhatItYieldedAndTheFightsReplayShared()
    {
        // The first player takes star 1 and holds it for an hour.
        LogInToTheHomeBase();
        OpenSpace();
        AttackStar(1, 5);
        Assert.True(FramesUntil(() => Shown(Stretch + "/PvpBattleResult/Button/Win/Home"), 12000));
        HomeFromTheResult("Win");
        Main.ClearSceneMain(true);
        now += 3600;

        // A second account on the same server: the star is the first player's, 180 gas to take.
        Player.Reset();
        BootScene.Build();
        Environment.SetEnvironmentVariable("PLATFORM_ACCOUNT", "rival");
        try
        {
            LogInToTheHomeBase();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLATFORM_ACCOUNT", null);
        }
        OpenSpace();
        Assert.Equal("player", Text(Space + "/Stars/star_1/Name"));
        Click(Space + "/Stars/star_1/StarBtn");
        Assert.Equal("可掠夺资源:180", Text(Space + "/StarInfo/CanRob"));
        Click(Space + "/StarInfo/Close");
        AttackStar(1, 15);
        Assert.True(FramesUntil(() => Shown(Stretch + "/PvpBattleResult/Button/Win/Home"), 12000));
        Assert.True(FramesUntil(() => Text(Stretch + "/PvpBattleResult/Detail/Res/Gas") == "180"));
        ShareAndReplayFromTheChat("Win");
        OpenSpace();
        Assert.Equal("rival", Text(Space + "/Stars/star_1/Name"));
    }

    [Fact]
    public void TransmitPointsAreBoughtWhenNoneAreLeft()
    {
        LogInToTheHomeBase();
        // Ten fights for a star, each left at once, spend the ten points.
        for (int i = 0; i < 10; i++)
        {
            OpenSpace();
            AttackStar(2, 0);
            Click(Stretch + "/FightCommonUI/returnbutton");
            Assert.True(FramesUntil(() => Shown(Stretch + "/PvpBattleResult/Button/Lost/Home")));
            HomeFromTheResult("Lost");
        }
        OpenSpace();
        Assert.Equal("传送点数:[00FF00]0/10[-]", Text(Space + "/TransPoint"));
        Click(Space + "/Stars/star_2/StarBtn");
        Click(Space + "/StarInfo/Attack");
        Assert.Equal("您的传送点数不足", Text(TinyTip));
        Assert.True(FramesUntil(() => Shown(Space + "/BuyPoint") && Shown(Space + "/CountDown")));

        // Past the ten the panel allows, the buy is refused; three are bought for 30 gold.
        Click(Space + "/BuyPoint");
        Assert.Equal("需要 [00FF00]10[-] 军费", Text(Stretch + "/BuyPanel/Cost"));
        GameObject.Find(Stretch + "/BuyPanel/Input").GetComponent<UIInput>().value = "11";
        Click(Stretch + "/BuyPanel/Confirm");
        Assert.Equal("您的军费不足", Text(TinyTip));
        GameObject.Find(Stretch + "/BuyPanel/Input").GetComponent<UIInput>().value = "2";
        Click(Stretch + "/BuyPanel/Add");
        Assert.Equal("需要 [00FF00]30[-] 军费", Text(Stretch + "/BuyPanel/Cost"));
        int gold = UserData.Instance.Gold;
        Click(Stretch + "/BuyPanel/Confirm");
        Assert.True(FramesUntil(() => Text(Space + "/TransPoint") == "传送点数:[00FF00]3/10[-]"));
        Assert.Equal(gold - 30, UserData.Instance.Gold);
    }
}
