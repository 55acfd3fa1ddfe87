// The cash shop and the VIP panel as a new player meets them (500 gold, VIP 0, nothing paid): a
// charge through the game's own platform bridge (an order code from the server, the store's pay
// window, closed unpaid), the goods sold for gold tab by tab with the mistakes that the shop's
// checks refuse, and the VIP panel's levels, privileges and gifts.
using System;
using System.Collections.Generic;
using UnityEngine;
using static ClientPlay;

public class ShopTests : ClientAgainstServer
{
    const string Shop = Stretch + "/CashShopPanel/MidPart";
    const string Rows = Shop + "/ContentLists/ScrollParent";
    const string LoadingHint = Shop + "/ContentLists/LoadingHint";
    const string Dialog = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";
    const string Vip = Stretch + "/VipPanel";

    /// <summary>What the server sent and got, a line each.</summary>
    readonly List<string> traffic = new List<string>();

    public ShopTests()
    {
        server.Log = line => { lock (traffic) traffic.Add(line); };
    }

    bool Sent(string fragment)
    {
        lock (traffic)
            return traffic.Exists(line => line.Contains(fragment));
    }

    static string Text(string path)
    {
        Assert.True(FramesUntil(() => GameObject.Find(path) != null), "nothing at " + path);
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    static string Tip()
    {
        return Text("/TopUIRoot/TinyTip/Label");
    }

    /// <summary>The home base's shop button, which opens the shop on its time-limited tab.</summary>
    static void OpenTheShop()
    {
        Click(InfoPanel + "/ShopBtn");
        Assert.True(FramesUntil(() => Shown(Rows + "/g4001/Front/GetBtn")));
    }

    /// <summary>A good's buy button, then the dialog's first button.</summary>
    static void BuyAndConfirm(string goodId, string expectedQuestion)
    {
        Click(Rows + "/" + goodId + "/Front/GetBtn");
        Assert.Equal(expectedQuestion, Text(Dialog + "/Msg"));
        Click(Dialog + "/BtSure");
    }

    [Fact]
    public void ACashShopChargeEndsUnpaidAndLeavesTheShopUsable()
    {
        LogInToTheHomeBase();
        OpenTheShop();
        Click(Shop + "/ArmyFeeBtn");
        Click(Rows + "/a003/Front/GetBtn");
        Assert.Equal("确定购买[FF0000]1000军费[-]?", Text(Dialog + "/Msg"));

        // The charge asks the server for an order code and shows the loading hint, which keeps
        // the shop open, until the store's pay window for that order has closed.
        UICamera.Click(GameObject.Find(Dialog + "/BtSure"));
        Assert.True(Shown(LoadingHint));
        Assert.True(FramesUntil(() => !Shown(LoadingHint)));
        Assert.True(Sent("[1055,[\"a003\"]]"));
        Assert.Contains("\"good_id\":\"a003\"", StoreSdk.LastPayData);
        Assert.True(Sent("[1049,[\"" + OrderCode() + "\",\"a003\"]"));

        // Nothing was paid, so nothing is credited; the shop goes on and closes.
        Player.Frames(60);
        Assert.Equal(500, UserData.Instance.Gold);
        Assert.Equal("500", Text(Shop + "/UserRes/Gold/Num"));
        Click(Shop + "/ResBtn");
        Assert.True(FramesUntil(() => Shown(Rows + "/g2001")));
        Click(Shop + "/CloseBtn");
        Assert.True(FramesUntil(() => !Shown(Stretch + "/CashShopPanel")));
    }

    static string OrderCode()
    {
        Dictionary<string, object> order = MiniJSON.Json.Deserialize(StoreSdk.LastPayData) as Dictionary<string, object>;
        return (string)order["order_code"];
    }

    [Fact]
    public void TheCashShopSellsEachKindOfGoodAndRefusesWhatItsChecksCatch()
    {
        LogInToTheHomeBase();
        // A crystal store built for 200 gas leaves room in the gas store (none yet for crystal).
        Click(InfoPanel + "/CreateBtn");
        Click(Stretch + "/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1003/GetBtn");
        Click(Stretch + "/BuildingHud/Create");
        Assert.True(FramesUntil(() => UserData.Instance.GetGas() == 4800));
        OpenTheShop();

        // A time-limited good: its crystal goes past the storage, of which the shop warns; bought
        // once a day.
        BuyAndConfirm("g4001", "您的晶体仓库不足,有可能[FF0000]无法[-]获得资源!");
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 480));
        Assert.Equal("购买成功！\n获得水晶x5000", Tip());
        Assert.Equal(5000, UserData.Instance.GetMineral());
        Assert.True(FramesUntil(() => Text(Rows + "/g4001/Front/Tip") == "[FF981A]已达购买上限![-]"));
        Click(Rows + "/g4001/Front/GetBtn");
        Assert.Equal("已达购买上限!", Tip());

        // Resources: a refill is priced from the free storage, and refused where there is none.
        Click(Shop + "/ResBtn");
        Assert.Equal("[FF981A]水晶仓库容量不足![-]", Text(Rows + "/g2001/Front/Tip"));
        Click(Rows + "/g2001/Front/GetBtn");
        Assert.Equal("水晶仓库容量不足!", Tip());
        Assert.Equal("[00FF00]1[-]", Text(Rows + "/g2003/Front/Cost"));
        Assert.Equal("[00FF00]20[-]", Text(Rows + "/g2003/Front/Mark/Num"));
        BuyAndConfirm("g2004", "确定购买花费[FF0000]2[-]军费购买[FF0000]200天然气[-]?");
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 478));
        Assert.Equal(5000, UserData.Instance.GetGas());
        Assert.True(FramesUntil(() => Text(Rows + "/g2004/Front/Tip") == "[FF981A]天然气仓库容量不足![-]"));

        // Protection: bought, then cooling down.
        Click(Shop + "/ProtectBtn");
        BuyAndConfirm("g3001", "确定购买花费[FF0000]100[-]军费购买[FF0000]1天保护[-]?");
        Assert.True(FramesUntil(() => UserData.Instance.Gold == 378));
        Assert.True(FramesUntil(() => Text(Rows + "/g3001/Front/Tip").StartsWith("[FF981A]冷却时间[-]: ")));
        Click(Rows + "/g3001/Front/GetBtn");
        Assert.Equal("正在冷却!", Tip());

        // Too little gold for the next: the way to charge is the VIP panel.
        Click(Rows + "/g3002/Front/GetBtn");
        Assert.Equal("军费不足!", Text(Dialog + "/Title"));
        Click(Dialog + "/BtSure");
        Assert.True(FramesUntil(() => Shown(Vip + "/Base/Right/PayParent/a001")));
        Assert.False(Shown(Stretch + "/CashShopPanel"));
    }

    [Fact]
    public void CancellingAChargeAsksForNoOrder()
    {
        LogInToTheHomeBase();
        OpenTheShop();
        Click(Shop + "/ArmyFeeBtn");
        Click(Rows + "/a001/Front/GetBtn");
        Click(Dialog + "/BtCancel");
        Player.Frames(60);

        Assert.False(Shown(LoadingHint));
        Assert.False(Sent("[1055,"));
    }

    [Fact]
    public void TheVipPanelShowsTheLevelItsPrivilegesAndGiftsAndChargesUnpaid()
    {
        LogInToTheHomeBase();
        // The first charge panel's charge button opens the VIP panel on its charge page: VIP 0 of
        // 3, 60 to pay for VIP 1, the six goods of the store.
        Click(InfoPanel + "/ChargeBtn");
        Click(Stretch + "/FirstChargePanel/Charge/FunctionBtn");
        Assert.Equal("当前等级：0/3", Text(Vip + "/Base/Left/CurLevel"));
        Assert.Equal("60", Text(Vip + "/Base/Left/PreHint/NeedNum"));
        Assert.Equal("1", Text(Vip + "/Base/Left/PreHint/NextLevel"));
        Assert.Equal("充值军费", Text(Vip + "/Base/Right/Title/Mark1"));
        Assert.Equal("10.00", Text(Vip + "/Base/Right/PayParent/a001/CostNum"));

        // A charge ends unpaid: the loading hint goes, the level stays.
        Click(Vip + "/Base/Right/PayParent/a001");
        Click(Dialog + "/BtSure");
        Assert.True(FramesUntil(() => Sent("[1049,") && !Shown(Vip + "/Base/Center/Loading")));
        Assert.Contains("\"good_id\":\"a001\"", StoreSdk.LastPayData);
        Assert.Equal(0, VipCtrl.vipLevel);

        // The privileges page by page, from the player's level up to the last.
        Click(Vip + "/Base/Left/LogicBtn01");
        Assert.Equal("0　独享特权", Text(Vip + "/Base/Right/Title/Mark1"));
        Assert.False(Shown(Vip + "/Base/Right/LeftPageBtn"));
        Click(Vip + "/Base/Right/RightPageBtn");
        Assert.Equal("1　独享特权", Text(Vip + "/Base/Right/Title/Mark1"));
        Assert.Equal("600", Text(Vip + "/Base/Right/VipDetail/SpeedCreate/Num"));
        Assert.Equal("1", Text(Vip + "/Base/Right/VipDetail/BuildList/Num"));
        Click(Vip + "/Base/Right/RightPageBtn");
        Click(Vip + "/Base/Right/RightPageBtn");
        Assert.Equal("3　独享特权", Text(Vip + "/Base/Right/Title/Mark1"));
        Assert.False(Shown(Vip + "/Base/Right/RightPageBtn"));

        // The gifts: the VIP 1 gift's content, and its purchase refused at VIP 0 (no VIP level
        // comes without a payment).
        Click(Vip + "/Base/Left/LogicBtn02");
        Assert.Equal("尊享礼包", Text(Vip + "/Base/Right/Title/Mark1"));
        Assert.Equal("200", Text(Vip + "/Base/Right/PayParent/g5001/CostNum"));
        Click(Vip + "/Base/Right/PayParent/g5001");
        Assert.False(Shown(Vip + "/Base"));
        Assert.Equal("1礼包", Text(Vip + "/GiftDetail/Title/Mark1"));
        Assert.Equal("橙色图纸", Text(Vip + "/GiftDetail/Prize/VipGiftItem0/Name"));
        Click(Vip + "/GiftDetail/BuyBtn");
        Assert.Equal("需要VIP[FF0000]1[-]级!", Tip());
        Player.Frames(60);
        Assert.Equal(500, UserData.Instance.Gold);
        // The VIP 2 gift's content.
        Click(Vip + "/GiftDetail/CloseBtn");
        Click(Vip + "/Base/Right/PayParent/g5002");
        Assert.Equal("2礼包", Text(Vip + "/GiftDetail/Title/Mark1"));
        Assert.Equal("紫色图纸", Text(Vip + "/GiftDetail/Prize/VipGiftItem0/Name"));
        Assert.Equal("x1", Text(Vip + "/GiftDetail/Prize/VipGiftItem0/Num"));
        Click(Vip + "/CloseBtn");
        Assert.False(Shown(Vip));
    }
}
