/*
 * Static controller for the fight-choose screen. It opens and closes the FightChoose panel, hides
 * the main info bar and building menu while the panel is up, and routes stage clicks, gift and
 * reward requests and PVP searches. It keeps the server's PVE progress in static fields: the
 * highest unlocked stage, the maximum stage, chapter and star maps and first-enter flags.
 * RefleshPVEFubenData fills these fields, and Open hands them to the panel. Random-opponent data
 * is cleared and re-requested by RefleshRandomPlayerData, then cached by DealRandomPlayer, and the
 * random search refuses to start until that cache is filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FightChooseCtrl
{
	/// <summary>
	/// Last random-opponent reply. Null means no reply has arrived since the last refresh.
	/// IntoRandomChoose reads element 0 as a list of [cost dictionary, permission flag].
	/// </summary>
	private static List<object> pvprandomplayerdata = null;
	/// <summary>
	/// Maps a stage id to true when the server's "first" value for that stage is 1. It is rebuilt
	/// on every refresh.
	/// </summary>
	private static Dictionary<int, bool> FubenFirstEnterMap = new Dictionary<int, bool>();
	private static Dictionary<string, object> StarMap = new Dictionary<string, object>();
	private static Dictionary<string, object> ChapterMap = new Dictionary<string, object>();
	/// <summary>
	/// Highest stage the player may open. OnFubenClicked ignores any id above it. ClearPVEFubenData
	/// restores 1 here and 60 for maxfuben.
	/// </summary>
	private static int curfuben = 1;
	private static int maxfuben = 60;
	private static bool hasdatainit = false;
	/// <summary>
	/// Passed to InitUI on Open. Only SetLeftYuanBingTimes changes it.
	/// </summary>
	private static int leftfight = 0;
	
	/// <summary>
	/// InitUI receives whatever the static fields hold at this moment, so the defaults are shown
	/// unless RefleshPVEFubenData ran first. A fresh random opponent is requested on every open.
	/// </summary>
	public static void Open()
	{
		FightChoose.Instance();
		FightChoose.GetInstance().gameObject.SetActive(true);
		FightChoose.InitUI(UserData.Instance.Jungong, RankInfo.GetNameByJungong(UserData.Instance.Jungong),
						   curfuben, maxfuben, StarMap, ChapterMap, leftfight);
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
        RefleshRandomPlayerData();
	}

	public static void Close()
	{
		FightChoose.Clear();
		MainInfo.JustActive();
		BuildingMenu.Show();
	}
	
	public static void Hide()
	{
		if(FightChoose.GetInstance())
		{
			FightChoose.GetInstance().gameObject.SetActive(false);
		}
	}
	
	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		Close();
	}
	
	/// <summary>
	/// Pages run from 1 to 6. At page 1 the click only plays the sound.
	/// </summary>
	public static void OnLeftBtnClicked(UIEventSender evtSender)
	{		
		AudioManager.PlayOnce("m152");
		if(FightChoose.GetInstance().curye == 1)
		{
			return;	
		}
		FightChoose.GetInstance().curye--;	
		FightChoose.GetInstance().IntoYe();
	}
	
	public static void OnRightBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlayOnce("m152");
		if(FightChoose.GetInstance().curye == 6)
		{
			return;	
		}
		FightChoose.GetInstance().curye++;	
		FightChoose.GetInstance().IntoYe();
	}
	
	/// <summary>
	/// Gift buttons set index 0, 1 or 2. ShowGift is stopped by name before it restarts, so
	/// repeated clicks never leave two copies running.
	/// </summary>
	public static void OnGift10Clicked(UIEventSender evtSender)
	{
		AudioManager.PlayOnce("m152");
		FightChoose.GetInstance().curgift = 0;
		FightChoose.GetInstance().StopCoroutine("ShowGift");
		FightChoose.GetInstance().StartCoroutine("ShowGift");
	}
	
	public static void OnGift20Clicked(UIEventSender evtSender)
	{
		AudioManager.PlayOnce("m152");
		FightChoose.GetInstance().curgift = 1;
		FightChoose.GetInstance().StopCoroutine("ShowGift");
		FightChoose.GetInstance().StartCoroutine("ShowGift");
	}
	
	public static void OnGift30Clicked(UIEventSender evtSender)
	{
		AudioManager.PlayOnce("m152");
		FightChoose.GetInstance().curgift = 2;
		FightChoose.GetInstance().StopCoroutine("ShowGift");
		FightChoose.GetInstance().StartCoroutine("ShowGift");
	}
	
	public static void OnRankSearchBtnClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();
        CheckIntoRankSearch();
	}
    
    public static void OnRandomSearchBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        CheckIntoRandomSearch();
    }

	/// <summary>
	/// Stage id is (page - 1) * 10 + slot number. For example, page 3 slot 0 gives 21, and page 6
	/// slot 9 gives 60, which matches the default maxfuben.
	/// </summary>
	public static void OnFuben0Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 1);
	}
	
	public static void OnFuben1Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 2);
	}
	
	public static void OnFuben2Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 3);
	}
	
	public static void OnFuben3Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 4);
	}
	
	public static void OnFuben4Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 5);
	}
	
	public static void OnFuben5Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 6);
	}
	
	public static void OnFuben6Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 7);
	}
	
	public static void OnFuben7Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 8);
	}
	
	public static void OnFuben8Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 9);
	}
	
	public static void OnFuben9Clicked(UIEventSender evtSender)
	{
		OnFubenClicked((FightChoose.GetInstance().curye - 1) * 10 + 10);
	}
	
	public static void OnRewardCloseClicked(UIEventSender evtSender)
	{
		AudioManager.PlayOnce("m152");
		FightChoose.HideReward();
	}

	/// <summary>
	/// Sends the current page and gift index as the arguments of call 2002.
	/// </summary>
	public static void OnRewardGetClicked(UIEventSender evtSender)
	{
		AudioManager.PlayOnce("m152");
		List<object> data = new List<object>();
		data.Add(FightChoose.GetInstance().curye);
		data.Add(FightChoose.GetInstance().curgift);
		TcpRpc.Call(2002, data);
	}

	public static void SetLeftYuanBingTimes(int times)
	{
		leftfight = times;
	}
	
	/// <summary>
	/// Does nothing while a FightCtrl instance exists. Clearing the cache here blocks the random
	/// search until DealRandomPlayer stores the next reply.
	/// </summary>
	public static void RefleshRandomPlayerData()
	{
		if(FightCtrl.instance)
		{
			return;
		}
		if(pvprandomplayerdata != null)
		{
			pvprandomplayerdata = null;
		}
		TcpRpc.ReqStartPVPNext(true);
	}
	
	/// <summary>
	/// During a fight the reply goes only to an active PVPFightLogic in the fight scene, and any
	/// other case drops it. Outside a fight, PvpFightChoose always receives it, but the cache is
	/// filled only when the FightChoose panel exists.
	/// </summary>
	public static void DealRandomPlayer(object rpcData)
	{
		List<object>lst = (List<object>)rpcData;
		List<object> ar = (List<object>)lst[0];
		if(FightCtrl.instance)
		{
			if(FightCtrl.InFightScene() && FightCtrl.instance.fightLogic is PVPFightLogic)
			{
				PVPFightLogic logic = (PVPFightLogic)FightCtrl.instance.fightLogic;
				logic.RefleshNext(rpcData);
			}
			return;
		}
		else
		{
			PvpFightChoose.Deal(rpcData);
			if(FightChoose.GetInstance() != null)
			{
				pvprandomplayerdata = (List<object>)rpcData;
				FightChoose.RefleshRandomPlayer(pvprandomplayerdata);			
			}
		}
	}
	
	/// <summary>
	/// Expects the keys max, cur, chapter, star and first. The chapter and star dictionaries are
	/// taken by reference. First-enter keys arrive as strings and are converted to int.
	/// </summary>
	public static void RefleshPVEFubenData(object json)
	{
		hasdatainit = true;
		Dictionary<string, object> dict = (Dictionary<string, object>)json;
		
		maxfuben = Convert.ToInt32(dict["max"]);
		curfuben = Convert.ToInt32(dict["cur"]);
		ChapterMap = (Dictionary<string, object>)dict["chapter"];
		StarMap = (Dictionary<string, object>)dict["star"];
		FubenFirstEnterMap.Clear();
		Dictionary<string, object> ar = (Dictionary<string, object>)dict["first"];
		foreach (KeyValuePair<string, object> kvp in ar)
		{
			FubenFirstEnterMap.Add(Convert.ToInt32(kvp.Key), Convert.ToInt32(kvp.Value) == 1);
		}
	}
	
	/// <summary>
	/// Resets the counters and flags only. ChapterMap and StarMap keep their last values.
	/// </summary>
	public static void ClearPVEFubenData()
	{
		FubenFirstEnterMap.Clear();
		curfuben = 1;
		maxfuben = 60;
		hasdatainit = false;
	}
	
	/// <summary>
	/// Any defend-cooldown text other than the fixed no-shield label means a shield is active. The
	/// player must then confirm through OnIntoRankChoose before entering, because entering PVP
	/// cancels the shield.
	/// </summary>
	public static void CheckIntoRankSearch()
	{
		if (MainInfo.GetDefendCdTime() != "没有护盾")
		{
			AlertDialog.ShowDialog(OnIntoRankChoose, null, "提示", "基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？",
			               	new string[] { "确定", "取消"}, AlertDialog.Style.UnEnough);
			return;
		}
        
        IntoRankChoose();
	}
    
    /// <summary>
    /// Returns false on a null map, a missing id or a false flag.
    /// </summary>
    static public bool FirstFight(int id)
    {
        if (FubenFirstEnterMap == null)
            return false;

        if (!FubenFirstEnterMap.ContainsKey(id))
            return false;

        if (FubenFirstEnterMap[id])
        {
            return true;
        }

        return false;
    }
	
	static void OnIntoRankChoose(bool isSure, object args)
	{
		if(isSure)
		{
			IntoRankChoose();	
		}	
	}
	
	static void IntoRankChoose()
	{
		PvpFightChoose.Instance().SetDynamicVisible(true);
		PvpFightChoose.Instance().SetCloseOpenFightChoose(true);
	}
    
    /// <summary>
    /// The cache check comes before the shield check, so no dialog appears while opponent data is
    /// still pending.
    /// </summary>
    static void CheckIntoRandomSearch()
    {
        if (pvprandomplayerdata == null)
        {
            TinyTip.Instance().SetTip("随机搜索数据未刷新!");
            return;
        }

        if (MainInfo.GetDefendCdTime() != "没有护盾")
		{
			AlertDialog.ShowDialog(OnIntoRandomChoose, null, "提示", "基地现在处于能量盾保护中，如果要参与PVP战斗，能量盾将被[FF0000]取消[-]。请问指挥官是否继续参与PVP战斗？",
			               	new string[] { "确定", "取消"}, AlertDialog.Style.UnEnough);
			return;
		}
        
        IntoRandomChoose();
    }
    
    static void OnIntoRandomChoose(bool isSure, System.Object args)
    {
        if (isSure)
        {
            IntoRandomChoose();
        }
    }

    /// <summary>
    /// When the flag is not 1, only the first positive shortfall is reported, checked in the order
    /// cash, mine, gold, dark. A gold shortfall opens a dialog leading to the shop instead of a
    /// tip. If all four are zero, nothing is shown. A flag of 1 requests the match with false.
    /// </summary>
    static void IntoRandomChoose()
    {
        List<object> list = pvprandomplayerdata;
        List<object> player = (List<object>)list[0];
        int canIntoPvp = Convert.ToInt32(player[1]);
        Dictionary<string, object> cost = (Dictionary<string, object>)player[0];
        int crash = Convert.ToInt32(cost["cash"]);
        int uranium = Convert.ToInt32(cost["mine"]);
        int gold = Convert.ToInt32(cost["gold"]);
        int dark = Convert.ToInt32(cost["dark"]);
        if (canIntoPvp != 1)
        {
            if (crash > 0)
            {
                TinyTip.Instance().SetTip("水晶不足" + crash.ToString());
            }
            else if (uranium > 0)
            {
                TinyTip.Instance().SetTip("天然气不足" + uranium.ToString());
            }
            else if (gold > 0)
            {
                AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty,
                                        new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
            }
            else if (dark > 0)
            {
                TinyTip.Instance().SetTip("暗物质不足" + dark.ToString());
            }
            return;
        }

        TcpRpc.ReqStartPVPNext(false);        
    }

    /// <summary>
    /// Closes this screen before VipCtrl opens so the two panels do not overlap.
    /// </summary>
    private static void GoToCashShop(bool isSure, System.Object args)
    {
        if (!isSure) return;
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
        VipCtrl.Open();
    }
	
	/// <summary>
	/// The first click on an unlocked stage selects it, and a second click on the already selected
	/// stage starts the fight.
	/// </summary>
	static void OnFubenClicked(int fbid)
	{
		AudioManager.PlayOnce("m151");
		if(fbid > curfuben)
		{
			return;
		}
		
		if(FightChoose.GetInstance().curselectedindex == fbid)
		{	
			FightPveFuben();
			return;
		}
		FightChoose.GetInstance().SelectIcon(fbid);
	}
	
	private static void FightPveFuben()
	{
		AudioManager.PlayOnce("m152");
		FightCtrl.IntoPve(FightChoose.GetInstance().curselectedindex);
		// FirstFight checks ContainsKey before indexing, so an id missing from FubenFirstEnterMap
		// does not set the guide.
		if(FirstFight(FightChoose.GetInstance().curselectedindex))
		{
			FightGuide.SetFubenId(FightChoose.GetInstance().curselectedindex);
		}
	}
	
	public static bool HasInitFubenData()
	{
		return hasdatainit;
	}
	
	public static void GetPVEFubenData()
	{
		TcpRpc.Call(2001, null);
	}
	
	/// <summary>
	/// The reply may carry chapter keys "1" to "6". Only the first one found is copied into
	/// ChapterMap, and the loop then breaks. The panel's gift locks are refreshed only if that
	/// chapter is the page being shown. Each reward value reads as 0 unavailable, 1 claimable, 2 or
	/// more claimed. SetGiftLocked gets "value &lt; 2" as the lock state and "value == 1" as the
	/// claimable state.
	/// </summary>
	public static void GetPveReward(object json)
	{
		if(FightChoose.GetInstance() == null) return;
		if(ChapterMap == null) return;
		Dictionary<string, object> dict = (Dictionary<string, object>)json;
		for(int i = 1; i <= 6; ++i)
		{
			if(dict.ContainsKey(i.ToString()))
			{
				Dictionary<string, object> dictdict = (Dictionary<string, object>)ChapterMap[i.ToString()];
				dictdict["reward"] = dict[i.ToString()];
				ChapterMap[i.ToString()] = dictdict;
				dictdict = (Dictionary<string, object>)ChapterMap[i.ToString()];
				List<object> list = (List<object>)dictdict["reward"];
				int cur = Convert.ToInt32(dictdict["cur"]);
				int max = Convert.ToInt32(dictdict["max"]);
				if(FightChoose.GetInstance().curye == Convert.ToInt32(i.ToString()))
				{
					bool iscurleft = Convert.ToInt32(list[0]) < 2;
					bool iscurmiddle = Convert.ToInt32(list[1]) < 2;
					bool iscurright = Convert.ToInt32(list[2]) < 2;
					FightChoose.GetInstance().SetGiftLocked(iscurleft, iscurmiddle, iscurright, cur, max, Convert.ToInt32(list[0]) == 1, Convert.ToInt32(list[1]) == 1, Convert.ToInt32(list[2]) == 1);
				}
				break;
			}
		}
		
		// The "reward" entry indexes LoginRewardData. Resources are stored as [cash, mine, gold,
		// dark] but listed as cash, mine, dark, gold. Count keeps growing past 5, while only the
		// first five lines are written.
		int index = Convert.ToInt32(dict["reward"]);
		Dictionary<object, object> oneReward = (Dictionary<object, object>)LoginRewardData.GetData()[index];
		int count = 0;
		string txt = "获得";
		if (oneReward["resource"] != null)
		{
			object[] reward = (object[])oneReward["resource"];
			if (reward.Length > 0)
			{
				int crash = Convert.ToInt32(reward[0]);
				int uranium = Convert.ToInt32(reward[1]);
				int gold = Convert.ToInt32(reward[2]);
				int dark = Convert.ToInt32(reward[3]);
				if (crash > 0)
				{
					if (count < 5)
					{
						txt += "水晶" + crash.ToString() + "\n";
					}
					count++;
				}
				if (uranium > 0)
				{
					if (count < 5)
					{
						txt += "天然气" + uranium.ToString() + "\n";
					}
					count++;
				}
                if (dark > 0)
				{
					if (count < 5)
					{
						txt += "暗物质" + dark.ToString() + "\n";
					}
					count++;
				}
				if (gold > 0)
				{
					if (count < 5)
					{
						txt += "军费" + gold.ToString() + "\n";
					}
					count++;
				}
			}
		}
		// Picture levels "1" to "5" map to colored blueprint names. Other levels add no text but
		// still count toward the five-line limit.
		if (oneReward["picture"] != null)
		{
			object[] pictures = (object[])oneReward["picture"];
			if (pictures.Length > 0)
			{
				for (int i = 0; i < pictures.Length; ++i)
				{
					object[] onePic = (object[])pictures[i];
					string picLevel = (string)onePic[0];
					int picNum = Convert.ToInt32(onePic[1]);
					if (count < 5)
					{
						if (picLevel == "1")
						{
							txt += "白色图纸x" + picNum.ToString() + "\n";
						}
						else if (picLevel == "2")
						{
							txt += "绿色图纸x" + picNum.ToString() + "\n";
						}
						else if (picLevel == "3")
						{
							txt += "蓝色图纸x" + picNum.ToString() + "\n";
						}
						else if (picLevel == "4")
						{
							txt += "紫色图纸x" + picNum.ToString() + "\n";
						}
						else if (picLevel == "5")
						{
							txt += "橙色图纸x" + picNum.ToString() + "\n";
						}
					}
					count++;
				}
			}
		}
		// The text starts with a two-character prefix, so a longer text means at least one line
		// was added. The trailing newline is then trimmed; for example, "获得水晶100\n" becomes
		// "获得水晶100".
		if (txt.Length > 2)
		{
			txt = txt.Substring(0, txt.Length - 1);
			TinyTip.Instance().SetTip(txt);
		}
		
		// While the reward popup is open, the claim button is redrawn for the current page and
		// gift. A value of 0 or less disables it as not claimable, 1 enables it, and higher values
		// disable it as claimed.
		if(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward").gameObject.activeSelf)
		{
			Dictionary<string, object> star = (Dictionary<string, object>)ChapterMap[FightChoose.GetInstance().curye.ToString()];
			List<object> reward = (List<object>)star["reward"];
			int reward1 = Convert.ToInt32(reward[FightChoose.GetInstance().curgift]);
			if(reward1 <= 0)
			{
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").Find("Label").gameObject.GetComponent<UILabel>().text = "不可领取";
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").Find("Bg_Choosed").gameObject.GetComponent<UISprite>().spriteName = "button_04";
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
			}
			else if(reward1 == 1)
			{
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").Find("Label").gameObject.GetComponent<UILabel>().text = "领取";
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").Find("Bg_Choosed").gameObject.GetComponent<UISprite>().spriteName = "button_01";
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").Find("Label").gameObject.GetComponent<UILabel>().text = "已领取";
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").Find("Bg_Choosed").gameObject.GetComponent<UISprite>().spriteName = "button_04";
				UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/reward/GetBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
			}
		}
    }
}
