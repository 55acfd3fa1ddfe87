// Start of the game server stand-in: `dotnet run --project stubs/GameServer [port]` serves the
// account server's HTTP calls and the game server's TCP connection on 127.0.0.1:port (7604 by
// default) until the process is stopped or standard input ends with "quit".
using System;
using System.Threading;

internal static class GameServerProgram
{
    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : GameServer.DefaultPort;
        GameServer server = new GameServer();
        server.Log = Console.WriteLine;
        server.Start(port);
        Console.WriteLine("game server on 127.0.0.1:" + server.Port);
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
