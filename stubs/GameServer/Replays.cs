// Game server stand-in: the replays of fights (LoginedServerInfo.replayURL, which the server list
// points at this server): the client uploads a fight's recording when it ends (POST
// /api/video/upload.do?vid=<battle id>, the recording as the body) and downloads it to play it back
// (GET /api/video/download.do?vid=<battle id>: the recording, or nothing for a fight with none,
// which the client shows as expired). Only a fight that ended in a battle report is kept.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal static class Replays
{
    internal const string Path = "/api/video/";

    static readonly ConditionalWeakTable<GameServer, Dictionary<string, byte[]>> kept = new ConditionalWeakTable<GameServer, Dictionary<string, byte[]>>();

    internal static byte[] Answer(GameServer server, string path, Dictionary<string, string> fields, byte[] body, out int status)
    {
        string vid;
        fields.TryGetValue("vid", out vid);
        Dictionary<string, byte[]> store = kept.GetOrCreateValue(server);
        status = 200;
        if (path == Path + "upload.do")
        {
            if (string.IsNullOrEmpty(vid) || body.Length == 0 || !server.accounts.AllPlayers().Exists(p => p.FindReport(vid) != null))
            {
                status = 404;
                return new byte[0];
            }
            lock (store)
                store[vid] = body;
            return new byte[0];
        }
        if (path == Path + "download.do")
        {
            byte[] clip;
            lock (store)
                store.TryGetValue(vid ?? string.Empty, out clip);
            return clip ?? new byte[0];
        }
        status = 404;
        return new byte[0];
    }
}
