/*
 * Bridges game code to Java methods on the current Android activity. Each non-empty wrapper does
 * three things: it stores a label in funcName, calls InitAndroidPlugins so the activity is fetched
 * once and cached in jo, and then invokes one named Java method through jo.Call with its own
 * arguments unchanged. Many channel wrappers call the same Java names (CallLogin, CallLogout,
 * CallUserCenter, CallPay), so which service responds is decided by the Java side built into the
 * app, not by the C# method chosen. The notice, connection-check and install wrappers first check
 * Config.chanelId and hand off to UCGameSdk when it is ConfigDef.ChanelId.UC.
 */
using UnityEngine;
using System;

/// <summary>
/// All members are static, so jo and funcName are shared by every caller, and no instance of this
/// component is needed to make a call.
/// </summary>
public class AndroidPlugin : MonoBehaviour{
	/// <summary>
	/// Cached activity object; it stays null until the first wrapper runs, and every later call
	/// reuses it instead of looking it up again.
	/// </summary>
	private static AndroidJavaObject jo = null;
	/// <summary>
	/// Label of the wrapper now running. Only InitAndroidPlugins reads it, for its log line, so it
	/// has no effect on which Java method is called.
	/// </summary>
	static string funcName;
	
	/// <summary>
	/// Must run before any jo.Call, because jo starts null; each wrapper calls it first. The first
	/// call reads the static currentActivity field from Unity's UnityPlayer class, and later calls
	/// skip the lookup and only log funcName.
	/// </summary>
	public static void InitAndroidPlugins()
	{
		if(jo == null){
			Log("jo ins null!");
           	// com.unity3d.player.UnityPlayer is Unity's Android player class, and its static
           	// currentActivity field holds the running activity that all wrappers call into.
           	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
           	jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		else{
			// This branch runs only on calls after the first, so the first wrapper used is never
			// named in this log line.
			Log("funcName is :\t"+funcName);
		}
	}

	/// <summary>
	/// Logs Application.platform, then passes the text and image bytes unchanged to the Java method
	/// of the same name.
	/// </summary>
	public static void OpenSinaWeibo(string str,byte[] imgData)
	{
		funcName = "OpenSinaWeibo";
		InitAndroidPlugins();
		Log("The device is : \t"+Application.platform);
		jo.Call("OpenSinaWeibo",str,imgData);
	}
	
	public static void OpenCmgeSys()
	{
		funcName = "OpenCmgeSys";
		InitAndroidPlugins();
		Log("The device is : \t"+Application.platform);
		jo.Call("OpenCmgeSys");
	}
	
	/// <summary>
	/// Same pattern as the method above, aimed at a different Java method name.
	/// </summary>
	public static void OpenTecentWeibo(string str,byte[] imgData)
	{
		funcName = "OpenTecentWeibo";
		InitAndroidPlugins();
		Log("The device is : \t"+Application.platform);
		jo.Call("OpenTecentWeibo",str,imgData);
	}
	
	#region    ===local Notification===
	/// <summary>
	/// 开启本地推送
	/// </summary>
	
	public static void SendNotification(string timeSpan,string noticeText)
	{		
		// funcName holds the Java method name here, not the C# method name, so the log shows
		// SendNotice.
		funcName = "SendNotice";
		InitAndroidPlugins();
		// The third argument is a fixed string literal, and both cancel methods below pass the
		// same literal. These three calls only stay consistent while all of them use the same
		// value.
		jo.Call("SendNotice",timeSpan,noticeText,"88888");
	}
	
	public static void CancelNotification()
	{
			funcName = "CancelNotice";
			InitAndroidPlugins();
			jo.Call("CancelNotice","88888");
	}
	
	/// <summary>
	/// Behaves exactly like CancelNotification: same Java method, same argument. Callers can use
	/// either one.
	/// </summary>
	public static void CancelNotificationInBackground()
	{	
			funcName = "CancelNotice";
			InitAndroidPlugins();
			jo.Call("CancelNotice","88888");
	}
	#endregion
	
	#region === u9游爱充值===
	/// <summary>
	/// 调用 u9游爱充值方法
	/// </summary>
	/// <param name="serverId">服务器ID，target server id</param>
	/// <param name="roleName">角色名称 target username </param>
	/// <param name="callback">回调 json to String</param>
	/// <param name="amount">充值金额，单位是  int 类型的元，如充值30元 传30</param>
	
	public static void GoToYouAiPayWnd(string serverId,string roleName,string callback,int amount)
	{
		// Arguments are forwarded in declaration order, which must match the parameter order of
		// the Java GotoPay method.
		funcName = "GotoPay";
		InitAndroidPlugins();
		jo.Call("GotoPay",serverId,roleName,callback,amount);
	}
	#endregion
	
	#region  ===账号登录====
	public static void LoginToNineone()
	{
	}
	
	public static void LoginToAnzhi()
	{
	}
	
	public static void LoginToMuzhiwan()
	{
	}
	
	public static void LoginToDangle()
	{
		// The Java method name differs from the C# method name, and funcName logs the Java name.
		funcName = "openLoginDiag";
		InitAndroidPlugins();
		jo.Call("openLoginDiag");	//打开登录界面
	}
	
	public static void LoginToYouai()
	{
		funcName = "LoginToYouai";
		InitAndroidPlugins();
		// The Java method invoked is GoToLogin; funcName keeps the C# name for the log.
		jo.Call("GoToLogin");
	}
	public static void LoginToCMGE()
	{
		funcName = "LoginToCMGE";
		InitAndroidPlugins();
		jo.Call("OpenLoginWnd");
	}
	
	public static void ShowCMGEFloatView()
	{
		funcName = "ShowCMGEFloatView";
		InitAndroidPlugins();
		// The two int arguments are fixed here, so changing them changes the result for every
		// caller.
		jo.Call("ShowFloatView",10,200);
	}
	
	#endregion
	
	
	
	public static void OpenYouaiUserCenter()
	{
		// Like the share methods, this logs Application.platform before the call.
		funcName = "GotoUserCenter";
		InitAndroidPlugins();
		Log("The device is : \t"+Application.platform);
		jo.Call("GotoUserCenter");
	}
	
	/// <summary>
	/// Single logging path for the whole class. Every message goes through UtilLog.LogNormal, so a
	/// change here affects all wrappers.
	/// </summary>
	public static void Log(string msg)
	{
		UtilLog.LogNormal(msg);
	}

	//小米登录
	public static void CallXiaoMiLogin()
	{
		funcName = "CallXiaoMiLogin";
		InitAndroidPlugins();
		// This group uses its own Java names (CallXMLogin, CallXMLogout, CallOpenUserCenter), not
		// the shared CallLogin-style names used by the groups further down.
		jo.Call("CallXMLogin");
	}
	//小米注销
	public static void CallXiaoMiLogout()
	{
		funcName = "CallXiaoMiLogout";
		InitAndroidPlugins();
		jo.Call("CallXMLogout");
	}
	//小米用户中心
	public static void CallXiaoMiUserCenter()
	{
		funcName = "CallXiaoMiUserCenter";
		InitAndroidPlugins();
		jo.Call("CallOpenUserCenter");
	}
	//小米支付
	public static void CallXiaoMiPay(string data)
	{
		funcName = "CallXiaoMiPay";
		InitAndroidPlugins();
		// Pay wrappers forward the data string untouched. Its format is whatever the Java CallPay
		// method on the activity expects.
		jo.Call("CallPay",data);
	}
	//豌豆荚登录
	public static void CallWanDouJiaLogin()
	{
		funcName = "CallWanDouJiaLogin";
		InitAndroidPlugins();
		// From here on, each login, logout, user-center and pay wrapper calls one of the shared
		// Java names CallLogin, CallLogout, CallUserCenter or CallPay. Only funcName differs
		// between channels, so swapping one channel wrapper for another changes the log line but
		// not the Java method invoked.
		jo.Call("CallLogin");
	}
	//豌豆荚注销
	public static void CallWanDouJiaLogout()
	{
		funcName = "CallWanDouJiaLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//豌豆荚用户中心
	public static void CallWanDouJiaUserCenter()
	{
		funcName = "CallWanDouJiaUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//豌豆荚支付
	public static void CallWanDouJiaPay(string data)
	{
		funcName = "CallWanDouJiaPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}

	//机锋登录
	public static void JiFengLogin()
	{
		funcName = "OpenJiFengLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//机锋注销
	public static void JiFengLogout()
	{
		funcName = "JiFengLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//机锋用户中心
	public static void JiFengUserCenter()
	{
		funcName = "JiFengUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//机锋支付
	public static void CallJiFengPay(string data)
	{
		funcName = "CallJiFengPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//多酷登录
	public static void CallDuoKuLogin()
	{
		funcName = "CallDuoKuLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//多酷注销
	public static void CallDuoKuLogout()
	{
		funcName = "CallDuoKuLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//多酷用户中心
	public static void CallDuoKuUserCenter()
	{
		funcName = "CallDuoKuUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//多酷支付
	public static void CallDuoKuPay(string data)
	{
		funcName = "CallDuoKuPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//奇虎登录
	public static void CallQiHooLogin()
	{
		funcName = "CallQiHooLogin";
		InitAndroidPlugins();
		// Identical Java call to every other login wrapper; only the logged label differs.
		jo.Call("CallLogin");
	}
	//奇虎注销
	public static void CallQiHooLogout()
	{
		funcName = "CallQiHooLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//奇虎用户中心
	public static void CallQiHooUserCenter()
	{
		funcName = "CallQiHooUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//奇虎支付
	public static void CallQiHooPay(string data)
	{
		funcName = "CallQiHooPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//拇指玩登录
	public static void CallMuzhiwanLogin()
	{
		funcName = "CallMuzhiwanLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//拇指玩注销
	public static void CallMuzhiwanLogout()
	{
		funcName = "CallMuzhiwanLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//拇指玩支付
	public static void CallMuZhiWanPay(string data)
	{
		funcName = "CallMuZhiWanPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//爱贝登录
	public static void CallAiBeiLogin()
	{
		funcName = "CallAiBeiLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//爱贝注销
	public static void CallAiBeiLogout()
	{
		funcName = "CallAiBeiLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//爱贝用户中心
	public static void CallAiBeiUserCenter()
	{
	}
	//爱贝支付
	public static void CallAiBeiPay(string data)
	{
		funcName = "CallAiBeiPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//金立登录
	public static void CallJinLiLogin()
	{
		funcName = "CallJinLiLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//金立注销
	public static void CallJinLiLogout()
	{
	}
	//金立用户中心
	public static void CallJinLiUserCenter()
	{
	}
	//金立支付
	public static void CallJinLiPay(string data)
	{
		funcName = "CallJinLiPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//应用汇登录
	public static void CallYingYongHuiLogin()
	{
		funcName = "CallJinLiLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//应用汇注销
	public static void CallYingYongHuiLogout()
	{
	}
	//应用汇用户中心
	public static void CallYingYongHuiUserCenter()
	{
		funcName = "CallJinLiUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//应用汇支付
	public static void CallYingYongHuiPay(string data)
	{
		funcName = "CallYingYongHuiPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//安智登录
	public static void CallAnZhiLogin()
	{
		funcName = "CallAnZhiLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//安智注销
	public static void CallAnZhiLogout()
	{
		funcName = "CallAnZhiLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//安智用户中心
	public static void CallAnZhiUserCenter()
	{
		funcName = "CallAnZhiUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//安智支付
	public static void CallAnZhiPay(string data)
	{
		funcName = "CallAnZhiPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//91安卓登录
	public static void CallNineOneAndroidLogin()
	{
		funcName = "CallNineOneAndroidLogin";
		InitAndroidPlugins();
		// Same four-method pattern as the groups above, plus the exit wrapper below.
		jo.Call("CallLogin");
	}
	//91安卓注销
	public static void CallNineOneAndroidLogout()
	{
		funcName = "CallNineOneAndroidLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//91安卓用户中心
	public static void CallNineOneAndroidUserCenter()
	{
		funcName = "CallNineOneAndroidUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//91安卓支付
	public static void CallNineOneAndroidPay(string data)
	{
		funcName = "CallNineOneAndroidPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//远行退出
	public static void CallNineOneAndroidExit()
	{
		funcName = "CallNineOneAndroidExit";
		InitAndroidPlugins();
		// The only wrapper that calls the Java CallExit method.
		jo.Call("CallExit");
	}
	//本地消息
	public static void CallSendNotice(int timeSpan,string noticeText,string titleText,int noticeId,string other)
	{
		// UC builds go through UCGameSdk and return before InitAndroidPlugins, so jo is never
		// fetched on this path.
		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.CallSendNotice(timeSpan,noticeText,titleText,noticeId,other);
			return;
		}
		
		funcName = "CallSendNotice";
		InitAndroidPlugins();
		// Here timeSpan and noticeId are ints supplied by the caller. SendNotification instead
		// takes timeSpan as a string with a fixed id and calls a different Java method.
		jo.Call("CallSendNotice",timeSpan,noticeText,titleText,noticeId,other);		
	}
	//取消本地消息
	public static void CallCancelNotice(string noticeId)
	{
		// Same UC routing as CallSendNotice. Note that noticeId is a string here, while
		// CallSendNotice takes an int.
		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.CallCancelNotice(noticeId);
			return;
		}
		
		funcName = "CallCancelNotice";
		InitAndroidPlugins();
		jo.Call("CallCancelNotice",noticeId);		
	}
	//检测网络
	public static void CallCheckConnect()
	{
		// Because jo.Call without a type argument returns nothing, this method cannot hand a
		// connection state back to its caller.
		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.CallCheckConnect();
			return;
		}
		
		funcName = "CallCheckConnect";
		InitAndroidPlugins();
		jo.Call("CallCheckConnect");			
	}

	//快用
	public static void CallKooHooLogin()
	{
		funcName = "CallKooHooLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//快用
	public static void CallKooHooLogout()
	{
	}
	//快用
	public static void CallKooHooUserCenter()
	{
	}
	//快用
	public static void CallKooHooPay(string data)
	{
		funcName = "CallKooHooPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//自动安装
	public static void CallInstallApp(string appPath)
	{	
		// appPath is forwarded exactly as given, and the UC branch again skips jo entirely.
		if(Config.chanelId == ConfigDef.ChanelId.UC)
		{
			UCGameSdk.CallInstallApp(appPath);
			return;
		}
		funcName = "CallInstallApp";
		InitAndroidPlugins();
		jo.Call("CallInstallApp",appPath);		
	}
	
	//联想
	public static void CallLenovoLogin()
	{
		funcName = "CallLenovoLogin";
		InitAndroidPlugins();
		// Same shared CallLogin name as the other channel groups.
		jo.Call("CallLogin");
	}
	//联想
	public static void CallLenovoLogout()
	{
	}
	//联想
	public static void CallLenovoUserCenter()
	{
		funcName = "CallLenovoUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//联想
	public static void CallLenovoPay(string data)
	{
		funcName = "CallLenovoPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	
	//华为
	public static void CallHuaWeiLogin()
	{
		funcName = "CallHuaWeiLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//华为
	public static void CallHuaWeiLogout()
	{
		funcName = "CallHuaWeiLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//华为
	public static void CallHuaWeiUserCenter()
	{
		funcName = "CallHuaWeiUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//华为
	public static void CallHuaWeiPay(string data)
	{
		funcName = "CallHuaWeiPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	
	//优酷
	public static void CallYouKuLogin()
	{
		funcName = "CallYouKuLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//优酷
	public static void CallYouKuLogout()
	{
		funcName = "CallYouKuLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//优酷
	public static void CallYouKuUserCenter()
	{
	}
	//优酷
	public static void CallYouKuPay(string data)
	{
		funcName = "CallYouKuPay";
		InitAndroidPlugins();
		// Same shared CallPay target as every other pay wrapper.
		jo.Call("CallPay",data);
	}
	//vivo
	public static void CallVivoLogin()
	{
		funcName = "CallVivoLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//vivo
	public static void CallVivoLogout()
	{
		funcName = "CallVivoLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//vivo
	public static void CallVivoUserCenter()
	{
		funcName = "CallVivoUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//vivo
	public static void CallVivoPay(string data)
	{
		funcName = "CallVivoPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//豪动
	public static void CallHaoDongLogin()
	{
		funcName = "CallHaoDongLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//豪动
	public static void CallHaoDongLogout()
	{
		funcName = "CallHaoDongLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//豪动
	public static void CallHaoDongUserCenter()
	{
		funcName = "CallHaoDongUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//豪动
	public static void CallHaoDongPay(string data)
	{
		funcName = "CallHaoDongPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//当乐
	public static void CallDangLeLogin()
	{
		funcName = "CallDangLeLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//当乐
	public static void CallDangLeLogout()
	{
		funcName = "CallDangLeLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//当乐
	public static void CallDangLeUserCenter()
	{
		funcName = "CallDangLeUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//当乐
	public static void CallDangLePay(string data)
	{
		funcName = "CallDangLePay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
	//酷派登录
	public static void CallCoolPadLogin()
	{
		// Last channel group; it follows the same four-call pattern, and only the logged labels
		// name this channel.
		funcName = "CallCoolPadLogin";
		InitAndroidPlugins();
		jo.Call("CallLogin");
	}
	//酷派注销
	public static void CallCoolPadLogout()
	{
		funcName = "CallCoolPadLogout";
		InitAndroidPlugins();
		jo.Call("CallLogout");
	}
	//酷派用户中心
	public static void CallCoolPadUserCenter()
	{
		funcName = "CallCoolPadUserCenter";
		InitAndroidPlugins();
		jo.Call("CallUserCenter");
	}
	//酷派支付
	public static void CallCoolPadPay(string data)
	{
		funcName = "CallCoolPadPay";
		InitAndroidPlugins();
		jo.Call("CallPay",data);
	}
}
