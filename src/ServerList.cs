/*
 * Builds and drives a login server-picker panel from a parsed server-list dictionary. Open reads
 * the last and default server ids, turns the "data" list into a table keyed by id, and shows the
 * "Default" view for one picked server. The open button switches to the "Choose" view and rebuilds
 * one button per server; choosing a server, or closing, returns to the Default view with that
 * server. Begin game refuses servers whose status is zero or below; otherwise it stores the server
 * in static login state, hands its address to Login and destroys the panel. Every method shares
 * the static panel transform, so Open must run before any click handler.
 */
using UnityEngine;
using System.Collections.Generic;


public class ServerList : MonoBehaviour {
	public const string NAME_SERVER_LIST_PANEL = "ServerListPanel";

	public struct ServerInfo {
		public int id;
		public string address;
		public int port;
		public string domain;
		public string name;
		public int status;
		public string clientInvokeURL;
		public string replayURL;
	}

	public const string PATH_SERVER_LIST_PANEL = "/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel";

	public const string PATH_SERVERS_PARENT = "/TopUIRoot/Camera/Stretch/StretchPanel/ServerListPanel/Choose/Other/Servers";

	public const string PREFAB_SERVER_LIST_PANEL = "UI/Login/ServerListPanel";
	public const string PREFAB_SERVER_BTN = "UI/Login/ServerBtn";

    /// <summary>
    /// Shared panel root: null means no panel exists; EnsurePanel sets it and Close clears it.
    /// </summary>
    static Transform panelTr = null;

	static void EnsurePanel()
	{
		if (panelTr == null) {
			panelTr = UIManager.GetOrCreateUIForAnyParent ( "/TopUIRoot/Camera/Stretch/StretchPanel", NAME_SERVER_LIST_PANEL, PREFAB_SERVER_LIST_PANEL );
		}
	}

    /// <summary>
    /// Returns the "last_sid" id, or -1 when the key is missing or empty; the value is cast to
    /// string first, so a non-string value throws.
    /// </summary>
    static int GetLastLoginServer(Dictionary<string, object> allServerData)
    {
        if (allServerData.ContainsKey("last_sid") && !string.IsNullOrEmpty((string)allServerData["last_sid"]))
        {
            return System.Convert.ToInt32(allServerData["last_sid"]);
        }
        return -1;
    }

	static int GetDefaultServer(Dictionary<string, object> allServerData)
	{
        if (allServerData.ContainsKey("default_sid") && !string.IsNullOrEmpty((string)allServerData["default_sid"]))
        {
            return System.Convert.ToInt32(allServerData["default_sid"]);
        }
        return -1;
	}

    /// <summary>
    /// A missing ip, port, domain, id, name or server_status key throws; clientInvokeUrl and
    /// replayURL are optional and default to empty. A later entry with a duplicate id overwrites
    /// the earlier one.
    /// </summary>
    static Dictionary<int, ServerInfo> GetServerTable(Dictionary<string, object> allServerData)
    {
        if(allServerData == null)
        {
            UtilLog.LogError("null server list data");
            return null;
        }
        List<object> servers = (List<object>)(allServerData["data"]);
        Dictionary<int, ServerInfo> serverTable = new Dictionary<int, ServerInfo>();
        for (int i = 0; i < servers.Count; ++i)
        {
            ServerInfo serverInfo = new ServerInfo();
            Dictionary<string, object> server = (Dictionary<string, object>)(servers[i]);
            serverInfo.address = (string)server["ip"];
            serverInfo.port = System.Convert.ToInt32( server["port"] );
            serverInfo.domain = (string)server["domain"];
            serverInfo.id = System.Convert.ToInt32 ( server["id"] );
            serverInfo.name = (string)server["name"];
            serverInfo.status = System.Convert.ToInt32( server["server_status"] );
            serverInfo.clientInvokeURL = string.Empty;
            if(server.ContainsKey("clientInvokeUrl"))
            {
                serverInfo.clientInvokeURL = (string)server["clientInvokeUrl"];
            }
            serverInfo.replayURL = string.Empty;
            if(server.ContainsKey("replayURL"))
            {
                serverInfo.replayURL = (string)server["replayURL"];
            }
            serverTable[serverInfo.id] = serverInfo;
        }
        return serverTable;
    }

	/// <summary>
	/// The open button's parameter carries the shown server and the whole table, so the Choose view
	/// rebuilds from them without parsing again.
	/// </summary>
	static void ShowDefaultServer(ServerInfo defaultServerInfo, Dictionary<int, ServerInfo> serverTable)
	{
		panelTr.Find ("Default").gameObject.SetActive(true);
		panelTr.Find ("Choose").gameObject.SetActive(false);
		
		string defaultLabel = FormatButtonText(defaultServerInfo.name, defaultServerInfo.status);
		panelTr.Find ("Default/DefServer/Label").gameObject.GetComponent<UILabel>().text = defaultLabel;

		Transform tr = panelTr.Find ( "Default/OpenChooseBtn" );
		object[] param = new object[]{ defaultServerInfo, serverTable };
		UIEventManager.RegisterClickEvent ( UtilUnity.GetFullPath(tr), OnOpenServerList, param );
		
		tr = panelTr.Find ( "Default/BeginGameBtn" );
		UIEventManager.RegisterClickEvent ( UtilUnity.GetFullPath(tr), OnBeginGame, defaultServerInfo );
    }

    static void OnOpenServerList ( object param )
	{
		object[] arr = (object[])param;
		ServerInfo curServerInfo = (ServerInfo)arr[0];
		Dictionary<int, ServerInfo> serverTable = (Dictionary<int, ServerInfo>)arr[1];

		panelTr.Find ("Choose").gameObject.SetActive(true);
		panelTr.Find ("Default").gameObject.SetActive(false);
	
		Transform serversParent = panelTr.Find("Choose/Other/Servers");
		foreach(Transform child in serversParent)
		{
			// Destroy is deferred to the end of the frame, so the renamed old children stay in
			// place meanwhile without sharing the "Server_<id>" names of the new buttons created
			// below.
			child.name = "__toDel" + child.name;
			GameObject.Destroy(child.gameObject);
		}
		// Asks the UIGrid to lay out its children again after the rebuild.
		serversParent.gameObject.GetComponent<UIGrid>().repositionNow = true;

		foreach(ServerInfo serverInfo in serverTable.Values)
		{
			object[] btnParam = new object[]{serverInfo, serverTable};
			
			Transform tr = UIManager.InstantiateToAnyParent ( PREFAB_SERVER_BTN, PATH_SERVERS_PARENT, "Server_" + serverInfo.id );
			tr.Find("Label").gameObject.GetComponent<UILabel>().text = FormatButtonText(serverInfo.name, serverInfo.status);
			string fullPath = UtilUnity.GetFullPath(tr);
			UIEventManager.RegisterClickEvent ( fullPath, OnChooseServer, btnParam);
			
			// The current server also fills the "Recent" button, which gets the same click
			// parameters.
			if(serverInfo.id == curServerInfo.id)
			{
				tr = panelTr.Find("Choose/Recent/ServerBtn");
				tr.Find("Label").gameObject.GetComponent<UILabel>().text = FormatButtonText(serverInfo.name, serverInfo.status);
				fullPath = UtilUnity.GetFullPath(tr);
				UIEventManager.RegisterClickEvent ( fullPath, OnChooseServer, btnParam);
			}
		}
			
		// Close reuses OnChooseServer with the server that was current when the list opened, so
		// closing returns to an unchanged Default view.
		Transform closeBtnTr = panelTr.Find ( "Choose/CloseBtn" );
		object[] closeBtnParam = new object[]{curServerInfo, serverTable};
		UIEventManager.RegisterClickEvent ( UtilUnity.GetFullPath(closeBtnTr), OnChooseServer, closeBtnParam);
	}
	
	static void OnChooseServer ( object param )
	{
		object[] arr = (object[])param;
		ServerInfo chooseServer = (ServerInfo)arr[0];
		Dictionary<int, ServerInfo> serverTable = (Dictionary<int, ServerInfo>)arr[1];

		ShowDefaultServer ( chooseServer, serverTable );
	}

    static void SetLoginedInfo(ServerInfo serverInfo)
    {
        HttpRpc.clientInvokeURL = serverInfo.clientInvokeURL;
        LoginedServerInfo.serverId = serverInfo.id;
        LoginedServerInfo.serverName = serverInfo.name;
        LoginedServerInfo.replayURL = serverInfo.replayURL;
    }
	
	static void OnBeginGame(object param)
	{
		ServerInfo serverInfo = (ServerInfo)param;
        // Status 0 or below shows an alert and leaves the panel open.
        if(serverInfo.status <= 0)
        {
            AlertDialog.ShowDialog (null, null, "维护提示", "该服务器正在维护,请选择其它服务器", 
                  new string[]{"确定"}, AlertDialog.Style.Welcome);
            return;
        }

        // Login info is stored before Login.OnChooseServer is called, and the panel is destroyed
        // last.
        SetLoginedInfo(serverInfo);
	    Login.OnChooseServer(serverInfo.id, serverInfo.address, serverInfo.port);
		Close();
    }

    /// <summary>
    /// Statuses 0, 1 and 2 get fixed labels and any other value gets a fallback label; for example
    /// FormatButtonText("S1", 1) gives "S1" followed by a space and the label for 1.
    /// </summary>
    public static string GetStatusName(int status)
    {
        Dictionary<int, string> name = new Dictionary<int, string>();
        name.Add(0, "维护");
        name.Add(1, "新服");
        name.Add(2, "火爆");
        string statusName;
        if (!name.TryGetValue(status, out statusName))
        {
            statusName = "神秘";
        }
        return statusName;
    }
    public static string FormatButtonText(string serverName, int status)
    {
        return string.Format("{0} {1}", serverName, GetStatusName(status));
    }
	public static void Open( Dictionary<string, object> tempRes )
    {
        // On this channel an existing panel is destroyed and Login.BeforeSDKLogin runs before the
        // panel is built again.
        if (Config.chanelId == ConfigDef.ChanelId.NineOneIOS)
        {
            if (panelTr != null)
            {
                Close();
            }

            Login.BeforeSDKLogin();
        }

		EnsurePanel();
        int lastLoginServer = GetLastLoginServer(tempRes);
		int defaultServer = GetDefaultServer(tempRes);
        // The last server wins only when its id is positive: last_sid "" gives -1, so default_sid
        // "5" makes loginServer 5.
        int loginServer = lastLoginServer > 0 ? lastLoginServer : defaultServer;
        Dictionary<int, ServerInfo> serverTable = GetServerTable(tempRes);
		ServerInfo defaultServerInfo;
		// Falls back to the default id, then to the first value the table enumerates. With an
		// empty table the struct stays at its default, id 0 and null strings.
		if (!serverTable.TryGetValue(loginServer, out defaultServerInfo) && !serverTable.TryGetValue(defaultServer, out defaultServerInfo))
		{
			foreach (ServerInfo info in serverTable.Values)
			{
				defaultServerInfo = info;
				break;
			}
		}
        ShowDefaultServer(defaultServerInfo, serverTable);
    }

    /// <summary>
    /// DestroyImmediate removes the panel at once, so an Open in the same frame builds a fresh one
    /// through EnsurePanel.
    /// </summary>
    public static void Close()
    {
        if(panelTr != null)
        {
            GameObject.DestroyImmediate(panelTr.gameObject);
            panelTr = null;
        }
    }

	public static void Clear()
	{
		Close ();
	}
}
