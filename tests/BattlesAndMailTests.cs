// The battle, mail and chat jobs as the player runs them from the home base of a player further on
// (soldiers standing at the barracks): a PVE stage won by soldiers put down by taps and its result,
// the next stage lost by a retreat and fought again, a won stage's stars on the stage screen; a PVP
// search, the next base and the fight's report; a fight's replay shared and played back from its
// report; mails of several types read, an attachment taken once, feedback of a chosen type
// answered, a mail that came while the mail was closed listed when it opens; the chat's
// invitations. Then the branches of the game's own code that these rest on.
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
        // The mails and the stages are kept between logins of one run of the game; a new account
        // starts with none, as after a logout.
        Email.ReLoginClear();
        Main.ClearUserData();
        SoldierUtil.Init();
    }

    public new void Dispose()
    {
        Email.ReLoginClear();
        Main.ClearUserData();
        // The main screen's bar takes a click half a second after the last one, timed on the clock
        // since the start, which the next test starts again: the last click is forgotten.
        typeof(MainInfo).GetField("lastCallTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
        base.Dispose();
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

    // ---------------------------------------------------------------- PVE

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
        // A stage never won comes with its story again.
        Click(Stretch + "/FightDialog/JumpBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/autoai") != null && GameObject.Find(Pve) == null));
        Assert.Equal("关卡2", Text(Fight + "/header/fang/username"));
    }

    [Fact]
    public void AWonStageShowsItsStarsOnTheStageScreenWhereTheNextIsOpen()
    {
        const string Chapter = Stretch + "/FightChoose/main/fb";
        LogInWithSoldiers();
        Click(InfoPanel + "/FightBtn");
        Click(Chapter + "/content/View/fuben0");
        Click(Stretch + "/FightDialog/JumpBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/autoai") != null));
        PutSoldiersDown(8);
        Assert.True(FramesUntil(() => GameObject.Find(Pve + "/Button/Win") != null, 9000));

        // From the result to the stage screen: the stage's three stars, the chapter's count, the
        // second stage open.
        Click(Pve + "/Button/Win/FightChoose");
        Assert.True(FramesUntil(() => GameObject.Find(Chapter + "/star/curstar") != null && Text(Chapter + "/star/curstar") == "3/30"));
        Assert.Equal("star_01", GameObject.Find(Chapter + "/content/View/fuben0/star/star3").GetComponent<UISprite>().spriteName);
        Click(Chapter + "/content/View/fuben1");
        Click(Stretch + "/FightDialog/JumpBtn");
        Assert.True(FramesUntil(() => GameObject.Find(Fight + "/autoai") != null && Text(Fight + "/header/fang/username") == "关卡2"));
    }

    // ---------------------------------------------------------------- PVP

    const string Alert = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";

    /// <summary>From the home base past the shield warning to the fight screen of a searched base.</summary>
    static string SearchABase()
    {
        Click(InfoPanel + "/FightBtn");
        // The search's price comes first.
        Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/FightChoose/main/randomsearch/randomsearchcost") != null
            && Text(Stretch + "/FightChoose/main/randomsearch/randomsearchcost") == "150"));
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

    // ---------------------------------------------------------------- replay

    const string Replay = "/TopUIRoot/Camera/Stretch/StretchPanel/ReplayPanel";
    const string WorldChat = Stretch + "/Chat/Middle/ContentLists/WorldScrollParent/Content";

    static void OpenMail()
    {
        // The bar of the main screen's buttons folds out when folded (its button takes a click
        // half a second after the last, on the clock since the start).
        int frames = 0;
        Assert.True(FramesUntil(() =>
        {
            if (GameObject.Find(InfoPanel + "/Horizontal/Btn3") != null)
                return true;
            if (frames++ % 20 == 0)
                UICamera.Click(GameObject.Find(InfoPanel + "/MainCtrlBtn"));
            return false;
        }, 9000));
        Click(InfoPanel + "/Horizontal/Btn3");
        Assert.True(FramesUntil(() => GameObject.Find(EmailPanel + "/ClassesBtns/ReportBtn") != null));
    }

    /// <summary>The texts of the chat's world channel.</summary>
    static string WorldChatText()
    {
        GameObject content = GameObject.Find(WorldChat);
        string all = string.Empty;
        if (content != null)
            foreach (UILabel l in content.GetComponentsInChildren<UILabel>())
                all += l.text + "\n";
        return all;
    }

    [Fact]
    public void AFightIsRecordedSharedAndReplayedFromItsReport()
    {
        LogInWithSoldiers();
        SearchABase();
        PutSoldiersDown(5);
        Player.Frames(150);
        Click(Fight + "/returnbutton");
        // The recording uploaded, the result's share button is ready.
        Assert.True(FramesUntil(() => GameObject.Find(Pvp + "/Button/Lost/Share/label") != null && Text(Pvp + "/Button/Lost/Share/label") == "分享战况", 3000));
        Click(Pvp + "/Button/Lost/Share");
        Click(Pvp + "/Button/Lost/Home");
        Assert.True(FramesUntil(() => GameObject.Find(InfoPanel) != null && !FightCtrl.IsFighting()));

        Click(InfoPanel + "/ChatBtn");
        Assert.True(FramesUntil(() => WorldChatText().Contains("观看录像")));
        Assert.Contains("摧毁了0%", WorldChatText());
        Click(Stretch + "/Chat/Middle/CloseBtn");

        OpenMail();
        Click(EmailPanel + "/ClassesBtns/ReportBtn");
        Assert.True(FramesUntil(() => GameObject.FindObjectsOfType<BattleReportItem>().Length == 1));
        BattleReportItem report = GameObject.FindObjectsOfType<BattleReportItem>()[0];
        Assert.Equal("进攻", report.transform.Find("Type").GetComponent<UILabel>().text);
        Assert.Null(report.transform.Find("RevengeBtn").gameObject.activeSelf ? report : null);
        UICamera.Click(report.transform.Find("ReplayBtn").gameObject);
        Assert.True(FramesUntil(() => GameObject.Find(Replay + "/ProgressBar") != null && GameObject.Find(Replay + "/Loading") == null));
        Click(Replay + "/SpeedUp");
        Assert.Equal("2 x", Text(Replay + "/CurrentSpeed"));
        Click(Replay + "/SlowDown");
        Click(Replay + "/SlowDown");
        Assert.Equal("1 x", Text(Replay + "/CurrentSpeed"));
        Assert.True(FramesUntil(() => GameObject.Find(Replay + "/Finish/Btn") != null, 3000));
        Click(Replay + "/Finish/Btn");
        Assert.True(FramesUntil(() => GameObject.Find(InfoPanel + "/FightBtn") != null));
    }

    // ---------------------------------------------------------------- mail

    const string Read = EmailPanel + "/CenterPanel/EmailRead";

    /// <summary>The inbox row of a mail type's name and a title.</summary>
    static EmailItemValue InboxItem(string type, string title)
    {
        foreach (EmailItemValue item in GameObject.FindObjectsOfType<EmailItemValue>())
            if (item.titleL.text == type && item.intrL.text == title)
                return item;
        return null;
    }

    [Fact]
    public void MailsAreReadTheAttachmentTakenOnceAndFeedbackOfAChosenTypeAnswered()
    {
        LogInWithSoldiers();
        OpenMail();
        Assert.True(FramesUntil(() => InboxItem("系统消息", "欢迎") != null));
        int gold = UserData.Instance.Gold;
        UICamera.Click(InboxItem("系统消息", "欢迎").gameObject);
        Assert.True(FramesUntil(() => GameObject.Find(Read + "/Content/Label") != null && Text(Read + "/Content/Label").Contains("欢迎来到星际3，指挥官！")));
        Click(Read + "/GetBt");
        Assert.True(FramesUntil(() => UserData.Instance.Gold == gold + 100));
        Click(Read + "/GetBt");
        Player.Frames(30);
        Assert.Equal(gold + 100, UserData.Instance.Gold);
        Click(Read + "/Back");

        // Feedback: an empty one is refused, one of the chosen type is answered by mail.
        Click(EmailPanel + "/ClassesBtns/ContactBtn");
        Click(EmailPanel + "/CenterPanel/Feedback/Reply");
        Assert.Equal("发送内容不能为空", Text(Alert + "/Msg"));
        Click(Alert + "/BtSure");
        GameObject.Find(EmailPanel + "/CenterPanel/Feedback/Content").GetComponent<UIInput>().value = "充值没有到账";
        GameObject.Find(EmailPanel + "/CenterPanel/Feedback/MailType").GetComponent<UIPopupList>().value = "充值问题";
        Click(EmailPanel + "/CenterPanel/Feedback/Reply");
        Click(Alert + "/BtSure");
        Click(EmailPanel + "/ClassesBtns/InboxBtn");
        Assert.True(FramesUntil(() => InboxItem("调查反馈", "调查反馈") != null));
        UICamera.Click(InboxItem("调查反馈", "调查反馈").gameObject);
        Assert.True(FramesUntil(() => Text(Read + "/Content/Label") == "[00ff00]充值没有到账[-]\n[ff0000]您的充值问题已收到，我们会尽快处理。[-]"));
    }

    [Fact]
    public void AMailThatCameWhileTheMailWasClosedIsListedWhenItOpens()
    {
        LogInWithSoldiers();
        OpenMail();
        Click(EmailPanel + "/ClassesBtns/ContactBtn");
        GameObject.Find(EmailPanel + "/CenterPanel/Feedback/Content").GetComponent<UIInput>().value = "建筑升级太慢";
        Click(EmailPanel + "/CenterPanel/Feedback/Reply");
        // Sent, and the mail closed before its answer comes.
        UICamera.Click(GameObject.Find(Alert + "/BtSure"));
        UICamera.Click(GameObject.Find(EmailPanel + "/CloseBtn"));
        Assert.True(FramesUntil(() => Email.EmailsSystem.Count == 2 && GameObject.Find(EmailPanel) == null));
        OpenMail();
        Assert.True(FramesUntil(() => InboxItem("调查反馈", "调查反馈") != null));
    }

    // ---------------------------------------------------------------- chat

    [Fact]
    public void TheChatSubmenuInvitesToVisitAndToFightAndRefusesAnAllianceInvitationWithoutOne()
    {
        LogInWithSoldiers();
        Click(InfoPanel + "/ChatBtn");
        const string Menu = Stretch + "/Chat/Middle/inputkuang/more/SubMenu";
        Click(Stretch + "/Chat/Middle/inputkuang/more");
        Click(Menu + "/Btn/VisitBtn");
        Assert.True(FramesUntil(() => WorldChatText().Contains("邀请大家来参观在下的主基地")));

        Click(Stretch + "/Chat/Middle/inputkuang/more");
        Click(Menu + "/Btn/LianmengBtn");
        Assert.Contains("指挥官还未加入联盟", TipText());

        int gold = UserData.Instance.Gold;
        Click(Stretch + "/Chat/Middle/inputkuang/more");
        Click(Menu + "/Btn/FightBtn");
        Click(Alert + "/BtSure");
        Assert.True(FramesUntil(() => WorldChatText().Contains("挑战") && UserData.Instance.Gold == gold - 10));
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
