// The arena and the practice fights as the player meets them: the arena sign's top ten, the arena
// screen with the player's place and the opponents above, the ranking's pages, buying fights, the
// day's reward taken once, an arena fight to its result and the hall of fame after it; the teaching
// lessons lost and won, the exercise against the player's own base, and a challenge taken from
// another player's invitation in the chat, its replay shared and played. The other players log in
// as their clients do, through the account server's platform sign-in and the game server's login
// on a socket of their own (OtherPlayer), and send what their clients send.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using static ClientPlay;

public class ArenaAndPracticeTests : ClientAgainstServer, IDisposable
{
    const string Arena = Stretch + "/Arena";
    const string MyRank = Arena + "/arena_myrank";

    readonly List<OtherPlayer> others = new List<OtherPlayer>();

    public ArenaAndPracticeTests()
    {
        server.StartingPlayer = PlayerStart.Further;
    }

    /// <summary>Another player on the server, logged in before the client's.</summary>
    OtherPlayer Other(string account)
    {
        OtherPlayer p = new OtherPlayer(server.Port, account);
        others.Add(p);
        return p;
    }

    /// <summary>From the home base: the sign's top ten, and from there the arena's first tab.</summary>
    static void OpenTheArenaFromTheSign()
    {
        Click("/3dUiRoot/3dUiPanel/arenabuilding");
        Assert.True(FramesUntil(() => !Shown(Stretch + "/ArenaRanking/Loading")));
        Click(Stretch + "/ArenaRanking/gotoarena");
        Assert.True(FramesUntil(() => Shown(MyRank) && !Shown(Arena + "/loading")));
        Assert.Null(GameObject.Find(Stretch + "/ArenaRanking"));
    }

    /// <summary>The arena's close button, back to the home base (it drops the arena's reopening
    /// after the next return home, which the arena's first tab sets).</summary>
    static void CloseTheArena()
    {
        Click(Arena + "/bg/Btn/close");
        Assert.True(FramesUntil(() => Shown(InfoPanel)));
        Assert.Null(GameObject.Find(Arena));
    }

    static void PutSoldiersDown(int n)
    {
        Click(Stretch + "/FightCommonUI/autoai");
        for (int i = 0; i < n; i++)
        {
            Program.Tap(Program.ScreenPoint(new Vector3(-30, 0, 5 + 3 * i)));
            Player.Frames(10);
        }
    }

    // ---------------------------------------------------------------- the arena

    [Fact]
    public void TheSignShowsTheTopTenAndTheArenaThePlaceAndTheOpponentsAbove()
    {
        Other("bob");
        LogInToTheHomeBase();

        // The sign's label names the first; a tap on it opens the top ten, in the order of places.
        Assert.True(FramesUntil(() => Text("/3dUiRoot/3dUiPanel/arenabuilding/label") == "bob"));
        Click("/3dUiRoot/3dUiPanel/arenabuilding");
        Assert.True(FramesUntil(() => Shown(Stretch + "/ArenaRanking/content/item1")));
        Assert.Equal("bob", Text(Stretch + "/ArenaRanking/content/item0/name"));
        Assert.Equal("player", Text(Stretch + "/ArenaRanking/content/item1/name"));
        Assert.Equal("0连胜", Text(Stretch + "/ArenaRanking/content/item1/liansheng"));
        Assert.False(Shown(Stretch + "/ArenaRanking/content/item2"));
        Assert.False(Shown(InfoPanel));

        // Its way into the arena: the player's place and fights (the free fights of VIP 0), the
        // first three, and the one opponent above, whose challenge button is the one shown.
        Click(Stretch + "/ArenaRanking/gotoarena");
        Assert.True(FramesUntil(() => Shown(MyRank) && !Shown(Arena + "/loading")));
        Assert.Equal("2", Text(MyRank + "/userdata/rank"));
        Assert.Equal(VipInfo.GetFreeArenaFightCnt(0).ToString(), Text(MyRank + "/userdata/lefttime"));
        Assert.Equal("bob", Text(MyRank + "/firstthree/first/name"));
        Assert.Equal("player", Text(MyRank + "/firstthree/second/name"));
        Assert.False(Shown(MyRank + "/firstthree/third"));
        Assert.Equal("bob", Text(MyRank + "/table2/left/item0/content/name"));
        Assert.Equal("第 1 名", Text(MyRank + "/table2/left/item0/content/paiming"));
        Assert.True(Shown(MyRank + "/table2/left/item0/search"));
        Assert.False(Shown(MyRank + "/table2/left/item1"));
        // No defence saved yet: the guide to save it; saved, the wait until the next save.
        Assert.True(Shown(Arena + "/ArenaGuide/savebushu"));
        Click(Arena + "/ArenaGuide/savebushu");
        Assert.True(FramesUntil(() => !Shown(Arena + "/ArenaGuide")));
        Assert.Equal("保存竞技场防御成功", TipText());
        Assert.True(FramesUntil(() => Text(MyRank + "/ClassesBtns/savebushu/Label") != "保存防御"));
        CloseTheArena();
    }

    [Fact]
    public void TheRankingPagesThroughSixPlayersAPage()
    {
        for (int i = 1; i <= 6; i++)
            Other("other" + i);
        LogInToTheHomeBase();
        OpenTheArenaFromTheSign();

        // Page one: the first six, the first three marked instead of numbered; a page on.
        Click(Arena + "/bg/Btn/paihangbang");
        string board = Arena + "/arena_paihangbang";
        Assert.True(FramesUntil(() => !Shown(board + "/Loading")));
        Assert.Equal("7", Text(board + "/paiming"));
        Assert.Equal("other1", Text(board + "/content/item0/name"));
        Assert.True(Shown(board + "/content/item2/Icon"));
        Assert.False(Shown(board + "/content/item2/paiming"));
        Assert.Equal("第 4 名", Text(board + "/content/item3/paiming"));
        Assert.Equal("other6", Text(board + "/content/item5/name"));
        Assert.False(Shown(board + "/qianye"));

        // Page two starts at the seventh: the player, the last page.
        Click(board + "/houye");
        Assert.True(FramesUntil(() => !Shown(board + "/Loading")));
        Assert.Equal("player", Text(board + "/content/item0/name"));
        Assert.Equal("第 7 名", Text(board + "/content/item0/paiming"));
        Assert.False(Shown(board + "/content/item1"));
        Assert.False(Shown(board + "/houye"));
        Click(board + "/qianye");
        Assert.True(FramesUntil(() => !Shown(board + "/Loading")));
        Assert.Equal("other1", Text(board + "/content/item0/name"));
        CloseTheArena();
    }

    [Fact]
    public void TheDaysRewardIsTakenOnceAndItsButtonIsGreyed()
    {
        Other("bob");
        LogInToTheHomeBase();
        OpenTheArenaFromTheSign();
        Assert.True(Shown(Arena + "/bg/Btn/reward/NewCount"));

        // The place held at the day's first visit, with its reward at the home base's level.
        object[] reward = ArenaInfo.GetInfo(2, 3);
        Click(Arena + "/bg/Btn/reward");
        string tab = Arena + "/arena_reward";
        Assert.Equal("2", Text(tab + "/content/myrank"));
        Assert.Equal(reward[0].ToString(), Text(tab + "/content/jing"));
        Assert.Equal(reward[1].ToString(), Text(tab + "/content/gas"));
        int mineral = UserData.Instance.Mineral;
        Click(tab + "/content/getreward");
        Assert.True(FramesUntil(() => TipText() == "领取成功!"));
        Assert.True(FramesUntil(() => UserData.Instance.Mineral == mineral + Convert.ToInt32(reward[0])));
        Assert.False(Shown(Arena + "/bg/Btn/reward/NewCount"));

        // The button is greyed at once, so no second take is sent.
        Assert.Equal("已领取", Text(tab + "/content/getreward/label"));
        Assert.False(GameObject.Find(tab + "/content/getreward").GetComponent<BoxCollider>().enabled);

        // The arena opened again shows it taken.
        Click(Arena + "/bg/Btn/close");
        Assert.True(FramesUntil(() => Shown(InfoPanel)));
        ArenaCtrl.Open();
        Assert.True(FramesUntil(() => Shown(MyRank) && !Shown(Arena + "/loading")));
        Click(Arena + "/bg/Btn/reward");
        Assert.Equal("已领取", Text(tab + "/content/getreward/label"));
        Assert.False(GameObject.Find(tab + "/content/getreward").GetComponent<BoxCollider>().enabled);
        CloseTheArena();
    }

    [Fact]
    public void EachRewardRowShowsItsOwnPlacesReward()
    {
        LogInToTheHomeBase();
        OpenTheArenaFromTheSign();
        Click(Arena + "/bg/Btn/reward");
        string tab = Arena + "/arena_reward";
        for (int row = 1; row <= 8; row++)
        {
            Click(tab + "/table/reward" + row);
            Assert.True(Shown(tab + "/reward"), "reward" + row);
            Assert.Equal("x" + ArenaInfo.GetInfo(row, 3)[0], Text(tab + "/reward/content/item0/num"));
            Assert.Equal("x" + ArenaInfo.GetInfo(row, 3)[1], Text(tab + "/reward/content/item1/num"));
            Click(tab + "/reward/close");
            Assert.False(Shown(tab + "/reward"));
        }
        CloseTheArena();
    }

    [Fact]
    public void MoreFightsCostMoreEverySecondOneUpToNineAndAreBoughtWithGold()
    {
        Other("bob");
        LogInToTheHomeBase();
        OpenTheArenaFromTheSign();
        string dialog = MyRank + "/buyarenatime";

        // One fight costs 5, the third and fourth 10 each, and so on; no fewer than one, no more
        // than nine.
        Click(MyRank + "/ClassesBtns/add");
        Assert.Equal("1", Text(dialog + "/number/label"));
        Assert.Equal("5", Text(dialog + "/jf"));
        Click(dialog + "/sub");
        Assert.Equal("1", Text(dialog + "/number/label"));
        int[] totals = { 5, 10, 20, 30, 45, 60, 80, 100, 125 };
        for (int n = 2; n <= 9; n++)
        {
            Click(dialog + "/add");
            Assert.Equal(totals[n - 1].ToString(), Text(dialog + "/jf"));
        }
        Click(dialog + "/add");
        Assert.Equal("9", Text(dialog + "/number/label"));

        // Three bought: the fights left grow and the next price counts on from them.
        Click(dialog + "/sub");
        Click(dialog + "/sub");
        Click(dialog + "/sub");
        Click(dialog + "/sub");
        Click(dialog + "/sub");
        Click(dialog + "/sub");
        Assert.Equal("3", Text(dialog + "/number/label"));
        int gold = UserData.Instance.Gold;
        Click(dialog + "/buy");
        Assert.True(FramesUntil(() => TipText() == "购买成功!"));
        Assert.False(Shown(dialog));
        Assert.True(FramesUntil(() => UserData.Instance.Gold == gold - 20));
        Assert.Equal((VipInfo.GetFreeArenaFightCnt(0) + 3).ToString(), Text(MyRank + "/userdata/lefttime"));
        Click(MyRank + "/ClassesBtns/add");
        Assert.Equal("10", Text(dialog + "/jf"));
        CloseTheArena();
    }

    [Fact]
    public void AnArenaFightWonTakesTheOpponentsPlaceInTheArenaAndTheHallOfFameAndIsReported()
    {
        Other("bob");
        LogInToTheHomeBase();
        OpenTheArenaFromTheSign();

        Click(MyRank + "/table2/left/item0/search");
        Assert.True(FramesUntil(() => Shown(Stretch + "/FightCommonUI/FightPowerLabel")));
        Assert.Equal("bob", Text(Stretch + "/FightCommonUI/header/fang/username"));
        PutSoldiersDown(15);

        // Won: from the second place to the first.
        Assert.True(FramesUntil(() => Shown(Stretch + "/ArenaResult/return"), 12000));
        Assert.True(Shown(Stretch + "/ArenaResult/win"));
        Assert.Equal("从第[00FF00]2[-]上升到第[00FF00]1[-]名", Text(Stretch + "/ArenaResult/wintip/tip"));
        Assert.Equal("bob", Text(Stretch + "/ArenaResult/targetname"));
        // Its battle report is in the mail.
        Assert.True(FramesUntil(() => Email.EmailsBattle.Count >= 1));

        // Back in the arena: first, a win in a row, the report of it.
        Click(Stretch + "/ArenaResult/return");
        Assert.True(FramesUntil(() => Shown(MyRank) && !Shown(Arena + "/loading"), 6000));
        Assert.Equal("1", Text(MyRank + "/userdata/rank"));
        Assert.Equal("1", Text(MyRank + "/userdata/liansha"));
        Assert.Equal((VipInfo.GetFreeArenaFightCnt(0) - 1).ToString(), Text(MyRank + "/userdata/lefttime"));
        Click(Arena + "/bg/Btn/zhanbao");
        Assert.True(FramesUntil(() => !Shown(Arena + "/arena_zhanbao/Loading")));
        Assert.Equal("1", Text(Arena + "/arena_zhanbao/attwin"));
        Assert.Equal("[51A3FF]您挑战了排名为 1 的[-] [FDE989]bob[-][51A3FF] , [-][51A3FF]挑战成功[-][51A3FF] , 排名[-] [FDE989]上升[-] [51A3FF]到[-] [FDE989]1",
            Text(Arena + "/arena_zhanbao/content/item0/label"));
        CloseTheArena();

        // The hall of fame, whose lists come with the next login's activities: the arena's list
        // in its new places.
        LoginActivity.activityBeans.Clear();
        Main.ClearUserData();
        Main.ClearSceneMain(true);
        Player.Reset();
        BootScene.Build();
        LogInToTheHomeBase();
        Assert.True(FramesUntil(() => LoginActivity.activityBeans.ContainsKey("8")));
        Click(InfoPanel + "/HuodongBtn");
        Click(Stretch + "/LoginActivityPanel/Normal/Activity/8");
        const string Fame = Stretch + "/RankingPanel/MidPart/FamouseList";
        Click(Fame + "/Left/ArenaBtn");
        Assert.Equal("player", Text(Fame + "/Right/ScrollParent/Famouse0/Label1"));
        Assert.Equal("bob", Text(Fame + "/Right/ScrollParent/Famouse1/Label1"));
    }

    [Fact]
    public void TheReportsOfFightsLostByOthersPageThroughSevenAPage()
    {
        // The player comes first; bob, placed after him, buys three fights more than the day's
        // five and attacks him eight times, each time giving up at once.
        LogInToTheHomeBase();
        OtherPlayer bob = Other("bob");
        bob.Call(1034, new List<object> { 3 });
        for (int i = 0; i < 8; i++)
        {
            bob.Send(8, ClientStore.GetUserId());
            bob.Send(7, string.Empty);
        }
        Assert.True(bob.WaitFor(m => Convert.ToInt32(m[0]) == 9, 8));

        OpenTheArenaFromTheSign();
        Click(Arena + "/bg/Btn/zhanbao");
        string tab = Arena + "/arena_zhanbao";
        Assert.True(FramesUntil(() => !Shown(tab + "/Loading")));
        Assert.Equal("8", Text(tab + "/defwin"));
        Assert.Equal("[89CEFD]bob[-] [51A3FF]挑战了您[-][51A3FF] , 挑战失败[-][51A3FF] , 您的排名不变[-]", Text(tab + "/content/item6/label"));
        Assert.True(Shown(tab + "/houye"));
        Click(tab + "/houye");
        Assert.True(FramesUntil(() => !Shown(tab + "/Loading")));
        Assert.True(Shown(tab + "/content/item0"));
        Assert.False(Shown(tab + "/content/item1"));
        Assert.False(Shown(tab + "/houye"));
        CloseTheArena();
    }

    // ---------------------------------------------------------------- teaching and exercise

    // The strength guide and the troop review are opened by the handlers of their buttons on the
    // home screen's bar: the bar's own button refuses a second toggle within half a second of the
    // last by a static time (MainInfo.lastCallTime) that outlives a test, whose clock starts again.

    /// <summary>From the home base to the first lesson's fight, past its four lines.</summary>
    static void StartTheFirstLesson()
    {
        MainInfo.OnStrengthGuideClicked(null);
        Click(Stretch + "/StrengthGuidePanel/LeftPart/Btn05");
        Click(Stretch + "/StrengthGuidePanel/MidPart/ContentLists/ScrollParent/5001/GoToBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/FightDialog/dialogleft")));
        Assert.Equal("机枪兵是最廉价的兵种", Text(Stretch + "/FightDialog/dialogleft"));
        for (int i = 0; i < 4; i++)
            Click(Stretch + "/FightDialog");
        Assert.False(Shown(Stretch + "/FightDialog"));
    }

    [Fact]
    public void ALessonGivenUpIsLostAndItsReturnLeadsBackToTheLessons()
    {
        LogInToTheHomeBase();
        StartTheFirstLesson();

        Click(Stretch + "/FightCommonUI/returnbutton");
        Assert.True(FramesUntil(() => Shown(Stretch + "/EduBattleResult/returnBtn")));
        Assert.Equal("[FF0000]失败", Text(Stretch + "/EduBattleResult/win"));
        Assert.Equal(ArmyNatureInfo.GetName("s015_01") + "   [00FF00]0[-]/[00FF00]1[-]\n" + ArmyNatureInfo.GetName("s001_01") + "   [00FF00]0[-]/[00FF00]3[-]",
            Text(Stretch + "/EduBattleResult/tip"));

        Click(Stretch + "/EduBattleResult/returnBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/StrengthGuidePanel/LeftPart/Btn05/Bg_Choosed")));
        Assert.Null(FightCtrl.instance);
        Assert.Null(GameObject.Find(Stretch + "/EduBattleResult"));
        Assert.True(Shown(Stretch + "/StrengthGuidePanel/MidPart/ContentLists/ScrollParent/5001/GoToBtn"));
    }

    [Fact]
    public void ALessonFoughtOnAutomaticIsWon()
    {
        LogInToTheHomeBase();
        StartTheFirstLesson();

        Click(Stretch + "/FightCommonUI/autoai");
        Assert.True(FramesUntil(() => Shown(Stretch + "/EduBattleResult/returnBtn"), 12000));
        Assert.Equal("[00AAFF]成功", Text(Stretch + "/EduBattleResult/win"));
        Assert.Equal("100%", Text(Stretch + "/FightCommonUI/completed/precent"));
        Click(Stretch + "/EduBattleResult/returnBtn");
        Assert.True(FramesUntil(() => FightCtrl.instance == null && Shown(Stretch + "/StrengthGuidePanel")));
    }

    [Fact]
    public void TheReplayButtonStartsTheLessonAgain()
    {
        LogInToTheHomeBase();
        StartTheFirstLesson();
        Click(Stretch + "/FightCommonUI/returnbutton");
        Assert.True(FramesUntil(() => Shown(Stretch + "/EduBattleResult/replayBtn")));

        Click(Stretch + "/EduBattleResult/replayBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/FightDialog/dialogleft")));
        Assert.Equal("机枪兵是最廉价的兵种", Text(Stretch + "/FightDialog/dialogleft"));
        Assert.Null(GameObject.Find(Stretch + "/EduBattleResult"));
    }

    [Fact]
    public void TheExerciseFightsTheBaseWithItsOwnSoldiersAndEndsAtHome()
    {
        LogInToTheHomeBase();
        Assert.True(FramesUntil(() => SoldierUtil.soldierMap.Count == 15));
        int buildings = CityBuildingCtrl.Instance.KeyBuildings.Count;
        MainInfo.OnReviewClicked(null);
        Click(Stretch + "/TroopReviewPanel/FightExerciseBtn");

        // The soldiers of the base to put down, the base's buildings and soldiers against them.
        string slots = Stretch + "/FightCommonUI/soldierlist/soldier/scrollbar";
        Assert.True(FramesUntil(() => Shown(slots + "/slot1/icon") && FightCtrl.instance.fightLogic is ExerciseLogic));
        Assert.Equal("s001", GameObject.Find(slots + "/slot0/icon").GetComponent<UISprite>().spriteName);
        Assert.Equal("[b]10", Text(slots + "/slot0/num"));
        Assert.Equal("[b]5", Text(slots + "/slot1/num"));
        FightLogic logic = FightCtrl.instance.fightLogic;
        Assert.Equal(buildings, logic.defBldDataList.Count);
        Assert.Equal(15, logic.defSoldierDataList.Count);

        PutSoldiersDown(15);
        Assert.Equal("[b]0", Text(slots + "/slot0/num"));
        // It ends when the base is destroyed or the soldiers are dead, back home with the army.
        Assert.True(FramesUntil(() => FightCtrl.instance == null && Shown(InfoPanel), 15000));
        Assert.True(FramesUntil(() => SoldierUtil.soldierMap.Count == 15));
    }

    [Fact]
    public void TheExerciseIsRefusedWithoutSoldiers()
    {
        server.StartingPlayer = PlayerStart.GuideDone;
        LogInToTheHomeBase();
        MainInfo.OnReviewClicked(null);
        Click(Stretch + "/TroopReviewPanel/FightExerciseBtn");
        Assert.Equal("没有士兵,不能进行演练!", TipText());
        Assert.True(FightCtrl.instance == null); // no fight (a destroyed one compares equal to null)
    }

    // ---------------------------------------------------------------- the challenge

    /// <summary>The challenge buttons of the world chat's messages, the oldest first (the messages
    /// are numbered on from those of an earlier login).</summary>
    static List<string> ChatLinks()
    {
        List<string> links = new List<string>();
        GameObject content = GameObject.Find(Stretch + "/Chat/Middle/ContentLists/WorldScrollParent/Content");
        for (int i = 0; content != null && i < content.transform.childCount; i++)
        {
            Transform button = content.transform.GetChild(i).Find("RichtextBtnTwo");
            if (button != null && button.gameObject.activeInHierarchy)
                links.Add(UtilUnity.GetFullPath(button));
        }
        return links;
    }

    [Fact]
    public void AChallengeTakenFromTheChatFightsTheInvitersBaseToItsResultWhoseReplayIsShared()
    {
        OtherPlayer bob = Other("bob");
        LogInToTheHomeBase();
        Click(InfoPanel + "/ChatIconBtn");
        bob.Call(1061, string.Empty);
        Assert.True(FramesUntil(() => ChatLinks().Count == 1));
        Assert.Equal("挑战", Text(ChatLinks()[0] + "/Label"));

        Click(ChatLinks()[0]);
        Assert.True(FramesUntil(() => FightCtrl.instance != null && FightCtrl.instance.fightLogic is ChallengeLogic && Shown(Stretch + "/FightCommonUI/autoai")));
        Assert.Equal("bob", Text(Stretch + "/FightCommonUI/header/fang/username"));
        PutSoldiersDown(15);

        Assert.True(FramesUntil(() => Shown(Stretch + "/PvpBattleResult/Button"), 12000));
        Assert.True(Shown(Stretch + "/PvpBattleResult/Detail/Win"));
        Assert.Equal("x10", Text(Stretch + "/PvpBattleResult/xiaohao/SoldierList/0/Count"));
        Assert.Equal("0", Text(Stretch + "/PvpBattleResult/Detail/Res/Crystal"));
        ShareAndReplayFromTheChat("Win");
    }

    [Fact]
    public void TheChallengeIsRefusedForOneselfAndWithoutSoldiers()
    {
        server.StartingPlayer = PlayerStart.GuideDone;
        OtherPlayer bob = Other("bob");
        LogInToTheHomeBase();

        // The player's own invitation, paid: his own link is refused.
        int gold = UserData.Instance.Gold;
        Click(InfoPanel + "/ChatIconBtn");
        Click(Stretch + "/Chat/Middle/inputkuang/more");
        Click(Stretch + "/Chat/Middle/inputkuang/more/SubMenu/Btn/FightBtn");
        Click("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
        Assert.True(FramesUntil(() => ChatLinks().Count == 1));
        Assert.True(FramesUntil(() => UserData.Instance.Gold == gold - 10));
        Click(ChatLinks()[0]);
        Assert.Equal("不能挑战自己!", TipText());

        // Another's, taken with no soldiers.
        bob.Call(1061, string.Empty);
        Assert.True(FramesUntil(() => ChatLinks().Count == 2));
        Click(ChatLinks()[1]);
        Assert.Equal("没有士兵,不能挑战约战!", TipText());
        Player.Frames(60);
        Assert.True(FightCtrl.instance == null); // no fight (a destroyed one compares equal to null)
    }

    public new void Dispose()
    {
        foreach (OtherPlayer p in others)
            p.Dispose();
        base.Dispose();
    }
}

/// <summary>Another player's client as the game server sees it: the platform sign-in at the account
/// server for a login key, the login on a socket of its own, and the calls and fight messages its
/// client would send; what the server sends it is read and kept.</summary>
sealed class OtherPlayer : IDisposable
{
    readonly TcpClient socket;
    readonly NetworkStream stream;
    readonly List<List<object>> received = new List<List<object>>();

    public OtherPlayer(int port, string account)
    {
        string key;
        using (HttpClient http = new HttpClient())
        {
            FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "auth_data", MiniJSON.Json.Serialize(new Dictionary<string, object> { { "token", string.Empty }, { "uid", account } }) },
            });
            string reply = http.PostAsync("http://127.0.0.1:" + port + "/c/auth/", form).Result.Content.ReadAsStringAsync().Result;
            key = (string)((Dictionary<string, object>)((Dictionary<string, object>)MiniJSON.Json.Deserialize(reply))["data"])["login_key"];
        }
        socket = new TcpClient("127.0.0.1", port);
        stream = socket.GetStream();
        new Thread(Read) { IsBackground = true }.Start();
        Send(1, new List<object> { key, Config.versionCode, Config.version });
        Assert.True(WaitFor(m => Convert.ToInt32(m[0]) == 1, 1));
    }

    public void Send(int id, object data)
    {
        byte[] body = Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(new List<object> { id, data }));
        byte[] frame = new byte[4 + body.Length];
        BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
        body.CopyTo(frame, 4);
        stream.Write(frame, 0, frame.Length);
    }

    public void Call(int id, object args)
    {
        Send(2, new List<object> { id, args });
    }

    /// <summary>Whether count messages that match have come within a few seconds.</summary>
    public bool WaitFor(Func<List<object>, bool> match, int count)
    {
        for (int i = 0; i < 500; i++)
        {
            lock (received)
                if (received.FindAll(m => match(m)).Count >= count)
                    return true;
            Thread.Sleep(10);
        }
        return false;
    }

    void Read()
    {
        try
        {
            byte[] head = new byte[4];
            while (ReadFully(head))
            {
                byte[] body = new byte[BitConverter.ToInt32(head, 0)];
                if (!ReadFully(body))
                    return;
                using (ZLibStream z = new ZLibStream(new MemoryStream(body), CompressionMode.Decompress))
                using (StreamReader r = new StreamReader(z, Encoding.UTF8))
                    lock (received)
                        received.Add((List<object>)MiniJSON.Json.Deserialize(r.ReadToEnd()));
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }

    bool ReadFully(byte[] buffer)
    {
        for (int read = 0; read < buffer.Length;)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            if (n <= 0)
                return false;
            read += n;
        }
        return true;
    }

    public void Dispose()
    {
        socket.Close();
    }
}
