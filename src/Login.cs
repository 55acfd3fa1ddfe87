/*
 * Runs the client login flow as a Unity module whose state is almost entirely static. Account
 * logins are checked on the client and posted over HTTP. SDK logins go through a platform SDK.
 * Both paths then pass the same verification, fetch a server list, resolve the chosen host
 * asynchronously, open a TCP connection and send the login RPC. The static `state` field tracks
 * progress: the HTTP, DNS and dialog callbacks check it, and Update polls each frame for DNS
 * completion, connection and a countdown. Init must run first so `instance` exists;
 * BackToLoginPanel tears everything down and calls Init again.
 */
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


/// <summary>
/// Static values shared process-wide for the server the client is logged into.
/// </summary>
public class LoginedServerInfo
{
	public static int serverId = 0;
	public static string serverName = "星际3";
	public static string replayURL = "http://webapi.example:8080";
}

/// <summary>
/// Nearly every member is static; the component instance is needed only for Start, Update and
/// running coroutines.
/// </summary>
public class Login : MonoBehaviour
{
	/// <summary>
	/// Set by LoadLoginPanel and cleared by Clear; while they are null, NoSDKLogin reads the stored
	/// credentials instead of the input fields.
	/// </summary>
	private static Transform loginTr = null;
	private static UIInput nameIn = null;
	private static UIInput passwordIn = null;

	/// <summary>
	/// A normal login moves NotVerify, WaitVerify, WaitGetLoginKey, WaitGetServerList,
	/// WaitChooseServer, WaitGetHost, WaitConnect, Logined; LoginError, BeAttack and IsBlock are
	/// set by failures and by the server's login reply.
	/// </summary>
	public enum LoginState
	{
		NotVerify,
		WaitVerify,
		WaitGetLoginKey,
		WaitGetServerList,
		WaitChooseServer,
		WaitGetHost,
		WaitConnect,
		Logined,
		LoginError,
		BeAttack,
		IsBlock,
	}
	/// <summary>
	/// Seconds of real time CheckConnect waits for the socket before switching to LoginError.
	/// </summary>
	public static readonly float CONNECT_TIMEOUT = 10f;
	private static Login instance = null;
	public static string loginKey = string.Empty;
	/// <summary>
	/// Callbacks test this against NotVerify, so a reply that arrives after Init has reset the flow
	/// does not advance it.
	/// </summary>
	public static LoginState state = LoginState.NotVerify;
	/// <summary>
	/// A value of zero or below means the wait has not been timed yet; CheckConnect stamps the real
	/// time on its first frame in WaitConnect.
	/// </summary>
	private static float startConnectTime = 0f;
	/// <summary>
	/// The countdown start time and its total length in seconds, both set from the server's login
	/// reply.
	/// </summary>
	private static float beAttackStartTime = 0f;
	private static float beAttackRestTime = 0f;
	/// <summary>
	/// When true, Start does not load the login panel.
	/// </summary>
	private static bool isRelogin = false;
	public static string login_SDK_token = string.Empty;
	public static string login_SDK_uid = string.Empty;
	public static string chosedServerName = string.Empty;
	public static Dictionary<string, object> serverList;
	private static WWWForm verifyForm = null;

	/// <summary>
	/// Compared with the type field of the server's login reply in CheckLoginException.
	/// </summary>
	private static string LoginType_isBlocked 	= "isBlock";//封号提示
	private static string LoginType_Success 	= "success";//登入成功
	public static string BlockTips 				= string.Empty;
	
	/// <summary>
	/// Taken from the fourth element of the server's login reply.
	/// </summary>
	public static string tokenKey;
	// The host name being looked up; OnGetHost runs on the main thread once it is done.
	private static IAsyncResult hostLookup = null;

	#region Unity Event Function
	/// <summary>
	/// Resets the per-attempt fields and registers a fresh Login module through Main.AddModule; the
	/// -1 makes CheckConnect restart its timer.
	/// </summary>
	public static void Init(bool relogin)
	{
		isRelogin = relogin;
		state = LoginState.NotVerify;
		loginKey = string.Empty;
		startConnectTime = -1;

		Login login = (Login)Main.AddModule(typeof(Login), "Login");
		instance = login;
	}

	void Start()
	{
		if(!isRelogin)
		{
			StartCoroutine(LoadLoginPanel());
		}
		AudioManager.PlayLoginBg();
	}

	/// <summary>
	/// CheckHost runs first, so a finished lookup can switch to WaitConnect and CheckConnect then
	/// starts in the same frame.
	/// </summary>
	void Update()
	{
		CheckHost();
		CheckConnect();
		UpdateBeAttack();
	}
	#endregion UnityEvent
	
	#region ServerBeAttack
	/// <summary>
	/// Example: a 300-second wait that started at real time 100 gives, at 160.7, 300 - 60.7 =
	/// 239.3, truncated to 239; once the time has passed the value is held at 0, and the dialog
	/// text is rewritten every frame.
	/// </summary>
	private static void UpdateBeAttack()
	{
		if(state != LoginState.BeAttack)
		{
			return ;
		}

		int restTime = (int)(beAttackRestTime - (Time.realtimeSinceStartup - beAttackStartTime));
		
		if(restTime < 0)
		{
			restTime = 0;
		}

		string reastTimeStr = UtilMath.FormatCdTime(restTime);
		
		string leftTime = string.Format("剩余时间：{0}", UtilString.FormatRed(reastTimeStr));
		
		AlertDialog.setMsg(leftTime);
	}
	#endregion

	#region Login
	/// <summary>
	/// hostLookup is cleared before OnGetHost runs, so each lookup result is handled exactly once.
	/// </summary>
	void CheckHost()
	{
		if(hostLookup == null || !hostLookup.IsCompleted)
		{
			return;
		}
		IAsyncResult ar = hostLookup;
		hostLookup = null;
		OnGetHost(ar);
	}

	/// <summary>
	/// Net.GetInstance returning null exits before the timeout test, so the timeout is only checked
	/// while a Net instance exists.
	/// </summary>
	void CheckConnect()
	{
		if(state != LoginState.WaitConnect)
		{
			return;
		}

		if(startConnectTime <= 0)
		{
			startConnectTime = Time.realtimeSinceStartup;
		}

		Net net = Net.GetInstance();

		if(null == net)
		{
			return;
		}

		if(net.HaveConnected())
		{
			// The login RPC takes the login key, the version code and the version string in that
			// order; the server's answer arrives in S2CLogin.
			object param = new object[]{loginKey, Config.versionCode, Config.version};

			TcpRpc.CallLogin(param);
			// Leaving WaitConnect right after the call makes sure the RPC is sent only once.
			state = LoginState.Logined;
		}
		else
		{
			// Example: a wait stamped at 20.0 seconds fails at the first frame at or after 30.0.
			if(Time.realtimeSinceStartup - startConnectTime >= CONNECT_TIMEOUT)
			{
				if(state != LoginState.LoginError)
				{
					state = LoginState.LoginError;
					OnSocketErrorMsg("连接超时！");
				}
			}
		}
	}
	/// <summary>
	/// Account login: the name and password are posted as form fields to the account URL, and
	/// OnVerify handles the reply.
	/// </summary>
	private void Verify(string userName, string password)
	{
		Loading.ShowStage("正在验证用户名和密码...", 0.3f, 6f);

		WWWForm form = new WWWForm();
		form.AddField("uname", userName);
		form.AddField("passwd", password);

		state = LoginState.WaitVerify;
		UtilLog.LogDebug("Verify:" + userName);
		HttpRpc.HttpRequest(Config.umsURL, null, form, OnVerify);
	}

	/// <summary>
	/// A zero `result` shows the server's message. Otherwise the token gets "&amp;" appended and
	/// goes through OnLoginThirdPlatformSccess, so account logins use the same verification as SDK
	/// logins.
	/// </summary>
	private void OnVerify(WWW www)
	{
		try
		{
			UtilLog.LogNormal("www=" + www.text);
		}
		catch(Exception)
		{
			//text出错
		}
		Dictionary<string, object> dic = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
		if(null == dic)
		{
			UtilLog.LogError("verify error");
			AlertMsg("登录失败");
			return;
		}
		
		int result = Convert.ToInt32(dic["result"]);
		string message = (string)dic["message"];
		if(result == 0)
		{
			AlertMsg(message);
			return ;
		}
		
		Dictionary<string, object> data = (Dictionary<string, object>)dic["data"];
		string loginKey = (string)data["token"] + "&";

		OnLoginThirdPlatformSccess(loginKey);
	}

	/// <summary>
	/// Waits one frame, then finds the panel or creates it from the prefab path that
	/// GetLoginPrefabPath builds. It then shows the version, caches both inputs, fills them from
	/// storage and picks which control group is visible.
	/// </summary>
	public IEnumerator LoadLoginPanel()
	{
		UtilLog.LogDebug("Loading Login Panel");
		yield return 0;
		const string loginPanelPath = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel";

		loginTr = UIManager.GetUITransform(loginPanelPath);

		if(loginTr == null)
		{
			string panelName = UtilString.GetChildName(loginPanelPath);
			loginTr = UIManager.GetOrCreateUI(UtilString.GetParentPath(loginPanelPath),
			                                  panelName,
			                                  GetLoginPrefabPath(panelName));
		}

		if(loginTr != null)
		{
			loginTr.localScale = new Vector3(1, 1, 1);

			Transform loginCotrolTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl");

			UILabel versionLabel = loginTr.FindChild("Version").GetComponent<UILabel>();

			versionLabel.text = "版本 " + Config.version;
			
			nameIn = loginCotrolTr.FindChild("Name").GetComponent<UIInput>();
			passwordIn = loginCotrolTr.FindChild("Password").GetComponent<UIInput>();
			
			LoadAccount();
			OnSetLoginType();
		}
		else
		{
			UtilLog.LogError("can't find LoginPanel");
		}
	}

	/// <summary>
	/// The SDK result is turned into auth data by ThirdPlatformLogin and posted with the channel
	/// and sub-channel ids; for three channels the login controls and the loading view are hidden
	/// first.
	/// </summary>
	public void OnLoginThirdPlatformSccess(string data)
	{
		Notice.ClearOpenCount();
		if(Config.chanelId == ConfigDef.ChanelId.KuaiYong ||
		   Config.chanelId == ConfigDef.ChanelId.Tongbutui ||
		   Config.chanelId == ConfigDef.ChanelId.CoolPad)
		{
			BeforeSDKLogin();
		}
		UtilLog.LogNormal("ThirdPlatformSccess=" + data);

		WWWForm form = new WWWForm();

		//给第三方平台传递的参数
		string authData = ThirdPlatformLogin.UnityCallGetAuthData(data);
		form.AddField("channel_id", (int)Config.chanelId);	
		form.AddField("sub_channel_id", (int)Config.subChanelId);	     
		form.AddField("auth_data",	authData);
		
		VerifyThirdPlatForm(form);
	}


	public void OnLoginThirdPlatformError(string msg)
	{
		UtilLog.LogError("登陆失败！ reason:\t" + msg);
		AlertMsg("登陆失败！");
	}

	public static Login GetInstance()
	{
		return instance;
	}

	public static bool IsSolsavoLogin()
	{
		return (Config.chanelId == ConfigDef.ChanelId.SolsaVo);
	}

	public static bool IsTongrenLogin()
	{
		return (Config.chanelId == ConfigDef.ChanelId.TongRen);
	}

	/// <summary>
	/// Shows the name and password controls only when IsSolsavoLogin is true, and the SDK controls
	/// otherwise; needs loginTr to be set.
	/// </summary>
	public static void OnSetLoginType()
	{
		Transform loginCtrTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl");
		Transform loginCtrTr2 = loginTr.FindChild("SDKLoginCtrl");
		Transform logo = loginTr.FindChild("Title");
		bool isSolsavoLogin = IsSolsavoLogin();
		loginCtrTr.gameObject.SetActive(isSolsavoLogin);
		loginCtrTr2.gameObject.SetActive(!isSolsavoLogin);
	}

	/// <summary>
	/// The same LoginControl child is looked up twice; the path lookup is used only to guard before
	/// both groups are switched.
	/// </summary>
	public static void ActiveLoginPart(bool active)
	{
		Transform loginCtrTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl");
		Transform sdkLoginCtrlTr = loginTr.FindChild("SDKLoginCtrl");
		Transform loginCtrlTr = loginTr.FindChild("LoginControl");
		if(loginCtrTr)
		{
			sdkLoginCtrlTr.gameObject.SetActive(active);
			loginCtrlTr.gameObject.SetActive(active);
		}
	}

	public static void CallThirdPlatformLogin()
	{
		Loading.BeginShow(Loading.LoadingType.NormalProgress);
		Loading.ShowStage("正在登陆...", 0.5f, 6f);
		ThirdPlatformLogin.UnityCallSDKLogin();
	}

	public static void BeforeSDKLogin()
	{
		ActiveLoginPart(false);
		Loading.Active(false);
	}

	public static void LoginBtOnClick(UIEventSender evtSender)
	{
		OnLoginBtClick();	
	}

	/// <summary>
	/// In account mode, logs in right away when both a name and a password are stored, otherwise
	/// shows the controls; every other channel goes straight to the SDK.
	/// </summary>
	public static void CheckAutoLogin()
	{
		if (IsSolsavoLogin())
		{
			string userName = ClientStore.GetUserName();
			string password = ClientStore.GetPassword();
			if(!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
			{
				NoSDKLogin();
			}
			else
			{
				OnSetLoginType();
			}
		}
		else
		{
			CallThirdPlatformLogin();
		}
	}

	public static void OnLoginBtClick()
	{
		if(IsSolsavoLogin())
		{
			NoSDKLogin();
		}
		else
		{
			CallThirdPlatformLogin();	
		}
	}

	/// <summary>
	/// Prefers the panel's inputs and falls back to stored credentials when the panel is not
	/// loaded. Valid credentials are saved before verification, so they stay stored even if the
	/// server rejects them.
	/// </summary>
	public static void NoSDKLogin()
	{
		string name;
		string password;
		if(nameIn != null && passwordIn != null)
		{
			name = nameIn.value;
			password = passwordIn.value;
		}
		else
		{
			name = ClientStore.GetUserName();
			password = ClientStore.GetPassword();
		}
		
		if(CheckNamePWDState(name, password))
		{
			Loading.BeginShow(Loading.LoadingType.NormalProgress);
			Loading.ShowStage("正在上传用户名和密码...", 0.2f, 6f);
			StoreUserInfo(name, password);
			
			GetInstance().Verify(name, password);
		}
	}

	private static void StoreUserInfo(string name, string password)
	{
		ClientStore.SetUserName(name);
		ClientStore.SetPassword(password);
	}

	/// <summary>
	/// Null stored values become empty strings before they are put into the inputs; nameIn and
	/// passwordIn must already be set, which LoadLoginPanel does before calling this.
	/// </summary>
	private static void LoadAccount()
	{
		if(loginTr == null)
		{
			return;
		}

		string username = ClientStore.GetUserName();
		string password = ClientStore.GetPassword();
		if(string.IsNullOrEmpty(username))
		{
			username = string.Empty;
		}
		if(string.IsNullOrEmpty(password))
		{
			password = string.Empty;
		}
		nameIn.value = username;
		passwordIn.value = password;

		UtilLog.LogNormal("name=" + username);
	}

	private static string GetLoginPrefabPath(string panelName)
	{
		return string.Format("UI/Panels/LoginPanel/{0}", panelName);
	}

	/// <summary>
	/// Checks run in order, and the first failure shows its alert and returns false. For example, a
	/// 3-character name that passes the character check stops at the length-4 rule.
	/// CheckNickNameLen returning a negative value means too short, a positive one too long, and
	/// zero passes. Passwords need at least 6 characters.
	/// </summary>
	private static bool CheckNamePWDState(string userName, string password)
	{
		string tips = string.Empty;

		//USERNAME
		if(string.IsNullOrEmpty(userName))
		{
			AlertMsg("请输入用户名");
			return false;
		}
		else if(!UtilString.isManualPwd(userName))
		{
			AlertMsg("用户名含有特殊字符\n字符范围(0-9, a-z, A-Z)");
			return false;
		}
		else if(userName.Length < 4)
		{
			AlertMsg("用户名最小长度为4个字符\n(0-9, a-z, A-Z)");
			return false;
		}
		else if(UtilString.CheckNickNameLen(userName) < 0)
		{
			AlertMsg("用户名太短！");
			return false;
		}
		else if(UtilString.CheckNickNameLen(userName) > 0)
		{
			AlertMsg("用户名太长了！");
			return false;
		}

		//PASSWORD
		if(string.IsNullOrEmpty(password))
		{
			AlertMsg("请输入密码！");
			return false;
		}
		else if(!UtilString.isManualPwd(password))
		{
			AlertMsg("密码含有特殊字符\n字符范围(0-9, a-z, A-Z)");
			return false;
		}
		else if(password.Length < 6)
		{
			AlertMsg("密码最小长度为6个字符\n(0-9, a-z, A-Z)");
			return false;
		}

		return true;
	}

	/// <summary>
	/// The dialog depends on the channel: account mode offers back or quit, SDK channels offer
	/// re-login or quit.
	/// </summary>
	public static void AlertMsg(string msg)
	{
		if(IsSolsavoLogin())
		{
			AlertNoSDKMsg(msg);
		}
		else
		{
			AlertMsgForThirdPlatform(msg);
		}
	}
	public static void AlertNoSDKMsg(string msg)
	{
		AlertDialog.ShowDialog(new AlertDialog.Control(OnSure), null, "提示", msg, new string[]{"返回", "退出"}, AlertDialog.Style.Error);
	}

	/// <summary>
	/// The first button rebuilds the login module and shows the panel; the second quits the
	/// application.
	/// </summary>
	private static void OnSure(bool isSure, object args)
	{
		if(isSure)
		{
			BackToLoginPanel();
			Acitve(true);
			Loading.CutShow();
		}
		else
		{
			Application.Quit();
		}
	}

	public static void Acitve(bool active)
	{
		if(loginTr)
		{
			loginTr.gameObject.SetActive(active);
		}
	}

	public static void AlertMsgForThirdPlatform(string msg)
	{
		AlertDialog.ShowDialog(new AlertDialog.Control(OnSureForThirdPlatform), null, "提示", msg, new string[]{"重新登录", "退出"}, AlertDialog.Style.Error);
	}


	private static void OnSureForThirdPlatform(bool isSure, object args)
	{
		if(isSure)
		{
			ReLogin();
		}
		else
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// Sets WaitVerify and posts the form to the third-platform URL; the form is also kept in
	/// verifyForm.
	/// </summary>
	public static void VerifyThirdPlatForm(WWWForm form)
	{
		Loading.ShowStage("正在进行第三方服务器验证...", 2f, 6f);

		state = LoginState.WaitVerify;

		string url = Config.umsURL;
		if(!IsSolsavoLogin())
		{
			url = Config.thirdPlatformURL;
		}
		Login.verifyForm = form;

		HttpRpc.HttpRequest(Config.thirdPlatformURL, null, form, OnVerifyThirdPlatform);
	}

	/// <summary>
	/// A transport error is checked before parsing. A zero `result` shows the server's message. For
	/// one channel, the oauth token object is turned back into a JSON string and the uid is kept
	/// for that SDK. The chain continues only if the state has not been reset to NotVerify.
	/// </summary>
	public static void OnVerifyThirdPlatform(WWW www)
	{
		if(www.error != null)
		{
			AlertMsg("验证登陆失败");
			return;
		}

		UtilLog.LogNormal("www=" + www.text);
		Dictionary<string, object> dic = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
		if(null == dic)
		{
			UtilLog.LogError("verify error");
			AlertMsg("登录失败");
			return;
		}
		
		int result = Convert.ToInt32(dic["result"]);
		string message = (string)dic["message"];
		if(result == 0)
		{
			AlertMsg(message);
			return ;
		}
		
		Dictionary<string, object> data = (Dictionary<string, object>)dic["data"];
		string loginKey = (string)data["login_key"];

		if(data.ContainsKey("oauth"))
		{
			Dictionary<string, object> oauth = (Dictionary<string, object>)data["oauth"];

			if(Config.chanelId == ConfigDef.ChanelId.QiHoo)
			{
				if(oauth.ContainsKey("token"))
				{
					Dictionary<string, object> oauth_token = (Dictionary<string, object>)oauth["token"];
					login_SDK_token = Json.Serialize(oauth_token);
				}
				if(oauth.ContainsKey("uid"))
				{
					login_SDK_uid = (string)oauth["uid"];
				}

				UtilLog.LogDebug("login_token=" + login_SDK_token + " login_uid=" + login_SDK_uid);
			}
		}

		if(state != LoginState.NotVerify)
		{
			Login.loginKey = loginKey;
			state = LoginState.WaitGetLoginKey;
			GetServerList();
		}
	}

	/// <summary>
	/// Hides both control groups, then posts the game id, the login key and both version values;
	/// the panel must exist, or an alert is shown instead.
	/// </summary>
	private static void GetServerList()
	{
		if(loginTr == null)
		{
			AlertMsg("获取服务器列表异常");
			return;
		}
		
		loginTr.Find("LoginControl").gameObject.SetActive(false);
		loginTr.Find("SDKLoginCtrl").gameObject.SetActive(false);
		
		Loading.ShowStage("正在获取服务器列表...", 2f, 6f);
		WWWForm form = new WWWForm();
		form.AddField("game_id", (int)Config.gameId);
		form.AddField("login_key", Login.loginKey);
		form.AddField("version", Config.version);
		form.AddField("version_code", Config.versionCode);

		state = LoginState.WaitGetServerList;
		HttpRpc.HttpRequest(Config.serverListURL, null, form, OnGetServerList);
	}
	
	/// <summary>
	/// An empty server list returns without a message, leaving WaitGetServerList and the loading
	/// view as they are; otherwise the whole response dictionary goes to ServerList.Open.
	/// </summary>
	private static void OnGetServerList(WWW www)
	{
		UtilLog.LogNormal("OnGetServerList=" + www.text);
		
		Dictionary<string, object> dic = (Dictionary<string, object>)HttpRpc.GetJsonResult(www);
		if(null == dic)
		{
			AlertMsg("获取服务器列表异常");
			return;
		}
		int result = Convert.ToInt32(dic["result"]);
		string message = (string)dic["message"];
		if(result == 0)
		{
			AlertMsg(message);
			return ;
		}
		List<object> list = (List<object>)dic["data"];
		if(list.Count <= 0)
		{
			return;
		}
		
		if(state != LoginState.NotVerify)
		{
			state = LoginState.WaitChooseServer;
			Loading.EndShow();
			ServerList.Open(dic);
		}
	}

	/// <summary>
	/// The address and port are packed as the lookup's AsyncState, at index 0 and 1, for OnGetHost
	/// to read back; if the flow was reset meanwhile, the login panel is rebuilt instead.
	/// </summary>
	public static void OnChooseServer(int serverId, string address, int port)
	{
		if(state != LoginState.NotVerify)
		{
			ArrayList arr = new ArrayList();
			arr.Add(address);
			arr.Add(port);
			state = LoginState.WaitGetHost;
			hostLookup = Dns.BeginGetHostAddresses(address, null, arr);
		}
		else
		{
			BackToLoginPanel();
		}
	}

	/// <summary>
	/// Shows progress 45 of 60 and registers OnProgressStop to run when the loading progress stops.
	/// </summary>
	public static void OnLoginSuccess()
	{
		UtilLog.LogDebug("login success");
		Loading.BeginShow(Loading.LoadingType.NormalProgress);
		Loading.setOnProgressStop( new Loading.OnStop(OnProgressStop) );
		Loading.ShowStage("登陆成功，正在初始化用户信息...", 45, 60);

		EventHook.OnLoginSuccess();
	}

    /// <summary>
    /// Destroys the login panel first; while the newbie guide is running nothing more is requested
    /// here.
    /// </summary>
    public static void OnProgressStop()
    {
        Clear();

        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }

        InitLoginGameData();

        GetNoticeAndActivityData();

        if (Config.chanelId == ConfigDef.ChanelId.UC)//UC渠道登录成功强制显示浮标
        {
            UCGameSdk.OnUCLoginSuccessDo();
        }
    }

    /// <summary>
    /// Fires the post-login data requests; notices and activities are fetched here only while the
    /// newbie guide is running, since OnProgressStop fetches them otherwise.
    /// </summary>
    public static void InitLoginGameData()
    {
        NewMessageCount.GetS2CNewAmount();
        Ranking.GetMilitaryData((int)RankType.MilitaryCityRankType);
        CashShopInfo.goodsServerInfo.Clear();
        CashShop.GetGoodServerInfo();

        LoginActivity.setNewCount();

        //商店月卡信息
        FirstCharge.GetStatus();
        MonthCard.GetStatus();
        ChargeRewards.GetStatus();

        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            GetNoticeAndActivityData();
        }
        
        TaskCtrl.GetAchieveData();
    }

	public static void GetNoticeAndActivityData()
	{
		//获取活动数据
        LoginActivity.GetLoginInfoData();
		
		//获取公告数据
		Notice.GetNoticeData();
	}

	public static void OnWelcomeSure(bool isOK, object obj)
	{
		LoginReward.Open();
	}


	/// <summary>
	/// Example: 20 of 40 buildings gives 0.5 and a progress of 50 + 4.75 = 54.75 of 60. At a ratio
	/// of 1 or more the module is removed and loading ends. A zero total with a nonzero current
	/// gives infinity and also counts as finished.
	/// </summary>
	public static void initBuildingProgress(string buidingKey)
	{
		if(GetInstance() == null)
		{
			return ;
		}

		float total 			= UserData.GetTotalBuildingAmount();
		float current 			= CityBuildingCtrl.GetCurrentBuildingAmount();

		float percent = current / total;

		if(percent >= 1f)
		{
			Main.DelModule(GetInstance());
			Loading.ShowStage("初始化建筑成功！", 10f, 10f);

			Loading.EndShow();
			BaseMissionGuide.ShowNewbieGuideFrame();
			BuildingShop.UpdateCanBuildCount();
			ExtraTipCtrl.ShowHomeLevelUp();
		}
		else
		{
			string name = BuildingInfo.GetName(buidingKey);
			Loading.ShowStage("正在初始化建筑...", 50f + 9.5f*percent, 60f);
		}
	}

	/// <summary>
	/// After this, LoadAccount and the other panel helpers see a null loginTr.
	/// </summary>
	public static void Clear()
	{
		if(loginTr != null)
		{
			Destroy(loginTr.gameObject);
		}
		
		loginTr = null;
		nameIn = null;
		passwordIn = null;
	}

	/// <summary>
	/// The reply is a list of a message, a login key and an [address, port] pair. MiniJSON returns
	/// integers as long, hence the double cast. The host then goes through the same DNS step as
	/// OnChooseServer.
	/// </summary>
	private static void OnGetLoginKey(WWW www)
	{
		Loading.ShowStage("正在获取ip地址...", 3, 6);

		UtilLog.LogNormal("OnGetLoginKey=" + www.text);
		
		List<object> list = (List<object>)HttpRpc.GetJsonResult(www);
		string message = (string)list[0];
		string loginKey = (string)list[1];
		Login.loginKey = loginKey;
		List<object> host = (List<object>)list[2];
		string address = (string)host[0];
		int port = (int)(long)host[1];
		
		ArrayList arr = new ArrayList();
		arr.Add(address);
		arr.Add(port);
		
		state = LoginState.WaitGetHost;
		hostLookup = Dns.BeginGetHostAddresses(address, null, arr);
	}

	/// <summary>
	/// A DNS exception is logged and leaves the empty array, which leads to the error dialog.
	/// Otherwise the first address is used, and the reset start time makes CheckConnect begin
	/// timing on its next frame.
	/// </summary>
	public static void OnGetHost(IAsyncResult ar)
	{
		ArrayList param = (ArrayList)ar.AsyncState;

		IPAddress[] ips = new IPAddress[0];
		try
		{
			ips = Dns.EndGetHostAddresses(ar);
		}
		catch(Exception e)
		{
			UtilLog.LogError("dns error:" + e.Message);
		}

		if (ips.Length <= 0)
		{
			string address = (string)param[0];
			UtilLog.LogError("no dns addr of:" + address);
			OnSocketErrorMsg("暂时无法连接服务器");
			return ;
		}

		string ip = ips[0].ToString();
		int port = (int)param[1];
		
		UtilLog.LogNormal("ip=" + ip + " port=" + port);
		state = LoginState.WaitConnect;
		startConnectTime = 0;
		Net net = Net.GetInstance();
		Loading.ShowStage("正在建立连接...", 3.5f, 6);
		net.InitTcp(ip, port);
	}

	/// <summary>
	/// Entering LoginError stops CheckConnect from polling; the first button re-logins, the second
	/// only rebuilds the panel.
	/// </summary>
	public static void OnSocketErrorMsg(string msg)
	{
		state = LoginState.LoginError;
		AlertDialog.ShowDialog(new AlertDialog.Control(OnConnectError), null, "提示", msg,
			new string[] { "重新登录", "返回" }, AlertDialog.Style.Error);
	}
	
	/// <summary>
	/// Rebuilds the module, then repeats the login button action after 0.5 seconds; if the new
	/// panel has no inputs yet, NoSDKLogin uses the stored credentials.
	/// </summary>
	public static void ReLogin()
	{
		BackToLoginPanel();
		Acitve(true);
		Loading.CutShow();
		TimeManager.RunAfterTime(0.5f, new ScheduleCallback(ReLoginClick), null);
		if(BaseMissionGuide.Instance != null)
		{
			BaseMissionGuide.Instance.Stop();
		}
	}
	
	private static void ReLoginClick(object param)
	{
		OnLoginBtClick();
	}
	
	public static void OnConnectError(bool isSure, object args)
	{	
		if(isSure)
		{
			ReLogin();
		}
		else
		{
			BackToLoginPanel();
			Acitve(true);
			Loading.CutShow();
		}
	}

	/// <summary>
	/// Tears down in order: the fight, the scene, replays and the network, then this module and the
	/// loading view. Init(false) then creates a fresh module that loads the panel in its Start, and
	/// mail state is cleared last.
	/// </summary>
	public static void BackToLoginPanel()
	{
		if(FightCtrl.instance != null)
		{
			FightCtrl.instance.ExitFightSync();
		}
		Main.ClearSceneMain(true);
		ReplayManager.Clear();
		Net.Clear();
		Main.DelModule(instance);
		Loading.Close();
		Login.Init(false);
		Email.ReLoginClear();
	}

	public static void OnBeAttackClicked(bool ok, object args)
	{
		Application.Quit();
	}

	public static void OnErrorAccount(bool ok, object args)
	{
		Application.Quit();
	}

	/// <summary>
	/// Reply layout: 0 is the uid, 2 the wait seconds as a long, 3 the token key, 4 the login type
	/// and 5 the tip. Device stats are sent before any check. A block ends the flow, and a positive
	/// wait shows an uncloseable countdown dialog whose text UpdateBeAttack fills at once.
	/// </summary>
	public static void S2CLogin(object content)
	{
		List<object> list = (List<object>)content;
		object uid = list[0];
		SendDevStats(uid);

		int beAttackSeconds = (int)(long)list[2];
		tokenKey = (string)list[3];

		UtilLog.LogDebug("tokenKey received");

		if(CheckLoginException(list[4].ToString(), list[5].ToString()))
		{
			return ;
		}

		if(beAttackSeconds > 0)
		{
			beAttackStartTime = Time.realtimeSinceStartup;			
			beAttackRestTime = beAttackSeconds;			
			state = LoginState.BeAttack;
			string tips = list[5].ToString();

			AlertDialog.ShowDialogNoClose(new AlertDialog.Control(OnBeAttackClicked), null, tips, string.Empty,
				new string[]{"退出"}, AlertDialog.Style.BeAttack);
			UpdateBeAttack();
		}
		else
		{
			state = LoginState.Logined;
			AlertDialog.Close();
			OnLoginSuccess();
		}
	}


	/// <summary>
	/// Only the blocked type counts; any other type, including success, returns false.
	/// </summary>
	public static bool CheckLoginException(string type, string tip)
	{
		if(type == LoginType_isBlocked)
		{
			BlockTips = tip;
			ShowBlockError();
			return true;
		}
		return false;
	}


	
	/// <summary>
	/// Enters IsBlock and shows a dialog that cannot be closed, whose only button quits.
	/// </summary>
	public static void ShowBlockError()
	{
		state = LoginState.IsBlock;
		AlertDialog.ShowDialogNoClose( new AlertDialog.Control(OnErrorAccount), null, string.Empty, BlockTips, new string[]{"退出"}, AlertDialog.Style.Error);
	}


	#endregion

	#region SYSTEMINFO

	public static void LoadEffectYunShi()
	{
		LoadBuildingAsset("Building/yunshi.prefab");
		LoadBuildingAsset("Building/yunshi2.prefab");

	}

	/// <summary>
	/// Setting the parent to null leaves the instantiated clone at the scene root.
	/// </summary>
	public static void LoadBuildingAsset(string path)
	{
		GameObject obj = (GameObject)AssetManager.GetAsset(path);
		GameObject clone = Instantiate(obj) as GameObject;
		clone.transform.parent = null;
	}
	#endregion

	/// <summary>
	/// The listed channels return without an SDK logout; every other channel calls
	/// UnityCallSDKLogout.
	/// </summary>
	public static void SDKLogOut()
	{
		//以下渠道 退出游戏就立马退出登录状态 其他渠道只有退出游戏才会退出登录SDK登录状态
		if(IsSolsavoLogin() 
		   || Config.chanelId == ConfigDef.ChanelId.AiBei	        
		   || Config.chanelId == ConfigDef.ChanelId.Mt17173 		
		   || Config.chanelId == ConfigDef.ChanelId.DuoKu 
		   || Config.chanelId == ConfigDef.ChanelId.JinLi 
		   || Config.chanelId == ConfigDef.ChanelId.Lenovo 
		   || Config.chanelId == ConfigDef.ChanelId.Muzhiwan 
		   || Config.chanelId == ConfigDef.ChanelId.QiHoo 
		   || Config.chanelId == ConfigDef.ChanelId.SolsaVo 
		   || Config.chanelId == ConfigDef.ChanelId.WanDouJia 
		   || Config.chanelId == ConfigDef.ChanelId.DangLe 			
		   || Config.chanelId == ConfigDef.ChanelId.XiaoMi			
		   || Config.chanelId == ConfigDef.ChanelId.YingYongHui 	
		   || Config.chanelId == ConfigDef.ChanelId.JiYouWang 	
		   || Config.chanelId == ConfigDef.ChanelId.YouKu 			
		   || Config.chanelId == ConfigDef.ChanelId.MoJiChina 		
		   || Config.chanelId == ConfigDef.ChanelId.NDuo    
		   || Config.chanelId == ConfigDef.ChanelId.AnZhi 	
		   || Config.chanelId == ConfigDef.ChanelId.NineOneAndroid    
		   || Config.chanelId == ConfigDef.ChanelId.KooHoo
		   || Config.chanelId == ConfigDef.ChanelId.HaoDong
		   || Config.chanelId == ConfigDef.ChanelId.YouYi
		   || Config.chanelId == ConfigDef.ChanelId.Tongbutui
           || Config.chanelId == ConfigDef.ChanelId.UC)
		{
			return;
		}

        ThirdPlatformLogin.UnityCallSDKLogout();
	}

	#region SEND DEV STATS
	/// <summary>
	/// Builds a positional JSON array, so the order of the Add calls is the format the receiver
	/// must read by index.
	/// </summary>
	private static string GetSystemInfoStr(object uid)
	{	
		List<object> list = new List<object>();
		list.Add(uid);
		list.Add((int)Config.chanelId);
		list.Add((int)Config.subChanelId);
		list.Add(Config.version);
		list.Add(Config.versionCode);
		list.Add(SystemInfo.operatingSystem);
		list.Add(SystemInfo.processorType);
		list.Add(SystemInfo.processorCount);
		list.Add(SystemInfo.systemMemorySize);
		list.Add(SystemInfo.graphicsMemorySize);
		list.Add(SystemInfo.graphicsDeviceName);
		list.Add(SystemInfo.graphicsDeviceVendor);
		list.Add(SystemInfo.graphicsDeviceID);
		list.Add(SystemInfo.graphicsDeviceVendorID);
		list.Add(SystemInfo.graphicsDeviceVersion);
		list.Add(SystemInfo.graphicsShaderLevel);
		list.Add(SystemInfo.graphicsPixelFillrate);
		list.Add(SystemInfo.deviceName);
		list.Add(SystemInfo.deviceModel);
		list.Add(Time.timeSinceLevelLoad);
		list.Add(Time.deltaTime);

		return Json.Serialize(list);
	}

	/// <summary>
	/// Sends a GET request and ignores the response.
	/// </summary>
	private IEnumerator DoSendDevStats(string url)
	{
		WWW www = new WWW(url);
		yield return www;
	}

	/// <summary>
	/// The JSON goes in as the value of the info query parameter; nothing is sent when no module
	/// instance exists to run the coroutine.
	/// </summary>
	private static void SendDevStats(object uid)
	{
		string info = GetSystemInfoStr(uid);
		string key = "info";
		string url = string.Format("{0}?{1}={2}", Config.deviceStatsURL, key, info);

		if(instance != null)
		{
			instance.StartCoroutine(instance.DoSendDevStats(url));
		}
	}
	#endregion
}
