using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of a store payment for a good of the store table (GoodsInfo): CallPay asks the
/// game server for an order code (RPC_SERVER_REQ_ORDER_CODE), and its answer
/// (RPC_CLIENT_ORDER_CODE, OnRpcGetOrderCode) opens the channel's pay window for that order through
/// the channel's bridge (as ThirdPlatformLogin chooses it). The pay window's end comes back as the
/// SDK's message to Main's object (OnPayResult): the loading hints that the shop and the VIP panel
/// raised for the payment go away. What a payment buys is credited by the game server once the
/// store tells it, never here.
/// </summary>
public class ThirdPlatformPay : MonoBehaviour
{
	/// <summary>Each Android store's pay call in AndroidPlugin.</summary>
	static readonly Dictionary<ConfigDef.ChanelId, System.Action<string>> androidPay = new Dictionary<ConfigDef.ChanelId, System.Action<string>>()
	{
		{ConfigDef.ChanelId.XiaoMi, AndroidPlugin.CallXiaoMiPay},
		{ConfigDef.ChanelId.WanDouJia, AndroidPlugin.CallWanDouJiaPay},
		{ConfigDef.ChanelId.JiFeng, AndroidPlugin.CallJiFengPay},
		{ConfigDef.ChanelId.DuoKu, AndroidPlugin.CallDuoKuPay},
		{ConfigDef.ChanelId.QiHoo, AndroidPlugin.CallQiHooPay},
		{ConfigDef.ChanelId.Muzhiwan, AndroidPlugin.CallMuZhiWanPay},
		{ConfigDef.ChanelId.AiBei, AndroidPlugin.CallAiBeiPay},
		{ConfigDef.ChanelId.JinLi, AndroidPlugin.CallJinLiPay},
		{ConfigDef.ChanelId.YingYongHui, AndroidPlugin.CallYingYongHuiPay},
		{ConfigDef.ChanelId.AnZhi, AndroidPlugin.CallAnZhiPay},
		{ConfigDef.ChanelId.NineOneAndroid, AndroidPlugin.CallNineOneAndroidPay},
		{ConfigDef.ChanelId.KooHoo, AndroidPlugin.CallKooHooPay},
		{ConfigDef.ChanelId.Lenovo, AndroidPlugin.CallLenovoPay},
		{ConfigDef.ChanelId.HuaWei, AndroidPlugin.CallHuaWeiPay},
		{ConfigDef.ChanelId.YouKu, AndroidPlugin.CallYouKuPay},
		{ConfigDef.ChanelId.Vivo, AndroidPlugin.CallVivoPay},
		{ConfigDef.ChanelId.HaoDong, AndroidPlugin.CallHaoDongPay},
		{ConfigDef.ChanelId.DangLe, AndroidPlugin.CallDangLePay},
		{ConfigDef.ChanelId.CoolPad, AndroidPlugin.CallCoolPadPay},
	};

	/// <summary>
	/// Starts the payment of a store good: the order code comes from the game server first. The
	/// receiver of the SDK's answer is put on Main's object.
	/// </summary>
	public static void CallPay(string goodId, string hintMsg)
	{
		if(Main.Instance != null && Main.Instance.GetComponent<ThirdPlatformPay>() == null)
		{
			Main.Instance.gameObject.AddComponent<ThirdPlatformPay>();
		}
		UtilLog.LogNormal("pay " + goodId + " " + hintMsg + ": asking for an order code");
		TcpRpc.Call(RpcDispatch.RPC_SERVER_REQ_ORDER_CODE, new List<object>(){goodId});
	}

	/// <summary>
	/// The server's order [order code, good id]: the pay window opens for it, with the good's
	/// subject and price (in hundredths), and the ware id that AiBei and the product id that
	/// CoolPad sell it under.
	/// </summary>
	public static void OnRpcGetOrderCode(object rpcParam)
	{
		List<object> args = (List<object>)rpcParam;
		string orderCode = Convert.ToString(args[0]);
		string goodId = (string)args[1];

		Dictionary<string, object> order = new Dictionary<string, object>();
		order["order_code"] = orderCode;
		order["good_id"] = goodId;
		order["subject"] = GoodsInfo.GetSubject(goodId);
		order["price"] = GoodsInfo.GetPrice(goodId);
		if(Config.chanelId == ConfigDef.ChanelId.AiBei)
		{
			order["waresid"] = GoodsInfo.GetWareId(goodId);
		}
		else if(Config.chanelId == ConfigDef.ChanelId.CoolPad)
		{
			order["coolpadid"] = GoodsInfo.GetCoolPadGoodId(goodId);
		}
		string data = MiniJSON.Json.Serialize(order);
		UtilLog.LogNormal("order " + orderCode + " for " + goodId + ": opening the pay window");

		switch(ThirdPlatformLogin.ChannelBridge())
		{
			case ThirdPlatformLogin.Bridge.AndroidActivity:
				System.Action<string> pay;
				if(androidPay.TryGetValue(Config.chanelId, out pay))
				{
					pay(data);
				}
				else
				{
					UtilLog.LogError("no pay bridge for channel " + Config.chanelId);
				}
				break;
			case ThirdPlatformLogin.Bridge.UC: UCGameSdk.pay(data); break;
			case ThirdPlatformLogin.Bridge.IOS: IOSInterface.Pay(data); break;
			default: StoreSdk.Pay(data); break;
		}
	}

	/// <summary>
	/// The SDK's answer when the pay window closes: {"order_code": ..., "paid": 0 or 1}.
	/// </summary>
	public void OnPayResult(string result)
	{
		Dictionary<string, object> answer = MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;
		bool paid = answer != null && answer.ContainsKey("paid") && UtilMath.GetJsonInt(answer["paid"]) == 1;
		UtilLog.LogNormal("pay window closed: " + result + (paid ? ": paid" : ": not paid"));
		CashShop.ShowOrHideLoading(false);
		VipCtrl.ShowLoading(false);
	}
}
