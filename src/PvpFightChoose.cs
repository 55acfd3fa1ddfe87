/*
 * Runs the PvP opponent picker with two tabs: a ranked list of all players and one random target
 * with a cost. It also has an alliance-vanguard mode that requests a target list by trial id and
 * routes fight clicks to that trial. Lists are requested over TcpRpc, and static callbacks
 * (OnGetPvpAllList, OnGetRobotAllList, OnGetRandomPvp, Deal) cache each reply on the single
 * instance and redraw it. A pending flag per list blocks repeat requests until that list's reply
 * arrives. Static first-victory fields are filled by OnGetFirstVictoryStatus and shown by a
 * coroutine that updates once a second while the panel is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PvpFightChoose : MonoBehaviour {

    private const string CHANNEL_BTN_ICON_ACTIVE = "button_sil02";
    private const string CHANNEL_BTN_ICON_UNACTIVE = "button_sil01";

    protected PvpFightChoose()
    {
    }

	/// <summary>
	/// Holds the tab whose Bg_Choosed child is showing; ChangeTabBtnState sets it, and it is
	/// static, so it outlives a destroyed panel.
	/// </summary>
	public static Transform CurTabBtnTr
	{
		get {
			return curTabBtnTr;
		}
	}

    /// <summary>
    /// Hiding disables the close button's collider before a coroutine destroys the panel on a later
    /// frame, so a second close click cannot act during teardown.
    /// </summary>
    public void SetDynamicVisible(bool visible){
        if (visible)
        {
            SetActive(true);
			BuildingMenu.Hide();
			MainInfo.JustUnActive();

			FightChooseCtrl.Hide ();
        }
        else
        {
			myui.transform.Find("Middle/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(YieldSetHide(0f));
        }
    }

    /// <summary>
    /// Also toggles the tab column and refresh button, which alliance mode hides again after
    /// calling this.
    /// </summary>
    public void SetActive(bool active)
    {
        myui.SetActive(active);

        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/LeftBtns").gameObject.SetActive(active);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/RefleshBtn").gameObject.SetActive(active);
    }

	/// <summary>
	/// In alliance mode the panel is destroyed. Otherwise it is only deactivated and keeps its
	/// cached lists; after a destroy, myui is null, so the second check does nothing.
	/// </summary>
	public static void _Clear(){
        if (instance != null && instance.isAllianceVanguardGuide
            && myui)
        {
            instance.isAllianceVanguardGuide = false;
            GameObject.Destroy(myui);
            myui = null;
            instance = null;
        }

        if(myui){
			myui.SetActive (false);
		}
	}

    /// <summary>
    /// Destroying the panel means the next Instance() runs Awake again, which refills the labels
    /// and requests both lists.
    /// </summary>
    public static void Clear()
    {
        if (instance != null)
        {
            instance.isAllianceVanguardGuide = false;
        }

		if (myui != null)
		{
			GameObject.Destroy (myui);
			myui = null;
			instance = null;
		}
	}

	/// <summary>
	/// Keeps the object and its cached data but drops alliance mode, so a later Init fetches the
	/// normal lists.
	/// </summary>
	public static void Hide()
    {
        if (instance != null)
        {
            instance.isAllianceVanguardGuide = false;
        }
		if(myui){
			myui.gameObject.SetActive (false);
		}
	}

    /// <summary>
    /// The flag is set before SetDynamicVisible so that GetList skips the normal requests. The
    /// hides below must follow SetDynamicVisible, because its SetActive(true) turns LeftBtns and
    /// RefleshBtn back on. The trial id is kept in the static shilian for OnFightBtnClicked.
    /// </summary>
    public void OpenAllianceVanguardList(int shilianId)
    {
        isAllianceVanguardGuide = true;
        shilian = shilianId;
        SetDynamicVisible(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/LeftBtns").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/RefleshBtn").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content2").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/AllPlayerBtn").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/RandomPlayerBtn").gameObject.SetActive(false);

        int call_RPC = (int)Proto.Enum.ENUM_Package.Pack_ReqShilianTargetList;
        List<object> param = new List<object>();
        param.Add(shilianId);
        TcpRpc.Call(call_RPC, param);
    }

    /// <summary>
    /// Reopens an existing panel and drops both cached lists, so GetList requests fresh data for
    /// both tabs; it does nothing before the first Instance().
    /// </summary>
    public static void Init()
    {
        if (myui)
        {
            myui.gameObject.SetActive(true);
            MainInfo.JustUnActive();

            instance.pvpplayerlistdata = null;
            instance.pvprandomplayerdata = null;

            if (instance)
            {
                instance.StartCoroutine(instance.GetList());
            }
        }
    }

    /// <summary>
    /// Which tab is showing; it decides which panel a finished load reveals.
    /// </summary>
    private enum PvpFlag : int
    {
        ALLPLAYER = 0,
        RANDOM = 1,
    }

    private static string MAIN_UI_PATH = "UI/Panels/PvpFightChoose";

    private static GameObject myui;
    private GameObject scrollviewcam;
    private GameObject moveup;
    private GameObject movedown;
    private GameObject loading;

    private Vector3 startpoint = new Vector3(1005f, -1103.7f, 0f);

    private PvpFlag mPvpFlag = PvpFlag.ALLPLAYER;

    /// <summary>
    /// Null means not loaded. Element 0 is a dictionary from player id to a list of [resources,
    /// military merit, level, name].
    /// </summary>
    private List<object> pvpplayerlistdata;
    /// <summary>
    /// Element 0 is a list of [cost dictionary with cash, mine, gold and dark keys, state], where
    /// state 1 means the cost can be paid.
    /// </summary>
    private List<object> pvprandomplayerdata;
    /// <summary>
    /// Set when a request goes out and cleared by the matching reply handler; while set, no
    /// duplicate request is sent.
    /// </summary>
    private bool hassendgetpvpalllist = false;
    private bool hassendgetpvprandom = false;
    private bool isAllianceVanguardGuide;

    /// <summary>
    /// Decides where YieldSetHide returns: true reopens the fight chooser, false restores the main
    /// info and building menu.
    /// </summary>
    public bool CloseOpenFightChoose = false;

    /// <summary>
    /// Fills the merit and rank labels, caches the tab buttons and first-victory labels in statics,
    /// hides those labels until a status arrives, and marks the all-player tab as chosen.
    /// </summary>
    void Awake()
    {
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/JunGong/Num").gameObject.GetComponent<UILabel>().text = UserData.Instance.Jungong.ToString();
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/JunGong/JunXian").gameObject.GetComponent<UILabel>().text = RankInfo.GetNameByJungong(UserData.Instance.Jungong);

		allPlayerBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/AllPlayerBtn");
		randomPlayerBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/RandomPlayerBtn");

		firstVictoryCountDown = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/FirstVictory/Countdown").GetComponent<UILabel>();
		firstVictoryDesc = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/FirstVictory/Desc").GetComponent<UILabel>();
		firstVictoryCountDown.gameObject.SetActive(false);
		firstVictoryDesc.gameObject.SetActive(false);

		ChangeTabBtnState (allPlayerBtn);
		
		loading = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Loading").gameObject;
        
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main").gameObject.SetActive(true);

        StartCoroutine(GetList());
    }
    /// <summary>
    /// The one-frame wait lets a caller that has just run Instance() (whose AddComponent ran Awake)
    /// set alliance mode first. Then both tabs are loaded, so switching tabs usually finds cached
    /// data.
    /// </summary>
    IEnumerator GetList()
    {
        yield return null;
        if (isAllianceVanguardGuide)
        {
            yield break;
        }

        GetPvpAllList();
        GetRandomTarget();
    }

    /// <summary>
    /// With cached data, redraws and reveals Main only if the all-player tab is current. Without
    /// it, shows loading, hides the ten row slots player1 to player10 so stale rows are not left
    /// visible, and sends one request.
    /// </summary>
    void GetPvpAllList()
    {
        if (pvpplayerlistdata != null)
        {
            RefleshPvpAllList();
            if (mPvpFlag == PvpFlag.ALLPLAYER)
            {
                loading.SetActive(false);
                UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main").gameObject.SetActive(true);
            }
        }
        else
        {
            loading.SetActive(true);
            GameObject content = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content2").gameObject;
            for (int i = 1; i <= 10; ++i)
            {
                content.transform.Find("player" + i).gameObject.SetActive(false);
            }
            if (!hassendgetpvpalllist)
            {
                TcpRpc.Call((int)Proto.Enum.ENUM_Package.Pack_GetPvpAllList, null);
                hassendgetpvpalllist = true;
            }
        }
    }
    /// <summary>
    /// Same pattern as GetPvpAllList, with ReqStartPVPNext(true) as the request and Random as the
    /// panel revealed.
    /// </summary>
    void GetRandomTarget()
    {
        if (pvprandomplayerdata != null)
        {
            RefleshRandomPvp();
            if (mPvpFlag == PvpFlag.RANDOM)
            {
                loading.SetActive(false);
                UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Random").gameObject.SetActive(true);
            }
        }
        else
        {
            loading.SetActive(true);
            if (!hassendgetpvprandom)
            {
                TcpRpc.ReqStartPVPNext(true);
                hassendgetpvprandom = true;
            }
        }
    }

    /// <summary>
    /// After waitTime seconds the panel is destroyed, then control goes back to the screen picked
    /// by CloseOpenFightChoose.
    /// </summary>
    IEnumerator YieldSetHide(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Clear();
        if (CloseOpenFightChoose)
        {
            FightChooseCtrl.Open();
        }
        else
        {
            MainInfo.JustActive();
            BuildingMenu.Show();
        }
    }
    /// <summary>
    /// Fades the Middle node to alpha 0 over 0.25 seconds after waitTime.
    /// </summary>
    IEnumerator YieldSetMiddleHide(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        TweenAlpha.Begin(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle").gameObject, 0.25f, 0f);
    }

	/// <summary>
	/// Swaps Bg_Choosed and Bg_Unchoosed on the previous tab and the new one; a missing child is
	/// skipped. A previous tab that Unity has already destroyed tests false and is left alone.
	/// </summary>
	private static void ChangeTabBtnState(Transform btnTr){
		
		if (curTabBtnTr) {
			Transform bg_unchoosed = UtilUnity.FindChild (curTabBtnTr, "Bg_Unchoosed");
			if (bg_unchoosed != null) {
				bg_unchoosed.gameObject.SetActive (true);
			}
			Transform bg_choosed = UtilUnity.FindChild (curTabBtnTr, "Bg_Choosed");
			if (bg_choosed != null) {
				bg_choosed.gameObject.SetActive (false);
			}
		}
		
		Transform bg_unchoosedNext = UtilUnity.FindChild (btnTr, "Bg_Unchoosed");
		if (bg_unchoosedNext != null) {
			bg_unchoosedNext.gameObject.SetActive (false);
		}
		Transform bg_choosedNext = UtilUnity.FindChild (btnTr, "Bg_Choosed");
		if (bg_choosedNext != null) {
			bg_choosedNext.gameObject.SetActive (true);
		}

		curTabBtnTr = btnTr;
	}
	
	/// <summary>
	/// SetDynamicVisible(false) schedules the destroy, and alliance mode ends at once.
	/// </summary>
	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
        AudioManager.PlaySecondLevelBtnAudio();

        instance.SetDynamicVisible (false);
        instance.isAllianceVanguardGuide = false;
    }

    /// <summary>
    /// Returns early on the current tab, so the list is not reloaded. Both content panels are
    /// hidden, and GetPvpAllList shows Main again once data is ready; the title changes last.
    /// </summary>
    public static void OnAllPlayerBtnClicked(UIEventSender evtSender)
    {
        if (!instance)
        {
            return;
        }

        AudioManager.PlaySecondLevelBtnAudio();
        if (instance.mPvpFlag == PvpFlag.ALLPLAYER)
        {
            return;
        }

        instance.mPvpFlag = PvpFlag.ALLPLAYER;

		ChangeTabBtnState (allPlayerBtn);
		
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Random").gameObject.SetActive(false);
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main").gameObject.SetActive(false);

        instance.GetPvpAllList();

        myui.transform.Find("Middle/Title").gameObject.GetComponent<UILabel>().text = "军衔搜索";
	}
	
	/// <summary>
	/// Mirrors OnAllPlayerBtnClicked for the random tab; GetRandomTarget reveals Random once data
	/// is ready.
	/// </summary>
	public static void OnRandomPlayerBtnClicked(UIEventSender evtSender)
	{
        if (!instance)
        {
            return;
        }

        AudioManager.PlaySecondLevelBtnAudio();
        if (instance.mPvpFlag == PvpFlag.RANDOM)
        {
            return;
        }
        instance.mPvpFlag = PvpFlag.RANDOM;
		
		ChangeTabBtnState (randomPlayerBtn);
		
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Random").gameObject.SetActive(false);
		UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main").gameObject.SetActive(false);

        instance.GetRandomTarget();

        myui.transform.Find("Middle/Title").gameObject.GetComponent<UILabel>().text = "随机搜索";
    }

	public static void OnYanXiBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
    }

    /// <summary>
    /// Drops the cached list and refetches. If a request is still pending, no new one is sent, and
    /// only the loading state and hidden rows change.
    /// </summary>
    public static void OnRefleshBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        instance.pvpplayerlistdata = null;
        instance.GetPvpAllList();
    }

    /// <summary>
    /// The target id comes from the ID label in the clicked row, which RefleshPvpAllList fills. In
    /// alliance mode the first click plays the donation animation, and a click after it has played
    /// starts the trial with the stored shilian. Otherwise a normal PvP start is requested and the
    /// fight is marked as not a trial.
    /// </summary>
    public static void OnFightBtnClicked(UIEventSender evtSender)
    {
        string id = evtSender.transform.parent.Find("ID").GetComponent<UILabel>().text;

        if (instance.isAllianceVanguardGuide)
        {
            if (AllianceVanguardMgr.Instance == null)
            {
                return;
            }

            if (!AllianceVanguardMgr.IsDonationAnimPlayed)
            {
                AllianceVanguardMgr.Instance.StartCoroutine(AllianceVanguardMgr.Instance.PlayDonationAnim(id));
            }
            else
            {
                TcpRpc.ReqStartShilian(shilian, id);
                AllianceVanguardMgr.IsShilianFight = true;
            }
        }
        else
        {
            AudioManager.PlaySecondLevelBtnAudio();

            UtilLog.LogNormal(id);
            TcpRpc.ReqStartPVP(id);

            AllianceVanguardMgr.IsShilianFight = false;
        }
    }

    /// <summary>
    /// Ignored in alliance mode. Otherwise it clears the pending flag, caches and redraws the list,
    /// and refreshes the merit labels.
    /// </summary>
    public static void OnGetPvpAllList(object json)
    {
        if (instance)
        {
            if (instance.isAllianceVanguardGuide)
            {
                return;
            }

            instance.hassendgetpvpalllist = false;
            instance.pvpplayerlistdata = (List<object>)json;
            RefleshPvpAllList();

            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/JunGong/Num").gameObject.GetComponent<UILabel>().text = UserData.Instance.Jungong.ToString();
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/JunGong/JunXian").gameObject.GetComponent<UILabel>().text = RankInfo.GetNameByJungong(UserData.Instance.Jungong);
        }
    }

    /// <summary>
    /// Uses the cost from the cached random data. State 1 requests the next target. Otherwise the
    /// first positive amount in the order cash, mine, gold, dark picks the message: for example
    /// cash 0 and mine 300 shows the natural_gas tip with 300 appended, and a positive gold opens
    /// the recharge dialog.
    /// </summary>
    public static void OnRandomRefleshBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        if (!instance)
        {
            return;
        }

        if (!instance)
        {
            return;
        }

        List<object> all = instance.pvprandomplayerdata;

        List<object> normal = (List<object>)all[0];

        int state = Convert.ToInt32(normal[1]);

        Dictionary<string, object> resourece = (Dictionary<string, object>)normal[0];
        int crystal = Convert.ToInt32(resourece["cash"]);
        int natural_gas = Convert.ToInt32(resourece["mine"]);
        int Jungong = Convert.ToInt32(resourece["gold"]);
        int Darkmatter = Convert.ToInt32(resourece["dark"]);
		
        if (state != 1)
        {
            if (crystal > 0)
            {
                TinyTip.Instance().SetTip("水晶不足" + crystal);
            }
            else if (natural_gas > 0)
            {
                TinyTip.Instance().SetTip("天然气不足" + natural_gas);
            }
            else if (Jungong > 0)
            {
                AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
            }
            else if (Darkmatter > 0)
            {
                TinyTip.Instance().SetTip("暗物质不足" + Darkmatter);
            }
            return;
        }
		
		TcpRpc.ReqStartPVPNext (false);
    }

    /// <summary>
    /// Acts only on confirm. The picker is destroyed before the VIP screen opens.
    /// </summary>
    static void GoToCashShop (bool isSure, object args) {
        if (!isSure)
        {
            return;
        }

        AudioManager.PlaySecondLevelBtnAudio();

        Clear();
		
		VipCtrl.Open();
    }

    /// <summary>
    /// Fills rows in the dictionary's enumeration order, one per entry: ids "a" and "b" fill
    /// player1 and player2. The Level label shows the rank name derived from merit, not the level
    /// value.
    /// </summary>
    private static void RefleshPvpAllList()
    {
        if (!instance)
        {
            return;
        }

        Dictionary<string, object> resbody = (Dictionary<string, object>)instance.pvpplayerlistdata[0];

        GameObject content = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content2").gameObject;
        int i = 1;
        foreach (string id in resbody.Keys)
        {
            List<object> player = (List<object>)resbody[id];
            
            Dictionary<string, object> resource = (Dictionary<string, object>)player[0];
            
            int Jungong = Convert.ToInt32(player[1]);
            int level = Convert.ToInt32(player[2]);
            string name = (string)player[3];

            content.transform.Find("player" + i).gameObject.SetActive(true);

            content.transform.Find("player" + i + "/Level").gameObject.GetComponent<UILabel>().text = RankInfo.GetNameByJungong(Jungong);

            content.transform.Find("player" + i + "/ID").gameObject.GetComponent<UILabel>().text = id;
            content.transform.Find("player" + i + "/Name").gameObject.GetComponent<UILabel>().text = name;
            i += 1;
        }

        // Main is revealed only if the all-player tab is current, so a late reply does not cover
        // the random tab.
        if (instance.mPvpFlag == PvpFlag.ALLPLAYER)
        {
            instance.loading.SetActive(false);
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main").gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// Clears the pending flag, caches the reply and redraws the random panel.
    /// </summary>
    public static void OnGetRandomPvp(object json)
    {
        if (instance)
        {
            instance.hassendgetpvprandom = false;
            instance.pvprandomplayerdata = (List<object>)json;
            RefleshRandomPvp();
        }
    }

	/// <summary>
	/// Handles the next-target reply. Inside a PvP fight scene it goes to the fight logic. Outside
	/// a fight it drops both caches, so the all-player list is also refetched on its next load, and
	/// stores the reply as random data.
	/// </summary>
	public static void Deal (object rpcData){

		List<object> packdata = (List<object>)rpcData;
		List<object> packbody = (List<object>)packdata [0];

		if (FightCtrl.instance) {
			if(FightCtrl.InFightScene() && FightCtrl.instance.fightLogic is PVPFightLogic){
				PVPFightLogic pvpfightLogic = (PVPFightLogic)FightCtrl.instance.fightLogic;
				pvpfightLogic.RefleshNext (rpcData);
			}
		} else {
			if(instance != null){
				instance.pvpplayerlistdata = null;
				instance.pvprandomplayerdata = null;
				OnGetRandomPvp(rpcData);
			}
		}
	}

    /// <summary>
    /// The icon and amount show the first positive cost in the order cash, mine, gold, dark; if
    /// every cost is 0, they keep their old values. The amount is green when state is 1 and red
    /// otherwise.
    /// </summary>
    private static void RefleshRandomPvp()
    {
        if (!instance)
        {
            return;
        }

        List<object> all = instance.pvprandomplayerdata;

        List<object> normal = (List<object>)all[0];

        int state = Convert.ToInt32(normal[1]);
        
        Dictionary<string, object> resourece = (Dictionary<string, object>)normal[0];
        int crystal = Convert.ToInt32(resourece["cash"]);
        int natural_gas = Convert.ToInt32(resourece["mine"]);
        int Jingfei = Convert.ToInt32(resourece["gold"]);
        int Darkmatter = Convert.ToInt32(resourece["dark"]);

        if (crystal > 0)
        {
            myui.transform.Find("Middle/Random/FightBtn/icon").gameObject.GetComponent<UISprite>().spriteName = "jingkuang";
            myui.transform.Find("Middle/Random/FightBtn/Num").gameObject.GetComponent<UILabel>().text = crystal.ToString();
        }
        else if (natural_gas > 0)
        {
            myui.transform.Find("Middle/Random/FightBtn/icon").gameObject.GetComponent<UISprite>().spriteName = "qikuang";
            myui.transform.Find("Middle/Random/FightBtn/Num").gameObject.GetComponent<UILabel>().text = natural_gas.ToString();
        }
        else if (Jingfei > 0)
        {
            myui.transform.Find("Middle/Random/FightBtn/icon").gameObject.GetComponent<UISprite>().spriteName = "junfei";
            myui.transform.Find("Middle/Random/FightBtn/Num").gameObject.GetComponent<UILabel>().text = Jingfei.ToString();
        }
        else if (Darkmatter > 0)
        {
            myui.transform.Find("Middle/Random/FightBtn/icon").gameObject.GetComponent<UISprite>().spriteName = "anwuzhi";
            myui.transform.Find("Middle/Random/FightBtn/Num").gameObject.GetComponent<UILabel>().text = Darkmatter.ToString();
        }
        if (state == 1)
        {
            myui.transform.Find("Middle/Random/FightBtn/Num").gameObject.GetComponent<UILabel>().color = Color.green;
        }
        else
        {
            myui.transform.Find("Middle/Random/FightBtn/Num").gameObject.GetComponent<UILabel>().color = Color.red;
        }

        // Random is revealed only if its tab is current.
        if (instance.mPvpFlag == PvpFlag.RANDOM)
        {
            instance.loading.SetActive(false);
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Random").gameObject.SetActive(true);
        }
    }
    
    public void SetCloseOpenFightChoose(bool close)
    {
        CloseOpenFightChoose = close;
    }

    /// <summary>
    /// Builds the prefab under the stretch panel on first use; AddComponent runs Awake immediately,
    /// before this returns.
    /// </summary>
    public static PvpFightChoose Instance()
    {
        if (instance == null)
        {
			myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "PvpFightChoose").gameObject;

			if (!myui.GetComponent<PvpFightChoose>())
			{
				instance = myui.AddComponent<PvpFightChoose>();
			}
        }

        return instance;
    }

    /// <summary>
    /// Same as OnGetPvpAllList, but it does not check alliance mode and re-shows Content2, which
    /// alliance mode hides.
    /// </summary>
    public static void OnGetRobotAllList(object json)
    {
        if (instance)
        {
            instance.hassendgetpvpalllist = false;
            instance.pvpplayerlistdata = (List<object>)json;
            RefleshPvpAllList();
            
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/PvpFightChoose/Middle/Main/Content2").gameObject.SetActive(true);
        }
    }
	
	/// <summary>
	/// The labels must already exist, which Awake ensures. expire falls back to 0 when absent, and
	/// the labels show only while valid is above 0.
	/// </summary>
	public static void OnGetFirstVictoryStatus(object json)
	{
		Dictionary<string, object> data = (Dictionary<string, object>)json;
		firstVictoryStatus = Convert.ToInt32(data["valid"]);
		firstVictoryRate = Convert.ToInt32(data["rate"]);
		firstVictoryTime = data.ContainsKey("expire") ? Convert.ToInt32(data["expire"]) : 0;
		
		firstVictoryCountDown.gameObject.SetActive(firstVictoryStatus > 0);
		firstVictoryDesc.gameObject.SetActive(firstVictoryStatus > 0);
	}
	
	void OnEnable()
	{
		StartCoroutine(CountDown());
	}
	
	/// <summary>
	/// Status -1 hides the labels and stops, and status 0 (also the static default) polls each
	/// frame. Otherwise it redraws every second: the available text appears when status is 1 or the
	/// expiry has passed, else the time left. For example, expire 1000 and server time 940 show 60
	/// seconds through FormatCdTime. Rate 2 is shown as a word, any other rate as its number.
	/// </summary>
	IEnumerator CountDown()
	{
		if (firstVictoryCountDown == null || firstVictoryDesc == null)
		{
			yield break;
		}
		
		if (firstVictoryStatus == -1)
		{
			firstVictoryCountDown.gameObject.SetActive(false);
			firstVictoryDesc.gameObject.SetActive(false);
			yield break;
		}
		
		while (true)
		{
			if (firstVictoryStatus == 0)
			{
				yield return null;
				continue;
			}

			var ltime = firstVictoryTime - TimeManager.GetServerTime ();
			firstVictoryCountDown.text = firstVictoryStatus == 1 || ltime <= 0 ? "每日首胜[00FF00]可用[-]" : string.Format ("每日首胜倒计时: [FF0000]{0}[-]", UtilMath.FormatCdTime (firstVictoryTime - TimeManager.GetServerTime ()));
			firstVictoryDesc.text = string.Format ("每日pvp首胜奖励{0}倍资源和军功", firstVictoryRate == 2 ? "双" : firstVictoryRate.ToString ());

			yield return new WaitForSeconds (1);
		}
	}
	
	void OnDisable()
	{
		StopCoroutine ("CountDown");
	}

    /// <summary>
    /// Set in Awake and shared by the static tab handlers.
    /// </summary>
    static Transform allPlayerBtn = null;
    static Transform randomPlayerBtn = null;
	static Transform curTabBtnTr = null;

	private static UILabel firstVictoryCountDown;
	private static UILabel firstVictoryDesc;
	
	private static int firstVictoryStatus;
	private static int firstVictoryRate;
	private static int firstVictoryTime;

    private static PvpFightChoose instance;

    /// <summary>
    /// Trial id saved by OpenAllianceVanguardList and sent with ReqStartShilian.
    /// </summary>
    static int shilian;
}
