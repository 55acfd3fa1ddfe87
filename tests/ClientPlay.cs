// Drives the client against a server on a real socket: frames with short sleeps until a condition
// holds, and taps on what the client shows.
using System;
using System.Threading;
using UnityEngine;

static class ClientPlay
{
    /// <summary>Runs frames (the network is real, so with short sleeps) until the condition holds.</summary>
    public static bool FramesUntil(Func<bool> condition)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(30);
        while (!condition())
        {
            if (DateTime.UtcNow > end)
                return false;
            Player.Frame();
            Thread.Sleep(2);
        }
        return true;
    }

    /// <summary>Waits for the object at the path, then taps it.</summary>
    public static void Tap(string path)
    {
        Assert.True(FramesUntil(() => GameObject.Find(path) != null), "nothing at " + path);
        UICamera.Click(GameObject.Find(path));
    }
}
