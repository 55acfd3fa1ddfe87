// Drives the client against a server on a real socket: frames with short sleeps until a condition
// holds, and taps on what the client shows.
using System;
using System.Threading;
using UnityEngine;

static class ClientPlay
{
    /// <summary>Runs frames (the network is real, so with short sleeps, longer while the client
    /// times a connection in game time) until the condition holds, at most maxFrames of them
    /// (counted in game time, not in wall-clock time, which a loaded machine stretches).</summary>
    public static bool FramesUntil(Func<bool> condition, int maxFrames = 6000, int sleepMs = 2)
    {
        for (int i = 0; !condition(); i++)
        {
            if (i >= maxFrames)
                return false;
            Player.Frame();
            Thread.Sleep(sleepMs);
        }
        return true;
    }

    /// <summary>Whether an active object stands at the path.</summary>
    public static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>The text of the label at the path; null when nothing active stands there.</summary>
    public static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    /// <summary>The tiny tip's text, shown or faded out; null before the first tip.</summary>
    public static string TipText()
    {
        Transform tip = UIManager.GetUITransformForAnyRoot("/TopUIRoot/TinyTip/Label");
        return tip == null ? null : tip.GetComponent<UILabel>().text;
    }

    /// <summary>Waits for the object at the path, then taps it.</summary>
    public static void Tap(string path)
    {
        Assert.True(FramesUntil(() => GameObject.Find(path) != null), "nothing at " + path);
        UICamera.Click(GameObject.Find(path));
    }
}

/// <summary>A test of the client against a game server of its own on a free port: the boot scene
/// as the host builds it, the login through the panels, and on leaving, the home base cleared as
/// the program does on return to login (the game keeps it in statics).</summary>
public abstract class ClientAgainstServer : IDisposable
{
    protected const string Stretch = "/UIRoot/Camera/Stretch/StretchPanel";
    protected const string InfoPanel = Stretch + "/InfoPanel";

    protected readonly GameServer server = new GameServer();

    protected ClientAgainstServer()
    {
        server.Start(0);
        Program.PointConfigAtGameServer("127.0.0.1:" + server.Port);
        Player.Reset();
        // A fresh program has no soldiers: tests that make soldiers by hand leave theirs registered.
        SoldierUtil.Init();
        // The main button's debounce keeps the time of its last press in a static, which outlives
        // the engine's clock that each test starts again: a press late in one test would drop the
        // presses early in the next.
        typeof(MainInfo).GetField("lastCallTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
        BootScene.Build();
    }

    public void Dispose()
    {
        server.Stop();
        // A test may end on a fight's result screen, whose way home clears the fight's buildings
        // and soldiers.
        FBManager.Clear();
        SoldierUtil.Init();
        Main.ClearSceneMain(true);
        Player.Reset();
    }

    /// <summary>The server's player of the nickname, for state that a test gives him as earlier play
    /// would have (merit, money paid, cards), which the server keeps out of the client's reach.</summary>
    protected object ServerPlayer(string nickname)
    {
        object accounts = typeof(GameServer).GetField("accounts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(server);
        foreach (object p in (System.Collections.IEnumerable)accounts.GetType().GetMethod("AllPlayers").Invoke(accounts, null))
            if ((string)p.GetType().GetField("Nickname").GetValue(p) == nickname)
                return p;
        return null;
    }

    protected void SetOnTheServer(string nickname, string field, object value)
    {
        object p = ServerPlayer(nickname);
        p.GetType().GetField(field).SetValue(p, value);
    }

    protected static void Click(string path)
    {
        ClientPlay.Tap(path);
        Player.Frames(30);
    }

    /// <summary>From a fight's result, once its replay is uploaded: the share, the way home, and the
    /// replay played to its end from the shared link in the world chat.</summary>
    protected static void ShareAndReplayFromTheChat(string outcome)
    {
        string result = Stretch + "/PvpBattleResult/Button/" + outcome;
        Assert.True(ClientPlay.FramesUntil(() => ClientPlay.Shown(result + "/Share/label") && ClientPlay.Text(result + "/Share/label") == "分享战况", 3000));
        Click(result + "/Share");
        Click(result + "/Home");
        Assert.True(ClientPlay.FramesUntil(() => ClientPlay.Shown(InfoPanel + "/ChatBtn") && !FightCtrl.IsFighting()));
        Click(InfoPanel + "/ChatBtn");
        GameObject link = null;
        Assert.True(ClientPlay.FramesUntil(() =>
        {
            GameObject chat = GameObject.Find(Stretch + "/Chat/Middle/ContentLists/WorldScrollParent/Content");
            foreach (Transform t in chat == null ? new Transform[0] : chat.GetComponentsInChildren<Transform>())
                if (t.name == "RichtextBtnFour")
                    link = t.gameObject;
            return link != null;
        }), "no replay shared in the chat");
        UICamera.Click(link);
        const string Replay = "/TopUIRoot/Camera/Stretch/StretchPanel/ReplayPanel";
        Assert.True(ClientPlay.FramesUntil(() => ClientPlay.Shown(Replay + "/ProgressBar") && !ClientPlay.Shown(Replay + "/Loading")));
        Assert.True(ClientPlay.FramesUntil(() => ClientPlay.Shown(Replay + "/Finish/Btn")));
        Click(Replay + "/Finish/Btn");
        Assert.True(ClientPlay.FramesUntil(() => ClientPlay.Shown(InfoPanel + "/FightBtn")));
    }

    protected static void LogInToTheHomeBase()
    {
        Click(Stretch + "/LoginPanel/SDKLoginCtrl/LoginBt");
        Click("/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Default/BeginGameBtn");
        Assert.True(ClientPlay.FramesUntil(() => GameObject.Find(InfoPanel) != null && GameObject.Find("/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel") == null, 3000, 10));
    }
}
