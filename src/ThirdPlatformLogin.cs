using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of the store channel's sign-in (Config.chanelId). Login, logout, user centre
/// and exit are handed to the channel's bridge: AndroidPlugin's calls into the Java activity for
/// the Android stores, UCGameSdk for UC, IOSInterface on iOS. The SDK behind the bridge answers by
/// messages: a sign-in to the Login module's object (OnLoginThirdPlatformSccess with
/// "token&amp;uid", or OnLoginThirdPlatformError), a sign-out to Main (OnSdkLogOut), an exit to
/// Main's quit dialog. A desktop player has neither Java nor a store app, so there the store's SDK
/// (StoreSdk) is called directly.
/// </summary>
public class ThirdPlatformLogin
{
	/// <summary>Where the channel's SDK is reached on this player.</summary>
	internal enum Bridge
	{
		AndroidActivity,
		UC,
		IOS,
		Desktop,
	}

	internal static Bridge ChannelBridge()
	{
		// UCGameSdk is the UC SDK's own C# bridge, as Main and AndroidPlugin use it.
		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			return Bridge.UC;
		}
		if(Application.platform == RuntimePlatform.Android)
		{
			return Bridge.AndroidActivity;
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return Bridge.IOS;
		}
		return Bridge.Desktop;
	}

	/// <summary>
	/// Each Android store's login, logout and user centre call in AndroidPlugin (null where the
	/// store has none).
	/// </summary>
	static readonly Dictionary<ConfigDef.ChanelId, System.Action[]> androidCalls = new Dictionary<ConfigDef.ChanelId, System.Action[]>()
	{
		{ConfigDef.ChanelId.XiaoMi, new System.Action[]{AndroidPlugin.CallXiaoMiLogin, AndroidPlugin.CallXiaoMiLogout, AndroidPlugin.CallXiaoMiUserCenter}},
		{ConfigDef.ChanelId.WanDouJia, new System.Action[]{AndroidPlugin.CallWanDouJiaLogin, AndroidPlugin.CallWanDouJiaLogout, AndroidPlugin.CallWanDouJiaUserCenter}},
		{ConfigDef.ChanelId.JiFeng, new System.Action[]{AndroidPlugin.JiFengLogin, AndroidPlugin.JiFengLogout, AndroidPlugin.JiFengUserCenter}},
		{ConfigDef.ChanelId.DuoKu, new System.Action[]{AndroidPlugin.CallDuoKuLogin, AndroidPlugin.CallDuoKuLogout, AndroidPlugin.CallDuoKuUserCenter}},
		{ConfigDef.ChanelId.QiHoo, new System.Action[]{AndroidPlugin.CallQiHooLogin, AndroidPlugin.CallQiHooLogout, AndroidPlugin.CallQiHooUserCenter}},
		{ConfigDef.ChanelId.Muzhiwan, new System.Action[]{AndroidPlugin.CallMuzhiwanLogin, AndroidPlugin.CallMuzhiwanLogout, null}},
		{ConfigDef.ChanelId.AiBei, new System.Action[]{AndroidPlugin.CallAiBeiLogin, AndroidPlugin.CallAiBeiLogout, AndroidPlugin.CallAiBeiUserCenter}},
		{ConfigDef.ChanelId.JinLi, new System.Action[]{AndroidPlugin.CallJinLiLogin, AndroidPlugin.CallJinLiLogout, AndroidPlugin.CallJinLiUserCenter}},
		{ConfigDef.ChanelId.YingYongHui, new System.Action[]{AndroidPlugin.CallYingYongHuiLogin, AndroidPlugin.CallYingYongHuiLogout, AndroidPlugin.CallYingYongHuiUserCenter}},
		{ConfigDef.ChanelId.AnZhi, new System.Action[]{AndroidPlugin.CallAnZhiLogin, AndroidPlugin.CallAnZhiLogout, AndroidPlugin.CallAnZhiUserCenter}},
		{ConfigDef.ChanelId.NineOneAndroid, new System.Action[]{AndroidPlugin.CallNineOneAndroidLogin, AndroidPlugin.CallNineOneAndroidLogout, AndroidPlugin.CallNineOneAndroidUserCenter}},
		{ConfigDef.ChanelId.KooHoo, new System.Action[]{AndroidPlugin.CallKooHooLogin, AndroidPlugin.CallKooHooLogout, AndroidPlugin.CallKooHooUserCenter}},
		{ConfigDef.ChanelId.Lenovo, new System.Action[]{AndroidPlugin.CallLenovoLogin, AndroidPlugin.CallLenovoLogout, AndroidPlugin.CallLenovoUserCenter}},
		{ConfigDef.ChanelId.HuaWei, new System.Action[]{AndroidPlugin.CallHuaWeiLogin, AndroidPlugin.CallHuaWeiLogout, AndroidPlugin.CallHuaWeiUserCenter}},
		{ConfigDef.ChanelId.YouKu, new System.Action[]{AndroidPlugin.CallYouKuLogin, AndroidPlugin.CallYouKuLogout, AndroidPlugin.CallYouKuUserCenter}},
		{ConfigDef.ChanelId.Vivo, new System.Action[]{AndroidPlugin.CallVivoLogin, AndroidPlugin.CallVivoLogout, AndroidPlugin.CallVivoUserCenter}},
		{ConfigDef.ChanelId.HaoDong, new System.Action[]{AndroidPlugin.CallHaoDongLogin, AndroidPlugin.CallHaoDongLogout, AndroidPlugin.CallHaoDongUserCenter}},
		{ConfigDef.ChanelId.DangLe, new System.Action[]{AndroidPlugin.CallDangLeLogin, AndroidPlugin.CallDangLeLogout, AndroidPlugin.CallDangLeUserCenter}},
		{ConfigDef.ChanelId.CoolPad, new System.Action[]{AndroidPlugin.CallCoolPadLogin, AndroidPlugin.CallCoolPadLogout, AndroidPlugin.CallCoolPadUserCenter}},
	};

	const int LOGIN = 0;
	const int LOGOUT = 1;
	const int USER_CENTER = 2;

	static void CallAndroid(int call)
	{
		System.Action[] calls;
		if(!androidCalls.TryGetValue(Config.chanelId, out calls))
		{
			UtilLog.LogError("no sign-in bridge for channel " + Config.chanelId);
			return;
		}
		if(calls[call] != null)
		{
			calls[call]();
		}
	}

	public static void UnityCallSDKLogin()
	{
		switch(ChannelBridge())
		{
			case Bridge.AndroidActivity: CallAndroid(LOGIN); break;
			case Bridge.UC: UCGameSdk.login(); break;
			case Bridge.IOS: IOSInterface.Login(); break;
			default: StoreSdk.Login(); break;
		}
	}

	public static void UnityCallSDKLogout()
	{
		switch(ChannelBridge())
		{
			case Bridge.AndroidActivity: CallAndroid(LOGOUT); break;
			case Bridge.UC: UCGameSdk.logout(); break;
			case Bridge.IOS: IOSInterface.Logout(); break;
			default: StoreSdk.Logout(); break;
		}
	}

	public static void UnityCallSDKUserCenter()
	{
		switch(ChannelBridge())
		{
			case Bridge.AndroidActivity: CallAndroid(USER_CENTER); break;
			case Bridge.UC: UCGameSdk.enterUserCenter(); break;
			case Bridge.IOS: IOSInterface.UserCenter(); break;
			default: StoreSdk.UserCenter(); break;
		}
	}

	/// <summary>
	/// The back key. A store whose SDK has an exit of its own (91 Android, UC) shows it; the others
	/// open the game's quit dialog.
	/// </summary>
	public static void UnityCallSDKExit()
	{
		switch(ChannelBridge())
		{
			case Bridge.AndroidActivity:
				if(Config.chanelId == ConfigDef.ChanelId.NineOneAndroid)
				{
					AndroidPlugin.CallNineOneAndroidExit();
				}
				else
				{
					Main.OpenQuitDialog();
				}
				break;
			case Bridge.UC: UCGameSdk.exitSDK(); break;
			case Bridge.IOS: Main.OpenQuitDialog(); break;
			default: StoreSdk.Exit(); break;
		}
	}

	/// <summary>
	/// The auth data that the account server checks (Login.OnLoginThirdPlatformSccess sends it),
	/// made from the sign-in answer "token&amp;uid": {"token":...,"uid":...}, uid empty when the
	/// answer has none.
	/// </summary>
	public static string UnityCallGetAuthData(string data)
	{
		string s = data ?? string.Empty;
		int amp = s.IndexOf('&');
		Dictionary<string, object> auth = new Dictionary<string, object>();
		auth["token"] = amp < 0 ? s : s.Substring(0, amp);
		auth["uid"] = amp < 0 ? string.Empty : s.Substring(amp + 1);
		return MiniJSON.Json.Serialize(auth);
	}
}
