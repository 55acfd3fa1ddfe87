// Purchases started from the game's own pay code, answered by the platform billing stand-in.
using System.Reflection;
using UnityEngine;

public class PlatformTests
{
    /// <summary>
    /// A scene with the modules a click sounds through and the dialog root, then the VIP panel's click handler for a charge item (the
    /// panel registers it on each item), which asks for confirmation in a dialog.
    /// </summary>
    static void ClickVipChargeItem(string goodId)
    {
        Player.Reset();
        new GameObject("AssetManager").AddComponent<AssetManager>();
        new GameObject("TimeManager").AddComponent<TimeManager>();
        new GameObject("AudioManager").AddComponent<AudioManager>();
        Transform parent = null;
        foreach (string name in UIAlertDialog.PATH_ALERT_STRETCH_PANEL.Trim('/').Split('/'))
        {
            Transform t = new GameObject(name).transform;
            t.parent = parent;
            parent = t;
        }
        typeof(VipCtrl).GetMethod("BuyRmbGood", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { goodId });
    }

    static object RechargeAmount()
    {
        return typeof(VipCtrl).GetField("rechargeAmount", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    [Fact]
    public void ConfirmedVipChargeEndsUnpaidAndCreditsNothing()
    {
        ClickVipChargeItem("a003");
        int level = VipCtrl.vipLevel;
        object recharge = RechargeAmount();

        UICamera.Click(AlertDialog.ConfirmButton.gameObject);
        Player.Frames(90);

        Assert.Equal("a003", ThirdPlatformPay.GoodId);
        Assert.False(ThirdPlatformPay.Paid);
        Assert.Equal(level, VipCtrl.vipLevel);
        Assert.Equal(recharge, RechargeAmount());
    }

    [Fact]
    public void CancelledVipChargeStartsNoPayment()
    {
        ClickVipChargeItem("a001");
        UICamera.Click(AlertDialog.ConfirmButton.gameObject);
        ClickVipChargeItem("a006");

        UICamera.Click(AlertDialog.CancelButton.gameObject);

        Assert.Equal("a001", ThirdPlatformPay.GoodId);
    }
}
