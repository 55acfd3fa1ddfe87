/*
 * Drives engine-side components frame by frame through Player. A tap through FingerManager and the
 * main camera must reach a ThreeDButton's collider. AnimationCtrl must time its base clip, its
 * pause and its random clip, and stay idle on a UI layer. FileDownloader must fetch a file in byte
 * ranges from a local HTTP server. Each test calls Player.Reset before creating its objects.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class EngineLeafTests
{
    /// <summary>
    /// Counts OnClick calls; being private, OnClick can be reached from outside the class only by
    /// name, as Unity messages do.
    /// </summary>
    public class ClickCounter : MonoBehaviour
    {
        public int clicks;

        void OnClick() { clicks++; }
    }

    /// <summary>
    /// Sets a Began touch and steps a frame, then sets an Ended touch at the same spot and steps
    /// again, so the press and the release each get a frame of their own.
    /// </summary>
    static void Tap(Vector2 position)
    {
        Input.SetTouches(new Touch(0, position, TouchPhase.Began));
        Player.Frame();
        Input.SetTouches(new Touch(0, position, TouchPhase.Ended));
        Player.Frame();
    }

    [Fact]
    public void TapOnThreeDButtonHitsItsColliderThroughTheMainCamera()
    {
        Player.Reset();
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // ten units up, looking straight down
        cam.transform.position = new Vector3(0f, 10f, 0f);
        // Rotating 90 degrees about x turns the camera's forward from +z to -y, so the ray through
        // the screen centre runs down the y axis onto the 2 by 2 top of the box at the origin.
        cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        GameObject button = new GameObject("Button");
        button.AddComponent<BoxCollider>().size = new Vector3(2f, 1f, 2f);
        button.AddComponent<ThreeDButton>();
        ClickCounter counter = button.AddComponent<ClickCounter>();
        new GameObject("Fingers").AddComponent<FingerManager>();

        Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
        Assert.Equal(1, counter.clicks);

        // the screen corner looks at the ground about ten units away from the button
        Tap(new Vector2(10f, 10f));
        Assert.Equal(1, counter.clicks);
    }

    /// <summary>
    /// Builds a model on the given layer with a 2 s stand clip and a 1 s wave clip; since wave is
    /// the only random clip and from equals to, every run follows the same sequence.
    /// </summary>
    static AnimationCtrl AnimatedObject(int layer)
    {
        GameObject go = new GameObject("Model");
        go.layer = layer;
        Animation anim = go.AddComponent<Animation>();
        anim.AddClip(new AnimationClip { name = "stand", length = 2f }, "stand");
        anim.AddClip(new AnimationClip { name = "wave", length = 1f }, "wave");
        AnimationCtrl ctrl = go.AddComponent<AnimationCtrl>();
        ctrl.alwaysClipName = "stand";
        ctrl.randomClipNames = new[] { "wave" };
        ctrl.from = 0.5f;
        ctrl.to = 0.5f;
        return ctrl;
    }

    [Fact]
    public void AnimationCtrlPlaysTheBaseClipForItsLengthThenARandomOne()
    {
        Player.Reset();
        Animation anim = AnimatedObject(LayerMask.NameToLayer("Default")).GetComponent<Animation>();

        // starts after one second; "stand" lasts 2 s, then a 0.5 s pause, then "wave"
        Player.Frames(45);
        Assert.True(anim.IsPlaying("stand"));
        // Counted from the start, the checks fall at 45, 96 and 111 frames: while stand plays, in
        // the pause after it, and once wave has begun.
        Player.Frames(51);
        Assert.False(anim.isPlaying);
        Player.Frames(15);
        Assert.True(anim.IsPlaying("wave"));
        Assert.False(anim.IsPlaying("stand"));
    }

    [Fact]
    public void AnimationCtrlOnAUiLayerStaysStill()
    {
        Player.Reset();
        Animation anim = AnimatedObject(LayerMask.NameToLayer("UI_1")).GetComponent<Animation>();

        // Sixty frames is past the 45 at which a Default-layer model already plays stand, so the
        // idle state here comes from the layer.
        Player.Frames(60);
        Assert.False(anim.isPlaying);
    }

    // A one-file HTTP server that answers Range requests with 206 and Content-Range.
    static HttpListener Serve(byte[] content, out string baseUrl)
    {
        // Binding port 0 lets the system pick a free port; the probe is stopped so the
        // HttpListener can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        baseUrl = "http://127.0.0.1:" + port + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(baseUrl);
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                // GetContext throws once the listener is stopped or disposed, and that ends the
                // serving thread.
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                HttpListenerResponse res = ctx.Response;
                if (ctx.Request.Url.AbsolutePath != "/file")
                {
                    res.StatusCode = 404;
                    res.Close();
                    continue;
                }
                // Without a Range header the whole content goes out with the default status. With
                // bytes=4096-8191 on 5000 bytes, to is capped at 4999 and Content-Range reads
                // bytes 4096-4999/5000.
                int from = 0, to = content.Length - 1;
                string range = ctx.Request.Headers["Range"];
                if (range != null)
                {
                    string[] ends = range.Substring("bytes=".Length).Split('-');
                    from = int.Parse(ends[0]);
                    to = Math.Min(int.Parse(ends[1]), content.Length - 1);
                    res.StatusCode = 206;
                    res.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + content.Length);
                }
                // The range end is inclusive, hence to + 1: the slice 4096..5000 sends 904 bytes.
                res.Close(content[from..(to + 1)], false);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static FileDownloader Download(string url, Stream into)
    {
        FileDownloader d = new GameObject("Downloader").AddComponent<FileDownloader>();
        d.BeginDownload(url, into);
        // Steps frames, sleeping 2 ms between them to give the server thread time, until the
        // download finishes, reports an error, or 2000 rounds pass; the caller asserts on the
        // result in every case.
        for (int i = 0; i < 2000 && !d.HaveFinished() && d.GetError() == null; i++)
        {
            Player.Frame();
            Thread.Sleep(2);
        }
        return d;
    }

    [Fact]
    public void FileDownloaderFetchesAFileByRangesOverHttp()
    {
        Player.Reset();
        byte[] content = new byte[5000];
        new System.Random(7).NextBytes(content);
        string baseUrl;
        using (HttpListener server = Serve(content, out baseUrl))
        {
            var into = new MemoryStream();
            FileDownloader d = Download(baseUrl + "file", into);

            Assert.Null(d.GetError());
            Assert.True(d.HaveFinished());
            Assert.Equal(5000, d.GetTotalBytes());
            Assert.Equal(content, into.ToArray());
        }
    }

    [Fact]
    public void FileDownloaderReportsTheHttpErrorOfAMissingFile()
    {
        Player.Reset();
        string baseUrl;
        using (HttpListener server = Serve(new byte[10], out baseUrl))
        {
            FileDownloader d = Download(baseUrl + "missing", new MemoryStream());

            Assert.Equal("404 Not Found", d.GetError());
            Assert.False(d.HaveFinished());
        }
    }
}
