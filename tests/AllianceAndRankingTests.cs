// The alliance, the rankings and the visit as players meet them, several accounts logging in one
// after another through the login panel against one server (the server keeps each player):
// an alliance founded, asked to join, its requests answered, its members checking in and giving
// each other troops in the alliance channel, a member leaving; the boards, the hall of fame and
// the rank details; a visit to another base and the way home. Then the game's own checks that
// these rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class AllianceAndRankingTests : ClientAgainstServer
{
    const string AllianceMain = Stretch + "/AllianceMainPanel";
    const string Mid = AllianceMain + "/MidPart";
    const string Ranking = Stretch + "/RankingPanel";
    const string ChatPanel = Stretch + "/Chat";
    const string Vanguard = "/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard";

    bool loggedIn;

    static void Type(string path, string text)
    {
        GameObject.Find(path).GetComponent<UIInput>().value = text;
    }

    static void WaitFor(string path, string text)
    {
        Assert.True(FramesUntil(() => Text(path) == text), path + " is " + (Text(path) ?? "missing") + ", not " + text);
    }

    /// <summary>Logs the account in as the login panel does; a player already in goes back to the
    /// login first, as the program's return to login clears him.</summary>
    void LogInAs(string account)
    {
        if (loggedIn)
        {
            Main.ClearUserData();
            Main.ClearSceneMain(true);
            Player.Reset();
            BootScene.Build();
        }
        Environment.SetEnvironmentVariable("PLATFORM_ACCOUNT", account);
        LogInToTheHomeBase();
        loggedIn = true;
    }

    /// <summary>The alliance screen by the activities panel's alliance button.</summary>
    static void OpenAlliance()
    {
        Click(InfoPanel + "/HuodongBtn");
        Click(Stretch + "/LoginActivityPanel/WonderfulSkill/AllianceListBtn");
        Assert.True(FramesUntil(() => GameObject.Find(AllianceMain) != null));
    }

    static void CloseAlliance()
    {
        Click(AllianceMain + "/RightPart/CloseBtn");
    }

    /// <summary>The ranking by the activities panel's military merit list (the hall of fame
    /// first), then its military board.</summary>
    static void OpenRanking()
    {
        // The activities come a moment after the home base opens.
        Assert.True(FramesUntil(() => LoginActivity.activityBeans.ContainsKey("8")));
        Click(InfoPanel + "/HuodongBtn");
        Click(Stretch + "/LoginActivityPanel/Normal/Activity/8");
        Assert.True(FramesUntil(() => GameObject.Find(Ranking + "/MidPart/FamouseList") != null));
        Click(Ranking + "/LeftPart/MilitaryBtn");
    }

    /// <summary>The piece of the alliance channel asking troops for a player, by his uid.</summary>
    static Transform TroopRequestOf(string uid)
    {
        Transform content = GameObject.Find(ChatPanel + "/Middle/ContentLists/LianmengScrollParent/Content").transform;
        foreach (Transform t in content.GetComponentsInChildren<Transform>(true))
            if (t.name == "JieBing" && t.GetComponent<RichTextParam>().GetClickParam().StartsWith(uid + "|"))
                return t;
        return null;
    }

    /// <summary>Runs a test whose new accounts start as given (further on by default).</summary>
    void Run(System.Action test, PlayerStart start = PlayerStart.Further)
    {
        server.StartingPlayer = start;
        try
        {
            test();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLATFORM_ACCOUNT", null);
        }
    }

    [Fact]
    public void AnAllianceIsFoundedJoinedOnApprovalCheckedInGivenTroopsAndLeft()
    {
        Run(() =>
        {
            // The founder: refused without a name (the form's own check), then founded with one,
            // taking requests and members of any military merit.
            LogInAs("alice");
            string alice = ClientStore.GetUserId();
            OpenAlliance();
            // The price, which the form checks itself, is the view's text.
            WaitFor(Mid + "/Alliance List/CreationBtn/Price", "80000");
            Click(Mid + "/Alliance List/CreationBtn");
            Assert.Equal("80000", Text(Mid + "/Create Alliance/CreateBtn/Price"));
            Click(Mid + "/Create Alliance/CreateBtn");
            Assert.Equal("[FF0000]名字不能为空[-]", TipText());
            Type(Mid + "/Create Alliance/Inputs/Name", "银河联盟");
            Type(Mid + "/Create Alliance/Inputs/QQ", "12345678");
            Type(Mid + "/Create Alliance/Inputs/JungongLimit", "0");
            Click(Mid + "/Create Alliance/Inputs/Limitation/Right");
            Click(Mid + "/Create Alliance/CreateBtn");
            WaitFor(Mid + "/Alliance Info/Infos/Name/Value", "银河联盟");
            WaitFor(Mid + "/Alliance Info/Infos/Limitation/Value", "需要批准");
            Assert.Equal(70000, UserData.Instance.GetMineral());
            CloseAlliance();

            // Two players find it in the list and ask to join.
            foreach (string applicant in new[] { "bob", "carol" })
            {
                LogInAs(applicant);
                OpenAlliance();
                WaitFor(Mid + "/Alliance List/List/Alliance Item 1/Name", "银河联盟");
                Click(Mid + "/Alliance List/List/Alliance Item 1/ApplyBtn");
                Assert.Equal("申请已发送，请等待批准", TipText());
                CloseAlliance();
            }

            // The founder lets the first in and turns the second away.
            LogInAs("alice");
            OpenAlliance();
            Click(AllianceMain + "/LeftPart/RequestBtn");
            WaitFor(Mid + "/Request List/List/Alliance Request Item 0/Name", "bob");
            Assert.Equal("carol", Text(Mid + "/Request List/List/Alliance Request Item 1/Name"));
            Click(Mid + "/Request List/List/Alliance Request Item 0/ApproveBtn");
            WaitFor(Mid + "/Request List/List/Alliance Request Item 0/Name", "carol");
            Click(Mid + "/Request List/List/Alliance Request Item 0/RejectBtn");
            Assert.True(FramesUntil(() => GameObject.Find(Mid + "/Request List/List/Alliance Request Item 0") == null));
            Click(AllianceMain + "/LeftPart/InfoBtn");
            WaitFor(Mid + "/Member List/List/Alliance Member Item 1/Name", "[00FF00]bob[-]");
            Click(AllianceMain + "/LeftPart/EventBtn");
            Click(Mid + "/Checkin Panel/Checkin Btn");
            WaitFor(Mid + "/Checkin Panel/Checkin Btn/CheckInLb", "已签到");
            CloseAlliance();

            // The member sees both, checks in second, which opens the first package.
            LogInAs("bob");
            OpenAlliance();
            Assert.True(FramesUntil(() => Text(Mid + "/Member List/List/Alliance Member Item 1/Name") == "[00FF00]bob[-]"));
            Assert.EndsWith("alice[-]", Text(Mid + "/Member List/List/Alliance Member Item 0/Name"));
            Click(AllianceMain + "/LeftPart/EventBtn");
            WaitFor(Mid + "/Checkin Panel/Checkedin List/Labels/Checkedin Value", "1/2");
            Click(Mid + "/Checkin Panel/Checkin Btn");
            WaitFor(Mid + "/Checkin Panel/Package List/List/AlliancePackage 1/PickBtn/Label", "领取");
            int gas = UserData.Instance.GetGas();
            Click(Mid + "/Checkin Panel/Package List/List/AlliancePackage 1/PickBtn");
            Assert.True(FramesUntil(() => UserData.Instance.GetGas() == gas + 2500));
            CloseAlliance();

            // In the alliance channel: the founder's request for troops (no donate button on his own), a
            // soldier given to her from the donation list, a message.
            Click(InfoPanel + "/ChatBtn");
            Click(ChatPanel + "/Middle/ClassesBtns/LianmengBtn");
            Assert.True(FramesUntil(() => TroopRequestOf(alice) != null));
            Assert.False(TroopRequestOf(ClientStore.GetUserId()).Find("DonateBtn").gameObject.activeSelf);
            Player.Frames(5);
            Click(UtilUnity.GetFullPath(TroopRequestOf(alice).Find("DonateBtn")));
            WaitFor(ChatPanel + "/TroopDonateListPanel/Icons/s001/Num", "10");
            Assert.Equal("0/5", Text(ChatPanel + "/TroopDonateListPanel/Time"));
            Click(ChatPanel + "/TroopDonateListPanel/Icons/s001");
            WaitFor(ChatPanel + "/TroopDonateListPanel/Icons/s001/Num", "9");
            Assert.Equal("已向alice捐赠1个士兵", TipText());
            // His window counts his gifts to her.
            WaitFor(ChatPanel + "/TroopDonateListPanel/Time", "1/5");
            // A type he has none of is greyed and sends nothing.
            Assert.Equal("s002_1", GameObject.Find(ChatPanel + "/TroopDonateListPanel/Icons/s002/Icon").GetComponent<UISprite>().spriteName);
            Click(ChatPanel + "/TroopDonateListPanel/Icons/s002");
            Assert.Equal("已向alice捐赠1个士兵", TipText());
            Click(ChatPanel + "/TroopDonateListPanel/returnBtn");
            // Her request shows the troops she received.
            Assert.Equal("1/10", TroopRequestOf(alice).Find("DonateProgress").GetComponent<UILabel>().text);
            Type(ChatPanel + "/Middle/inputkuang", "会长好");
            Click(ChatPanel + "/Middle/SubmitBtn");
            Assert.True(FramesUntil(() => Array.Exists(GameObject.Find(ChatPanel + "/Middle/ContentLists/LianmengScrollParent/Content").GetComponentsInChildren<UILabel>(),
                l => l.text == "[FFD200]【您】 ：[-][51A3FF]会长好[-]")));
            Click(ChatPanel + "/Middle/CloseBtn");

            // The member leaves: back to the list of alliances.
            OpenAlliance();
            Click(AllianceMain + "/LeftPart/InfoBtn");
            Assert.Equal("退出联盟", Text(Mid + "/Alliance Info/DismissBtn/Label"));
            Click(Mid + "/Alliance Info/DismissBtn");
            Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
            Assert.True(FramesUntil(() => UserData.Instance.LeagueId == -1 && GameObject.Find(Mid + "/Alliance List") != null));
            CloseAlliance();
            Click(InfoPanel + "/ChatBtn");
            Click(ChatPanel + "/Middle/ClassesBtns/LianmengBtn");
            Assert.Equal("指挥官还未加入联盟!", TipText());
            Click(ChatPanel + "/Middle/CloseBtn");
            OpenAlliance();
            WaitFor(Mid + "/Alliance List/List/Alliance Item 1/Name", "银河联盟");
            Click(Mid + "/Alliance List/List/Alliance Item 1/ApplyBtn");
            CloseAlliance();

            // The founder is alone again, with the soldier given to her, and lets him in again.
            LogInAs("alice");
            OpenAlliance();
            WaitFor(Mid + "/Alliance Info/Infos/Members/Value", "1/30");
            Assert.Equal(11, (int)UserData.Instance.GetSoldiers()["s001"]);
            Click(AllianceMain + "/LeftPart/RequestBtn");
            WaitFor(Mid + "/Request List/List/Alliance Request Item 0/Name", "bob");
            Click(Mid + "/Request List/List/Alliance Request Item 0/ApproveBtn");
            Assert.True(FramesUntil(() => GameObject.Find(Mid + "/Request List/List/Alliance Request Item 0") == null));
            CloseAlliance();

            // Back in, his gifts to her count from none again.
            LogInAs("bob");
            Click(InfoPanel + "/ChatBtn");
            Click(ChatPanel + "/Middle/ClassesBtns/LianmengBtn");
            Assert.True(FramesUntil(() => TroopRequestOf(alice) != null));
            Click(UtilUnity.GetFullPath(TroopRequestOf(alice).Find("DonateBtn")));
            WaitFor(ChatPanel + "/TroopDonateListPanel/Icons/s001/Num", "9");
            Assert.Equal("0/5", Text(ChatPanel + "/TroopDonateListPanel/Time"));
        });
    }

    [Fact]
    public void TheBoardsAndTheHallOfFameListBothPlayersAndTheRankDetailsOpen()
    {
        Run(() =>
        {
            LogInAs("bob");
            LogInAs("alice");
            OpenRanking();
            WaitFor(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem1/Label1", "alice");
            Assert.Equal("bob", Text(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/Label1"));
            Assert.Equal("2", Text(Ranking + "/MidPart/MilitaryList/SelfInfo/Labels/Rank"));

            // No alliance yet: the board says so rather than waiting.
            Click(Ranking + "/LeftPart/AllianceBtn");
            Assert.True(FramesUntil(() => GameObject.Find(Ranking + "/MidPart/NoDataHint") != null));
            Assert.Null(GameObject.Find(Ranking + "/MidPart/LoadingHint"));

            Click(Ranking + "/LeftPart/ConsumeBtn");
            WaitFor(Ranking + "/MidPart/ConsumeList/ScrollParent/ConsumeItem1/Label1", "alice");
            Click(Ranking + "/LeftPart/ChargeBtn");
            WaitFor(Ranking + "/MidPart/ChargeList/ScrollParent/ChargeItem1/Label1", "alice");

            // The hall of fame's four lists, from the login's activities.
            const string fame = Ranking + "/MidPart/FamouseList";
            Click(Ranking + "/LeftPart/FamouseBtn");
            WaitFor(fame + "/Right/ScrollParent/Famouse1/Label1", "alice");
            Assert.Equal(FamouseMan.GetUserArmyScore().ToString(), Text(fame + "/Right/ScrollParent/Famouse1/Label2"));
            Assert.Equal("我的排名：2", Text(fame + "/Right/MyRank"));
            foreach (string list in new[] { "ExploitBtn", "ArenaBtn", "AssemblyBtn" })
            {
                Click(fame + "/Left/" + list);
                Assert.Equal("bob", Text(fame + "/Right/ScrollParent/Famouse0/Label1"));
                Assert.Equal("alice", Text(fame + "/Right/ScrollParent/Famouse1/Label1"));
            }
            Click(Ranking + "/RightPart/CloseBtn");

            // The rank details from the account panel.
            Click(InfoPanel + "/PlayerInfoBtn");
            Click(Stretch + "/AccountInformation/MarkInfo");
            WaitFor(Stretch + "/RankList/curRank", RankInfo.GetNameByLevel(1));
            Assert.Equal("0 / " + RankInfo.GetJunGong(2), Text(Stretch + "/RankList/curRankExp"));
            Assert.True(FramesUntil(() => GameObject.Find(Stretch + "/RankList/rank").transform.childCount > RankInfo.GetMax()));
        });
    }

    [Fact]
    public void AVisitFromTheBoardShowsTheOtherBaseAndComesHome()
    {
        Run(() =>
        {
            LogInAs("bob");
            // Bob has paid for VIP 2 (the store's stand-in never completes a payment).
            SetOnTheServer("bob", "ChargedAmount", 300);
            LogInAs("alice");
            OpenRanking();
            WaitFor(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/Label1", "bob");
            Click(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/VisitBtn");

            WaitFor(Stretch + "/VisitPanel/UserInfo/NickName", "bob");
            Assert.Equal("VIP:2", Text(Stretch + "/VisitPanel/UserInfo/VIP"));
            Assert.True(FramesUntil(() => GameObject.Find("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel") == null));
            Transform visited = GameObject.Find("/Main/VisitCtrl").transform;
            Assert.Equal(15, visited.childCount);
            Assert.NotNull(visited.Find("b1020(Clone)"));
            Assert.False(CityBuildingCtrl.Instance.gameObject.activeSelf);

            Click(Stretch + "/VisitPanel/CreateBtn");
            Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.gameObject.activeSelf && GameObject.Find("/Main/VisitCtrl") == null && GameObject.Find(InfoPanel) != null));
            Assert.Null(GameObject.Find(Stretch + "/VisitPanel"));
            Assert.Equal("alice", Text(InfoPanel + "/UserInfo/NickName"));

            // At home the buildings answer a tap with their menu again.
            Player.Frames(60);
            BuildingBase station = CityBuildingCtrl.Instance.TypedBuildings["b1020"][0];
            Program.Tap(Program.ScreenPoint(station.transform.position));
            Player.Frames(30);
            Assert.Same(station, CityBuildingCtrl.Instance.SelectedBuilding);
            Assert.NotNull(GameObject.Find(Stretch + "/BuildingMenu/Container/btn11"));
        });
    }

    /// <summary>The board asks ten places a page: the next page's button shows while places are
    /// left below the page, the previous page's from the second page on. The first three places
    /// show their prize, the gold of the game's prize table.</summary>
    [Fact]
    public void TheMilitaryBoardTurnsItsPagesByTen()
    {
        Run(() =>
        {
            for (int i = 1; i <= 11; i++)
                LogInAs(string.Format("p{0:d2}", i));
            OpenRanking();
            WaitFor(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem9/Label1", "p10");
            string[] gold = { "500", "350", "200" };
            for (int place = 0; place < 3; place++)
            {
                Assert.Equal(gold[place], Text(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem" + place + "/Prize/Num"));
                Assert.Equal("junfei", GameObject.Find(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem" + place + "/Prize/Icon").GetComponent<UISprite>().spriteName);
            }
            Assert.False(Shown(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem3/Prize"));
            Assert.NotNull(GameObject.Find(Ranking + "/MidPart/NextPageBtn"));
            Assert.Null(GameObject.Find(Ranking + "/MidPart/FrontPageBtn"));

            Click(Ranking + "/MidPart/NextPageBtn");
            WaitFor(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/Label1", "p11");
            Assert.Equal("11", Text(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/Label0"));
            Assert.False(Shown(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/Prize"));
            Assert.Null(GameObject.Find(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem1"));
            Assert.Null(GameObject.Find(Ranking + "/MidPart/NextPageBtn"));

            Click(Ranking + "/MidPart/FrontPageBtn");
            WaitFor(Ranking + "/MidPart/MilitaryList/ScrollParent/MilitaryItem0/Label1", "p01");
            Assert.Null(GameObject.Find(Ranking + "/MidPart/FrontPageBtn"));
            Click(Ranking + "/RightPart/CloseBtn");
        });
    }

    /// <summary>A member's row, chosen, offers the president a title for him and his removal (a
    /// plain member only the visit); a title chosen and confirmed comes back to every member's
    /// list, a removal takes the row away.</summary>
    [Fact]
    public void ThePresidentAppointsAndPutsOutAMemberFromHisRow()
    {
        Run(() =>
        {
            LogInAs("alice");
            OpenAlliance();
            Click(Mid + "/Alliance List/CreationBtn");
            Type(Mid + "/Create Alliance/Inputs/Name", "猎户座");
            Type(Mid + "/Create Alliance/Inputs/QQ", "12345678");
            Type(Mid + "/Create Alliance/Inputs/JungongLimit", "0");
            Click(Mid + "/Create Alliance/CreateBtn");
            WaitFor(Mid + "/Alliance Info/Infos/Limitation/Value", "任何人可加入");
            CloseAlliance();

            // Anyone may join: in at once.
            LogInAs("bob");
            OpenAlliance();
            WaitFor(Mid + "/Alliance List/List/Alliance Item 1/Name", "猎户座");
            Click(Mid + "/Alliance List/List/Alliance Item 1/ApplyBtn");
            WaitFor(Mid + "/Alliance Info/Infos/Members/Value", "2/30");
            const string aliceRow = Mid + "/Member List/List/Alliance Member Item 0";
            Click(aliceRow);
            Assert.NotNull(GameObject.Find(aliceRow + "/VisitBtn"));
            Assert.Null(GameObject.Find(aliceRow + "/KickBtn"));
            CloseAlliance();

            LogInAs("alice");
            OpenAlliance();
            const string bobRow = Mid + "/Member List/List/Alliance Member Item 1";
            WaitFor(bobRow + "/Name", "[00FF00]bob[-]");
            Click(bobRow);
            Assert.NotNull(GameObject.Find(bobRow + "/KickBtn"));
            GameObject.Find(bobRow + "/AssignmentBtn").GetComponent<UIPopupList>().value = "参谋官 0/2";
            Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
            WaitFor(bobRow + "/Title", "[00FF00]参谋官[-]");

            Click(bobRow);
            Click(bobRow + "/KickBtn");
            Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
            WaitFor(Mid + "/Alliance Info/Infos/Members/Value", "1/30");
            Assert.Null(GameObject.Find(bobRow));
            CloseAlliance();
        });
    }

    /// <summary>The founding form checks the price itself: short of it, a dialog offers the shop
    /// and nothing is sent.</summary>
    [Fact]
    public void FoundingWithTooLittleMineralIsRefusedByTheForm()
    {
        LogInToTheHomeBase();
        TcpRpc.Call(1004, new List<object> { "b1020", 30, 30, 0 });
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1020")));
        OpenAlliance();
        Click(Mid + "/Alliance List/CreationBtn");
        Type(Mid + "/Create Alliance/Inputs/Name", "小联盟");
        Type(Mid + "/Create Alliance/Inputs/QQ", "12345678");
        Click(Mid + "/Create Alliance/CreateBtn");
        WaitFor("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg", "[FF0000]您的资源不足![-]");
        Player.Frames(30);
        Assert.Equal(-1, UserData.Instance.LeagueId);
        Assert.NotNull(GameObject.Find(Mid + "/Create Alliance"));
        Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel");
        CloseAlliance();
    }

    /// <summary>The vanguard opens only from home level 2: below it a tip, from it the vanguard's
    /// page as the server's state has it (its trials behind the player: the merit page).</summary>
    [Fact]
    public void TheVanguardOpensFromHomeLevelTwo()
    {
        Run(() =>
        {
            LogInAs("player");
            Click(InfoPanel + "/HuodongBtn");
            Click(Stretch + "/LoginActivityPanel/Normal/Activity/18");
            Assert.Equal("进入联盟先遣军需要主基地 2 级！", TipText());
            Assert.Null(GameObject.Find(Vanguard));

            server.StartingPlayer = PlayerStart.Further;
            LogInAs("commander");
            Click(InfoPanel + "/HuodongBtn");
            Click(Stretch + "/LoginActivityPanel/Normal/Activity/18");
            WaitFor(Vanguard + "/VanguardPanel/Values/Junxian", RankInfo.GetNameByLevel(1));
            Assert.Null(GameObject.Find(Vanguard + "/TestPanel"));
            Click(Vanguard + "/VanguardPanel/Tabs/Tab2");
            Assert.NotNull(GameObject.Find(Vanguard + "/VanguardPanel/SubPages/SubPage2"));
            Assert.False(GameObject.Find(Vanguard + "/VanguardPanel/SubPages/SubPage2/BtnToday").GetComponent<BoxCollider>().enabled);
        }, PlayerStart.GuideDone);
    }
}
