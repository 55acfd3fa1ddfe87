// Account server part of the game server stand-in: the HTTP answers the client reads in
// CheckVersion (version file), Login (account login, third-platform auth, server list) and the
// device stats post, over the accounts it keeps in memory. A login hands out a login key; the
// server list and the game server's login take that key to know the account.
using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>Accounts, their login keys and their players, shared by both servers.</summary>
internal sealed class Accounts
{
    public const int ServerId = 1;
    public const string ServerName = "星际3";
    public const int SecondServerId = 2;
    public const string SecondServerName = "星际3 二区";

    readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
    readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
    readonly Dictionary<string, string> loginKeys = new Dictionary<string, string>();
    readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
    /// <summary>The alliances of the server by id.</summary>
    public readonly SortedDictionary<int, Alliance> Alliances = new SortedDictionary<int, Alliance>();
    public int NextAllianceId = 1;
    int nextUid = 10001;

    /// <summary>Account login with name and password: the first login of a name makes the account.
    /// Null when the password does not match.</summary>
    public string Verify(string name, string password)
    {
        lock (this)
        {
            string known;
            if (passwords.TryGetValue(name, out known) && known != password)
                return null;
            passwords[name] = password;
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = name;
            return token;
        }
    }

    /// <summary>A login key for the account named by a platform's auth data: the platform's uid, or
    /// the token of an account login. Null when neither names an account.</summary>
    public string IssueLoginKey(string token, string uid)
    {
        lock (this)
        {
            string account = null;
            if (!string.IsNullOrEmpty(uid))
                account = "platform:" + uid;
            else if (token != null)
                tokens.TryGetValue(token, out account);
            if (account == null)
                return null;
            string key = Guid.NewGuid().ToString("N");
            loginKeys[key] = account;
            return key;
        }
    }

    public string AccountOfKey(string loginKey)
    {
        lock (this)
        {
            string account;
            return loginKey != null && loginKeys.TryGetValue(loginKey, out account) ? account : null;
        }
    }

    public Player FindPlayer(string account)
    {
        lock (this)
        {
            Player p;
            return players.TryGetValue(account, out p) ? p : null;
        }
    }

    /// <summary>Every player of the server, the oldest first.</summary>
    public List<Player> AllPlayers()
    {
        lock (this)
        {
            List<Player> all = new List<Player>(players.Values);
            all.Sort((a, b) => a.Uid.CompareTo(b.Uid));
            return all;
        }
    }

    /// <summary>Whether a player other than self goes by the nickname.</summary>
    public bool NicknameTaken(string nickname, Player self)
    {
        lock (this)
        {
            foreach (Player p in players.Values)
                if (p != self && p.Nickname == nickname)
                    return true;
            return false;
        }
    }

    /// <summary>The account's player on the game server, made at its first login there as the
    /// start chosen.</summary>
    public Player GetOrCreatePlayer(string account, int now, PlayerStart start)
    {
        lock (this)
        {
            Player p;
            if (!players.TryGetValue(account, out p))
            {
                string name = account.Substring(account.IndexOf(':') + 1);
                p = new Player(nextUid++, name, now);
                p.Begin(start, now);
                players[account] = p;
            }
            return p;
        }
    }
}

internal static class AccountServer
{
    public static string Answer(GameServer server, string path, Dictionary<string, string> form, out int status)
    {
        status = 200;
        if (path.StartsWith("/version/version_"))
            return VersionFile(server);
        if (path.EndsWith("/seldenor/login/"))
            return AccountLogin(server.accounts, form);
        if (path.EndsWith("/c/auth/"))
            return ThirdPlatformAuth(server.accounts, form);
        if (path.EndsWith("/c/get_server_list/"))
            return ServerList(server, form);
        if (path == "/index.html")
            return "ok";
        status = 404;
        return "not found";
    }

    /// <summary>The version file: the newest client's version code, where to get it (Downloads),
    /// no patches.</summary>
    static string VersionFile(GameServer server)
    {
        Dictionary<string, object> v = new Dictionary<string, object>();
        v["version_code"] = server.ClientVersionCode;
        v["title"] = string.Empty;
        v["msg"] = string.Empty;
        v["download"] = Downloads.PackageUrl(server);
        return Json.Serialize(v);
    }

    static string Result(int result, string message, object data)
    {
        Dictionary<string, object> r = new Dictionary<string, object>();
        r["result"] = result;
        r["message"] = message;
        if (data != null)
            r["data"] = data;
        return Json.Serialize(r);
    }

    static string Field(Dictionary<string, string> form, string key)
    {
        string v;
        return form.TryGetValue(key, out v) ? v : null;
    }

    static string AccountLogin(Accounts accounts, Dictionary<string, string> form)
    {
        string name = Field(form, "uname");
        string password = Field(form, "passwd");
        if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
            return Result(0, "用户名或密码为空", null);
        string token = accounts.Verify(name, password);
        if (token == null)
            return Result(0, "密码错误", null);
        return Result(1, "ok", new Dictionary<string, object> { { "token", token } });
    }

    /// <summary>auth_data is the platform SDK's JSON {token, uid}.</summary>
    static string ThirdPlatformAuth(Accounts accounts, Dictionary<string, string> form)
    {
        Dictionary<string, object> auth = Json.Deserialize(Field(form, "auth_data") ?? string.Empty) as Dictionary<string, object>;
        if (auth == null)
            return Result(0, "验证数据错误", null);
        object token, uid;
        auth.TryGetValue("token", out token);
        auth.TryGetValue("uid", out uid);
        string key = accounts.IssueLoginKey(token as string, uid as string);
        if (key == null)
            return Result(0, "验证失败", null);
        return Result(1, "ok", new Dictionary<string, object> { { "login_key", key } });
    }

    /// <summary>The game servers: this one, the default, and a second one under another id and
    /// name that is this one too (one stand-in serves one world). Each names where its battle
    /// replays are kept (replayURL: this stand-in). last_sid names the first once the account has
    /// played there.</summary>
    static string ServerList(GameServer server, Dictionary<string, string> form)
    {
        string account = server.accounts.AccountOfKey(Field(form, "login_key"));
        if (account == null)
            return Result(0, "登录已失效，请重新登录", null);
        List<object> entries = new List<object>
        {
            ServerEntry(server, Accounts.ServerId, Accounts.ServerName, 1),
            ServerEntry(server, Accounts.SecondServerId, Accounts.SecondServerName, 2),
        };
        Dictionary<string, object> r = new Dictionary<string, object>();
        r["result"] = 1;
        r["message"] = "ok";
        r["default_sid"] = Accounts.ServerId.ToString();
        r["last_sid"] = server.accounts.FindPlayer(account) != null ? Accounts.ServerId.ToString() : string.Empty;
        r["data"] = entries;
        return Json.Serialize(r);
    }

    /// <summary>A server as ServerList.GetServerTable reads it; status 1 new, 2 busy (0 is down
    /// for maintenance).</summary>
    static Dictionary<string, object> ServerEntry(GameServer server, int id, string name, int status)
    {
        Dictionary<string, object> entry = new Dictionary<string, object>();
        entry["id"] = id;
        entry["name"] = name;
        entry["ip"] = "127.0.0.1";
        entry["port"] = server.Port;
        entry["domain"] = "127.0.0.1";
        entry["server_status"] = status;
        entry["replayURL"] = "http://127.0.0.1:" + server.Port;
        return entry;
    }
}
