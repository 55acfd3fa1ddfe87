// Sign-in and the back key started from the game's own code (ThirdPlatformLogin), answered by the
// store SDK stand-in; the payments are in ShopTests, against the game server.
using System;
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

        Assert.Equal("tester", StoreSdk.Account);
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
