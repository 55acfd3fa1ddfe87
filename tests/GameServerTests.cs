using System;
using System.Threading;
using UnityEngine;

public class GameServerTests
{
    const string SdkLoginButton = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/SDKLoginCtrl/LoginBt";
    const string BeginGameButton = "/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Default/BeginGameBtn";

    /// <summary>Runs frames (the network is real, so with short sleeps) until the condition holds.</summary>
    static bool FramesUntil(Func<bool> condition, int seconds = 30)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (DateTime.UtcNow < end)
        {
            if (condition())
                return true;
            Player.Frame();
            Thread.Sleep(2);
        }
        return condition();
    }

    static void Click(string path)
    {
        Assert.True(FramesUntil(() => GameObject.Find(path) != null), "nothing at " + path);
        UICamera.Click(GameObject.Find(path));
    }

    /// <summary>Boots the client as the host does, against a server of its own, and signs in
    /// through the login panel and the server list.</summary>
    static GameServer BootAndLogIn()
    {
        GameServer server = new GameServer();
        server.Start(0);
        Program.PointConfigAtGameServer("127.0.0.1:" + server.Port);
        Player.Reset();
        BootScene.Build();
        Click(SdkLoginButton);
        Click(BeginGameButton);
        return server;
    }

    [Fact]
    public void ClientPassesTheVersionCheckLogsInAndReachesTheHomeBase()
    {
        GameServer server = BootAndLogIn();
        try
        {
            Assert.True(FramesUntil(() => UserData.Instance != null && CityBuildingCtrl.GetCurrentBuildingAmount() == 1));
            Assert.Equal(5000, UserData.Instance.Mineral);
            Assert.Equal(500, UserData.Instance.Gold);
            Assert.Equal(2, UserData.Instance.ProductTotalList);
            Assert.Equal(1, CityBuildingCtrl.GetHomeLevel());
            Assert.NotNull(UIManager.GetUITransform(UIMainInfo.PATH_MAIN_INFO_PANEL));
        }
        finally
        {
            server.Stop();
        }
    }
}
