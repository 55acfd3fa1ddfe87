/*
 * Runs an in-game shop panel whose goods are split across tabs: the army-fee tab pays through
 * ThirdPlatformPay, and the other tabs price goods against the player's Gold, including resource
 * top-ups priced from free storage. The panel is built once. A pool of reusable item rows is sized
 * to the largest tab, and a coroutine redraws those rows for the current tab one at a time. A
 * one-second schedule then refreshes the rows that still have a cooldown running. Buying runs a
 * chain of checks, then a confirm dialog, then an RPC, and server replies arrive through
 * UpdateGoodServerInfo and OnBuyGoodResult. All state is static, so only one panel exists at a
 * time; Init runs only while rootTr is null, which Clear restores.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The prefab root must carry this component, because tab changes look it up on rootTr with
/// GetComponent&lt;CashShop&gt;() to start the instance coroutine UpdateShopItemList by name.
/// </summary>
public class CashShop : MonoBehaviour {
    /// <summary>
    /// Root of the instantiated panel; null means the shop is not built, and most entry points test
    /// it before touching any child transform.
    /// </summary>
    private static Transform rootTr = null;
    /// <summary>
    /// Pool of item rows created once in InitShopItems and reused by every tab; rows are renamed to
    /// the good id they currently show.
    /// </summary>
    private static List<Transform> allShopItems = new List<Transform>();
    private static Transform scrollCamerTr = null;
    private static Transform scrollParent = null;
    private static Transform userResTr = null;
    private static Transform midPartTr = null;
    private static Transform loadingTr = null;
    /// <summary>
    /// The five good-id lists are rebuilt by RefleshBuildShopData and also stored in posAndData, so
    /// clearing one of these lists empties that tab's entry too.
    /// </summary>
    private static List<string> armyFeeData = new List<string>();
    private static List<string> resData = new List<string>();
    private static List<string> protectData = new List<string>();
    private static List<string> timeData = new List<string>();
    private static List<string> vipData = new List<string>();
    /// <summary>
    /// Largest count among the five tab lists when the panel was built; it fixes how many pooled
    /// rows exist.
    /// </summary>
    private static int maxItemCount = 0;
    public enum TabBtnPos { RES, PROTECT, ARMYFEE, TIMES, VIP };
    private static TabBtnPos curTabPos = TabBtnPos.ARMYFEE;
    private static Transform curTabBtnTr = null;
    /// <summary>
    /// Maps each TabBtnPos to its good-id list; UpdateShopItemList reads the entry for curTabPos.
    /// </summary>
    private static Hashtable posAndData = new Hashtable();
    /// <summary>
    /// Id of the one-second SlowUpdate schedule, or -1 when none is registered.
    /// </summary>
    private static int schId = -1;

    /// <summary>
    /// Good ids of rows that still had a cooldown when last drawn; rebuilt on each list redraw and
    /// walked by SlowUpdate every second.
    /// </summary>
    private static List<string> CdTimeList = new List<string>();

    /// <summary>
    /// Scroll camera's local position captured in Init before the camera is moved, and restored by
    /// ResetCameraPos and FixScrollCameraPos.
    /// </summary>
    private static Vector3 camerapos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Display name of the good being bought, set in OnBuy and shown in the success tip of
    /// OnBuyGoodResult.
    /// </summary>
    private static string hintMsg;

    public static void GetGoodServerInfo()
    {
        // Asks the server for goods state using RPC id 1029 with no arguments; the reply is
        // expected at UpdateGoodServerInfo.
        TcpRpc.Call(1029, null);
    }

    public static void UpdateGoodServerInfo(object json)
    {
        // The reply is a list whose first element is a string-keyed dictionary; a different shape
        // throws an InvalidCastException here.
        List<object> args = (List<object>)json;
        Dictionary<string, object> msgJson = (Dictionary<string, object>)args[0];
        // Merges the reply key by key, so keys the server omits keep their previous values in
        // CashShopInfo.goodsServerInfo.
        foreach (KeyValuePair<string, object> kv in msgJson)
        {
            CashShopInfo.goodsServerInfo[kv.Key] = kv.Value;
        }
        // Rebuilds the tab lists from the merged data before any redraw, because the coroutine
        // reads posAndData.
        RefleshBuildShopData();
        if (rootTr)
        {
            // Stops any redraw still in progress so two coroutines never fill the same pooled rows
            // at once.
            rootTr.gameObject.GetComponent<CashShop>().StopAllCoroutines();
            rootTr.gameObject.GetComponent<CashShop>().StartCoroutine("UpdateShopItemList");
        }
        else
        {
            // With the panel closed there is nothing to redraw, so only VipCtrl is told the data
            // changed.
            VipCtrl.OnGiftDataChanged();
        }

        // Always hides the loading hint, which also re-enables the close button that
        // OnCloseBtnClicked blocks while loading shows.
        ShowOrHideLoading(false);
    }

    public static void OnBuyGoodResult(object json)
    {
        List<object> arrRet = (List<object>)json;
        // The JSON number arrives as a long and is narrowed to int; result 1 means success, 0
        // means failure, and any other value produces no tip.
        int result = (int)(long)(arrRet[0]);
        if (result == 1) {
			TinyTip.Instance().SetTip(string.Format("购买成功！\n获得{0}",hintMsg));
            // hintMsg is consumed here, so a later success tip does not repeat the previous good's
            // name.
            hintMsg = string.Empty;
            // Refreshes the resource and Gold labels after a successful buy.
            UpdateUserRes();
        } else if (result == 0) {
            TinyTip.Instance().SetTip("购买失败！");
        }
    }


    /// <summary>
    /// Opens the panel on the resource tab, building it on first use; OpenProtectShop and
    /// OpenTimeShop follow the same pattern.
    /// </summary>
    public static void OpenResShop()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        if (!rootTr) {
            // Init must run before SetActive, since rootTr is null until the prefab is
            // instantiated.
            Init();
        }
        rootTr.gameObject.SetActive(true);
		
		ChangeTabBtnState(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ResBtn"));
		// curTabPos must be set before StartCoroutine: the coroutine runs synchronously up to its
		// first yield and reads posAndData[curTabPos] in that first step.
		curTabPos = TabBtnPos.RES;        
		// Rows are hidden first so stale rows from another tab do not show while the coroutine
		// reveals rows one by one.
		HideAllShopItems();
		
		if(rootTr) {
		    rootTr.gameObject.GetComponent<CashShop>().StopAllCoroutines();
		    rootTr.gameObject.GetComponent<CashShop>().StartCoroutine("UpdateShopItemList");
		}

        ResetCameraPos();
        StartOpenEffect(null);
        UpdateUserRes();
        // Registers the cooldown refresher; Close and Clear remove it through schId.
        schId = TimeManager.RunTimeEvery(1f, SlowUpdate, null);
		
		// The close button's collider is turned back on here after Close disabled it.
		rootTr.Find("MidPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public static void OpenProtectShop()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        if (!rootTr) {
            Init();
        }
        rootTr.gameObject.SetActive(true);
        
		ChangeTabBtnState(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ProtectBtn"));
		curTabPos = TabBtnPos.PROTECT;        
		HideAllShopItems();
		
		if(rootTr) {
		    rootTr.gameObject.GetComponent<CashShop>().StopAllCoroutines();
		    rootTr.gameObject.GetComponent<CashShop>().StartCoroutine("UpdateShopItemList");
		}

        ResetCameraPos();
        StartOpenEffect(null);
        UpdateUserRes();
        schId = TimeManager.RunTimeEvery(1f, SlowUpdate, null);
		rootTr.Find("MidPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public static void OpenTimeShop()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
		
        if (!rootTr)
        {
            Init();
        }
        rootTr.gameObject.SetActive(true);
		
		ChangeTabBtnState(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/VIPBtn"));
		// Because curTabPos is already TIMES here, OpenTimeShopList below returns at its guard;
		// the list is drawn only when the server reply reaches UpdateGoodServerInfo.
		curTabPos = TabBtnPos.TIMES;        
		HideAllShopItems();
		
        // Empties the time-limited list, which is the same object stored in posAndData, so that
        // tab stays empty until fresh server data is merged.
        timeData.Clear();
		OpenTimeShopList();
		GetGoodServerInfo();
        ShowOrHideLoading(false);
        StartOpenEffect(null);
        UpdateUserRes();
		ResetCameraPos();
        schId = TimeManager.RunTimeEvery(1f, SlowUpdate, null);
		rootTr.Find("MidPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
    }


    /// <summary>
    /// Does nothing before Init or after Clear, when loadingTr is null.
    /// </summary>
    public static void ShowOrHideLoading(bool show) {
        if (!loadingTr) {
            return;
        }
        loadingTr.gameObject.SetActive(show);
    }

    public static void Close()
    {
       if (!rootTr) {
            return;
        }
        
        // Tells every FightChooseEffect under the panel to hide before the fade-out starts.
        FightChooseEffect[] toCloseEffects = rootTr.gameObject.GetComponentsInChildren<FightChooseEffect>();
        foreach (FightChooseEffect e in toCloseEffects) {
            e.DelayShow(false);
        }
        // Close is staged in time: the middle part starts fading at 0.1 s for 0.2 s, and at 0.3 s
        // CloseCallBack deactivates and destroys the panel.
        TimeManager.RunAfterTime(0.3f, CloseCallBack, null);
        TimeManager.RunAfterTime(0.1f, DelayHideMiddle, null);
        AudioManager.PlayRollOutAudio();
        if (schId != -1) {
            TimeManager.RemoveSchedule(schId);
        }
        schId = -1;
		// Disables the close button at once so repeated clicks cannot queue more close callbacks
		// during the fade.
		rootTr.Find("MidPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Resets all transform references and the schedule, then destroys the panel; the tab data
    /// lists and posAndData are kept and are rebuilt on the next Init.
    /// </summary>
    public static void Clear()
    {
        allShopItems.Clear();
        scrollCamerTr = null;
        scrollParent = null;
        // The tab resets to RES, but curTabBtnTr is cleared too, so the next Init marks ArmyFeeBtn
        // as the selected button again.
        curTabPos = TabBtnPos.RES;
        curTabBtnTr = null;
        userResTr = null;
        midPartTr = null;
        loadingTr = null;
        if (schId != -1) {
            TimeManager.RemoveSchedule(schId);
        }
        schId = -1;

        // rootTr is nulled after destruction so later calls treat the shop as not built and Init
        // runs again on the next open.
        UIManager.DestoryUI(rootTr);
        rootTr = null;
    }

    /// <summary>
    /// Safe to call when the shop was never opened, because it returns before Clear.
    /// </summary>
    public static void Hide() {
        if (rootTr == null) {
            return;
        }

        Clear();
    }

    /// <summary>
    /// Rows are renamed to their good id only when drawn, so a good whose row has not been drawn
    /// yet is not found and null is returned after a warning.
    /// </summary>
    public static Transform GetItemTransformByGoodId(string goodId) {
        if (!scrollParent) {
            UtilLog.LogWarning("scrollParent is not inited!");
            return null;
        }
        
        Transform toFindTr = scrollParent.Find(goodId);

        if (!toFindTr) {
            UtilLog.LogWarning("goodId's Transform is not exits!");
        }

        return toFindTr;
    }

    public static void ShowItemCentered(string goodId) {
        Transform curTransform = GetItemTransformByGoodId(goodId);

        if (!curTransform) {
            UtilLog.LogWarning("cust trasform is not exits!");
            return;
        }

        // Rows placed right of x 860 make FixScrollCameraPos return the scroll camera to the
        // position captured in Init and stop its spring.
        if (curTransform.transform.localPosition.x > 860) {
            FixScrollCameraPos(3860f);
        }
    }

    public static List<string> GetVipData()
    {
        return vipData;
    }

    public static void SetCurTabPos(TabBtnPos curTabBtnPos) {
        curTabPos = curTabBtnPos;
    }

    /// <summary>
    /// Fades the middle part from alpha 0 to 1 over 0.3 s, and plays the roll-in sound with its end
    /// sound timed to the fade's end.
    /// </summary>
    private static void StartOpenEffect(object args) {

        midPartTr.GetComponent<UIPanel>().alpha = 0f;
        TweenAlpha tweenAlpha = TweenAlpha.Begin(midPartTr.gameObject, 0.3f, 1f);
        tweenAlpha.method = UITweener.Method.EaseInOut;

        AudioManager.PlayRollInAudio();
        TimeManager.RunAfterTime(0.3f, PlayRollInEndAudio, null);
    }

    private static void SlowUpdate(object args) {

        // With no cooldown rows recorded, the schedule tick does no work.
        if (CdTimeList.Count == 0) {
            return;
        }

        // Each tick redraws the whole row of every recorded good, which also recomputes its
        // cooldown text from the server time.
        foreach (string goodId in CdTimeList) {
            UpdateProtectCdTime(goodId);
        }
    }

    private static void UpdateProtectCdTime(string goodId) {
        // Finds the row by its good-id name; if that good is no longer drawn, the id is skipped.
        Transform toUpdate = scrollParent.Find(goodId);

        if (toUpdate == null) {
            return;
        }

        UpdateOtherItem(toUpdate, goodId);
    }

    private static void PlayRollInEndAudio(object args) {
        AudioManager.PlayRollInEndAudio();
    }

    private static void CloseCallBack(object args) {

        // Returns if Clear already ran, for example after GoToCashShop, or if the panel was hidden
        // before the delayed callback fired.
        if (rootTr == null || !rootTr.active) {
            return;
        }
        
        rootTr.gameObject.SetActive(false);
		
		Clear();

        // Restores the main UI that the Open methods hid, then notifies WeaponSystem that the shop
        // closed.
        BuildingMenu.Show();
        MainInfo.JustActive();
        WeaponSystem.OnCloseShop();
    }
	
	/// <summary>
	/// Builds the panel once: it loads the data, instantiates the prefab under StretchPanel, caches
	/// the child transforms by absolute path, wires the scroll viewport to the UI camera and
	/// creates the row pool.
	/// </summary>
	private static void Init(){ 
		// Data must load first, because InitShopItems sizes the pool from maxItemCount.
		RefleshBuildShopData();
		
		string uiName = "CashShopPanel";
		string path = "UI/Panels/CashShopPanel";
		rootTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", uiName);
		scrollCamerTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollCamera");
        scrollParent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollParent");
        userResTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/UserRes");
        midPartTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart");
        // ArmyFeeBtn starts as the selected tab button, so the first ChangeTabBtnState deselects
        // it.
        curTabBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ArmyFeeBtn");
        loadingTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/LoadingHint");
		
        UIViewport viewPort = scrollCamerTr.GetComponent<UIViewport>();
        viewPort.sourceCamera =UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
		// Captures the prefab's camera position before it is overwritten below; ResetCameraPos
		// later returns the camera to this value, not to the offset set at the end of Init.
		camerapos = scrollCamerTr.localPosition;
		
		UIDraggableCamera dragCamera = scrollCamerTr.GetComponent<UIDraggableCamera>();
        
		InitShopItems(dragCamera);
        
		scrollCamerTr.transform.localPosition = new Vector3(2950.783f, -114.0f, 0f);
	}

    /// <summary>
    /// Rebuilds all five tab lists and the posAndData table from GoodsInfo and CashShopInfo; it
    /// runs at Init and after each server update.
    /// </summary>
    private static void RefleshBuildShopData()
    {
        // Hashtable.Add throws on a duplicate key, so the table must be emptied before the five
        // entries are re-added below.
        posAndData.Clear();

        armyFeeData = GoodsInfo.GetGoodIds();
		
        resData = CashShopInfo.GetGoodIdsByTypeKey(2);
        // List.Sort with the default string comparer orders ids character by character, so "a10"
        // sorts before "a2".
        resData.Sort();

        protectData = CashShopInfo.GetGoodIdsByTypeKey(3);
        protectData.Sort();

        vipData = CashShopInfo.GetGoodIdsByTypeKey(5);
        vipData.Sort();

        timeData = CashShopInfo.GetGoodIdsByTypeKey(4);
        timeData.Sort();

        // maxItemCount is recomputed on every rebuild, but the pool is only created in Init, so
        // later growth does not add rows.
        InitMaxShopItemsCount();
		posAndData.Add(TabBtnPos.RES, resData);
		posAndData.Add(TabBtnPos.PROTECT, protectData);
		posAndData.Add(TabBtnPos.ARMYFEE, armyFeeData);
		posAndData.Add(TabBtnPos.TIMES, timeData);
		posAndData.Add(TabBtnPos.VIP, vipData);

    }
	
	private static void InitMaxShopItemsCount() {
		// Takes the largest of the five list counts; for example counts 6, 3, 8, 2 and 0 give 8
		// rows.
		maxItemCount = Mathf.Max(armyFeeData.Count, resData.Count);
		maxItemCount = Mathf.Max(maxItemCount, protectData.Count);
		maxItemCount = Mathf.Max(maxItemCount, timeData.Count);
		maxItemCount = Mathf.Max(maxItemCount, vipData.Count);
	}


    private static void InitShopItems(UIDraggableCamera dragCamera)
    {
        allShopItems.Clear();
        string path = "UI/Shop/CashShopItem";

        Transform itemTr = null;
        // Each row is stacked below the previous one by its BoxCollider height; with a height of
        // 120, row 2 sits at y = -240.
        for (int i = 0; i < maxItemCount; ++i)
        {
            itemTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollParent", 
                                                   string.Format("BuildShopItem{0}", i));
            float itemPos = i * itemTr.GetComponent<BoxCollider>().size.y;
            itemTr.localPosition = new Vector3(0f, -itemPos, 0f);
            // Dragging on a row moves the scroll camera; LockOrNotUI may later detach this when
            // few rows are visible.
            itemTr.GetComponent<UIDragCamera>().draggableCamera = dragCamera;
            allShopItems.Add(itemTr);

			// Only rows covering the army-fee list start visible; the rest stay pooled and
			// inactive until a tab needs them.
			if(i >= armyFeeData.Count) {
                itemTr.gameObject.SetActive(false);
				continue;
			}
		}
    }

    /// <summary>
    /// Returns true only when the drawn good still has a cooldown running, which tells the
    /// coroutine to add it to CdTimeList.
    /// </summary>
    public static bool UpdateOneShopItem(Transform itemTr,string goodId) {

		 switch (curTabPos)
        {
            //军费商店
            case CashShop.TabBtnPos.ARMYFEE:
                return UpdateOneArmyFeeItem(itemTr, goodId);
            default:
                return UpdateOtherItem(itemTr, goodId);
        }
		
    }
	
	/// <summary>
	/// Draws an army-fee row from GoodsInfo; these goods are bought with real money and have no
	/// cooldown, so the method always returns false.
	/// </summary>
	private static bool UpdateOneArmyFeeItem(Transform itemTr, string goodId) {
        // Renaming the row to the good id lets GetItemTransformByGoodId and UpdateProtectCdTime
        // find it with Transform.Find.
        itemTr.gameObject.name = goodId;

        UISprite icon = itemTr.Find("Front/GoodIcon").GetComponent<UISprite>();
        UILabel goodName = itemTr.Find("Front/Name").GetComponent<UILabel>();
        UISprite costIcon = itemTr.Find("Front/CostIcon").GetComponent<UISprite>();
        UILabel costNum = itemTr.Find("Front/Cost").GetComponent<UILabel>();
        UILabel haveCount = itemTr.Find("Front/Mark/Num").GetComponent<UILabel>();
        UISprite resIcon = itemTr.Find("Front/Mark/Icon").GetComponent<UISprite>();
		GameObject junfeiIcon = UtilUnity.FindChild(itemTr, "JunFeiIcon").gameObject;

        string fullPath = UtilUnity.GetFullPath(itemTr);

        goodName.gameObject.SetActive(false);
        icon.spriteName = GoodsInfo.GetGoodIconName(goodId);
        icon.height = GoodsInfo.GetGoodIconHeight(goodId);
        icon.width = GoodsInfo.GetGoodIconWidth(goodId);

        itemTr.Find("Front/Mark").gameObject.SetActive(true);
        resIcon.spriteName = "None";
		junfeiIcon.gameObject.SetActive(true);
        if(GoodsInfo.GetGoodNum(goodId)>0)
        {
            int nGift = GoodsInfo.GetGoodGift(goodId);
            // The gift amount is appended in yellow only when positive; for example, an amount of
            // 60 with a gift of 6 shows 60 followed by the yellow gift text.
            string szGoodGift = nGift>0? UtilString.FormatColor("   送:"+nGift.ToString(),"FFFF00") : string.Empty;
            haveCount.text = string.Format("{0}{1}", GoodsInfo.GetGoodNum(goodId).ToString(),szGoodGift);
            haveCount.gameObject.SetActive(true);
            junfeiIcon.SetActive(true);
        }
        else
        {
            haveCount.gameObject.SetActive(false);
            junfeiIcon.SetActive(false);
        }

        // The price is divided by 100 with integer division, so 600 shows 6 and 650 also shows 6.
        costNum.text = "[00FF00]" + (GoodsInfo.GetPrice(goodId) / 100).ToString();
        costIcon.spriteName = "rmb";

        // The row body and its GetBtn both open the real-money confirmation through BuyGoodUseRMB.
        UIEventManager.RegisterClickEvent(fullPath, BuyGoodUseRMB, goodId, -1);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(itemTr.Find("Front/GetBtn")), BuyGoodUseRMB, goodId, -1);

        UILabel tip = itemTr.Find("Front/Tip").GetComponent<UILabel>();
        itemTr.Find("Front/Mark").gameObject.SetActive(true);
        tip.text = string.Empty;
		
        string desc = curTabPos == TabBtnPos.ARMYFEE ? GoodsInfo.GetDesc(goodId) : CashShopInfo.GetGoodDesc(goodId);
        itemTr.Find("Front/Detail").GetComponent<UILabel>().text = desc;

        itemTr.Find("Front/Mark").localPosition = new Vector3(32.3f, -24f, 0f);
        itemTr.Find("Front/Tip").localPosition = new Vector3(48.5f, -20f, 0f);

		
		// Only these three ids show the Double badge; every other id hides it so a reused row does
		// not keep a previous badge.
		if(goodId.Equals("a002") || goodId.Equals("a004") || goodId.Equals("a006")) {
		    itemTr.Find("Front/Double").gameObject.SetActive(true);
		}
		else{
		    itemTr.Find("Front/Double").gameObject.SetActive(false);
		}

        itemTr.Find("Front/GetBtn").gameObject.GetComponent<UISprite>().spriteName = "button_01";

        return false;
    }

    /// <summary>
    /// Draws a Gold-priced row from CashShopInfo and builds its tip line from capacity, cooldown,
    /// purchase limits and level requirements, joined by AppendString.
    /// </summary>
    public static bool UpdateOtherItem(Transform itemTr, string goodId)
    {
        itemTr.gameObject.name = goodId;

        UISprite icon = itemTr.Find("Front/GoodIcon").GetComponent<UISprite>();
        UILabel goodName = itemTr.Find("Front/Name").GetComponent<UILabel>();
        UISprite costIcon = itemTr.Find("Front/CostIcon").GetComponent<UISprite>();
        UILabel costNum = itemTr.Find("Front/Cost").GetComponent<UILabel>();
        UILabel haveCount = itemTr.Find("Front/Mark/Num").GetComponent<UILabel>();
        UISprite resIcon = itemTr.Find("Front/Mark/Icon").GetComponent<UISprite>();
        UILabel tip = itemTr.Find("Front/Tip").GetComponent<UILabel>();
		GameObject junfeiIcon = UtilUnity.FindChild(itemTr, "JunFeiIcon").gameObject;
		// The row may have shown an army-fee good before, so every element that good type sets is
		// reset here.
		junfeiIcon.gameObject.SetActive(false);
        string fullPath = UtilUnity.GetFullPath(itemTr);

        tip.text = string.Empty;

        goodName.gameObject.SetActive(true);
        goodName.text = CashShopInfo.GetGoodName(goodId);
        icon.spriteName = CashShopInfo.GetGoodIcon(goodId);
        icon.height = CashShopInfo.GetIconHeight(goodId);
        icon.width = CashShopInfo.GetIconWidth(goodId);
        itemTr.Find("Front/Double").gameObject.SetActive(false);
        haveCount.gameObject.SetActive(true);

        resIcon.spriteName = CashShopInfo.GetResIcon(goodId);

        string desc = CashShopInfo.GetGoodDesc(goodId);
        itemTr.Find("Front/Detail").GetComponent<UILabel>().text = desc;
        costIcon.spriteName = "junfei";

        string tipMsg = string.Empty;
        // RefleshCostUI also shows or hides the Mark block, and a returned value of zero or less
        // means a resource top-up has no price because storage is full.
        int cost = RefleshCostUI(costNum, goodId, itemTr.Find("Front/Mark"));
        if (cost <= 0)
        {
            if (CashShopInfo.GetBuyResType(goodId) == 1)
            {
                tipMsg = AppendString(tipMsg, "[FF981A]水晶仓库容量不足![-]");
            }
            else if (CashShopInfo.GetBuyResType(goodId) == 2)
            {
                tipMsg = AppendString(tipMsg, "[FF981A]天然气仓库容量不足![-]");
            }
        }

        // Seconds left before the cooldown ends, taken from server time; a value of zero or less
        // means no cooldown.
        int clodTime = CashShopInfo.GetCdOverTime(goodId) - TimeManager.GetServerTime();
        if (clodTime > 0)
        {
            tipMsg = AppendString(tipMsg, string.Format("{0}: {1}", "[FF981A]冷却时间[-]", UtilMath.FormatColourCdTime(clodTime, "[00FF00]")));
        }

        int userLimit = CashShopInfo.GetUserLimit(goodId);
        int maxUserLimit = CashShopInfo.GetMaxUserLimit(goodId);
        int serverLimit = CashShopInfo.GetServerLimit(goodId);
        int maxServerLimit = CashShopInfo.GetMaxServerLimit(goodId);
        int limitType = CashShopInfo.GetLimitType(goodId);

        itemTr.Find("Front/GetBtn").gameObject.GetComponent<UISprite>().spriteName = "button_01";

        // limitType 3 checks both the per-user and the server-wide quota, 2 checks only the server
        // quota, and 1 checks only the user quota; any other value shows no quota text.
        if (limitType == 3)
        {
            if (userLimit < maxUserLimit)
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]可购: [-][00FF00]{0}[-]", maxUserLimit - userLimit, 
                    CashShopInfo.GetShowStartTime(goodId), CashShopInfo.GetShowEndTime(goodId)));
            }
            else
            {
                tipMsg = AppendString(tipMsg, "[FF981A]已达购买上限![-]");

                // The button is greyed out with button_04 when a quota is used up; it was reset to
                // button_01 above so reused rows start enabled.
                itemTr.Find("Front/GetBtn").gameObject.GetComponent<UISprite>().spriteName = "button_04";
            }

            if (serverLimit < maxServerLimit)
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]剩余:[-] [00FF00]{0}[-]", maxServerLimit - serverLimit));
            }
            else
            {
                tipMsg = AppendString(tipMsg, ";[FF981A]已售完![-]");

                itemTr.Find("Front/GetBtn").gameObject.GetComponent<UISprite>().spriteName = "button_04";
            }

        }
        else if (limitType == 2)
        {
            if (serverLimit < maxServerLimit)
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]剩余:[-] [00FF00]{0}[-]", maxServerLimit - serverLimit));
            }
            else
            {
                tipMsg = AppendString(tipMsg, "[FF981A]已售完![-]");

                itemTr.Find("Front/GetBtn").gameObject.GetComponent<UISprite>().spriteName = "button_04";
            }

        }
        else if (limitType == 1)
        {
            if (userLimit < maxUserLimit)
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]可购: [-][00FF00]{0}[-]", maxUserLimit - userLimit, 
                    CashShopInfo.GetShowStartTime(goodId), CashShopInfo.GetShowEndTime(goodId)));
            }
            else
            {
                tipMsg = AppendString(tipMsg, "[FF981A]已达购买上限![-]");

                itemTr.Find("Front/GetBtn").gameObject.GetComponent<UISprite>().spriteName = "button_04";
            }
        }

        // Requirements are listed only above their defaults (home level over 1, VIP over 0, rank
        // over 1), in red when unmet and in green when met.
        if (CashShopInfo.GetMainBuildLevelLimit(goodId) > 1)
        {
            if (CityBuildingCtrl.GetHomeLevel() < CashShopInfo.GetMainBuildLevelLimit(goodId))
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]需要主基地:[-] [FF0000]{0}[-] [FF981A]级[-]", CashShopInfo.GetMainBuildLevelLimit(goodId)));
            }
            else
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]需要主基地:[-] [00FF00]{0}[-] [FF981A]级[-]", CashShopInfo.GetMainBuildLevelLimit(goodId)));
            }
        }

        if (CashShopInfo.GetVipLevelLimit(goodId) > 0)
        {
            if (VipCtrl.vipLevel < CashShopInfo.GetVipLevelLimit(goodId))
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]需要VIP:[-] [FF0000]{0}[-] [FF981A]级[-]", CashShopInfo.GetVipLevelLimit(goodId)));
            }
            else
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]需要VIP:[-] [00FF00]{0}[-] [FF981A]级[-]", CashShopInfo.GetVipLevelLimit(goodId)));
            }
        }

        if (CashShopInfo.GetMilitaryRankLevelLimit(goodId) > 1)
        {
            if (RankInfo.GetLevelByJungong(UserData.Instance.Jungong) < CashShopInfo.GetMilitaryRankLevelLimit(goodId))
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]需要军衔:[-][FF0000]{0}[-]", RankInfo.GetNameByLevel(CashShopInfo.GetMilitaryRankLevelLimit(goodId))));
            }
            else
            {
                tipMsg = AppendString(tipMsg, string.Format("[FF981A]需要军衔:[-][00FF00]{0}[-]", RankInfo.GetNameByLevel(CashShopInfo.GetMilitaryRankLevelLimit(goodId))));
            }
        }
		
		
        tip.text = tipMsg;

        // With both the Mark block and a tip shown, Mark moves down and Tip moves up so the two do
        // not overlap; otherwise both go back to their default spots.
        if (itemTr.Find("Front/Mark").gameObject.activeSelf && tipMsg.Length > 0)
        {
            itemTr.Find("Front/Mark").localPosition = new Vector3(32.3f, -37.5f, 0f);
            itemTr.Find("Front/Tip").localPosition = new Vector3(48.5f, -10.5f, 0f);
        }
        else
        {
            itemTr.Find("Front/Mark").localPosition = new Vector3(32.3f, -24.0f, 0f);
            itemTr.Find("Front/Tip").localPosition = new Vector3(48.5f, -20f, 0f);
        }

        UIEventManager.RegisterClickEvent(fullPath, OnCheckBuyGood, goodId, -1);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(itemTr.Find("Front/GetBtn")), OnCheckBuyGood, goodId, -1);
        // Rechecks on every row draw whether enough rows are visible to allow scrolling.
        LockOrNotUI();
        return clodTime > 0;
    }

    /// <summary>
    /// Validates a Gold purchase in a fixed order (cooldown, price, quota, home level, VIP, rank,
    /// display window, sale window, Gold balance) and stops at the first failure with a tip.
    /// </summary>
    private static void OnCheckBuyGood(object args)
    {
        AudioManager.PlayWarningAudio();
        string goodId = (string)args;

        int limitType = CashShopInfo.GetLimitType(goodId);
        int userLimit = CashShopInfo.GetUserLimit(goodId);
        int maxUserLimit = CashShopInfo.GetMaxUserLimit(goodId);
        int serverLimit = CashShopInfo.GetServerLimit(goodId);
        int maxServerLimit = CashShopInfo.GetMaxServerLimit(goodId);
        string goodName = CashShopInfo.GetGoodName(goodId);
        int clodTime = CashShopInfo.GetCdOverTime(goodId) - TimeManager.GetServerTime();

        if (clodTime > 0)
        {
            TinyTip.Instance().SetTip("正在冷却!");
            return;
        }

        int cost = CashShopInfo.GetPrice(goodId);
        // A price of zero marks a resource top-up whose Gold cost is derived from the amount that
        // fits in storage.
        if( cost == 0 )
        {
            var resCount = GetResNum(goodId);
			
			
            if (CashShopInfo.GetBuyResType(goodId) == 1)
            {
                cost = UtilMath.ConvertMineralToGold(resCount);
            }
            else if (CashShopInfo.GetBuyResType(goodId) == 2)
            {
                cost = UtilMath.ConvertGasToGold(resCount);
            }
			
			// A derived cost of zero or less means nothing fits; buy types other than 1 and 2 fall
			// through with cost 0 to the remaining checks.
			if(cost <= 0 ) {
                if (CashShopInfo.GetBuyResType(goodId) == 1)
                {
                    TinyTip.Instance().SetTip("水晶仓库容量不足!");
                    return;
                }
                else if (CashShopInfo.GetBuyResType(goodId) == 2)
                {
                    TinyTip.Instance().SetTip("天然气仓库容量不足!");
                    return;
                }
			}
			else {
			    var salesOff = CashShopInfo.GetSaleOff(goodId);
			    var now = UtilTime.GetServerDateTime();
			    var saleOffStartTime = UtilTime.GetServerDateTime(CashShopInfo.GetSaleOffStartTime(goodId));
			    var saleOffEndTime = UtilTime.GetServerDateTime(CashShopInfo.GetSaleOffEndTime(goodId));


                if (salesOff != 100 && now.CompareTo(saleOffEndTime) <= 0 && now.CompareTo(saleOffStartTime) >= 0)
                {
                    // Within the sale window the price is scaled by salesOff percent and rounded
                    // up; for example 251 at 80 becomes 200.8, then 201.
                    cost = (int)(Mathf.Ceil((float)(cost * 1.0 * salesOff / 100)));
                }

                if (CashShopInfo.GetBuyResType(goodId) == 1)
                {
               
                    // The display name becomes the amount plus the resource name, so the dialog
                    // and success tip show what will actually be added.
                    goodName = string.Format("{0}{1}", GetResNum(goodId), "水晶");
                }
                else
                {
                    goodName = string.Format("{0}{1}", GetResNum(goodId), "天然气");
                }
			}
		}
		

        if (limitType == 3)
        {
            if (userLimit >= maxUserLimit)
            {
                TinyTip.Instance().SetTip("已达购买上限!");
                return;
            }

            if (serverLimit >= maxServerLimit)
            {
                TinyTip.Instance().SetTip("已售完!");
                return;
            }
        }
        else if (limitType == 2)
        {
            if (serverLimit >= maxServerLimit)
            {
                TinyTip.Instance().SetTip("已售完!");
                return;
            }
        }
        else if (limitType == 1)
        {
            if (userLimit >= maxUserLimit)
            {
                TinyTip.Instance().SetTip("已达购买上限!");
                return;
            }
        }

        if (CityBuildingCtrl.GetHomeLevel() < CashShopInfo.GetMainBuildLevelLimit(goodId))
        {
            TinyTip.Instance().SetTip("需要主基地[FF0000]" + CashShopInfo.GetMainBuildLevelLimit(goodId).ToString() + "[-]级!");
            return;
        }

        if (VipCtrl.vipLevel < CashShopInfo.GetVipLevelLimit(goodId))
        {
            TinyTip.Instance().SetTip("需要VIP[FF0000]" + CashShopInfo.GetVipLevelLimit(goodId).ToString() + "[-]级!");
            return;
        }

        if (RankInfo.GetLevelByJungong(UserData.Instance.Jungong) < CashShopInfo.GetMilitaryRankLevelLimit(goodId))
        {
            TinyTip.Instance().SetTip("需要军衔[FF0000]" + RankInfo.GetNameByLevel(CashShopInfo.GetMilitaryRankLevelLimit(goodId)) + "[-]!");
            return;
        }

        System.DateTime now2 = UtilTime.GetServerDateTime();

        var showStartTime = UtilTime.GetServerDateTime(CashShopInfo.GetShowStartTime(goodId));
        var showEndTime = UtilTime.GetServerDateTime(CashShopInfo.GetShowEndTime(goodId));
        // The display window is checked before the purchase window, so an expired good reports the
        // event's end rather than a time error.
        if (now2.CompareTo(showEndTime) > 0)
        {
            TinyTip.Instance().SetTip("活动已结束!");
            return;
        }
        else if (now2.CompareTo(showStartTime) < 0)
        {
            TinyTip.Instance().SetTip("活动未开始!");
            return;
        }

        var startTime = UtilTime.GetServerDateTime(CashShopInfo.GetStartTime(goodId));
        var endTime = UtilTime.GetServerDateTime(CashShopInfo.GetEndTime(goodId));
        if (now2.CompareTo(startTime) < 0 || now2.CompareTo(endTime) > 0)
        {
            TinyTip.Instance().SetTip("当前时间不能购买!");
            return;

        }

        // When Gold is short, a dialog offers the recharge route through GoToCashShop instead of
        // buying.
        if (cost > UserData.Instance.Gold)
        {
            AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
        }
        else
        {
            // Arguments travel as an ArrayList of good id, cost as a string, and display name,
            // which OnBuyGood and OnBuy unpack by index.
            OnBuyGood(new System.Collections.ArrayList() { goodId, cost.ToString(), goodName });
        }
        
    }

    private static void GoToCashShop(bool isSure, object args)
    {
        if (!isSure)
        {
            return;
        }

        AudioManager.PlaySecondLevelBtnAudio();
        // Destroys the shop immediately, without the fade of Close, before VipCtrl opens.
        Clear();
        VipCtrl.Open();
    }

    /// <summary>
    /// Returns how much of one resource fits in storage, scaled by the good's percent; for example
    /// capacity 10000, current 4000 and percent 50 give 3000, and percent 100 or more gives 6000.
    /// </summary>
    private static int GetResNum(string goodId)
    {
        var gasCapacity = CityBuildingCtrl.GetGasTotalCapacity();
        var mimineralCapacity = CityBuildingCtrl.GetMineralTotalCapacity();
        var darkMatterCapacity = CityBuildingCtrl.GetDarkMatterTotalCapacity();
        int nType = CashShopInfo.GetBuyResType(goodId);
        int nPercent = CashShopInfo.GetBuyResPercent(goodId);
        int resCount = 0;
        // Type 1 uses mineral, 2 gas and 3 dark matter; any other type returns 0.
        if (nType == 1)
        {
            if (nPercent < 100)
            {
                resCount = UtilMath.ToInt((float)((nPercent * 1.0 / 100) * (mimineralCapacity - UserData.Instance.GetMineral())));
            }
            else
            {
                resCount = (mimineralCapacity - UserData.Instance.GetMineral());
            }
        }
        else if (nType == 2)
        {
            if (nPercent < 100)
            {
                resCount = UtilMath.ToInt((float)((nPercent * 1.0 / 100) * (gasCapacity - UserData.Instance.GetGas())));
            }
            else
            {
                resCount = (gasCapacity - UserData.Instance.GetGas());
            }
        }
        else if (nType == 3)
        {
            if (nPercent < 100)
            {
                resCount = UtilMath.ToInt((float)((nPercent * 1.0 / 100) * (darkMatterCapacity - UserData.Instance.GetDarkMatter())));
            }
            else
            {
                resCount = (darkMatterCapacity - UserData.Instance.GetDarkMatter());
            }
        }
        return resCount;
    }

    /// <summary>
    /// Shows the final confirmation, first warning if the good's reward resources would overflow
    /// storage.
    /// </summary>
    private static void OnBuyGood(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        System.Collections.ArrayList arrArgs = (System.Collections.ArrayList)args;
        string goodId = (string)arrArgs[0];
        string cost = (string)arrArgs[1];
        string goodName = (string)arrArgs[2];

        List<object> rewardIdList = (List<object>)CashShopInfo.GetRewardIdList(goodId);
        int rewardId = Convert.ToInt32(rewardIdList[0]);
        try
        {
            // Looks up the good's first reward in LoginRewardData; if any step throws, the catch
            // below still shows the plain confirmation.
            Dictionary<object, object> dictionary = (Dictionary<object, object>)LoginRewardData.GetData()[rewardId];
            if (dictionary["resource"] != null)
            {
                object[] resource = (object[])dictionary["resource"];
                if (resource.Length > 0)
                {
                    // Entry 0 is compared with mineral storage, entry 1 with gas and entry 3 with
                    // dark matter.
                    int gold = Convert.ToInt32(resource[0]);
                    int resource3 = Convert.ToInt32(resource[1]);
                    int darkMatter = Convert.ToInt32(resource[3]);
                    if (gold != 0 || resource3 != 0 || darkMatter != 0)
                    {
                        var gas = CityBuildingCtrl.GetGasTotalCapacity();
                        var mineral = CityBuildingCtrl.GetMineralTotalCapacity();
                        var resCapacity = CityBuildingCtrl.GetDarkMatterTotalCapacity();

                        // Only the first overflowing resource is warned about; each warning still
                        // lets the player continue through OnBuy.
                        if (UserData.Instance.GetMineral() + gold > mineral)
                        {
                            AlertDialog.ShowDialog(OnBuy, args, "提示", "您的晶体仓库不足,有可能[FF0000]无法[-]获得资源!", new string[] { "继续购买", "取消" }, AlertDialog.Style.Pay);
                            return;
                        }

                        if (UserData.Instance.GetGas() + resource3 > gas)
                        {
                            AlertDialog.ShowDialog(OnBuy, args, "提示", "您的天然气仓库不足,有可能[FF0000]无法[-]获得资源!", new string[] { "继续购买", "取消" }, AlertDialog.Style.Pay);
                            return;
                        }

                        if (UserData.Instance.GetDarkMatter() + darkMatter > resCapacity)
                        {
                            AlertDialog.ShowDialog(OnBuy, args, "提示", "您的暗物质仓库不足,有可能[FF0000]无法[-]获得资源!", new string[] { "继续购买", "取消" }, AlertDialog.Style.Pay);
                            return;
                        }

                    }
                }
            }

            AlertDialog.ShowDialog(OnBuy, args, "提示", string.Format("确定购买花费{1}军费购买{0}?", UtilString.FormatRed(goodName), UtilString.FormatRed(cost)), new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
        catch (System.Exception)
        {
            AlertDialog.ShowDialog(OnBuy, args, "提示", string.Format("确定购买花费{1}军费购买{0}?", UtilString.FormatRed(goodName), UtilString.FormatRed(cost)), new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
    }

    /// <summary>
    /// Stores the display name for the later success tip; only a confirmed dialog sends the buy
    /// request.
    /// </summary>
    public static void OnBuy(bool isSure, object args)
    {
        System.Collections.ArrayList arrArgs = (System.Collections.ArrayList)args;
        string goodId = (string)arrArgs[0];
        hintMsg = (string)arrArgs[2];
        if (isSure)
        {
            BuyGood(goodId);
        }
    }

    private static void BuyGood(string goodId)
    {
        // Sends the good id and the constant 1 through RPC id 1028; the outcome comes back through
        // OnBuyGoodResult.
        List<object> args = new List<object> { goodId, 1 };

        TcpRpc.Call(1028, args);
    }
	
    private static void BuyGoodUseRMB(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        string goodId = (string)args;
        // Good a007 uses a fixed display name instead of its GoodsInfo name.
        string goodName = goodId == "a007" ? "月卡": GoodsInfo.GetGoodName(goodId);
        AlertDialog.ShowDialog(OnBuyGoodUseRMB, args, "提示", string.Format("确定购买{0}?", UtilString.FormatRed(goodName)), new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
    }

    private static void OnBuyGoodUseRMB(bool isSure, object args)
    {
        string goodId = (string)args;
        if (isSure)
        {
            // Starts the platform payment and shows the loading hint, which blocks
            // OnCloseBtnClicked until UpdateGoodServerInfo hides it.
            ThirdPlatformPay.CallPay(goodId, hintMsg);
            ShowOrHideLoading(true);
			UtilLog.LogNormal("获取支付单号, goodId:\t"+goodId+"\t hintmsg :\t"+GoodsInfo.GetGoodName(goodId)) ;
        }
    }

    private static void UpdateUserRes()
    {
        if (!rootTr)
        {
            return;
        }

        // Labels show the current gas, mineral, dark matter and Gold values, formatted by
        // UtilMath.FormatDouHao.
        userResTr.Find("Gas/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetGas()).ToString();
        userResTr.Find("Mineral/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetMineral()).ToString();
        userResTr.Find("DarkMatter/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetDarkMatter()).ToString();
        userResTr.Find("Gold/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.Gold).ToString();
    }

    /// <summary>
    /// Swaps the Bg_Choosed and Bg_Unchoosed children between the previous tab button and the new
    /// one, skipping either child when it is absent.
    /// </summary>
    private static void ChangeTabBtnState(Transform btnTr)
    {
        if (curTabBtnTr)
        {
            Transform unChooseBtn = UtilUnity.FindChild(curTabBtnTr, "Bg_Unchoosed");
            if (unChooseBtn != null)
            {
                unChooseBtn.gameObject.SetActive(true);
            }
            Transform chosenBtn = UtilUnity.FindChild(curTabBtnTr, "Bg_Choosed");
            if (chosenBtn != null)
            {
                chosenBtn.gameObject.SetActive(false);
            }
        }
        Transform unChooseBtn2 = UtilUnity.FindChild(btnTr, "Bg_Unchoosed");
        if (unChooseBtn2 != null)
        {
            unChooseBtn2.gameObject.SetActive(false);
        }
        Transform chosenBtn2 = UtilUnity.FindChild(btnTr, "Bg_Choosed");
        if (chosenBtn2 != null)
        {
            chosenBtn2.gameObject.SetActive(true);
        }
        curTabBtnTr = btnTr;
    }

    // 按帧重新排布
    private IEnumerator UpdateShopItemList()
    {
        CdTimeList.Clear();

        // Read once at start, so a tab change must stop this coroutine and start a new one, which
        // every tab switcher does.
        var curData = (List<string>)posAndData[curTabPos];
        int index = 0;

        foreach (Transform itemTr in allShopItems)
        {
            if (index < curData.Count)
            {
                yield return new WaitForSeconds(.03f);
                itemTr.gameObject.SetActive(true);
                // Rows with a running cooldown are recorded for the one-second refresh.
                if (UpdateOneShopItem(itemTr, curData[index]))
                {
                    CdTimeList.Add(curData[index]);
                }

                index++;
                continue;
            }

            itemTr.gameObject.SetActive(false);
            index++;

        }
    }

    /// <summary>
    /// Puts the camera back at its captured position and stops any SpringPosition so it is not
    /// pulled away again.
    /// </summary>
    private static void FixScrollCameraPos(float posX) {
        scrollCamerTr.localPosition = camerapos;

        if (scrollCamerTr.gameObject.GetComponent<SpringPosition>())
        {
            scrollCamerTr.gameObject.GetComponent<SpringPosition>().enabled = false;
        }
    }

    private static void OpenArmyFeeShopList() {
        // Clicking the already active tab does nothing, which avoids a needless redraw; the other
        // tab openers share this guard.
        if (curTabPos == TabBtnPos.ARMYFEE) {
            return;
        }

        curTabPos = TabBtnPos.ARMYFEE;
        Transform btnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ArmyFeeBtn");
        ChangeTabBtnState(btnTr);
        HideAllShopItems();
        if (rootTr) {
            rootTr.gameObject.GetComponent<CashShop>().StopAllCoroutines();
            rootTr.gameObject.GetComponent<CashShop>().StartCoroutine("UpdateShopItemList");
        }

        ResetCameraPos();
    }


    private static void OpenResShopList() {
        if (curTabPos == TabBtnPos.RES) {
            return;
        }
        
        curTabPos = TabBtnPos.RES;
        Transform btnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ResBtn");
        ChangeTabBtnState(btnTr);
        HideAllShopItems();
        if (rootTr) {
            rootTr.gameObject.GetComponent<CashShop>().StopAllCoroutines();
            rootTr.gameObject.GetComponent<CashShop>().StartCoroutine("UpdateShopItemList");
        }

        ResetCameraPos();
    }

    private static void OpenProtectShopList() {
        if (curTabPos == TabBtnPos.PROTECT) {
            return;
        }

        curTabPos = TabBtnPos.PROTECT;
        Transform btnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ProtectBtn");
        ChangeTabBtnState(btnTr);
        HideAllShopItems();
        if (rootTr) {
            rootTr.gameObject.GetComponent<CashShop>().StopAllCoroutines();
            rootTr.gameObject.GetComponent<CashShop>().StartCoroutine("UpdateShopItemList");
        }

        ResetCameraPos();
    }

    private static void OpenTimeShopList()
    {
        if (curTabPos == TabBtnPos.TIMES) {
            return;
        }

        curTabPos = TabBtnPos.TIMES;
        // This opener switches the tab and hides rows but starts no redraw; callers rely on the
        // server reply for that.
        Transform btnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/VIPBtn");
        ChangeTabBtnState(btnTr);
        HideAllShopItems();
        ResetCameraPos();
    }

    private static void DelayHideMiddle(object args) {
        // Skips the fade when the panel was already destroyed or hidden before this delayed call.
        if (midPartTr == null || !midPartTr.active) {
            return;
        }
        TweenAlpha tweenAlpha = TweenAlpha.Begin(midPartTr.gameObject, 0.2f, 0f);
        tweenAlpha.method = UITweener.Method.EaseInOut;
    }

    private static void HideArmyFee(bool isHide) {
        Transform armyFeeBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ArmyFeeBtn");
        if (armyFeeBtn != null) {
            // The argument is passed straight to SetActive, so true shows the button.
            armyFeeBtn.gameObject.SetActive(isHide);
        }
    }

    private static void ResetCameraPos() {
        // Looks the camera up again by path, so the call does nothing when the panel does not
        // exist.
        scrollCamerTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ContentLists/ScrollCamera");
        if (scrollCamerTr) {
            scrollCamerTr.localPosition = camerapos;
        
            if (scrollCamerTr.gameObject.GetComponent<SpringPosition>()) {
                // A running SpringPosition would otherwise pull the camera back from the restored
                // position.
                scrollCamerTr.gameObject.GetComponent<SpringPosition>().enabled = false;
            }
        }
    }

    public static void HideOthers(bool isHide) {
        Transform protectBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ProtectBtn");
        if (protectBtn != null) {
            // isHide is passed straight to SetActive for each of the three buttons, so true shows
            // them and false hides them.
            protectBtn.gameObject.SetActive(isHide);
        }

        Transform resBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/ResBtn");
        if (resBtn != null) {
            resBtn.gameObject.SetActive(isHide);
        }

        Transform vipBtn = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/CashShopPanel/MidPart/VIPBtn");
        if (vipBtn != null) {
            vipBtn.gameObject.SetActive(isHide);
        }

    }

    /// <summary>
    /// Joins tip fragments with four spaces and skips empty fragments; for example "" then "A"
    /// gives "A", and "A" then "B" gives "A    B".
    /// </summary>
    private static string AppendString(string str, string append)
    {
        if (!append.Equals(string.Empty))
        {
            if (!str.Equals(string.Empty))
            {
                str += "    ";
            }
            str += append;
        }
        return str;
    }

    private static void HideAllShopItems()
    {   
        if (!rootTr) {
            return;
        }

        foreach (Transform itemTr in allShopItems)
        {
            itemTr.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the price label and returns the effective Gold cost after any discount; resource
    /// top-ups also fill the Mark block with the amount they will add.
    /// </summary>
    private static int RefleshCostUI(UILabel Cost, string goodId, Transform ResMark)
    {
        // The Mark block starts hidden and is only shown for a resource top-up with a positive
        // cost.
        ResMark.gameObject.SetActive(false);
        int cost = CashShopInfo.GetPrice(goodId);
        if ( cost == 0 )
        {
            var resNum = GetResNum(goodId);
            ResMark.Find("JunFeiIcon").gameObject.SetActive(false);
            ResMark.Find("Num").gameObject.GetComponent<UILabel>().text = UtilString.FormatGreen(resNum.ToString());
            ResMark.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = CashShopInfo.GetResIcon(goodId);

            if( CashShopInfo.GetBuyResType(goodId) == 1 )
            {
                // Type 1 converts through the mineral rate; every other type uses the gas rate.
                cost = UtilMath.ConvertMineralToGold(resNum);
            }
            else
            {
                cost = UtilMath.ConvertGasToGold(resNum);
            }

            if( cost > 0 )
            {
                var salesOff = CashShopInfo.GetSaleOff(goodId);
                var now = UtilTime.GetServerDateTime();
                var saleOffStartTime = UtilTime.GetServerDateTime(CashShopInfo.GetSaleOffStartTime(goodId));
                var saleOffEndTime = UtilTime.GetServerDateTime(CashShopInfo.GetSaleOffEndTime(goodId));
                // The discount applies only with salesOff below 100 and the server time inside the
                // sale window; otherwise the full price shows.
                if(salesOff == 100 || now.CompareTo(saleOffEndTime) > 0 || now.CompareTo(saleOffStartTime) < 0)
                {
                    Cost.text = "[00FF00]" + cost.ToString() + "[-]";
                }
                else
                {
                    int fakeCost = (int)(Mathf.Ceil((float)(cost * 1.0 * salesOff / 100)));
                    // The full price is shown struck through in red, followed by the discounted
                    // price in green; for example 300 at 75 shows 225, and 225 is returned.
                    Cost.text = "[s][FF0000]" + cost + "[/s] 折后 [-][00FF00]" + fakeCost + "[-]";
                    cost = fakeCost;
                }
                
                ResMark.gameObject.SetActive(true);
            }
            else
            {
                Cost.text = "[00FF00]0[-]";
            }
            
        }
        else
        {
            var salesOff = CashShopInfo.GetSaleOff(goodId);
            // Fixed-price goods apply salesOff without checking the sale window.
            if(salesOff == 100)
            {
                Cost.text = "[00FF00]" + cost.ToString() + "[-]";
            }
            else
            {
                int fakeCost = (int)(Mathf.Ceil((float)(cost * 1.0 * salesOff / 100)));
                Cost.text = "[s][FF0000]" + cost + "[/s] 折后 [-][00FF00]" + fakeCost + "[-]";
                cost = fakeCost;
            }
            
        }
        return cost;
    }


    public static void OnResBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenResShopList();
    }

    public static void OnProtectBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenProtectShopList();
    }

    public static void OnArmyFeeBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        OpenArmyFeeShopList();
    }

    public static void OnTimeBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // Re-clicking the active time tab skips the clear, request and loading below.
        if (curTabPos == TabBtnPos.TIMES) {
            return;
        }
        // Empties the tab until the server reply merges fresh data and redraws the list through
        // UpdateGoodServerInfo.
        timeData.Clear();
		OpenTimeShopList();
		GetGoodServerInfo();
        ShowOrHideLoading(true);
    }

    public static void OnCloseBtnClicked(UIEventSender evtSender) {
        AudioManager.PlaySecondLevelBtnAudio();
        // While a payment or data request shows the loading hint, the close button is ignored.
        if (loadingTr && loadingTr.gameObject.activeInHierarchy) {
            return;
        }
        Close();
    }

    /// <summary>
    /// With fewer than 4 visible rows, dragging is turned off by clearing each row's draggable
    /// camera; with 4 or more, every visible row drags the scroll camera.
    /// </summary>
    private static void LockOrNotUI()
    {
        int activCount = 0;
        // Called after each row draw, so during the staged redraw the early rows stay locked until
        // the fourth row becomes visible.
        foreach (Transform itemTr in allShopItems) {
            if (itemTr.gameObject.activeSelf) {
                activCount++;
            }
        }

        foreach (Transform itemTr in allShopItems) {
            if (itemTr.gameObject.activeSelf) {
                itemTr.gameObject.GetComponent<UIDragCamera>().draggableCamera = (activCount < 4) ? null : scrollCamerTr.GetComponent<UIDraggableCamera>();
            }
        }
    }
}
