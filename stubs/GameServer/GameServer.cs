// Stand-in for the game's two servers, on one port of 127.0.0.1: the account server that the
// client reaches over HTTP (the URLs of Config: version check, third-platform auth, account login,
// server list, device stats) and the game server that it reaches over TCP (the address given in
// the server list). A connection that starts with an HTTP method is answered as HTTP and closed;
// any other is a game connection carrying frames of a 4-byte little-endian length followed by that
// many bytes: JSON [rpcId, data] from the client, zlib-compressed JSON [rpcId, data] to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MiniJSON;

public sealed class GameServer
{
    public const int DefaultPort = 7604;

    /// <summary>Version code of the newest client; an older one is offered the update.</summary>
    public int ClientVersionCode = 20;
    /// <summary>How a new account's player starts. The stand-in's process takes GAME_START (a new
    /// player by default); a server made in code, as the tests make theirs, starts players with
    /// the newbie guide behind them, the start those tests were written for.</summary>
    public PlayerStart StartingPlayer = PlayerStart.GuideDone;
    /// <summary>Where the server writes what it does (nothing when null).</summary>
    public Action<string> Log;

    TcpListener listener;
    Thread acceptThread;
    readonly List<TcpClient> clients = new List<TcpClient>();
    internal readonly Accounts accounts = new Accounts();
    /// <summary>The game connections open now (chat goes to all of them).</summary>
    internal readonly List<GameSession> sessions = new List<GameSession>();

    public int Port { get; private set; }

    /// <summary>Listens on 127.0.0.1:port (0 takes a free port; Port tells which).</summary>
    public void Start(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "GameServer" };
        acceptThread.Start();
    }

    public void Stop()
    {
        if (listener == null)
            return;
        listener.Stop();
        listener = null;
        lock (clients)
        {
            foreach (TcpClient c in clients)
                c.Close();
            clients.Clear();
        }
    }

    internal void Write(string line)
    {
        Action<string> log = Log;
        if (log != null)
            log(line);
    }

    void AcceptLoop()
    {
        TcpListener l = listener;
        while (true)
        {
            TcpClient client;
            try
            {
                client = l.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            lock (clients)
                clients.Add(client);
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    void Serve(TcpClient client)
    {
        try
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            byte[] head = new byte[4];
            if (!ReadFully(stream, head, 4))
                return;
            string start = Encoding.ASCII.GetString(head);
            if (start == "GET " || start == "POST" || start == "HEAD")
                ServeHttp(stream, head);
            else
                ServeGame(stream, head);
        }
        catch (Exception e)
        {
            if (!(e is IOException || e is SocketException || e is ObjectDisposedException))
                Write("! " + e);
        }
        finally
        {
            lock (clients)
                clients.Remove(client);
            client.Close();
        }
    }

    static bool ReadFully(Stream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n <= 0)
                return false;
            read += n;
        }
        return true;
    }

    // ---------------------------------------------------------------- game connection (TCP)

    void ServeGame(NetworkStream stream, byte[] head)
    {
        GameSession session = new GameSession(this, (rpcId, data) => Send(stream, rpcId, data));
        lock (sessions)
            sessions.Add(session);
        try
        {
            ReadGameFrames(stream, head, session);
        }
        finally
        {
            lock (sessions)
                sessions.Remove(session);
        }
    }

    void ReadGameFrames(NetworkStream stream, byte[] head, GameSession session)
    {
        while (true)
        {
            int length = BitConverter.ToInt32(head, 0);
            if (length <= 0)
                return;
            byte[] body = new byte[length];
            if (!ReadFully(stream, body, length))
                return;
            string text = Encoding.UTF8.GetString(body);
            List<object> rpc = Json.Deserialize(text) as List<object>;
            if (rpc == null || rpc.Count < 2)
            {
                Write("! bad frame: " + text);
                return;
            }
            Write("c2s: " + text);
            if (!session.OnRpc(Convert.ToInt32(rpc[0]), rpc[1]))
                return;
            if (!ReadFully(stream, head, 4))
                return;
        }
    }

    void Send(NetworkStream stream, int rpcId, object data)
    {
        string text = Json.Serialize(new List<object> { rpcId, data });
        Write("s2c: " + text);
        MemoryStream packed = new MemoryStream();
        using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
        {
            byte[] raw = Encoding.UTF8.GetBytes(text);
            z.Write(raw, 0, raw.Length);
        }
        byte[] body = packed.ToArray();
        byte[] frame = new byte[4 + body.Length];
        BitConverter.GetBytes(body.Length).CopyTo(frame, 0);
        body.CopyTo(frame, 4);
        lock (stream)
            stream.Write(frame, 0, frame.Length);
    }

    // ---------------------------------------------------------------- account server (HTTP)

    void ServeHttp(NetworkStream stream, byte[] head)
    {
        // Request line and headers, byte by byte up to the blank line.
        MemoryStream headerBytes = new MemoryStream();
        headerBytes.Write(head, 0, head.Length);
        int state = 0;
        while (state < 4)
        {
            int b = stream.ReadByte();
            if (b < 0)
                return;
            headerBytes.WriteByte((byte)b);
            state = (b == '\r' && (state == 0 || state == 2)) || (b == '\n' && (state == 1 || state == 3)) ? state + 1 : 0;
        }
        string[] lines = Encoding.ASCII.GetString(headerBytes.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
        string[] requestLine = lines[0].Split(' ');
        int contentLength = 0;
        string range = null;
        foreach (string line in lines)
        {
            int colon = line.IndexOf(':');
            if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                contentLength = int.Parse(line.Substring(colon + 1).Trim());
            if (colon > 0 && line.Substring(0, colon).Trim().Equals("Range", StringComparison.OrdinalIgnoreCase))
                range = line.Substring(colon + 1).Trim();
        }
        byte[] body = new byte[contentLength];
        if (contentLength > 0 && !ReadFully(stream, body, contentLength))
            return;

        string target = requestLine.Length > 1 ? requestLine[1] : "/";
        int q = target.IndexOf('?');
        string path = q < 0 ? target : target.Substring(0, q);
        Dictionary<string, string> fields = ParseForm(q < 0 ? string.Empty : target.Substring(q + 1));
        if (!path.StartsWith(Replays.Path))
            foreach (KeyValuePair<string, string> kv in ParseForm(Encoding.UTF8.GetString(body)))
                fields[kv.Key] = kv.Value;
        Write("http: " + requestLine[0] + " " + path + " " + Json.Serialize(fields) + (range != null ? " Range: " + range : string.Empty));

        int status;
        byte[] replyBytes;
        string contentType = "text/html; charset=utf-8", extraHeaders = string.Empty;
        if (path.StartsWith(Replays.Path))
        {
            replyBytes = Replays.Answer(this, path, fields, body, out status);
            contentType = "application/octet-stream";
        }
        else if (path.StartsWith(Downloads.Path))
        {
            string contentRange;
            replyBytes = Downloads.Answer(this, path, range, out status, out contentRange);
            contentType = "application/octet-stream";
            if (contentRange != null)
                extraHeaders = "Content-Range: " + contentRange + "\r\n";
            Write("http reply: " + status + " " + replyBytes.Length + " bytes " + contentRange);
        }
        else
        {
            string reply = AccountServer.Answer(this, path, fields, out status);
            Write("http reply: " + status + " " + reply);
            replyBytes = Encoding.UTF8.GetBytes(reply);
        }
        string reason = status == 200 ? " OK" : status == 206 ? " Partial Content" : status == 416 ? " Range Not Satisfiable" : " Not Found";
        string header = "HTTP/1.1 " + status + reason + "\r\n" + extraHeaders +
            "Content-Type: " + contentType + "\r\nContent-Length: " + replyBytes.Length +
            "\r\nConnection: close\r\n\r\n";
        byte[] headerOut = Encoding.ASCII.GetBytes(header);
        stream.Write(headerOut, 0, headerOut.Length);
        stream.Write(replyBytes, 0, replyBytes.Length);
        stream.Flush();
    }

    static Dictionary<string, string> ParseForm(string text)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        foreach (string pair in text.Split('&'))
        {
            if (pair.Length == 0)
                continue;
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            fields[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return fields;
    }

    /// <summary>The server's clock in seconds since 1970, which the client syncs to (a test may
    /// set another to let time pass).</summary>
    public Func<int> Clock = () => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    internal int Now()
    {
        return Clock();
    }
}
