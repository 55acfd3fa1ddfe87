// The weapon system, the tasks (main-line mission, daily tasks, achievements), the war debris and
// the super soldier event as a new player meets them (500 gold, no armory, no supply depot): each
// job through the screens, with the mistakes that the game's own checks refuse. Buildings that a
// job needs are built and finished at once through the calls that the building screens send.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

/// <summary>
/// Each test logs in against the server that ClientAgainstServer runs and plays one job through the
/// screens using the unqualified helpers (Click, Shown, FramesUntil and others). It then checks
/// labels, player data and which messages the server logged.
/// </summary>
public class WeaponsAndTasksTests : ClientAgainstServer
{
    /// <summary>
    /// Scene paths: the dialog, tip and notice screens sit under their own roots, and the rest sit
    /// under Stretch.
    /// </summary>
    const string Top = "/TopUIRoot/Camera/Stretch/StretchPanel";
    const string Dialog = Top + "/AlertDialog/Main/Content";
    const string Weapons = Stretch + "/WeaponSystem";
    const string Research = Weapons + "/WeaponResearch";
    const string Choose = Weapons + "/WeaponChoose";
    const string MainTaskPanel = "/NoticeUIRoot/Camera/Stretch/StretchPanel/MainTaskPanel";
    const string Daily = Stretch + "/TaskPanel/MidPart/Daily";
    const string Debris = "/3dUiRoot/3dUiPanel/SundriesRoot";
    const string DebrisMenu = Stretch + "/SundriesMenu";
    const string SuperSoldier = Stretch + "/UniversSuperSoldier";

    /// <summary>What the server sent and got, a line each.</summary>
    readonly List<string> traffic = new List<string>();

    public WeaponsAndTasksTests()
    {
        server.Log = line => { lock (traffic) traffic.Add(line); };
        // The server's clock goes with the game's, so that a countdown run in frames ends on both.
        int start = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // start is read once here, so the server time is start plus the game seconds elapsed; 30 s
        // of frames moves both clocks by 30.
        server.Clock = () => start + (int)Time.time;
    }

    /// <summary>
    /// True if any logged line contains the fragment; the tests pass fragments such as [1059,["3"]
    /// to check whether a message was sent.
    /// </summary>
    bool Sent(string fragment)
    {
        lock (traffic)
            return traffic.Exists(line => line.Contains(fragment));
    }

    /// <summary>
    /// Waits until the label is shown and fails with its path if it never is, so a screen that was
    /// just opened can be read without extra frames.
    /// </summary>
    static string Text(string path)
    {
        Assert.True(FramesUntil(() => Shown(path)), "nothing at " + path);
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static string Tip()
    {
        return Text("/TopUIRoot/TinyTip/Label");
    }

    /// <summary>A building of a type placed and finished at once, as the shop and the finish-now
    /// button do.</summary>
    static void Build(string type, int x, int y)
    {
        // had counts the buildings of this type that are already placed, so the new one is
        // expected at index had once the count grows.
        int had = CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(type) ? CityBuildingCtrl.Instance.TypedBuildings[type].Count : 0;
        // 1004 places the building at x, y; 1007 with its uid then finishes it, and the helper
        // returns only after the building reaches level 1.
        TcpRpc.Call(1004, new List<object> { type, x, y, 0 });
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(type) && CityBuildingCtrl.Instance.TypedBuildings[type].Count > had));
        BuildingBase b = CityBuildingCtrl.Instance.TypedBuildings[type][had];
        TcpRpc.Call(1007, new List<object> { b.Uid });
        Assert.True(FramesUntil(() => b.Level >= 1));
    }

    /// <summary>A button that asks first, then the dialog's confirm button.</summary>
    static void ClickAndConfirm(string path, string expectedTitle)
    {
        Click(path);
        Assert.Equal(expectedTitle, Text(Dialog + "/Title"));
        Click(Dialog + "/BtSure");
    }

    /// <summary>
    /// Returns the names of the active children in hierarchy order; inactive children are left out.
    /// </summary>
    static List<string> Items(string grid)
    {
        List<string> names = new List<string>();
        foreach (Transform t in GameObject.Find(grid).transform)
            if (t.gameObject.activeSelf)
                names.Add(t.name);
        return names;
    }

    [Fact]
    public void GoldResearchFillsTheLibraryAndAPartIsArmedTakenOffAndMerged()
    {
        LogInToTheHomeBase();
        Click(InfoPanel + "/MainSceneAccesories/Weapon");
        // The resource bar hides while the weapon screen is open and comes back after it closes.
        Assert.False(Shown(InfoPanel + "/UserRes"));

        // No armory: its first slot opens at armory level 1.
        Assert.Equal("军械库1级解锁", Text(Weapons + "/WeaponArm/Arm/Pos1/Affect"));
        // A locked slot answers with a tip, not with the choose screen.
        Click(Weapons + "/WeaponArm/Arm/Pos1");
        Assert.Equal("这个位置还没有开放，请升级军械库", Tip());
        Click(Weapons + "/Close");
        Assert.True(Shown(InfoPanel + "/UserRes"));

        Build("b1010", 30, 20);
        int gold = UserData.Instance.Gold;
        Click(InfoPanel + "/MainSceneAccesories/Weapon");
        Click(Weapons + "/Research");
        // One research costs 20 gold. With the ten below at 180, gold falls by 20 + 180 = 200 and
        // the library holds 1 + 10 = 11 parts.
        ClickAndConfirm(Research + "/GoldResearch/Research1", "确认研发");
        Assert.True(FramesUntil(() => Shown(Weapons + "/ResearchResult/Research")));
        Assert.Equal("继续研发1次", Text(Weapons + "/ResearchResult/Research/Label"));
        Click(Weapons + "/ResearchResult/Close");
        Assert.Equal("确认用[00FF00]180[-]军费研发[00FF00]10[-]次吗", ClickThen(Research + "/GoldResearch/Research10", Dialog + "/Msg"));
        Click(Dialog + "/BtSure");
        Assert.True(FramesUntil(() => Text(Research + "/Gold/gold") == (gold - 200).ToString()));
        Assert.Equal(11, WeaponSystem.GetWeaponData().GetLibWeaponCount());
        Click(Weapons + "/ResearchResult/Close");
        ClickAndConfirm(Research + "/GoldResearch/Research10", "确认研发");
        // The second ten brings the total spent to 380 and the library to 21 parts.
        Assert.True(FramesUntil(() => Text(Research + "/Gold/gold") == (gold - 380).ToString()));
        Click(Weapons + "/ResearchResult/Close");
        // What is left buys no ten: the shop is offered instead.
        Click(Research + "/GoldResearch/Research10");
        Assert.Equal("军费不足!", Text(Dialog + "/Title"));
        Click(Dialog + "/BtCancel");
        Assert.Equal(gold - 380, UserData.Instance.Gold);

        // The library holds the 21 parts on one page.
        Click(Weapons + "/Lib");
        Assert.Equal("21 [FFFFFF]/ 100[-]", Text(Weapons + "/WeaponLib/Capacity"));
        Assert.Equal("1/1", Text(Weapons + "/WeaponLib/Page"));
        Click(Weapons + "/WeaponLib/Next");
        Assert.Equal("当前是最后一页了", Tip());

        // A soldier part armed in the armory's first slot, then taken off.
        Click(Weapons + "/Arm");
        Assert.Equal("可装配", Text(Weapons + "/WeaponArm/Arm/Pos1/Affect"));
        Click(Weapons + "/WeaponArm/Arm/Pos1");
        // Entry 0 is the empty choice that the unarm step below picks; the test goes on only if at
        // least one soldier part is among the 21.
        List<string> soldierParts = Items(Choose + "/Weapons");
        Assert.Equal("_NULL_WEAPON", soldierParts[0]);
        Assert.True(soldierParts.Count > 1, "no soldier part among 21");
        Click(Choose + "/Weapons/" + soldierParts[1]);
        Click(Choose + "/Confirm");
        Assert.True(FramesUntil(() => Shown(Weapons + "/WeaponArm/Arm/Pos1/icon")));
        Assert.Equal("w001", GameObject.Find(Weapons + "/WeaponArm/Arm/Pos1/icon").GetComponent<UISprite>().spriteName);
        // Arming moves the part out of the library (21 to 20), and taking it off puts it back (20
        // to 21).
        Assert.Equal(20, WeaponSystem.GetWeaponData().GetLibWeaponCount());
        Click(Weapons + "/WeaponArm/Arm/Pos1");
        Click(Choose + "/Weapons/_NULL_WEAPON");
        Click(Choose + "/Confirm");
        Assert.True(FramesUntil(() => Text(Weapons + "/WeaponArm/Arm/Pos1/Affect") == "可装配"));
        Assert.Equal(21, WeaponSystem.GetWeaponData().GetLibWeaponCount());

        // Two parts merged into a third.
        Click(Weapons + "/Merge");
        // Each slot is filled with the first real part that the choose list offers at that moment.
        foreach (string slot in new[] { "Target", "Weapon1", "Weapon2" })
        {
            Click(Weapons + "/WeaponMerge/" + slot);
            Click(Choose + "/Weapons/" + Items(Choose + "/Weapons")[1]);
            Click(Choose + "/Confirm");
        }
        Click(Weapons + "/WeaponMerge/Merge");
        // The confirm dialog shows only for some materials, so this click is conditional.
        if (Shown(Dialog + "/BtSure"))
            Click(Dialog + "/BtSure"); // a purple or better material asks first
        // Three parts go in and one comes out: 21 - 3 + 1 = 19.
        Assert.True(FramesUntil(() => WeaponSystem.GetWeaponData().GetLibWeaponCount() == 19));
        Assert.Equal("合成武器成功", Tip());

        // No credits: no blueprint.
        Click(Weapons + "/Exchange");
        // A blueprint needs 100 credits, shown in red, and the player has too few. The refusal
        // happens on the client, so no 1068 message is logged.
        Assert.Equal("[FF0000]100积分[-]", Text(Weapons + "/WeaponExchange/Static/White/Need"));
        Click(Weapons + "/WeaponExchange/Exchange/White");
        Assert.Equal("积分不足", Tip());
        Assert.False(Sent("[1068,"));

        Click(Weapons + "/Close");
        // Closing removes the screen from the scene rather than just hiding it.
        Assert.Null(GameObject.Find(Weapons));
        Assert.True(Shown(InfoPanel + "/UserRes"));
    }

    /// <summary>
    /// Clicks, then returns the text of the label that the click brings up.
    /// </summary>
    static string ClickThen(string path, string labelPath)
    {
        Click(path);
        return Text(labelPath);
    }

    [Fact]
    public void TheMainMissionShowsItsRewardAndIsClaimedOnceItsSoldiersAreTrained()
    {
        LogInToTheHomeBase();
        Click(InfoPanel + "/MainCtrlBtn");
        Click(InfoPanel + "/Horizontal/Btn7");
        // The first mission's prize is 1000 Mineral and 2 Army, with no Gas entry shown.
        Assert.Equal("【军队招募】训练机枪兵5单位", Text(MainTaskPanel + "/TaskItem/Name"));
        Assert.Equal("1000", Text(MainTaskPanel + "/TaskItem/Prize/Mineral/Num"));
        Assert.Equal("2", Text(MainTaskPanel + "/TaskItem/Prize/Army/Num"));
        Assert.False(Shown(MainTaskPanel + "/TaskItem/Prize/Gas"));
        Assert.Equal("指引我", Text(MainTaskPanel + "/TaskItem/GuideBtn/Label"));
        Click(MainTaskPanel + "/CloseBtn");
        Assert.False(Shown(MainTaskPanel));

        Build("b1007", 30, 20);
        BuildingBase barracks = CityBuildingCtrl.Instance.TypedBuildings["b1007"][0];
        // 1012 queues five s001 at the barracks just built, then 1014 goes to the same building;
        // the mission label ends in 已完成 once this takes effect.
        TcpRpc.Call(1012, new List<object> { barracks.Uid, "s001", 5 });
        TcpRpc.Call(1014, new List<object> { barracks.Uid });
        Assert.True(FramesUntil(() => Text(InfoPanel + "/MainSceneAccesories/Mission/Label").EndsWith("已完成")));

        Click(InfoPanel + "/Horizontal/Btn7");
        Assert.Equal("领取奖励", Text(MainTaskPanel + "/TaskItem/GuideBtn/Label"));
        // Its crystal comes whole: with no crystal store, the crystal is not full.
        int mineral = UserData.Instance.Mineral;
        Click(MainTaskPanel + "/TaskItem/GuideBtn");
        // Claiming moves straight on to the next mission, whose button is back to 指引我.
        Assert.True(FramesUntil(() => Text(MainTaskPanel + "/TaskItem/Name") == "【剧情关卡】通关关卡-初生的巢穴"));
        // Mineral rises by exactly the 1000 prize.
        Assert.True(FramesUntil(() => UserData.Instance.Mineral == mineral + 1000));
        Assert.Equal("指引我", Text(MainTaskPanel + "/TaskItem/GuideBtn/Label"));
        Click(MainTaskPanel + "/CloseBtn");
    }

    /// <summary>The task panel from the activities' tasks button.</summary>
    static void OpenTheTasks()
    {
        Click(InfoPanel + "/HuodongBtn");
        Click(Stretch + "/LoginActivityPanel/DaliyActivities/RenwuBtn");
        Assert.True(FramesUntil(() => Shown(Daily + "/DetailContent/ScrollParent/Daily Task Item 1/Name")));
    }

    /// <summary>
    /// Returns the full path of the active row whose Name label matches, or null when today's list
    /// lacks that task; rows are found by their label, not by position.
    /// </summary>
    static string DailyRow(string name)
    {
        foreach (Transform row in GameObject.Find(Daily + "/DetailContent/ScrollParent").transform)
            if (row.gameObject.activeSelf && row.Find("Name").GetComponent<UILabel>().text == name)
                return Daily + "/DetailContent/ScrollParent/" + row.name;
        return null;
    }

    [Fact]
    public void ADailyTaskIsClaimedOnceAndTheListIsRefreshedFreeThenForGold()
    {
        LogInToTheHomeBase();
        OpenTheTasks();
        Assert.Equal("今天还可以完成[00FF00]5/5[-]次日常任务", Text(Daily + "/Head/Remains"));

        // One of the day's five building tasks, done.
        string[][] buildTasks = { new[] { "建造兵营", "b1007", "2005" }, new[] { "建造补给站", "b1003", "2006" }, new[] { "建造激光炮", "b1016", "2001" } };
        // Uses the first of these that today's list offers; the test needs at least one of them to
        // be there.
        string[] task = Array.Find(buildTasks, t => DailyRow(t[0]) != null);
        Assert.NotNull(task);
        Build(task[1], 30, 20);
        int gold = UserData.Instance.Gold;
        string row = DailyRow(task[0]);
        Assert.True(FramesUntil(() => GameObject.Find(row + "/PickBtn") != null));
        Click(row + "/PickBtn");
        // Claiming counts against the day's five, taking the label from 5/5 to 4/5.
        Assert.True(FramesUntil(() => Text(Daily + "/Head/Remains") == "今天还可以完成[00FF00]4/5[-]次日常任务"));
        // Claiming the same task again through 2032 is refused with a tip, and the finished count
        // stays at 1.
        TcpRpc.Call(2032, new List<object> { task[2] });
        Assert.True(FramesUntil(() => Tip() == "任务尚未完成"));
        Assert.Equal(1, MissionCtrl.Instance.DailyTasks.Finished);

        // The first refresh is free, the next costs 8 gold.
        Click(Daily + "/Head/UpdateBtn");
        // The free refresh sets IsManuallyRefreshed and leaves gold as it was.
        Assert.True(FramesUntil(() => MissionCtrl.Instance.DailyTasks.IsManuallyRefreshed));
        Assert.Equal(gold, UserData.Instance.Gold);
        // The claimed task's row, shrunk away, shows a task of the new list.
        Assert.True(FramesUntil(() => GameObject.Find(row).transform.localScale.x > 0.9f));
        // The second refresh asks first and costs 8 gold.
        ClickAndConfirm(Daily + "/Head/UpdateBtn", "提示");
        Assert.True(FramesUntil(() => UserData.Instance.Gold == gold - 8));

        // With the gold spent on weapon research and refreshes, the paid refresh is refused.
        TcpRpc.Call(1070, new List<object> { 10 });
        TcpRpc.Call(1070, new List<object> { 10 });
        Assert.True(FramesUntil(() => UserData.Instance.Gold == gold - 8 - 360));
        // Single researches at 20 each run until less than 20 is left; paid refreshes at 8 each
        // then run until less than 8 is left.
        while (UserData.Instance.Gold >= 20)
        {
            int before = UserData.Instance.Gold;
            TcpRpc.Call(1070, new List<object> { 1 });
            Assert.True(FramesUntil(() => UserData.Instance.Gold == before - 20));
        }
        while (UserData.Instance.Gold >= 8)
        {
            int before = UserData.Instance.Gold;
            ClickAndConfirm(Daily + "/Head/UpdateBtn", "提示");
            Assert.True(FramesUntil(() => UserData.Instance.Gold == before - 8));
        }
        int left = UserData.Instance.Gold;
        // With under 8 gold the refresh is refused with 资源不足, and gold stays the same.
        ClickAndConfirm(Daily + "/Head/UpdateBtn", "提示");
        Assert.True(FramesUntil(() => Shown("/TopUIRoot/TinyTip/Label") && Tip() == "资源不足"));
        Assert.Equal(left, UserData.Instance.Gold);
    }

    [Fact]
    public void AnAchievementReachedByBuildingIsListedAndClaimed()
    {
        LogInToTheHomeBase();
        OpenTheTasks();
        Click(Stretch + "/TaskPanel/LeftPart/AchievementBtn");
        string builder = Stretch + "/TaskPanel/MidPart/Achievement/ScrollParent/1001";
        Assert.Equal("建设者", Text(builder + "/Name"));
        // The builder achievement starts at 3 of 10, and the seven buildings below make 3 + 7 =
        // 10.
        Assert.Equal("3 / 10", Text(builder + "/Progress"));
        Assert.Equal("x5000", Text(builder + "/Prize/Info0"));
        Assert.False(Shown(builder + "/PickBtn"));

        string[] types = { "b1003", "b1007", "b1008", "b1010", "b1011", "b1012", "b1004" };
        for (int i = 0; i < types.Length; i++)
            Build(types[i], 2 + 4 * i, 40);
        Assert.True(FramesUntil(() => Shown(builder + "/PickBtn")));
        // Its crystal fills the crystal store built, and no further (a reward stays within the
        // stores).
        int capacity = CityBuildingCtrl.GetMineralTotalCapacity();
        // Crystal sits below capacity by less than the 5000 reward, so the whole reward would
        // overflow the store.
        Assert.InRange(UserData.Instance.Mineral, capacity - 5000 + 1, capacity - 1);
        Click(builder + "/PickBtn");
        // The claim stops at exactly the capacity.
        Assert.True(FramesUntil(() => UserData.Instance.Mineral == capacity));
        // A claimed achievement leaves achieveData; claiming it again through 2101 is refused with
        // a tip, and crystal does not change.
        Assert.False(TaskCtrl.achieveData.ContainsKey("1001"));
        TcpRpc.Call(2101, new List<object> { "1001" });
        Assert.True(FramesUntil(() => Tip() == "成就尚未达成"));
        Assert.Equal(capacity, UserData.Instance.Mineral);
    }

    /// <summary>The rich man's achievement counts the crystal collected from the mines, not the
    /// crystal held: none at the start, the home base's output once collected.</summary>
    [Fact]
    public void TheCrystalAchievementCountsTheCrystalCollected()
    {
        LogInToTheHomeBase();
        OpenTheTasks();
        Click(Stretch + "/TaskPanel/LeftPart/AchievementBtn");
        string rich = Stretch + "/TaskPanel/MidPart/Achievement/ScrollParent/1003";
        Assert.Equal("0 / 10000", Text(rich + "/Progress"));
        Click(Stretch + "/TaskPanel/RightPart/CloseBtn");

        // Runs 61 × 30 = 1830 frames before the collection icon is looked for.
        Player.Frames(61 * 30);
        string icon = "/3dUiRoot/3dUiPanel/b1001_01/ResourceCollectionIcon";
        Assert.True(FramesUntil(() => Shown(icon)));
        int mineral = UserData.Instance.Mineral;
        Click(icon);
        Assert.True(FramesUntil(() => UserData.Instance.Mineral > mineral));
        OpenTheTasks();
        Click(Stretch + "/TaskPanel/LeftPart/AchievementBtn");
        // Progress equals only what the collection added, not the crystal held.
        Assert.Equal((UserData.Instance.Mineral - mineral) + " / 10000", Text(rich + "/Progress"));
    }

    [Fact]
    public void DebrisIsRemovedForItsGasAfterItsCountdownOrCancelledOrRefused()
    {
        LogInToTheHomeBase();
        // The base starts with five active debris objects, addressed by name below.
        Assert.True(FramesUntil(() => Items(Debris).Count == 5));

        // Shell casings: 200 gas, 30 seconds.
        Click(Debris + "/3");
        Assert.Equal("弹壳", Text(DebrisMenu + "/Name"));
        Assert.Equal("移除", Text(DebrisMenu + "/Btn_Remove/Btn_3_Remove/Label"));
        int gas = UserData.Instance.Gas;
        Click(DebrisMenu + "/Btn_Remove/Btn_3_Remove");
        Assert.True(FramesUntil(() => Shown(Debris + "/3/CountDown/Label")));
        // Removal costs 200 gas; the slack of 5 allows for gas produced between the click and the
        // check.
        Assert.True(UserData.Instance.Gas <= gas - 200 + 5);
        // The removal takes one of the build queue's two places.
        Assert.Equal("1/2", Text(InfoPanel + "/UserInfo/pruductlist"));
        Assert.Equal("取消移除", Text(DebrisMenu + "/Btn_Remove/Btn_3_Remove/Label"));
        // Cancel only deselects: SelectedSundries becomes null, and the countdown runs on from 30
        // s down to 20 and then to the end.
        Click(DebrisMenu + "/Btn_Cancel/Btn_4_Cancel");
        Assert.Null(SundriesUI.SelectedSundries);
        Assert.True(FramesUntil(() => Text(Debris + "/3/CountDown/Label") == "剩余 20 秒"));
        // The countdown gets up to 1200 frames to finish; a 1059 message for "3" is then logged
        // and the queue place is free again.
        Assert.True(FramesUntil(() => !Shown(Debris + "/3"), 1200));
        Assert.True(Sent("[1059,[\"3\"]"));
        Assert.Equal("0/2", Text(InfoPanel + "/UserInfo/pruductlist"));

        // The satellite's removal started and stopped: its 2000 gas back.
        Click(Debris + "/1");
        Click(DebrisMenu + "/Btn_Remove/Btn_3_Remove");
        Assert.True(FramesUntil(() => Shown(Debris + "/1/CountDown")));
        int during = UserData.Instance.Gas;
        // Clicking remove during a countdown asks first and then stops it, giving back at least
        // the 2000 gas; during was read after the cost was paid.
        ClickAndConfirm(DebrisMenu + "/Btn_Remove/Btn_3_Remove", "提示");
        Assert.True(FramesUntil(() => !Shown(Debris + "/1/CountDown")));
        Assert.True(UserData.Instance.Gas >= during + 2000);
        Assert.Equal("移除", Text(DebrisMenu + "/Btn_Remove/Btn_3_Remove/Label"));

        // Nuclear waste: 6000 gas, more than there is.
        Click(Debris + "/5");
        Click(DebrisMenu + "/Btn_Remove/Btn_3_Remove");
        // 6000 gas is more than the player has, so the dialog refuses before any 1072 message for
        // debris 5 is logged.
        Assert.Equal("资源不足", Text(Dialog + "/Msg"));
        Assert.False(Sent("[1072,[\"5\"]"));
    }

    [Fact]
    public void DebrisWaitsWhileTheBuildQueueIsFull()
    {
        // A building going up and a removal fill the queue's two places; a second removal waits.
        LogInToTheHomeBase();
        // 1004 is sent without 1007, so the barracks stays under construction and holds one queue
        // place.
        TcpRpc.Call(1004, new List<object> { "b1007", 30, 20, 0 });
        Assert.True(FramesUntil(() => Text(InfoPanel + "/UserInfo/pruductlist") == "1/2"));
        Assert.True(FramesUntil(() => Items(Debris).Count == 5));
        Click(Debris + "/3");
        Click(DebrisMenu + "/Btn_Remove/Btn_3_Remove");
        Assert.True(FramesUntil(() => Text(InfoPanel + "/UserInfo/pruductlist") == "2/2"));
        Click(Debris + "/2");
        Click(DebrisMenu + "/Btn_Remove/Btn_3_Remove");
        // The second removal finds the queue at 2/2 and is refused with the busy message, sending
        // nothing.
        Assert.Equal("建筑列队正忙...", Text(Dialog + "/Msg"));
        Assert.False(Sent("[1072,[\"2\"]"));
    }

    /// <summary>The event from the activity list.</summary>
    static void OpenTheSuperSoldierEvent()
    {
        Click(InfoPanel + "/HuodongBtn");
        Click(Stretch + "/LoginActivityPanel/Normal/Activity/7");
        // Waits until the event's first super soldier name shows.
        Assert.Equal("金刚雷神", Text(SuperSoldier + "/SuperSoldierList/spSoldierItem_0/name"));
    }

    /// <summary>
    /// Sums the counts on the nine card slots.
    /// </summary>
    static int Cards()
    {
        int n = 0;
        for (int i = 0; i < 9; i++)
            n += int.Parse(Text(SuperSoldier + "/Cards/Card_" + i + "/num"));
        return n;
    }

    [Fact]
    public void SuperSoldierResearchGivesCardsAndTrainingWantsOneOfEach()
    {
        LogInToTheHomeBase();
        // b1003, the supply depot in the daily task table, is built first; without it, training
        // stops at the population check, as the last test shows.
        Build("b1003", 30, 20);
        int gold = UserData.Instance.Gold;
        OpenTheSuperSoldierEvent();
        Assert.Equal("20", Text(SuperSoldier + "/ResearchOne/cost"));
        Assert.Equal("200", Text(SuperSoldier + "/ResearchTen/cost"));
        // button_04 is the train button's sprite while cards are lacking, and clicking it only
        // shows a tip.
        Assert.Equal("button_04", GameObject.Find(SuperSoldier + "/TrainBtn").GetComponent<UISprite>().spriteName);
        Click(SuperSoldier + "/TrainBtn");
        Assert.Equal("您的碎片不足", Tip());

        ClickAndConfirm(SuperSoldier + "/ResearchOne", "研发1次吗?");
        Assert.True(FramesUntil(() => Cards() == 1));
        ClickAndConfirm(SuperSoldier + "/ResearchTen", "研发10次吗?");
        Assert.True(FramesUntil(() => Cards() == 11));
        // 1 + 10 = 11 cards cost 20 + 200 = 220 gold; training is never requested, so no 1084
        // message is logged.
        Assert.Equal(gold - 220, UserData.Instance.Gold);
        Assert.False(Sent("[1084,"));
    }

    /// <summary>A super soldier trained from one card of each kind stands in the troop review at
    /// level 1.</summary>
    [Fact]
    public void ATrainedSuperSoldierStandsInTheTroopsAtLevelOne()
    {
        LogInToTheHomeBase();
        Build("b1003", 30, 20);
        // Cards of earlier research, one of each kind.
        System.Collections.IDictionary cards = (System.Collections.IDictionary)ServerPlayer("player").GetType().GetField("SuperSoldierCards").GetValue(ServerPlayer("player"));
        for (int i = 1; i <= 9; i++)
            cards[i.ToString()] = 1;
        // The event's cards come with the activity list, asked again.
        Func<int> lists = () => { lock (traffic) return traffic.FindAll(line => line.Contains("[1026,")).Count; };
        int before = lists();
        TcpRpc.Call(1045, new List<object>());
        Assert.True(FramesUntil(() => lists() > before));
        Player.Frames(30);
        OpenTheSuperSoldierEvent();
        Click(SuperSoldier + "/TrainBtn");
        // Training adds s021 to the player's soldiers.
        Assert.True(FramesUntil(() => UserData.Instance.GetSoldiers().ContainsKey("s021")));
        Click(SuperSoldier + "/CloseBt");

        Click(InfoPanel + "/MainCtrlBtn");
        Click(InfoPanel + "/Horizontal/Btn4");
        string item = null;
        // item is assigned inside the wait, so it holds the path once the slot is found.
        Assert.True(FramesUntil(() => (item = TroopItemOf("s021")) != null));
        Assert.Equal("金刚雷神", Text(item + "/Name"));
        Assert.Equal("Lv 1", Text(item + "/Level"));
    }

    /// <summary>The troop review's slot of a soldier type, by its icon; null while none shows it.</summary>
    static string TroopItemOf(string type)
    {
        // Matches a sprite named Icon whose spriteName is the type and returns its parent's full
        // path; returns null while the panel is not open or no slot shows the type.
        GameObject list = GameObject.Find(Stretch + "/TroopReviewPanel/SoldierList/ScrollParent");
        if (list == null)
            return null;
        foreach (UISprite icon in list.GetComponentsInChildren<UISprite>())
            if (icon.name == "Icon" && icon.spriteName == type)
                return UtilUnity.GetFullPath(icon.transform.parent);
        return null;
    }

    [Fact]
    public void SuperSoldierTrainingAsksForFreePopulationBeforeCards()
    {
        LogInToTheHomeBase();
        OpenTheSuperSoldierEvent();
        // This test builds no b1003 and has no cards, yet the tip is about population, so the
        // population check runs before the card check.
        Click(SuperSoldier + "/TrainBtn");
        Assert.Equal("您的人口不足", Tip());
        Click(SuperSoldier + "/CloseBt");
        // Closing destroys the event screen and brings the resource bar back.
        Assert.Null(GameObject.Find(SuperSoldier));
        Assert.True(Shown(InfoPanel + "/UserRes"));
    }
}
