// The start's server side as the player meets it: the update that the version check offers,
// downloaded in ranges by FileDownloader; a second server chosen from the server list; trained
// soldiers that stand in the base and let the fight button through.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static ClientPlay;

public class StartServerTests : ClientAgainstServer
{
    const string TopStretch = "/TopUIRoot/Camera/Stretch/StretchPanel";

    [Fact]
    public void TheOfferedUpdateIsDownloadedInRangesIntoTheNewPackage()
    {
        server.ClientVersionCode = Config.versionCode + 1;
        List<string> ranges = new List<string>();
        server.Log = line =>
        {
            int at = line.IndexOf("Range: ", StringComparison.Ordinal);
            if (line.StartsWith("http: GET /download/") && at > 0)
                lock (ranges)
                    ranges.Add(line.Substring(at + 7));
        };
        string package = Path.Combine(Application.persistentDataPath, string.Format("sc_{0}.apk", server.ClientVersionCode));
        try
        {
            Click(TopStretch + "/AlertDialog/Main/Content/BtSure");
            Assert.True(FramesUntil(() => File.Exists(package) && new FileInfo(package).Length == Downloads.PackageSize
                && GameObject.Find("/Main/CheckVersion").GetComponent<FileDownloader>() == null));

            // The length first, then the package in ranges of 8 MiB, each written in its place.
            Assert.Equal(new[] { "bytes=0-1", "bytes=0-8388607", "bytes=8388608-9437183" }, ranges.ToArray());
            byte[] bytes = File.ReadAllBytes(package);
            int wrong = -1;
            for (int i = 0; i < bytes.Length && wrong < 0; i++)
                if (bytes[i] != Downloads.PackageByte(i))
                    wrong = i;
            Assert.Equal(-1, wrong);
            Player.Frames(30);
            Assert.Null(GameObject.Find(TopStretch + "/LoadingPanel"));
            Assert.Null(GameObject.Find("/Main/Login"));
        }
        finally
        {
            File.Delete(package);
        }
    }

    [Fact]
    public void AnotherServerChosenFromTheListIsTheOneEntered()
    {
        Click(Stretch + "/LoginPanel/SDKLoginCtrl/LoginBt");
        Click(TopStretch + "/ServerListPanel/Default/OpenChooseBtn");
        Assert.Equal("星际3 新服", Text(TopStretch + "/ServerListPanel/Choose/Recent/ServerBtn/Label"));

        Click(TopStretch + "/ServerListPanel/Choose/Other/Servers/Server_2");
        Assert.Equal("星际3 二区 火爆", Text(TopStretch + "/ServerListPanel/Default/DefServer/Label"));
        Click(TopStretch + "/ServerListPanel/Default/BeginGameBtn");
        Assert.True(FramesUntil(() => GameObject.Find(InfoPanel) != null && GameObject.Find(TopStretch + "/LoadingPanel") == null));
        Assert.Equal(2, LoginedServerInfo.serverId);
        Assert.Equal("星际3 二区", LoginedServerInfo.serverName);
        Assert.Equal("http://127.0.0.1:" + server.Port, LoginedServerInfo.replayURL);
    }

    /// <summary>A chosen server whose name does not resolve, then a server list that does not
    /// come: each ends in the login's error dialog, whose first button logs in again.</summary>
    [Fact]
    public void AServerNameThatDoesNotResolveAndAServerListThatFailsEndInTheErrorDialog()
    {
        const string Dialog = TopStretch + "/AlertDialog/Main/Content";
        string listURL = Config.serverListURL;
        try
        {
            Click(Stretch + "/LoginPanel/SDKLoginCtrl/LoginBt");
            Assert.True(FramesUntil(() => Shown(TopStretch + "/ServerListPanel/Default/BeginGameBtn")));
            // As the list's begin button hands on a server, here one under a name that no DNS knows.
            Login.OnChooseServer(1, "nowhere.invalid", server.Port);
            Assert.True(FramesUntil(() => Text(Dialog + "/Msg") == "暂时无法连接服务器"));

            Config.serverListURL = "http://127.0.0.1:1/api/v1/c/get_server_list/";
            Click(Dialog + "/BtSure");
            Assert.True(FramesUntil(() => Text(Dialog + "/Msg") == "获取服务器列表异常"));

            Config.serverListURL = listURL;
            Click(Dialog + "/BtSure");
            Assert.True(FramesUntil(() => Shown(TopStretch + "/ServerListPanel/Default/BeginGameBtn")));
        }
        finally
        {
            Config.serverListURL = listURL;
        }
    }

    [Fact]
    public void TrainedSoldiersStandInTheBaseAndTheFightButtonOpensTheStages()
    {
        LogInToTheHomeBase();

        // No soldiers and no barracks: the fight is refused.
        Click(InfoPanel + "/FightBtn");
        Assert.Equal("请建造兵营！", TipText());
        Assert.Null(GameObject.Find(Stretch + "/FightChoose"));

        // A barracks built and five soldiers trained there, finished at once, through the calls
        // the building and training screens send.
        TcpRpc.Call(1004, new List<object> { "b1007", 30, 20, 0 });
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1007")));
        string barracks = CityBuildingCtrl.Instance.TypedBuildings["b1007"][0].Uid;
        TcpRpc.Call(1007, new List<object> { barracks });
        Assert.True(FramesUntil(() => CityBuildingCtrl.Instance.TypedBuildings["b1007"][0].Level >= 1));
        TcpRpc.Call(1012, new List<object> { barracks, "s001", 5 });
        TcpRpc.Call(1014, new List<object> { barracks });

        // They stand in front of the barracks (30,20, three cells wide), in a row (spread a little
        // as they settle).
        Assert.True(FramesUntil(() => MassPointCtrl.soldierTable.Count == 5));
        Assert.Equal(5, SoldierUtil.soldierMap.Count);
        Soldier first = MassPointCtrl.soldierTable["s001-1"];
        Assert.Equal("s001", first.Type);
        Assert.True(Vector3.Distance(new Vector3(29.5f, 0f, 19f), first.transform.position) < 0.5f);

        Click(InfoPanel + "/FightBtn");
        Assert.NotNull(GameObject.Find(Stretch + "/FightChoose/main/fb"));
    }
}
