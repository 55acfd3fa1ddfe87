// The newbie guide as a new player meets it (the opening battle, the name, the first light laser,
// the zerg raid, the end) and takes it up again after a restart; the account panels of a player
// past the guide: renames free, paid and refused, the rank and dark matter windows, the notice
// board and the settings.
using System;
using UnityEngine;
using static ClientPlay;

public class GuideAndAccountTests : ClientAgainstServer
{
    const string Guide = Stretch + "/NewbieGuide";
    const string Top = "/TopUIRoot/Camera/Stretch/StretchPanel";
    const string Dialog = Top + "/AlertDialog/Main/Content";
    const string Account = Stretch + "/AccountInformation";
    const string NickName = Stretch + "/NickName";

    /// <summary>A finger down and up on the screen (anywhere: the guide reads the touch).</summary>
    static void TapScreen()
    {
        Program.Tap(new Vector2(Screen.width / 2, Screen.height / 2));
    }

    /// <summary>The message of the dialog shown, which its OK button then closes.</summary>
    static string CloseDialog()
    {
        Assert.True(FramesUntil(() => Shown(Dialog + "/Msg")));
        string message = Text(Dialog + "/Msg");
        Click(Dialog + "/BtSure");
        return message;
    }

    static void LogIn()
    {
        Click(Stretch + "/LoginPanel/SDKLoginCtrl/LoginBt");
        Click(Top + "/ServerListPanel/Default/BeginGameBtn");
    }

    /// <summary>The game quit (its scripts told, so it signs out and closes its connection) and
    /// started again against the same server, with the guide's static state and the rename's
    /// price new as in a new process.</summary>
    static void Restart()
    {
        Application.Quit();
        Player.Frame();
        LeaveNoGuide();
        Main.ClearSceneMain(true);
        AccountInformation.firstsetnickname = 0;
        Player.Reset();
        BootScene.Build();
    }

    /// <summary>The opening battle from the login: the zerg shown, the soldiers set down, a tap in
    /// the ring, the fight, the swarm and the base moving away, up to the home base.</summary>
    static void FightTheOpeningBattle()
    {
        LogIn();
        // The guide's loading bar replaces the login's, which stopped at 75%.
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_1/s2_Enemy")));
        Assert.False(Shown(Top + "/LoadingPanel"));
        Assert.True(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
        Assert.Equal(13, SoldierUtil.GetSoldiersBySide(Side.defenseSide).Count);

        TapScreen();
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_1/s4_Attack/Area")));
        Assert.Equal(20, SoldierUtil.GetSoldiersBySide(Side.attackSide).Count);
        // The player takes a few seconds to tap the ring: the zerg come at the soldiers meanwhile,
        // and once one falls they all fight on their own, to the last zerg.
        Player.Frames(150);
        Program.Tap(Program.ScreenPoint(GameObject.Find("/NewbieGuideArea").transform.position));
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_1/s4_Attack/AutoFight")));
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_1/s5_Wave")));
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_1/s6_MoveBase")));
        Assert.Empty(SoldierUtil.GetSoldiersBySide(Side.attackSide));
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_2/s1_Name") && Shown(InfoPanel) && FightCtrl.instance == null));
    }

    /// <summary>The guide's and the fight's state are the game's static state: none is left for
    /// the next test, whatever step this one stopped at.</summary>
    static void LeaveNoGuide()
    {
        if (FightCtrl.instance != null)
            FightCtrl.instance.ExitFightSync();
        NewbieGuide.NewbieGuideCtrl.Clear();
    }

    [Fact]
    public void ANewPlayerGoesThroughTheGuideFromTheOpeningBattleToTheHomeBase()
    {
        server.StartingPlayer = PlayerStart.New;
        try
        {
            GoThroughTheGuide();
        }
        finally
        {
            LeaveNoGuide();
        }
    }

    static void GoThroughTheGuide()
    {
        FightTheOpeningBattle();

        // The name: a free one offered, an empty one refused on the spot, a typed one cleaned of
        // its spaces and semicolons and taken by the server.
        UIInput name = GameObject.Find(Guide + "/Step_2/s1_Name/nicknameinput").GetComponent<UIInput>();
        Assert.True(FramesUntil(() => name.value.StartsWith("指挥官")));
        name.value = string.Empty;
        Click(Guide + "/Step_2/s1_Name/yes");
        Assert.Equal("昵称不能为空!", CloseDialog());
        Assert.True(Shown(Guide + "/Step_2/s1_Name"));
        name.value = "Zerg Hunter;7";
        Assert.Equal("ZergHunter7", name.value);
        Click(Guide + "/Step_2/s1_Name/yes");
        Assert.Equal("昵称修改成功!", CloseDialog());
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_3/s1_Shop/Btn")));
        Assert.Equal("ZergHunter7", Text(InfoPanel + "/UserInfo/NickName"));

        // The home base's own buttons wait while the guide runs.
        Click(InfoPanel + "/PlayerInfoBtn");
        Assert.False(Shown(Account));

        // The light laser: the shop, its defence tab, the laser placed, confirmed and finished.
        Click(Guide + "/Step_3/s1_Shop/Btn");
        Assert.True(Shown(Stretch + "/BuildingShopPanel"));
        Click(Guide + "/Step_3/s2_Defend/Btn");
        Assert.True(Shown(Stretch + "/BuildingShopPanel/LeftPart/DefendBtn/Bg_Choosed"));
        Click(Guide + "/Step_3/s3_Tower/Btn");
        Click(Guide + "/Step_3/s4_Place/Btn");
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_3/s6_Rush/Btn")));
        BuildingBase laser = CityBuildingCtrl.Instance.TypedBuildings["b1016"][0];
        Assert.True(laser.isClientUpgrading);
        Click(Guide + "/Step_3/s6_Rush/Btn");
        CloseDialog();
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_3/s7_Built")));
        Assert.Equal(1, CityBuildingCtrl.Instance.TypedBuildings["b1016"][0].Level);

        // The zerg raid on a copy of the base; the fight ends and the last step follows.
        TapScreen();
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_4/s1_Warn")));
        TapScreen();
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_4/s4_Defend")));
        Assert.IsType<NewbieEvpLogic>(FightCtrl.instance.fightLogic);
        Assert.Equal(10, SoldierUtil.GetSoldiersBySide(Side.attackSide).Count);
        // The laser shoots the zerg down, and the guide ends the fight.
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_4/s5_Won"), 9000));
        Assert.Empty(SoldierUtil.GetSoldiersBySide(Side.attackSide));
        Assert.True(FramesUntil(() => Shown(Guide + "/Step_5/s1_Mission") && FightCtrl.instance == null, 9000));

        // The end: the guide gone, the seven days event added, the main panel put away for the
        // first mission's training screen at the barracks, whose close gives it back.
        TapScreen();
        Assert.True(FramesUntil(() => !Shown(Guide)));
        Assert.False(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
        Assert.True(NewbieGuide.NewbieGuideCtrl.HaveInitedNewbieGuide());
        Assert.NotNull(SevenDaysEvent.Instance);
        Assert.Equal("1001", MainSceneAccesories.Instance.CurrentTaskEntity.MissionId);
        Assert.False(Shown(InfoPanel));
        Assert.Equal("兵营", Text(Stretch + "/TrainPanel/Title/Name"));
        // The supply depot gives the mission's five machine-gunners room.
        for (int i = 0; i < 5; i++)
            Click(Stretch + "/TrainPanel/SoldierList/AddSoldierItem0");
        Assert.True(FramesUntil(() => Text(Stretch + "/TrainPanel/TrainList/Item0/Num") == "[b]X [FF0000]5"));
        Assert.Equal("5/20", Text(Stretch + "/TrainPanel/Population/Num"));
        Click(Stretch + "/TrainPanel/CloseBtn");
        Assert.True(Shown(InfoPanel));

        // Back in the game later, the base comes straight up, with the name and the laser kept.
        Restart();
        LogIn();
        Assert.True(FramesUntil(() => Shown(InfoPanel) && !Shown(Top + "/LoadingPanel")));
        Assert.False(Shown(Guide));
        Assert.Equal("ZergHunter7", Text(InfoPanel + "/UserInfo/NickName"));
        Assert.Equal(1, CityBuildingCtrl.Instance.TypedBuildings["b1016"][0].Level);
    }

    [Fact]
    public void AGuideCutOffByALostConnectionGoesOnAtTheStepAfterTheServersAfterLoggingInAgain()
    {
        server.StartingPlayer = PlayerStart.New;
        try
        {
            FightTheOpeningBattle();

            // The server drops the connection (and takes new ones): the client offers to log in
            // again, and does.
            int port = server.Port;
            server.Stop();
            server.Start(port);
            Assert.True(FramesUntil(() => Shown(Dialog + "/Msg")));
            Assert.Equal("网络异常，请检查您的网络连接或账号是否在别处登录", Text(Dialog + "/Msg"));
            Click(Dialog + "/BtSure");
            Click(Top + "/ServerListPanel/Default/BeginGameBtn");

            // The server keeps step 1 as the last one done: the name comes again, in the home
            // base, without the battle.
            Assert.True(FramesUntil(() => Shown(Guide + "/Step_2/s1_Name") && Shown(InfoPanel) && !Shown(Top + "/LoadingPanel")));
            Assert.False(Shown(Guide + "/Step_1"));
            Assert.Null(FightCtrl.instance);
            Assert.True(NewbieGuide.NewbieGuideCtrl.IsRunningGuide());
        }
        finally
        {
            LeaveNoGuide();
        }
    }

    /// <summary>The rename window opened from the account panel.</summary>
    static UIInput OpenRename()
    {
        Click(Account + "/changename");
        return GameObject.Find(NickName + "/nicknameinput").GetComponent<UIInput>();
    }

    /// <summary>The main button takes no click within half a second of its last one, timed by the
    /// game's static record of the engine's clock, which starts over with each test: forgotten,
    /// so that the next test's first click counts as in a new game.</summary>
    static void ForgetTheMainButtonsLastClick()
    {
        typeof(MainInfo).GetField("lastCallTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
    }

    [Fact]
    public void TheAccountPanelRenamesShowsTheRankAndTheNoticesAndTheSettingsKeepTheSound()
    {
        try
        {
            RenameSeeTheRankTheNoticesAndSetTheSound();
        }
        finally
        {
            ForgetTheMainButtonsLastClick();
        }
    }

    static void RenameSeeTheRankTheNoticesAndSetTheSound()
    {
        LogInToTheHomeBase();
        Click(InfoPanel + "/PlayerInfoBtn");
        Assert.Equal("player", Text(Account + "/nickname"));
        Assert.Equal("1", Text(Account + "/level"));
        Assert.Equal(RankInfo.GetNameByJungong(0), Text(Account + "/MarkLvName"));

        // The first rename is free, the next costs gold, and the server refuses a name with signs.
        UIInput name = OpenRename();
        Assert.Equal("player", name.value);
        Assert.True(Shown(NickName + "/free"));
        Assert.False(Shown(NickName + "/unfree"));
        name.value = "Ace 1";
        Click(NickName + "/yes");
        Assert.Equal("昵称修改成功!", CloseDialog());
        Assert.Equal("Ace1", Text(Account + "/nickname"));
        Assert.Equal("500", Text(InfoPanel + "/UserRes/Gold/Num"));

        name = OpenRename();
        Assert.True(Shown(NickName + "/unfree"));
        Click(NickName + "/changenamerandon");
        Assert.StartsWith("指挥官", name.value);
        string random = name.value;
        Click(NickName + "/yes");
        Assert.Equal("昵称修改成功!", CloseDialog());
        Assert.Equal(random, Text(Account + "/nickname"));
        Assert.True(FramesUntil(() => Text(InfoPanel + "/UserRes/Gold/Num") == "400"));

        name = OpenRename();
        name.value = "Ace-2";
        Click(NickName + "/yes");
        Assert.Equal("昵称不合法!", CloseDialog());
        Assert.Equal(random, Text(Account + "/nickname"));
        Assert.Equal("400", Text(InfoPanel + "/UserRes/Gold/Num"));

        // The next rank and the loot bonus; the dark matter window.
        Click(Account + "/nextlevel");
        Assert.Equal(RankInfo.GetNameByLevel(RankInfo.GetLevelByJungong(0) + 1), Text(Stretch + "/Rank/bg2/nextrank"));
        Assert.Equal("0 / " + RankInfo.GetJunGong(RankInfo.GetLevelByJungong(0) + 1), Text(Stretch + "/Rank/bg2/currank"));
        Click(Stretch + "/Rank/bg2/btn_close");
        Assert.False(Shown(Stretch + "/Rank"));
        Click(Account + "/changedark");
        Click(Stretch + "/ChangeDark/bg2/btn_close");
        Assert.False(Shown(Stretch + "/ChangeDark"));
        Click(Account + "/btn_close");
        Assert.False(Shown(Account));

        // The notice board shows the server's notices.
        Click(InfoPanel + "/MainCtrlBtn");
        Click(InfoPanel + "/Horizontal/Btn2");
        string notices = Text("/NoticeUIRoot/Camera/Stretch/StretchPanel/Notice/Content/Label");
        Assert.Contains("欢迎来到星际3", notices);
        Assert.Contains("服务器公告", notices);
        Click("/NoticeUIRoot/Camera/Stretch/StretchPanel/Notice/CloseBtn");
        Assert.False(Shown("/NoticeUIRoot/Camera/Stretch/StretchPanel/Notice"));

        // Settings: the music slider sets the music's volume; the effect sound off is saved on
        // closing and shown off again.
        Click(InfoPanel + "/Horizontal/Btn1");
        Assert.Equal("切换账号", Text(Stretch + "/SettingsPanel/ChangeAccount/Label"));
        GameObject.Find(Stretch + "/SettingsPanel/BgAudio/EffectVolume").GetComponent<UISlider>().value = 0.4f;
        Assert.Equal(0.4f, AudioManager.bgVolume);
        Click(Stretch + "/SettingsPanel/EffectAudio/Btn");
        Assert.Equal(0f, AudioManager.effectVolume);
        Click(Stretch + "/SettingsPanel/CloseBtn");
        Assert.Equal(0f, PlayerPrefs.GetFloat("effect_audio_volume", -1f));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("bg_audio_volume", -1f));
        Click(InfoPanel + "/Horizontal/Btn1");
        Assert.False(Shown(Stretch + "/SettingsPanel/EffectAudio/check"));
        Assert.True(Shown(Stretch + "/SettingsPanel/BgAudio/check"));
        Click(Stretch + "/SettingsPanel/CloseBtn");
    }

    [Fact]
    public void ARenameShowsAsPaidAfterANewLogin()
    {
        LogInToTheHomeBase();
        Click(InfoPanel + "/PlayerInfoBtn");
        OpenRename().value = "Ace1";
        Click(NickName + "/yes");
        Assert.Equal("昵称修改成功!", CloseDialog());

        Restart();
        LogIn();
        Assert.True(FramesUntil(() => Shown(InfoPanel) && !Shown(Top + "/LoadingPanel")));
        Click(InfoPanel + "/PlayerInfoBtn");
        OpenRename();
        Assert.True(Shown(NickName + "/unfree"));
        Assert.False(Shown(NickName + "/free"));
    }

    [Fact]
    public void APaidRenameWithoutTheGoldOffersTheTopUpAndAnUnchangedNameIsNotSent()
    {
        LogInToTheHomeBase();
        Click(InfoPanel + "/PlayerInfoBtn");

        // The same name again is refused by the client before any call.
        OpenRename();
        Click(NickName + "/yes");
        Assert.Equal("请修改昵称!", CloseDialog());
        Assert.True(Shown(NickName));

        // The free rename, then paid ones until the 500 gold are spent.
        for (int i = 0; i <= 5; i++)
        {
            OpenRename().value = "Ace" + i;
            Click(NickName + "/yes");
            Assert.Equal("昵称修改成功!", CloseDialog());
        }
        Assert.True(FramesUntil(() => Text(InfoPanel + "/UserRes/Gold/Num") == "0"));
        OpenRename().value = "Ace9";
        Click(NickName + "/yes");
        Assert.True(FramesUntil(() => Shown(Dialog + "/Title")));
        Assert.Equal("军费不足!", Text(Dialog + "/Title"));
        Assert.Equal("Ace5", Text(Account + "/nickname"));

        // Its top-up button leaves the account panel for the VIP panel.
        Click(Dialog + "/BtSure");
        Assert.False(Shown(Account));
        Assert.True(FramesUntil(() => Shown(Stretch + "/VipPanel")));
    }
}
