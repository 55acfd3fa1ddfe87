// Stands in for UCGameSdk, the C# bridge to the UC channel's game SDK (init, orientation,
// floating button, network check, local notices, app install, sign-in and payment). There is no
// SDK behind it: each call keeps only what was asked, as state, and shows or sends nothing; the
// sign-in, user centre, exit and pay calls are handed on to the store SDK stand-in (StoreSdk),
// which answers them.
using System.Collections.Generic;
using System.Net.NetworkInformation;
using UnityEngine;

public static class UCGameSdk
{
    public class Notice
    {
        public int AfterSeconds;
        public string Text;
        public string Title;
        public string Extra;
    }

    public static bool Inited { get; private set; }
    public static int GameId { get; private set; }
    public static int ServerId { get; private set; }
    public static int Orientation { get; private set; }
    public static bool FloatButtonShown { get; private set; }
    public static float FloatButtonX { get; private set; }
    public static float FloatButtonY { get; private set; }
    public static bool Connected { get; private set; }
    public static string InstallAppPath { get; private set; }

    /// <summary>Scheduled local notices by id.</summary>
    public static readonly Dictionary<string, Notice> Notices = new Dictionary<string, Notice>();

    public static void initSDK(bool debugMode, int logLevel, int cpid, int gameid, int serverid,
        string servername, bool enablePayHistory, bool enableLogout)
    {
        Inited = true;
        GameId = gameid;
        ServerId = serverid;
        Debug.Log("UC SDK init: cpid " + cpid + " game " + gameid + " server " + serverid + " " + servername);
    }

    public static void setOrientation(int orientation)
    {
        Orientation = orientation;
    }

    public static void showFloatButton(float x, float y, bool show)
    {
        FloatButtonX = x;
        FloatButtonY = y;
        FloatButtonShown = show;
    }

    /// <summary>After a UC sign-in the floating button is shown, where it last was.</summary>
    public static void OnUCLoginSuccessDo()
    {
        FloatButtonShown = true;
    }

    public static void CallCheckConnect()
    {
        Connected = NetworkInterface.GetIsNetworkAvailable();
        Debug.Log("UC SDK network: " + (Connected ? "connected" : "not connected"));
    }

    public static void CallSendNotice(int timeSpan, string noticeText, string titleText, int noticeId, string other)
    {
        Notices[noticeId.ToString()] = new Notice { AfterSeconds = timeSpan, Text = noticeText, Title = titleText, Extra = other };
    }

    public static void CallCancelNotice(string noticeId)
    {
        Notices.Remove(noticeId);
    }

    public static void login()
    {
        StoreSdk.Login();
    }

    public static void logout()
    {
        StoreSdk.Logout();
    }

    public static void enterUserCenter()
    {
        StoreSdk.UserCenter();
    }

    public static void exitSDK()
    {
        StoreSdk.Exit();
    }

    public static void pay(string orderData)
    {
        StoreSdk.Pay(orderData);
    }

    /// <summary>A desktop cannot install a package: the path asked for is kept.</summary>
    public static void CallInstallApp(string appPath)
    {
        InstallAppPath = appPath;
        Debug.Log("UC SDK install: " + appPath);
    }
}
