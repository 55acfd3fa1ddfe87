/*
 * Drives the space-fortress mode outside battle: entry checks, server requests, cached progress
 * and the window's button callbacks. IntoEvpWnd stores the activation callback and checks the home
 * level and fight state. It then requests the ranking and the info. ClientGetEvpInfo and
 * ClientGetEvpRanking take list payloads, store them in static fields and build the window.
 * now_chapter stays -1 until info arrives, and the play button depends on it. GetEvpDefenseData
 * builds a dictionary snapshot of buildings and soldiers in defensedata, and UpdateEvpDefenseData
 * refreshes that snapshot.
 */
using System.Collections.Generic;
using System;

using UnityEngine;
#pragma warning disable 219

public class EvpCtrl : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private static List<object> ranking = new List<object>();
	public static object defensedata = null;
	/// <summary>
	/// -1 marks the chapter data as not yet received; ClearUserData puts it back to -1.
	/// </summary>
	private static int now_chapter = -1;
	private static int max_chapter = -1;
	private static int reset_cnt = -1;
	public static int buy_fix_cnt = -1;

	static public void IntoEvpWnd(EvpActiveDelegate _onEvpActive)
	{

        onEvpActive = _onEvpActive;

        int homelevel = CityBuildingCtrl.GetHomeLevel();
        if (homelevel < 3)
        {
            AlertDialog.ShowDialog(null, null, "提示", "指挥官主城等级未到[FF0000]三[-]级，不能进入太空堡垒！", new string[] { "确定" }, AlertDialog.Style.UnEnough);
            return;
        }

        if (!StarUserInfo.IsCanFight()) return;


        // The ranking is fetched only while the cached list is empty, which ClearUserData makes it
        // again.
        if (ranking.Count == 0)
		{
			ServerGetEvpRanking();
		}
		ServerGetEvpInfo();
		isactive = true;
	}
	
	static public void EvpWndPlayBtnCallback(object args)
	{
		if(now_chapter == -1)
		{
            TinyTip.Instance().SetTip("太空堡垒数据未刷新!");
			return;
		}
		// A now_chapter equal to the chapter total means nothing is left. Otherwise the next
		// chapter is entered, so a value of 3 gives IntoEvp(4).
		if(now_chapter == EvpBaseInfo.GetCount())
		{
            TinyTip.Instance().SetTip("太空堡垒所有副本已通关!");
			return;
		}

		FightCtrl.IntoEvp(now_chapter+1);
        // Later activation callbacks go to the main menu toggle instead of the caller's delegate.
        onEvpActive = EvpCtrl.EvpMainMenuActive;
	}
	
	static public void EvpWndDirectionsBtnCallback(object args)
	{
		EvpFightUI.EvpWndShowDirection(true);
	}
	
	static public void EvpWndDirectionsBgCallback(object args)
	{
		EvpFightUI.EvpWndShowDirection(false);
	}
	
	static public void EvpWndCloseBtnCallback(object args)
	{
		EvpFightUI.DestroyEvpWnd();
		// onEvpActive must be set, by IntoEvpWnd or the play button, before the window is closed.
		onEvpActive(true);
	}
	
	static public void EvpWndResetBtnCallback(object args)
	{
		ServerResetEvp();
	}
	
	// 获取所有信息
	static public void ServerGetEvpInfo()
	{
		List<object> args = new List<object>();
		TcpRpc.Call(1052, args);
	}
	
	// 获取排行榜
	static public void ServerGetEvpRanking()
	{
		List<object> args = new List<object>();
		TcpRpc.Call(1053, args);
	}
	
	// 重置
	static public void ServerResetEvp()
	{
        // The price grows by 200 for each reset already made: reset_cnt 0 shows 200, and 2 shows
        // 600.
        AlertDialog.ShowDialog(new AlertDialog.Control(OnReSetBtn), null, "提示", string.Format("指挥官是否花费[00FF00]{0}[-]军费重置太空堡垒？", (reset_cnt + 1) * 200), new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
	}

	static public void ClientGetEvpInfo(object json)
	{
		List<object> ls = json as List<object>;
		// A null first entry leaves the cached values unchanged and does not fire onEvpActive.
		if(ls[0] == null)
			return;
		Dictionary<String,object> dic=(Dictionary<string,object>)ls[0];
		// Convert.ToInt32 accepts whichever boxed numeric type the payload holds.
		now_chapter = Convert.ToInt32 (dic["now_chapter"]);
		max_chapter = Convert.ToInt32 (dic["max_chapter"]);
		reset_cnt = Convert.ToInt32 (dic["reset_cnt"]);
		buy_fix_cnt = Convert.ToInt32 (dic["buy_fix_cnt"]);

		EvpFightUI.InitEvpWndById(new UIEventManager.UIEventCallback (EvpWndPlayBtnCallback),
		                           new UIEventManager.UIEventCallback (EvpWndDirectionsBtnCallback),
		                           new UIEventManager.UIEventCallback (EvpWndDirectionsBgCallback),
		                           new UIEventManager.UIEventCallback (EvpWndCloseBtnCallback),
		                           new UIEventManager.UIEventCallback (EvpWndResetBtnCallback),ranking,
		                           now_chapter,
		                           EvpBaseInfo.GetCount (),
		                           max_chapter);

		// 触发事件, 查看当前状态
		onEvpActive(false);
	}
	
	static public void ClientGetEvpRanking(object json)
	{
		List<object> ls = json as List<object>;
		List<object> ll =(List<object>)ls[0];
        // The received list replaces the cache, so later entries skip the ranking request.
        ranking = ll;

		// 设置排行榜窗口
		EvpFightUI.EvpWndSetRanking(ll);
	}

	static public void ClearUserData()
	{
		ranking.Clear();
		
		now_chapter = -1;
		max_chapter = -1;
		reset_cnt  = -1;
		buy_fix_cnt = -1;
		defensedata = null;
	}

	static public void GetDefenseData()
	{
		defensedata = GetEvpDefenseData();
	}

	static public object GetEvpDefenseData()
	{
		Dictionary<string,object> args = new Dictionary<string, object>();

		args["name"] = UserData.Instance.Nickname;
		// Resource totals are sent as zero.
		args["maxCash"] = (long)0;
		args["cash"] = (long)0;
		args["maxMine"] = (long)0;
		args["mine"] = (long)0;

		List<object> bl = new List<object>(); //Building

		foreach (string key in CityBuildingCtrl.Instance.TypedBuildings.Keys)
		{
			List<BuildingBase> tempbb = CityBuildingCtrl.Instance.TypedBuildings[key];
			if(tempbb.Count > 0)
			{
				// 城市中存在这一类型的建筑
				foreach (BuildingBase  bb in tempbb)
				{
					// 建筑逐个扫描
					Dictionary<string,object> b = new Dictionary<string, object>();
					b["level"] = (long)bb.Level;
					b["type"] = bb.Type;

					List<object> eb = new List<object>();
					eb.Add((long)bb.Coordinate.x);
					eb.Add((long)bb.Coordinate.y);

					b["pos"] = eb;
					b["id"] = bb.Uid;
					bl.Add(b);
				}
			}
		}

		args["buildingList"] = bl;

		List<object> s1 = new List<object>(); //soldiers
		foreach ( int key in SoldierUtil.soldierMap.Keys)
		{
			Soldier curSoldier = SoldierUtil.soldierMap[key];
			
			Dictionary<string,object> s = new Dictionary<string,object>();
			s["level"] = (long)curSoldier.Level;
			s["hp"] = (long)curSoldier.Hp;
			s["type"] = curSoldier.Type;
			s["state"] = (long)(int)curSoldier.commandState;
			List<object> es = new List<object>();
			// Positions are multiplied by 10 and truncated toward zero: (12.37,-4.56) becomes 123
			// and -45.
			es.Add((long)(curSoldier.GetV2Pos().x*10f));
			es.Add((long)(curSoldier.GetV2Pos().y*10f));

			s["pos"] = es;

			s["id"] = curSoldier.ServerId;
			s1.Add(s);
		}
		args["soldierList"] = s1;

		return args;
	}

	static public void UpdateEvpDefenseData()
	{
		if(defensedata == null) return;
		List<object> s1 = new List<object>(); //soldiers
		foreach ( int key in SoldierUtil.soldierMap.Keys)
		{
			Soldier curSoldier = SoldierUtil.soldierMap[key];
			// ServerId needs at least three characters, and ids that start with evp are left out
			// of the refreshed list.
			if(curSoldier.ServerId.Substring(0,3).Equals("evp"))
				continue;
			Dictionary<string,object> s = new Dictionary<string,object>();
			s["level"] = (long)curSoldier.Level;
			// Unlike the full snapshot, this stores each soldier with full health.
			s["hp"] = (long)curSoldier.MaxHp;
			s["type"] = curSoldier.Type;
			s["state"] = (long)(int)curSoldier.commandState;
			List<object> es = new List<object>();
			es.Add((long)(curSoldier.GetV2Pos().x*10f));
			es.Add((long)(curSoldier.GetV2Pos().y*10f));
			
			s["pos"] = es;
			
			s["id"] = curSoldier.ServerId;
			s1.Add(s);
		}
		((Dictionary<string,object>)defensedata)["soldierList"] = s1;
	}

	public delegate void EvpActiveDelegate(bool active);

	public static EvpActiveDelegate onEvpActive = null;

	private static void OnReSetBtn(bool isSure, object args)
	{
		// On confirm, Gold is checked against 200 before request 1054 is sent with no arguments;
		// cancel does nothing.
		if (isSure)
		{
            //军费大于200 才能重置
            if (UserData.Instance.Gold < 200)
            {
                TinyTip.Instance().SetTip("军费不足!");
                return;
            }
			List<object> args0 = new List<object>();
			TcpRpc.Call(1054, args0);
		}
	}

    public static void Init()
    {
        // Info is requested only when EvpWndSetActive(true) returns true.
        if (EvpFightUI.EvpWndSetActive(true))
        {
            ServerGetEvpInfo();
        }
    }

	//退出当前场景,清楚数据和UI
	public static void Clear()
	{
		// Hides the main window and destroys the wait, win, fail and in-battle windows, then marks
		// the mode as left.
		EvpFightUI.EvpWndSetActive(false);
        EvpFightUI.DestroyEvpWaitWnd();
        EvpFightUI.DestroyEvpEndWinWnd();
        EvpFightUI.DestroyEvpEndFailWnd();
		EvpFightUI.DestroyEvpingWnd();
        isactive = false;
	}

    public static bool isactive = false;  //当前是否在太空堡垒
    
    public static void EvpMainMenuActive(bool active)
    {
        if (active)
        {
            MainInfo.JustActive();
        }
        else
        {
            MainInfo.JustUnActive();
        }
    }

    public static void EvpFightChooseActive(bool active)
    { }


}
