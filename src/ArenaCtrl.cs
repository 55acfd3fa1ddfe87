/*
 * Drives the arena screen from static state. Arena_* button handlers play a click sound, then
 * either forward to the Arena view or send TcpRpc calls. Client* methods take the server's
 * replies, unpack the nested object lists and push the data back into Arena. Open checks fight
 * permission and home level before OpenWithoutCheck builds the view, and closing paths call Clear.
 * Page numbers, the last ranking page's player ids and the win/loss totals are kept in static
 * fields between a request and its reply, so the paging and visit handlers depend on the last
 * response received.
 */
using UnityEngine;

public class ArenaCtrl
{
	/// <summary>
	/// Player ids from element 0 of each row in the most recent ranking reply, in display order.
	/// The Visit0..Visit5 handlers index into it, so it must hold at least as many rows as the
	/// highest slot clicked.
	/// </summary>
	private static System.Collections.Generic.List<string> visitlist = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Number of fights chosen in the purchase panel. The add and sub handlers keep it between 1
	/// and 9, and Arena_MyRank_Add resets it to 1 each time it opens the panel.
	/// </summary>
	private static int buytime = 1;
	/// <summary>
	/// Offset into the price sequence used by ConverTImeToJunFei; it is public and is only read
	/// here.
	/// </summary>
	public static int hasbuytime = 0;
	public static int curpaihangbangpage = 1;
	public static int maxpaihangbangpage = 1;
	public static int curzhanbaopage = 1;
	public static int maxzhanbaopage = 1;
	/// <summary>
	/// Totals copied from the arena message reply and passed to the ranking and report panels when
	/// they open.
	/// </summary>
	private static int totalAttackWon = 0;
	private static int totalAttackLose = 0;
	private static int totalDefenseWon = 0;
	private static int totalDefenseLose = 0;

	public static void Open()
	{
		if (!StarUserInfo.IsCanFight())
		{
			return;
		}
		// Home level must be at least 3; below that only a tip is shown and no view is created.
		if (CityBuildingCtrl.GetHomeLevel() < 3)
		{
			TinyTip.Instance().SetTip("进入竞技场需要主基地 3 级！");
			return;
		}
		ArenaCtrl.OpenWithoutCheck();
	}

	public static void OpenWithoutCheck()
	{
		// Instance() is called for its side effect of creating the Arena view, and MainInfo is
		// then hidden. Arena_Close and a status-1 arena message reverse this with
		// MainInfo.JustActive.
		Arena.Instance();
		MainInfo.JustUnActive();
	}

	public static void Clear()
	{
		Arena.Clear();
	}

	public static void ClientGetArenaMessage(object json)
	{
		// Replies that arrive after the view was closed are dropped.
		if (Arena.GetInstance() == null)
		{
			return;
		}
		System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)json;
		System.Collections.Generic.Dictionary<string, object> dictionary = (System.Collections.Generic.Dictionary<string, object>)list[0];
		int num = System.Convert.ToInt32(dictionary["status"]);
		// Status 1 closes the screen again instead of filling it. Any other status fills the view,
		// and the four counters are then required keys in the dictionary.
		if (num == 1)
		{
			ArenaCtrl.Clear();
			MainInfo.JustActive();
		}
		else
		{
			ArenaCtrl.totalAttackWon = System.Convert.ToInt32(dictionary["totalAttackWon"]);
			ArenaCtrl.totalDefenseWon = System.Convert.ToInt32(dictionary["totalDefenseWon"]);
			ArenaCtrl.totalAttackLose = System.Convert.ToInt32(dictionary["totalAttackLose"]);
			ArenaCtrl.totalDefenseLose = System.Convert.ToInt32(dictionary["totalDefenseLose"]);
			Arena.InitUI(dictionary);
		}
	}

	public static void Arena_Close(object args)
	{
		AudioManager.PlayOnce("m152");
		// Clears the pending post-init callback on Main before tearing down the view.
		Main.onRunAfterInit = null;
		ArenaCtrl.Clear();
		MainInfo.JustActive();
	}

	public static void Arena_MyFight(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.OpenMyfightChannel();
	}

	public static void Arena_Reward(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.OpenRewardChannel();
	}

	public static void Arena_Paihangbang(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.OpenPaihangbangChannel(ArenaCtrl.totalAttackWon, ArenaCtrl.totalDefenseWon);
		// Opening either panel requests page 1 through the same loading gate the previous and next
		// buttons use.
		ArenaCtrl.GoToPaihangbangPage(1);
	}

	public static void Arena_Zhanbao(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.OpenZhanbaoChannel(ArenaCtrl.totalAttackWon, ArenaCtrl.totalDefenseWon, ArenaCtrl.totalAttackLose, ArenaCtrl.totalDefenseLose);
		ArenaCtrl.GoToZhanBaoPage(1);
	}

	public static void Arena_MyRank_Add(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowBuyTime(true);
		// Opening the buy panel resets the count to 1, so the displayed price starts at the
		// single-fight cost.
		ArenaCtrl.buytime = 1;
		Arena.SetBuyTime(ArenaCtrl.buytime, ArenaCtrl.ConverTImeToJunFei(ArenaCtrl.buytime));
	}

	public static void Arena_MyRank_SaveBuShu(object args)
	{
		AudioManager.PlayOnce("m152");
		ArenaCtrl.OnClickSaveDefBtn(null);
	}

	public static void Arena_MyRank_VisitMyBuShu(object args)
	{
		AudioManager.PlayOnce("m152");
		ArenaCtrl.OnClickCheckMyDef(null);
	}

	public static void Arena_Reward_GetReward(object args)
	{
		AudioManager.PlayOnce("m152");
		// The view is marked as rewarded right after the request is sent, without waiting for a
		// reply.
		ArenaCtrl.ServerGetArenaReward();
		Arena.SetHasGetReward();
	}

	public static void Arena_Reward_Reward1(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(1);
	}

	public static void Arena_Reward_Reward2(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(2);
	}

	public static void Arena_Reward_Reward3(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(3);
	}

	public static void Arena_Reward_Reward4(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(4);
	}

	public static void Arena_Reward_Reward5(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(5);
	}

	public static void Arena_Reward_Reward6(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(6);
	}

	public static void Arena_Reward_Reward7(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(7);
	}

	public static void Arena_Reward_Reward8(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowReward(8);
	}

	public static void Arena_Reward_ShowReward_Close(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.HideReward();
	}

	public static void Arena_Paihangbang_SY(object args)
	{
		AudioManager.PlayOnce("m152");
		// The previous and next handlers stop at page 1 and at maxpaihangbangpage, which is only
		// as current as the last ranking reply.
		if (ArenaCtrl.curpaihangbangpage == 1)
		{
			return;
		}
		ArenaCtrl.GoToPaihangbangPage(ArenaCtrl.curpaihangbangpage - 1);
	}

	public static void Arena_Paihangbang_HY(object args)
	{
		AudioManager.PlayOnce("m152");
		if (ArenaCtrl.curpaihangbangpage == ArenaCtrl.maxpaihangbangpage)
		{
			return;
		}
		ArenaCtrl.GoToPaihangbangPage(ArenaCtrl.curpaihangbangpage + 1);
	}

	public static void Arena_Paihangbang_Visit0(object args)
	{
		// Slot n on the current ranking page maps to visitlist[n]. No click sound is played here
		// because Visit plays it.
		ArenaCtrl.Visit(ArenaCtrl.visitlist[0]);
	}

	public static void Arena_Paihangbang_Visit1(object args)
	{
		ArenaCtrl.Visit(ArenaCtrl.visitlist[1]);
	}

	public static void Arena_Paihangbang_Visit2(object args)
	{
		ArenaCtrl.Visit(ArenaCtrl.visitlist[2]);
	}

	public static void Arena_Paihangbang_Visit3(object args)
	{
		ArenaCtrl.Visit(ArenaCtrl.visitlist[3]);
	}

	public static void Arena_Paihangbang_Visit4(object args)
	{
		ArenaCtrl.Visit(ArenaCtrl.visitlist[4]);
	}

	public static void Arena_Paihangbang_Visit5(object args)
	{
		ArenaCtrl.Visit(ArenaCtrl.visitlist[5]);
	}

	public static void Arena_Zhanbao_SY(object args)
	{
		AudioManager.PlayOnce("m152");
		if (ArenaCtrl.curzhanbaopage == 1)
		{
			return;
		}
		ArenaCtrl.GoToZhanBaoPage(ArenaCtrl.curzhanbaopage - 1);
	}

	public static void Arena_Zhanbao_HY(object args)
	{
		AudioManager.PlayOnce("m152");
		if (ArenaCtrl.curzhanbaopage == ArenaCtrl.maxzhanbaopage)
		{
			return;
		}
		ArenaCtrl.GoToZhanBaoPage(ArenaCtrl.curzhanbaopage + 1);
	}

	public static void Arena_MyRank_BuyTime_Add(object args)
	{
		AudioManager.PlayOnce("m152");
		// A purchase holds at most 9 fights, and each change re-prices the whole batch.
		if (ArenaCtrl.buytime == 9)
		{
			return;
		}
		ArenaCtrl.buytime++;
		Arena.SetBuyTime(ArenaCtrl.buytime, ArenaCtrl.ConverTImeToJunFei(ArenaCtrl.buytime));
	}

	public static void Arena_MyRank_BuyTime_Sub(object args)
	{
		AudioManager.PlayOnce("m152");
		if (ArenaCtrl.buytime == 1)
		{
			return;
		}
		ArenaCtrl.buytime--;
		Arena.SetBuyTime(ArenaCtrl.buytime, ArenaCtrl.ConverTImeToJunFei(ArenaCtrl.buytime));
	}

	public static void Arena_MyRank_BuyTime_Close(object args)
	{
		AudioManager.PlayOnce("m152");
		Arena.ShowBuyTime(false);
	}

	public static void Arena_MyRank_BuyTime_Buy(object args)
	{
		AudioManager.PlayOnce("m152");
		int num = ArenaCtrl.ConverTImeToJunFei(ArenaCtrl.buytime);
		// Gold is checked locally against the batch price. When it falls short, no purchase call
		// is sent, and the dialog's confirm callback GoToCashShop leaves the arena for the VIP
		// screen.
		if (UserData.Instance.Gold < num)
		{
			AlertDialog.ShowDialog(new AlertDialog.Control(ArenaCtrl.GoToCashShop), null, "军费不足!", string.Empty, new string[]
			{
				"去充值",
				"取消"
			}, AlertDialog.Style.Welcome);
			return;
		}
		ArenaCtrl.ServerBuyArenaFight();
		Arena.ShowBuyTime(false);
	}

	private static void OnClickSaveDefBtn(object args)
	{
		// While defResetTime is still later than the current timestamp, saving goes through the
		// paid dialog, and CashSaveDef sends call 1079 only if the player confirms. Otherwise call
		// 1077 is sent directly and the view's isGetMsgShowDefDone flag is set.
		if (Arena.GetInstance().defResetTime > UtilTime.GetTimeStamp())
		{
			AlertDialog.ShowDialog(new AlertDialog.Control(ArenaCtrl.CashSaveDef), null, string.Empty, "花费1军费清除CD ?", new string[]
			{
				"确定",
				"取消"
			}, AlertDialog.Style.Welcome);
			return;
		}
		TcpRpc.Call(1077, null);
		Arena.GetInstance().isGetMsgShowDefDone = true;
	}

	private static void CashSaveDef(bool isSure, object args)
	{
		if (isSure)
		{
			TcpRpc.Call(1079, null);
		}
	}

	private static void OnClickCheckMyDef(object args)
	{
		// Viewing one's own defence uses the generic defence visit with the stored user id.
		ArenaCtrl.OnClickCheckDef(ClientStore.GetUserId());
	}

	private static void OnClickCheckDef(object args)
	{
		VisitCtrl.SendVisitArenaDef((string)args);
	}

	private static void Visit(string uid)
	{
		AudioManager.PlayOnce("m152");
		VisitCtrl.ServerVisitHome(uid);
	}

	public static void ServerGetArenaReward()
	{
		System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
		TcpRpc.Call(1033, list);
	}

	/// <summary>
	/// Sums a per-fight price over fights 1..time. Fight i costs ((i + hasbuytime - 1) / 2 + 1) * 5
	/// in integer division, capped at 30, so the price rises by 5 every two fights. With hasbuytime
	/// 0 and time 3 the total is 5 + 5 + 10 = 20. The cap applies once i + hasbuytime - 1 reaches
	/// 10.
	/// </summary>
	private static int ConverTImeToJunFei(int time)
	{
		int num = 0;
		for (int i = 1; i <= time; i++)
		{
			num += (((i + ArenaCtrl.hasbuytime - 1) / 2 + 1) * 5 <= 30) ? (((i + ArenaCtrl.hasbuytime - 1) / 2 + 1) * 5) : 30;
		}
		return num;
	}

	private static void ServerBuyArenaFight()
	{
		System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
		// The server receives only the count. The price is computed here only for display and for
		// the local gold check.
		list.Add(ArenaCtrl.buytime);
		System.Collections.Generic.List<object> list2 = list;
		TcpRpc.Call(1034, list2);
	}

	private static void GoToCashShop(bool isSure, object args)
	{
		if (!isSure)
		{
			return;
		}
		AudioManager.PlaySecondLevelBtnAudio();
		// Clear tears down the arena view before the VIP screen opens; MainInfo is not reactivated
		// on this path.
		ArenaCtrl.Clear();
		VipCtrl.Open();
	}

	public static void ClientBuyArenaFight(object json)
	{
		System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)json;
		int num = System.Convert.ToInt32(list[0]);
		// A first element of 1 means success. Any other value brings up the same
		// insufficient-funds dialog used before sending.
		if (num == 1)
		{
			TinyTip.Instance().SetTip("购买成功!");
		}
		else
		{
			AlertDialog.ShowDialog(new AlertDialog.Control(ArenaCtrl.GoToCashShop), null, "军费不足!", string.Empty, new string[]
			{
				"去充值",
				"取消"
			}, AlertDialog.Style.Welcome);
		}
	}

	public static void ServerGetArenaRanking(int currankingIndex)
	{
		System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
		list.Add(currankingIndex);
		System.Collections.Generic.List<object> list2 = list;
		TcpRpc.Call(1031, list2);
	}

	private static void ServerGetArenaReport(int curzhanbaoIndex)
	{
		System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
		list.Add(curzhanbaoIndex);
		System.Collections.Generic.List<object> list2 = list;
		TcpRpc.Call(1032, list2);
	}

	/// <summary>
	/// The page is committed and requested only when ShowPaihangbangLoading returns true; otherwise
	/// curpaihangbangpage keeps its old value. The request carries the 1-based index of the page's
	/// first row at six rows per page, so page 3 asks from row 13.
	/// </summary>
	private static void GoToPaihangbangPage(int page)
	{
		if (Arena.ShowPaihangbangLoading())
		{
			ArenaCtrl.curpaihangbangpage = page;
			ArenaCtrl.ServerGetArenaRanking((ArenaCtrl.curpaihangbangpage - 1) * 6 + 1);
		}
	}

	/// <summary>
	/// Follows the same pattern with seven reports per page, so page 2 requests from report 8.
	/// </summary>
	private static void GoToZhanBaoPage(int page)
	{
		if (Arena.ShowZhanbaoLoading())
		{
			ArenaCtrl.curzhanbaopage = page;
			ArenaCtrl.ServerGetArenaReport((ArenaCtrl.curzhanbaopage - 1) * 7 + 1);
		}
	}

	public static void ClientGetArenaRanking(object json)
	{
		System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)json;
		// The reply nests the rows at list[0][0] and the total row count at list[0][2]. Each row's
		// element 0 is a player id, and element 3 of the first row goes to ShowTheFirst.
		System.Collections.Generic.List<object> rankingData = (System.Collections.Generic.List<object>)list[0];
		System.Collections.Generic.List<object> list2 = (System.Collections.Generic.List<object>)rankingData[0];
		if (Arena.IsArenaOpen())
		{
			// The page count is the total divided by six, rounded up and capped at 50, so 100 rows
			// give ceil(16.67) = 17 pages.
			ArenaCtrl.maxpaihangbangpage = ((Mathf.Ceil((float)System.Convert.ToInt32(rankingData[2]) * 1f / 6f) <= 50f) ? ((int)Mathf.Ceil((float)System.Convert.ToInt32(rankingData[2]) * 1f / 6f)) : 50);
			// The two booleans enable the previous and next buttons, and the last argument is the
			// rank number of the page's first row.
			Arena.ShowPaihangbang(list2, ArenaCtrl.curpaihangbangpage != 1, ArenaCtrl.curpaihangbangpage != ArenaCtrl.maxpaihangbangpage, (ArenaCtrl.curpaihangbangpage - 1) * 6 + 1);
			ArenaCtrl.visitlist.Clear();
			for (int i = 0; i < list2.Count; i++)
			{
				System.Collections.Generic.List<object> list3 = (System.Collections.Generic.List<object>)list2[i];
				ArenaCtrl.visitlist.Add((string)list3[0]);
			}
		}
		else if (Arena.IsArenaFirstTenOpen())
		{
			// When only the top-ten view is open, the same rows fill it without touching page
			// state, and visitlist is rebuilt the same way.
			Arena.ShowFirstTenPaihangbang(list2);
			ArenaCtrl.visitlist.Clear();
			for (int j = 0; j < list2.Count; j++)
			{
				System.Collections.Generic.List<object> list4 = (System.Collections.Generic.List<object>)list2[j];
				ArenaCtrl.visitlist.Add((string)list4[0]);
			}
		}
		// Element 3 of the first row is shown whichever view is open, or if neither is, as long as
		// the reply has rows.
		if (list2.Count > 0)
		{
			System.Collections.Generic.List<object> list5 = (System.Collections.Generic.List<object>)list2[0];
			Arena.ShowTheFirst((string)list5[3]);
		}
	}

	public static void ClientGetArenaReport(object json)
	{
		System.Collections.Generic.List<object> list = (System.Collections.Generic.List<object>)json;
		System.Collections.Generic.List<object> list2 = (System.Collections.Generic.List<object>)list[0];
		System.Collections.Generic.List<object> list3 = new System.Collections.Generic.List<object>();
		// An empty reply shows an empty list and leaves maxzhanbaopage at its previous value.
		// Otherwise the rows are at element 0 and the total at element 1.
		if (list2.Count > 0)
		{
			list3 = (System.Collections.Generic.List<object>)list2[0];
			// Seven reports per page, rounded up and capped at 10, so 15 reports give 3 pages.
			ArenaCtrl.maxzhanbaopage = ((Mathf.Ceil((float)System.Convert.ToInt32(list2[1]) * 1f / 7f) <= 10f) ? ((int)Mathf.Ceil((float)System.Convert.ToInt32(list2[1]) * 1f / 7f)) : 10);
		}
		Arena.ShowZhanbao(list3, ArenaCtrl.curzhanbaopage != 1, ArenaCtrl.curzhanbaopage != ArenaCtrl.maxzhanbaopage);
	}
}
