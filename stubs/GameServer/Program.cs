// Start of the game server stand-in: `dotnet run --project stubs/GameServer [port]` serves the
// account server's HTTP calls and the game server's TCP connection on 127.0.0.1:port (7604 by
// default) until the process is stopped or standard input ends with "quit". Its settings:
//   GAME_START=new|guide-done|further   the start of a new account's player (Starts.cs; new by default)
//   GAME_CLIENT_VERSION=<code>          the newest client's version code (the client's own, 20, by
//                                       default); a higher one offers older clients the update
using System;
using System.Threading;

internal static class GameServerProgram
{
    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameServer.DefaultPort;
        GameServer server = new GameServer();
        PlayerStart start;
        if (!PlayerStarts.TryParse(Environment.GetEnvironmentVariable("GAME_START"), out start))
        {
            Console.Error.WriteLine("GAME_START is new, guide-done or further");
            return 1;
        }
        server.StartingPlayer = start;
        string version = Environment.GetEnvironmentVariable("GAME_CLIENT_VERSION");
        if (!string.IsNullOrEmpty(version))
            server.ClientVersionCode = int.Parse(version);
        server.Log = Console.WriteLine;
        server.Start(port);
        Console.WriteLine("game server on 127.0.0.1:" + server.Port + ", players start " + start + ", newest client " + server.ClientVersionCode);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
        }
        if (line == null)
            Thread.Sleep(Timeout.Infinite);
        server.Stop();
        return 0;
    }
}
