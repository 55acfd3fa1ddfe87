// The login rewards and the events as a new player meets them from the activity list (HuodongBtn):
// the daily sign-in and its run's card lottery, the login lottery, a gift code, the first charge,
// the charge rewards, the month card, the fund, the seven days, the golden compass, the discount
// sale, the money plane and the gold spent in a day. Payments never complete, so what a charge
// leads to is shown refused. Then the rules of the game's own code that these rest on.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class RewardsAndEventsTests : ClientAgainstServer
{
    const string Activities = Stretch + "/LoginActivityPanel/Normal/Activity";
    const string Dialog = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";
    const string Sign = Stretch + "/LoginSignedReward";
    const string Lottery = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward";

    /// <summary>What the server sent and got, a line each.</summary>
    readonly List<string> traffic = new List<string>();

    public RewardsAndEventsTests()
    {
        server.Log = line => { lock (traffic) traffic.Add(line); };
    }

    bool Sent(string fragment)
    {
        lock (traffic)
            return traffic.Exists(line => line.Contains(fragment));
    }

    int Count(string fragment)
    {
        lock (traffic)
            return traffic.FindAll(line => line.Contains(fragment)).Count;
    }

    static string Text(string path)
    {
        Assert.True(FramesUntil(() => Shown(path)), "nothing at " + path);
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static string Tip()
    {
        return Text("/TopUIRoot/TinyTip/Label");
    }

    /// <summary>Waits for a label to read what the server's answer makes it read.</summary>
    static void See(string expected, string path)
    {
        FramesUntil(() => Shown(path) && GameObject.Find(path).GetComponent<UILabel>().text == expected);
        Assert.Equal(expected, Text(path));
    }

    const string TipLabel = "/TopUIRoot/TinyTip/Label";

    /// <summary>The activity list's entry of an activity, opened (once the list came: the panel
    /// shows what it holds when it opens).</summary>
    static void OpenActivity(string id)
    {
        Assert.True(FramesUntil(() => LoginActivity.activityBeans.ContainsKey(id)));
        Click(InfoPanel + "/HuodongBtn");
        Click(Activities + "/" + id);
    }

    static void CloseDialog()
    {
        Click(Dialog + "/BtSure");
    }

    // ---------------------------------------------------------------- login rewards

    [Fact]
    public void TodaysSignInIsTakenOnceAndASecondTakeIsRefused()
    {
        LogInToTheHomeBase();
        OpenActivity("2");
        Assert.Equal("[ff0000]本月已累计签到[-][00ff00]0[-][ff0000]天[-]", Text(Sign + "/CountLabel"));
        Assert.Equal("请签到", Text(Sign + "/lianxuqiandao/label"));
        Assert.True(Shown(Sign + "/Grid/1/Flag"));

        Click(Sign + "/Grid/1");
        See("恭喜你，今天签到成功！", Dialog + "/Msg");
        CloseDialog();
        Assert.True(FramesUntil(() => Shown(Sign + "/Grid/1/Checked")));
        Assert.Equal("[ff0000]本月已累计签到[-][00ff00]1[-][ff0000]天[-]", Text(Sign + "/CountLabel"));
        Assert.Equal("已经连续签到[FF0000]1[-]天", Text(Sign + "/lianxuqiandao/label"));

        // The next day's cell is refused by the client: one sign-in a day.
        Click(Sign + "/Grid/2");
        Assert.Equal("每天只能签一次！", Tip());
        Assert.False(Shown(Sign + "/Grid/2/Checked"));
        Assert.Equal(1, Count("[1039,"));
    }

    [Fact]
    public void ThreeDaysSignedInARowOpenTheRunsCardLotteryOnce()
    {
        // Three days in a row of this month that are not today on this device (before it, or after
        // it at the start of a month), the server's clock moved a day at a time.
        DateTime today = DateTime.Now;
        int first = today.Day >= 4 ? -3 : 1;
        int offset = first * 86400;
        server.Clock = () => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + offset;
        LogInToTheHomeBase();
        OpenActivity("2");
        for (int day = 0; day < 3; day++)
        {
            // Today on the device is still not signed, so the first cell still signs.
            Click(Sign + "/Grid/1");
            Assert.True(FramesUntil(() => Count("[2,[1026,") == day + 2));
            offset += 86400;
        }
        Click(Sign + "/CloseBt");
        OpenActivity("2");

        // The days are marked by their count, from the first, whatever dates were signed.
        Assert.Equal("[ff0000]本月已累计签到[-][00ff00]3[-][ff0000]天[-]", Text(Sign + "/CountLabel"));
        Assert.True(Shown(Sign + "/Grid/3/Checked"));
        Assert.Equal("领取礼包", Text(Sign + "/lianxuqiandao/label"));
        Click(Sign + "/lianxuqiandao");
        Assert.Equal("点击卡片获取奖励!", Text(Sign + "/ChouJiang/tip"));
        Click(Sign + "/ChouJiang/reward2");
        Assert.True(FramesUntil(() => Shown(Sign + "/ChouJiang/certain")));
        string won = Text(Sign + "/ChouJiang/tip");
        Assert.StartsWith("您获得:[FF0000]", won);
        Assert.True(Shown(Sign + "/ChouJiang/reward2/front"));
        Click(Sign + "/ChouJiang/certain");
        Assert.False(Shown(Sign + "/ChouJiang"));

        // Drawn once a run: the button reads taken and takes no tap.
        Click(Sign + "/CloseBt");
        OpenActivity("2");
        Assert.Equal("已领取", Text(Sign + "/lianxuqiandao/label"));
        Assert.False(GameObject.Find(Sign + "/lianxuqiandao").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TheLoginLotteryDrawsOnceADay()
    {
        LogInToTheHomeBase();
        OpenActivity("1");
        Assert.Equal("今日剩余可抽奖次数 [00FF00]1", Text(Lottery + "/CNT"));
        Click(Lottery + "/RewardBt");
        // The wheel turns at least four seconds, then stops on the slot of the reward drawn.
        Assert.True(FramesUntil(() => Shown(Lottery + "/BaoCang"), 1200));
        int drawn = LoginReward.getLoginRewardId();
        Assert.Equal(drawn, GameObject.Find(Lottery + "/BaoCang/Item").GetComponent<LoginRewardItem>().rewardId);
        Click(Lottery + "/BaoCang/GetItBt");
        See("恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(drawn) + "[-]", TipLabel);
        Assert.False(Shown(Lottery));

        OpenActivity("1");
        See("您已经领取过了！", Dialog + "/Msg");
        Assert.False(Shown(Lottery));
    }

    [Fact]
    public void AGiftCodeGivesItsRewardOnceAndAWrongOneIsRefused()
    {
        const string Cdk = Stretch + "/LoginCDKReward";
        LogInToTheHomeBase();
        OpenActivity("19");
        Click(Cdk + "/RewardBt");
        Assert.Equal("[ff0000]激活码不能为空[-]", Text(Dialog + "/Msg"));
        CloseDialog();

        GameObject.Find(Cdk + "/CdkInput").GetComponent<UIInput>().value = "NOSUCHCODE";
        Click(Cdk + "/RewardBt");
        See("激活码无效", Dialog + "/Msg");
        CloseDialog();

        GameObject.Find(Cdk + "/CdkInput").GetComponent<UIInput>().value = "xingji2015";
        Click(Cdk + "/RewardBt");
        See("兑换成功，获得军费x100", Dialog + "/Msg");
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 600));
        CloseDialog();
        Click(Cdk + "/RewardBt");
        See("该激活码已经使用过了", Dialog + "/Msg");
        Player.Frames(30);
        Assert.Equal(600, UserData.Instance.Gold);
        CloseDialog();

        // Crystal, with no crystal store: the crystal is not full, so all of it comes.
        int mineral = UserData.Instance.Mineral;
        GameObject.Find(Cdk + "/CdkInput").GetComponent<UIInput>().value = "ZHIHUIGUAN";
        Click(Cdk + "/RewardBt");
        See("兑换成功，获得水晶x5000", Dialog + "/Msg");
        Assert.True(FramesUntil(() => UserData.Instance.Mineral == mineral + 5000));
    }

    // ---------------------------------------------------------------- events

    [Fact]
    public void TheFirstChargeOffersItsPrizeAndLeadsToTheCharge()
    {
        const string Panel = Stretch + "/FirstChargePanel";
        LogInToTheHomeBase();
        OpenActivity("9");
        Assert.Equal("军费", Text(Panel + "/Charge/PrizeList/Prize2/Name"));
        Assert.Equal("x 500", Text(Panel + "/Charge/PrizeList/Prize2/Num"));
        Assert.False(Shown(Panel + "/Charge/PrizeList/Prize3"));
        // No feedback before a charge.
        Assert.False(Shown(Panel + "/FeedBack"));
        Assert.Equal("立即充值", Text(Panel + "/Charge/FunctionBtn/Label"));
        Click(Panel + "/Charge/FunctionBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/VipPanel/Base/Right/PayParent/a001")));
        Assert.False(Sent("[2062,"));
    }

    [Fact]
    public void ChargeRewardsListTheirTiersAndRefuseOneNotReached()
    {
        const string Rows = Stretch + "/ChargeRewardsPanel/ContentLists/ScrollParent";
        LogInToTheHomeBase();
        OpenActivity("13");
        Assert.Equal("累计充值: [FF0000]0[-]军费", Text(Stretch + "/ChargeRewardsPanel/ChargeCount/Count"));
        Assert.Equal("累计充值\n60军费", Text(Rows + "/60/Title"));
        Assert.Equal("白色图纸x1", Text(Rows + "/60/Prize/Card/Reward"));
        Assert.Equal("军费x100", Text(Rows + "/60/Prize/Gold/Reward"));
        Assert.Equal("橙色图纸x1", Text(Rows + "/980/Prize/Card/Reward"));
        Click(Rows + "/60/PickBtn");
        Assert.Equal("充值数额不够，请充值!", Tip());
        Assert.False(Sent("[2081,"));
    }

    [Fact]
    public void TheSevenDayTargetsAreListedAndADayMetIsClaimed()
    {
        const string Days = Stretch + "/SevenDaysEvent/Days";
        LogInToTheHomeBase();
        OpenActivity("10");
        // Day 1: the home base of level 1 (met) and a sign-in (not yet); the days after are shut.
        See("1/2", Days + "/Day1/Progress");
        Assert.False(GameObject.Find(Days + "/Day1/PickBtn").GetComponent<BoxCollider>().enabled);
        Assert.Equal("未开启", Text(Days + "/Day2/Progress"));
        Click(Stretch + "/SevenDaysEvent/CloseBtn");

        OpenActivity("2");
        Click(Sign + "/Grid/1");
        CloseDialog();
        Click(Sign + "/CloseBt");
        OpenActivity("10");
        See("2/2", Days + "/Day1/Progress");
        Click(Days + "/Day1/PickBtn");
        Assert.True(FramesUntil(() => Text(Days + "/Day1/PickBtn/Label") == "已领取"));
        See("恭喜你获得[00ff00]军费x100[-]", TipLabel);
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 600));
    }

    [Fact]
    public void TheMonthCardsDailyPickIsRefusedWithoutACard()
    {
        const string Panel = Stretch + "/MonthCardPanel";
        LogInToTheHomeBase();
        OpenActivity("14");
        Assert.Equal("未购买月卡", Text(Panel + "/RemainDays"));
        // The pick takes no tap, and the code's own check refuses it too.
        Assert.False(GameObject.Find(Panel + "/PickBtn").GetComponent<BoxCollider>().enabled);
        Click(Panel + "/PickBtn");
        MonthCard.OnPickBtnClicked(null);
        Player.Frames(30);
        Assert.False(Sent("c2s: [2,[2071,"));
        Click(Panel + "/BuyBtn");
        Assert.True(FramesUntil(() => Shown(Stretch + "/VipPanel/Base/Right/PayParent/a001")));
    }

    [Fact]
    public void TheFundListsItsItemsAndIsRefusedBelowItsVipLevel()
    {
        const string Panel = Stretch + "/StarcraftFundPanel";
        LogInToTheHomeBase();
        OpenActivity("12");
        Assert.True(FramesUntil(() => !Shown(Panel + "/ContentLists/LoadingHint")));
        Assert.Equal("需达到VIP等级2才能购买", Text(Panel + "/Labels/VipTips"));
        Assert.Equal("2", Text(Panel + "/ContentLists/ScrollParent/Starcraft Fund Item 0/Level"));
        Assert.Equal("300", Text(Panel + "/ContentLists/ScrollParent/Starcraft Fund Item 0/Fund"));
        Click(Panel + "/Buttons/PurchaseFund");
        Assert.Equal("需达到VIP等级2才能购买", Tip());
        Click(Panel + "/ContentLists/ScrollParent/Starcraft Fund Item 0/GetBtn");
        Assert.Equal("需先购买星际基金", Tip());
        Assert.False(Sent("[2105,"));
        Assert.Equal(500, UserData.Instance.Gold);
    }

    [Fact]
    public void AGoldenCompassSpinPaysGoldForGasAndAGift()
    {
        const string Panel = Stretch + "/GoldenCompassPanel";
        LogInToTheHomeBase();
        OpenActivity("4");
        Assert.Equal("花费[ff0000]10[-]军费\n获得[00ff00]100[-]天然气+赠送礼品", Text(Panel + "/BuyCost"));
        Assert.Equal(LoginRewardDataInfo.GetRewardTipsById(GameObject.Find(Panel + "/Compass/0").GetComponent<GoldenCompassItem>().rewardId),
            Text(Panel + "/Compass/0/Title"));
        // The gas store is full: no room for the gas of a draw.
        Click(Panel + "/BuyBt");
        Assert.Equal("您的[FF0000]天然气仓库[-]已达上限,无法继续购买！", Tip());
        Click(Panel + "/CloseBt");

        // A crystal store built for 200 gas makes room.
        Click(InfoPanel + "/CreateBtn");
        Click(Stretch + "/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1003/GetBtn");
        Click(Stretch + "/BuildingHud/Create");
        Assert.True(FramesUntil(() => UserData.Instance.GetGas() == 4800));
        OpenActivity("4");
        Click(Panel + "/BuyBt");
        Assert.Equal("确定购买？", Text(Dialog + "/Msg"));
        CloseDialog();
        // The wheel turns, then stops on the slot of the reward drawn.
        Assert.True(FramesUntil(() => Shown(Dialog) && Text(Dialog + "/Title") == "成功提示", 1500));
        int drawn = GoldenCompass.rewardId;
        Assert.Equal("获得[00ff00]100[-]天然气\n恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(drawn) + "[-]", Text(Dialog + "/Msg"));
        Transform lit = null;
        foreach (Transform slot in GameObject.Find(Panel + "/Compass").transform)
            if (slot.Find("Flag").gameObject.activeSelf)
                lit = slot;
        Assert.Equal(drawn, lit.GetComponent<GoldenCompassItem>().rewardId);
        Click(Dialog + "/BtCancel");
        // 10 gold paid (the one gold reward of the stage gives 100 back).
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 490 + (drawn == 253 ? 100 : 0)));
        Assert.Equal(MonthSpan() + "\n再买[FF0000]9[-]次可获得[FFFF15]超级奖励[-]", Text(Panel + "/SuperReward/SuperRewardLabel"));
    }

    static string MonthSpan()
    {
        DateTime now = DateTime.Now;
        return string.Format("{0}月1日~{0}月{1}日", now.Month, DateTime.DaysInMonth(now.Year, now.Month));
    }

    [Fact]
    public void TheDiscountDrawnIsBoughtOnceADay()
    {
        const string Panel = Stretch + "/DiscountSalePanel";
        LogInToTheHomeBase();
        OpenActivity("5");
        Assert.Equal("0/10", Text(Panel + "/Bottom/CurNum"));
        Click(Panel + "/Bottom/PickBtn");
        Assert.Equal("当前不能领取，请继续购买！!", Tip());

        // The draw rolls until it is stopped, once the server's discount came.
        Click(Panel + "/DrawDiscount/DrawBtn");
        Assert.Equal("停止", Text(Panel + "/DrawDiscount/DrawBtn/Label"));
        Assert.True(Sent("[1075,"));
        Click(Panel + "/DrawDiscount/DrawBtn");
        // The draw stops on the discount drawn and gives way to the day's package at it.
        Assert.False(Shown(Panel + "/DrawDiscount"));
        string label = Text(Panel + "/BuyGoods/CurDiscount");
        int tenths = int.Parse(label.Substring(5, 1));
        Assert.Equal(string.Format("恭喜你抽到{0}折！", tenths), label);
        Assert.Equal(string.Format("抽到{0}折！", tenths), GameObject.Find(Panel).transform.Find("DrawDiscount/DrawBtn/Label").GetComponent<UILabel>().text);
        Assert.Equal("168", Text(Panel + "/BuyGoods/Marks/PrePrice"));
        int price = 168 * tenths / 10;
        Assert.Equal(price.ToString(), Text(Panel + "/BuyGoods/Marks/NowPrice"));

        Click(Panel + "/BuyGoods/BuyBtn");
        See("购买特购商品成功！!", TipLabel);
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 500 - price));
        See("1/10", Panel + "/Bottom/CurNum");
        Click(Panel + "/BuyGoods/BuyBtn");
        Assert.Equal("您今天已经购买了特购礼包，请明天再来！!", Tip());
        Player.Frames(30);
        Assert.Equal(500 - price, UserData.Instance.Gold);
    }

    /// <summary>A round of the money plane played to its drop; the drop.</summary>
    int PlayThePlane(int round)
    {
        const string Panel = Stretch + "/PlaneOfMoney";
        Click(Panel + "/BuyBtn");
        Assert.True(FramesUntil(() => Shown(Dialog) && Text(Dialog + "/Msg").StartsWith("恭喜您投资"), 1500));
        string msg = Text(Dialog + "/Msg");
        CloseDialog();
        return int.Parse(msg.Substring(msg.LastIndexOf("[FF0000]") + 8).Split('[')[0]);
    }

    [Fact]
    public void TheMoneyPlaneTakesItsGoldAndDropsMore()
    {
        const string Panel = Stretch + "/PlaneOfMoney";
        LogInToTheHomeBase();
        OpenActivity("21");
        Assert.Equal("本次投资:[FF0000]38[-]军费，预期利润[FF0000]53[-]至[FF0000]78[-]军费", Text(Panel + "/NeedMoney"));
        Assert.Equal("还能投资8次", Text(Panel + "/Infos/LeftTimes"));
        Click(Panel + "/BuyBtn");
        // While the drop rolls (the price hidden), a second buy is refused.
        Assert.True(FramesUntil(() => !Shown(Panel + "/NeedMoney")));
        Click(Panel + "/BuyBtn");
        Assert.Equal(" 土豪舰队正在努力运转中", Tip());
        Assert.True(FramesUntil(() => Shown(Dialog) && Text(Dialog + "/Msg").StartsWith("恭喜您投资"), 1500));
        string msg = Text(Dialog + "/Msg");
        int drop = int.Parse(msg.Substring(msg.LastIndexOf("[FF0000]") + 8).Split('[')[0]);
        Assert.InRange(drop, 53, 78);
        Assert.Equal(string.Format("恭喜您投资[FF0000]38[-]军费，土豪舰队掉落了[FF0000]{0}[-]军费给您", drop), msg);
        CloseDialog();
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 500 - 38 + drop));
        See("还能投资7次", Panel + "/Infos/LeftTimes");
        Assert.Equal(1, Count("[1085,"));
    }

    [Fact]
    public void TheSingleDayRewardIsRefusedBeforeItsLevelAndClaimedOnceReached()
    {
        const string Panel = Stretch + "/SingleDayConsume";
        LogInToTheHomeBase();
        OpenActivity("24");
        Assert.Equal("今日24:00前再使用[FF0000]100[-]军费,可获得[FF0000]3[-]次翻牌机会", Text(Panel + "/NeedMoney"));
        Click(Panel + "/Cards/Card_0");
        Assert.Equal("您今日还未使用足够军费哦", Text(Dialog + "/Msg"));
        Click(Dialog + "/BtCancel");
        Click(Panel + "/CloseBtn");

        // Two rounds of the money plane spend 38 and 98 gold.
        OpenActivity("21");
        PlayThePlane(1);
        PlayThePlane(2);
        Click(Stretch + "/PlaneOfMoney/CloseBtn");
        OpenActivity("24");
        See("136/30000", Panel + "/TotalCount");
        Assert.True(Shown(Panel + "/ConsumeLevelList/Item_0/Full"));
        Assert.Equal("您有[FF0000]1[-]轮翻牌机会\n连续点击翻开3张牌获得大奖", Text(Panel + "/NeedMoney"));
        foreach (int card in new[] { 0, 4, 8 })
            UICamera.Click(GameObject.Find(Panel + "/Cards/Card_" + card));
        // A fourth card touched as the cards turn asks for nothing more (counted at the end).
        UICamera.Click(GameObject.Find(Panel + "/Cards/Card_2"));
        Assert.True(FramesUntil(() => Sent("[2107,[1,")));
        Assert.True(FramesUntil(() => Shown(Dialog) && Text(Dialog + "/Msg").StartsWith("恭喜您获得[ffd200]"), 600));
        string got = Text(Dialog + "/Msg");
        foreach (int card in new[] { 0, 4, 8 })
            Assert.Contains(Text(Panel + "/Cards/Card_" + card + "/name"), got);
        CloseDialog();
        // The next level is 1000 gold away; the countdown ends the round, and the cards are shut.
        See("今日24:00前再使用[FF0000]864[-]军费,可获得[FF0000]3[-]次翻牌机会", Panel + "/NeedMoney");
        Assert.True(FramesUntil(() => Shown(Panel + "/CountDown")));
        Assert.True(FramesUntil(() => !Shown(Panel + "/CountDown"), 900));
        Click(Panel + "/Cards/Card_1");
        Assert.Equal("您今日还未使用足够军费哦", Text(Dialog + "/Msg"));
        Assert.Equal(1, Count("[2111,"));
    }
}

/// <summary>The rules of the activity list's own code that the jobs rest on.</summary>
public class ActivityRuleTests : IDisposable
{
    public ActivityRuleTests()
    {
        Player.Reset();
        LoginActivity.activityBeans.Clear();
    }

    public void Dispose()
    {
        LoginActivity.activityBeans.Clear();
        Player.Reset();
    }

    static LoginActivityBean Bean(string id, int status, long start)
    {
        LoginActivityBean bean = new LoginActivityBean();
        bean.setData(id, new Dictionary<string, object>
        {
            { "sort", 1 }, { "status", status }, { "destroy_time", start + 86400 }, { "start_time", start }, { "create_time", start },
            { "end_time", start + 86400 }, { "top", 0 }, { "name", "活动" }, { "desc", string.Empty },
            { "channel_type", new List<object>() }, { "member", new List<object>() }, { "data", new Dictionary<string, object>() },
            { "icon", string.Empty }, { "image", string.Empty }, { "show", 1 }, { "new", 0 },
        });
        return bean;
    }

    [Fact]
    public void AnActivityOpensOnlyWhenShownAndStarted()
    {
        long now = UtilMath.UnixTimeStempNow();
        // Status 1 is closed for a while, whatever its times; 2 (and 0) are shown.
        Assert.False(Bean("9", 1, now - 60).isCanOpen());
        Assert.True(Bean("9", 2, now - 60).isCanOpen());
        Assert.True(Bean("9", 0, now - 60).isCanOpen());
        Assert.False(Bean("9", 2, now + 3600).isCanOpen());
    }

    [Fact]
    public void AnActivityNotStartedTellsTheTimeLeftAndOpensNothing()
    {
        new GameObject("TopUIRoot");
        TimeManager.SetServerTime(100000);
        LoginActivity.activityBeans["5"] = Bean("5", 2, 100000 + 2 * 3600 + 30 * 60);

        LoginActivity.DispatchActivityEvent("5", null);
        Player.Frame();
        Assert.Equal("活动尚未开启，还需2小时30分钟", GameObject.Find("/TopUIRoot/TinyTip/Label").GetComponent<UILabel>().text);
        Assert.Null(GameObject.Find("/UIRoot"));
    }

    [Fact]
    public void TheLotteryBadgeShowsTheDrawsLeftUntilTheDrawIsTaken()
    {
        LoginReward.AnalyzeLoginRewardS2CData(new Dictionary<string, object> { { "status", 0 }, { "cnt", 2 } });
        Assert.Equal(2, LoginReward.NewCount);
        Assert.Equal(2, LoginReward.cntCount);
        // Drawn and not taken: one thing to do.
        LoginReward.AnalyzeLoginRewardS2CData(new Dictionary<string, object> { { "status", 1 }, { "cnt", 0 } });
        Assert.Equal(1, LoginReward.NewCount);
        // Taken: nothing, whatever count is left.
        LoginReward.AnalyzeLoginRewardS2CData(new Dictionary<string, object> { { "status", 2 }, { "cnt", 3 } });
        Assert.Equal(0, LoginReward.NewCount);
        LoginReward.AnalyzeLoginRewardS2CData(new Dictionary<string, object> { { "status", 0 }, { "cnt", 0 } });
        Assert.Equal(0, LoginReward.NewCount);
    }
}
