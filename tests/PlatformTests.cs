// Purchases and sign-ins started from the game's own code, answered by the platform SDK stand-ins.
using System;
using System.Reflection;
using UnityEngine;

public class PlatformTests
{
    /// <summary>A scene with the modules that clicks, dialogs and the loading panel use, and the top UI root.</summary>
    static void Scene()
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
    }

    /// <summary>
    /// The VIP panel's click handler for a charge item (the panel registers it on each item),
    /// which asks for confirmation in a dialog.
    /// </summary>
    static void ClickVipChargeItem(string goodId)
    {
        Scene();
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

    /// <summary>The login button on an SDK channel, with the Login module in the scene.</summary>
    static void ClickSdkLogin(string account)
    {
        Scene();
        new GameObject("Login").AddComponent<Login>();
        Login.state = Login.LoginState.NotVerify;
        Environment.SetEnvironmentVariable("PLATFORM_ACCOUNT", account);
        try
        {
            Login.OnLoginBtClick();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PLATFORM_ACCOUNT", null);
        }
    }

    [Fact]
    public void SdkSignInGoesOnToTheThirdPlatformCheck()
    {
        ClickSdkLogin("tester");

        Assert.Equal(Login.LoginState.WaitVerify, Login.state);
    }

    [Fact]
    public void FailedSdkSignInOffersToSignInAgain()
    {
        ClickSdkLogin("");

        Assert.Equal(Login.LoginState.NotVerify, Login.state);
        Assert.Equal("登陆失败！", UIManager.GetUITransformForAnyRoot(UIAlertDialog.PATH_ALERTDIALOG_MSG).GetComponent<UILabel>().text);
    }

    [Fact]
    public void BackKeyGoesThroughTheSdkToTheGamesQuitDialog()
    {
        Player.Reset();
        BootScene.Build();
        Player.Frames(2);
        Main.IsQuitDialogOpening = false;
        Input.SetKeyDown(KeyCode.Escape);
        Player.Frame();
        Assert.True(Main.IsQuitDialogOpening);
    }
}
