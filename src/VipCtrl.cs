/*
 * Drives a VIP panel with three views (recharge goods, per-level privilege details and a VIP gift
 * shop), and the recharge and gift views share one set of six item slots. Server data arrives
 * through InitVipData, which fills static counters and the VIP level. Open either builds the panel
 * through Init or reactivates it, and Close destroys it and resets to the recharge view. Button
 * clicks change curUIState and call the matching Update*UI method, which refreshes the title,
 * hints, button labels, visibility, content and paging. Recharge goods go to third-party payment,
 * while gifts open a detail overlay whose buy button runs time, level, gold and limit checks
 * before a confirmation and a TCP RPC.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every member is static, so all state outlives the panel and at most one panel is tracked through
/// rootTr.
/// </summary>
public class VipCtrl : MonoBehaviour 
{
	public static void InitVipData(object data)
	{
		// The payload is a list whose first element is a dictionary of user fields, and only keys
		// that are present overwrite the stored values.
		List<object> info = (List<object>)data;
		Dictionary<string,object> userInfo = (Dictionary<string,object>)info[0];

        if (userInfo.ContainsKey("free_lottery_cnt"))
        {
            usedPrizeDrawCnt = UtilMath.GetJsonInt(userInfo["free_lottery_cnt"]);
        }            

        if (userInfo.ContainsKey("free_lottery_flush_time"))
        {
            prizeDrawCntUpdateTime = UtilMath.GetJsonInt(userInfo["free_lottery_flush_time"]);
        }
        
        if (userInfo.ContainsKey("free_builder_amount"))
        {
            usedBuildAmount = UtilMath.GetJsonInt(userInfo["free_builder_amount"]);
        }

        if (userInfo.ContainsKey("recharge_amount"))
        {
            rechargeAmount = UtilMath.GetJsonInt(userInfo["recharge_amount"]);
        }

        if (userInfo.ContainsKey("free_arena_fight_cnt"))
        {
            usedFightCnt = UtilMath.GetJsonInt(userInfo["free_arena_fight_cnt"]);
        }

        if (userInfo.ContainsKey("free_arena_flush_time"))
        {
            fightCntUpdateTime = UtilMath.GetJsonInt(userInfo["free_arena_flush_time"]);
        }

		// Only a payload that carries a level resets the detail selection, refreshes the main info
		// and shows the level-up tip.
		if(userInfo.ContainsKey("level")) 
		{
			vipLevel = UtilMath.GetJsonInt(userInfo["level"]);	
			selectedLevel = vipLevel;
			
			MainInfo.Refresh();

			ExtraTipCtrl.ShowVipLevelUp(vipLevel);
		}
	}

	public static void Open()
	{
		// If rootTr is still alive, the panel was only hidden, so it is reactivated and nothing is
		// rebuilt.
		MainInfo.JustActive();
		
		if(!rootTr)
		{
			Init();
		}
		else
		{
			rootTr.gameObject.SetActive(true);
		}
	}
	
	public static void Close()
	{
		Clear();
	}
	
	/// <summary>
	/// Clearing payItems is required because the slots are children of the destroyed panel. The
	/// next render sees an empty list and creates fresh slots. Clearing vipIds makes InitUIData
	/// reload the level list on the next Init.
	/// </summary>
	public static void Clear()
	{
		curUIState = VipUIState.VIP_CHARGE;
		
		UIManager.DestoryUI(rootTr);
		rootTr = null;
		
		payItems.Clear();		

		vipIds.Clear();
		goodIds.Clear();
	}

    private enum VipUIState
    {
        VIP_CHARGE = 0,
        VIP_VIEW_DETAIL = 1,
        VIP_GIFT = 2,
    }
    
	//礼包数据哟改变时调用
	public static void OnGiftDataChanged()
	{
		// Only the gift view shows gift data, so the other views need no refresh.
		if(curUIState == VipUIState.VIP_GIFT)
		{
			UpdateGiftUI();
		}
	}

	/// <summary>
	/// InitUIData must run first because UpdateCurVipInfo uses maxLevel. The transforms are looked
	/// up before UpdateChargeUI, which reads the buttons and page buttons.
	/// </summary>
	private static void Init()
	{
        InitUIData();

		rootTr = UIManager.InstantiateToParent
			("UI/Panels/VipPanel/VipPanel", 
			 "/UIRoot/Camera/Stretch/StretchPanel", 
			 "VipPanel");
		
		vipLeftTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/VipPanel/Base/Left");
		vipLogicBtn1 = vipLeftTr.Find("LogicBtn01");
		vipLogicBtn2 = vipLeftTr.Find("LogicBtn02");
		
		vipRightTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/VipPanel/Base/Right");
		vipLPageBtn = vipRightTr.Find("LeftPageBtn");
		vipRPageBtn = vipRightTr.Find("RightPageBtn");

		UpdateCurVipInfo();
		UpdateChargeUI();
	}

    private static void InitUIData()
    {
        // The level list is loaded once and kept until Clear empties it, and its length sets
        // maxLevel.
        if (vipIds.Count == 0)
        {
            vipIds = VipInfo.GetVipIds();
            maxLevel = vipIds.Count;
        }
    }
    
	private static void UpdateCurVipInfo()
	{
		if(!vipLeftTr)
		{
			return;
		}
		
		vipLeftTr.Find("VipName").GetComponent<UILabel>().text = vipLevel.ToString();
		vipLeftTr.Find("CurLevel").GetComponent<UILabel>().text = string.Format("当前等级：{0}/{1}", vipLevel, maxLevel);

		// The slider is the level over the highest level; for example 3 of 10 gives 0.3.
		vipLeftTr.Find("CurProgress").GetComponent<UISlider>().value = vipLevel / (maxLevel*1.0f);
		
		vipLeftTr.Find("PreHint").gameObject.SetActive(vipLevel < maxLevel);
		vipLeftTr.Find("FullVipHint").gameObject.SetActive(vipLevel == maxLevel);
		
		// No next level exists at the top level, so the remaining-amount hint is not filled.
		if(vipLevel == maxLevel)
		{
			return;
		}
		
		// The amount still needed is the next level's threshold minus the total recharged; for
		// example 500 − 320 shows 180.
		int rechargeNum = VipInfo.GetRechargeAmount(vipLevel+1);

		vipLeftTr.Find("PreHint/NeedNum").GetComponent<UILabel>().text = 
			(rechargeNum - rechargeAmount).ToString();
		vipLeftTr.Find("PreHint/NextLevel").GetComponent<UILabel>().text = 
			(vipLevel + 1).ToString();
	}

	private static string GetVipLevelStr(int level)
	{
		// Pads single digits to two characters: 7 becomes "07" and 12 stays "12".
		return level < 10 ? string.Format("0{0}", level) : level.ToString();
	}

	private static void UpdateBtnsLogic()
	{
		// The labels are chosen per state so that each button always leads to one of the two views
		// not shown now. The dispatchers below follow the same table.
		Dictionary<VipUIState, string> logic1Dic = new Dictionary<VipUIState, string>()
		{
			{VipUIState.VIP_CHARGE, "查看特权"},
			{VipUIState.VIP_GIFT, "继续充值"},
			{VipUIState.VIP_VIEW_DETAIL, "继续充值"}
		};

		Dictionary<VipUIState, string> logic2Dic = new Dictionary<VipUIState, string>()
		{
			{VipUIState.VIP_CHARGE, "尊贵礼包"},
			{VipUIState.VIP_GIFT, "查看特权"},
			{VipUIState.VIP_VIEW_DETAIL, "尊贵礼包"}
		};

		vipLogicBtn1.Find("Label").GetComponent<UILabel>().text = logic1Dic[curUIState];
		vipLogicBtn2.Find("Label").GetComponent<UILabel>().text = logic2Dic[curUIState];
		
		// The click handlers are keyed by each button's full scene path.
		string btn1_path = UtilUnity.GetFullPath(vipLogicBtn1);
		string btn2_path = UtilUnity.GetFullPath(vipLogicBtn2);
		
		UIEventManager.RegisterClickEvent(btn1_path, DispatchBtnLogic1);
		UIEventManager.RegisterClickEvent(btn2_path, DispatchBtnLogic2);
	}
	
	private static void DispatchBtnLogic1(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		
		switch(curUIState)
		{
			case VipUIState.VIP_CHARGE:
				curUIState = VipUIState.VIP_VIEW_DETAIL;
				// Entering the detail view starts the selection at the player's own level.
				selectedLevel = vipLevel;
				UpdateViewDetailUI();
				break;
				
			case VipUIState.VIP_GIFT:
			case VipUIState.VIP_VIEW_DETAIL:
				curUIState = VipUIState.VIP_CHARGE;
				UpdateChargeUI();
				break;
		}
	}
	
	private static void DispatchBtnLogic2(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		
		switch(curUIState)
		{
			case VipUIState.VIP_CHARGE:
			case VipUIState.VIP_VIEW_DETAIL:
				curUIState = VipUIState.VIP_GIFT;
				// The gift view always opens on its first page.
				giftPage = 0;
				UpdateGiftUI();
				break;
				
			case VipUIState.VIP_GIFT:
				curUIState = VipUIState.VIP_VIEW_DETAIL;
				selectedLevel = vipLevel;
				UpdateViewDetailUI();
				break;
		}
	}

	private static void UpdateChargeUI()
	{
		UpdateRightTitle();
		UpdateBottomHint();
		UpdateBtnsLogic();
		ShowChargeOrDetail();
	
		goodIds = GoodsInfo.GetGoodIds();
		
		// The six slots are created only on the first render of either the recharge or the gift
		// view, and later renders reuse payItems by index.
		bool createParent = payItems.Count <= 0;
		
		// The loop reads goodIds[0] to goodIds[5], so GoodsInfo must return at least six ids.
		for(int i=0; i<6; i++)
		{
			Transform itemTr = null;
			if(createParent)
			{
				itemTr = UIManager.InstantiateToParent
					("UI/Panels/VipPanel/VipPayItem", 
					 "/UIRoot/Camera/Stretch/StretchPanel/VipPanel/Base/Right/PayParent", 
					 goodIds[i]);
				// % and * bind left to right, so the layout is a 3-column grid: for i = 4, x =
				// 1*110+44 = 154 and y = -140*1 = -140.
				itemTr.localPosition = new Vector3(i % 3*110 + 44, -140*(i/3), 0);
				
				payItems.Add(itemTr);
			}
			else
			{
				itemTr = payItems[i];
			}
		
			// Renaming happens before UpdateOnePayItem because that method reads the id from the
			// name and registers the click by the renamed path.
			itemTr.name = goodIds[i];
			
			itemTr.gameObject.SetActive(true);
			
			UpdateOnePayItem(itemTr);
		}
		
		UpdateLPageBtnLogic();
	}

	private static void UpdateOnePayItem(Transform itemTr)
	{
		itemTr.Find("CostNum").GetComponent<UILabel>().text = 
			string.Format("{0:F}", GoodsInfo.GetPrice(itemTr.name)/100.0f);
		itemTr.Find("FeeIcon").GetComponent<UISprite>().spriteName = 
			GoodsInfo.GetGoodIconName(itemTr.name);
		itemTr.Find("CostIcon").GetComponent<UISprite>().spriteName = "rmb";
		
		string path = UtilUnity.GetFullPath(itemTr);
		// The good id is passed as the click argument that BuyRmbGood receives.
		UIEventManager.RegisterClickEvent(path, BuyRmbGood, itemTr.name);
	}
	
	private static void BuyRmbGood(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		
		string goodId = (string)args;
		// This one id gets a literal display name instead of the lookup.
		string goodName = goodId == "a007" ? "月卡" : GoodsInfo.GetGoodName(goodId);
		
		AlertDialog.ShowDialog
			(OnBuyRmbGood, 
			 args, 
			 "提示", 
			 string.Format("确定购买{0}?", UtilString.FormatRed(goodName)),	
			 new string[]{"确定", "取消"}, 
			 AlertDialog.Style.Pay);
	}
	
	private static void OnBuyRmbGood(bool isSure, object args)
	{
		string goodId = (string)args;
		
		if(isSure)
		{
			// After confirming, the platform payment starts with an empty second argument and the
			// loading overlay is shown. Cancelling does nothing.
			ThirdPlatformPay.CallPay(goodId, string.Empty);
			ShowLoading(true);
			
			UtilLog.LogNormal("获取支付单号, goodId:\t" + goodId + "\t goodName:\t" + GoodsInfo.GetGoodName(goodId));
		}
	}

	public static void ShowLoading(bool show)
	{
		// ShowLoading is public, so it may be called while the panel is closed, and then nothing
		// happens.
		if(!rootTr)
		{
			return;
		}
		
		rootTr.Find("Base/Center/Loading").gameObject.SetActive(show);
	}

	/// <summary>
	/// The page buttons are hidden rather than disabled when paging is not possible, and the
	/// recharge view always hides both.
	/// </summary>
	private static void UpdateLPageBtnLogic()
	{
		vipLPageBtn.gameObject.SetActive(CanLeftPage());
		vipRPageBtn.gameObject.SetActive(CanRightPage());
		
		string l_path = UtilUnity.GetFullPath(vipLPageBtn);
		string r_path = UtilUnity.GetFullPath(vipRPageBtn);
		
		UIEventManager.RegisterClickEvent(l_path, PageLeft);
		UIEventManager.RegisterClickEvent(r_path, PageRight);
	}
	
	private static bool CanLeftPage()
	{
		if(curUIState == VipUIState.VIP_CHARGE)
		{
			return false;
		}
		
		if(curUIState == VipUIState.VIP_VIEW_DETAIL)
		{
			// Detail levels run from 0 to maxLevel, so left paging stops at 0.
			return Mathf.Abs(selectedLevel) > 0;
		}
		
		if(curUIState == VipUIState.VIP_GIFT)
		{
			return Mathf.Abs(giftPage) > 0;
		}
		
		return false;
	}
	
	private static bool CanRightPage()
	{
		if(curUIState == VipUIState.VIP_CHARGE)
		{
			return false;
		}
		
		if(curUIState == VipUIState.VIP_VIEW_DETAIL)
		{
            // Right paging stops once the selection reaches maxLevel.
            return Mathf.Abs(selectedLevel) < maxLevel;
		}
		
		if(curUIState == VipUIState.VIP_GIFT)
		{
			// Right paging stops on the last page; for example, with 13 gifts there are 3 pages
			// and page 2 hides the button.
			return Mathf.Abs(giftPage) < (GetGiftPageNum() - 1);
		}
		
		return false;
	}
	
	private static int GetGiftPageNum()
	{
		// This is ceiling division by six slots: 12 gifts give 2 pages and 13 give 3.
		return vipData.Count % 6 == 0 ? vipData.Count / 6 : vipData.Count / 6 + 1; 
	}
	
	private static void PageLeft(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		
		switch(curUIState)
		{
			case VipUIState.VIP_CHARGE:
				break;
				
			case VipUIState.VIP_GIFT:
				// Decrementing before the modulo keeps the page in range: with 12 gifts there
				// are 2 pages, so page 1 goes to 0. C# % keeps the sign, so a negative result
				// would stay negative; readers always take Mathf.Abs.
				giftPage = --giftPage % GetGiftPageNum();
				UpdateGiftUI();
				break;
				
			case VipUIState.VIP_VIEW_DETAIL:
                // The modulus maxLevel + 1 matches the 0 to maxLevel range of the selection.
                selectedLevel = --selectedLevel % (maxLevel + 1);
				UpdateViewDetailUI();
				break;
		}
	}
	
	private static void PageRight(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		
		switch(curUIState)
		{
			case VipUIState.VIP_CHARGE:
				break;
				
			case VipUIState.VIP_GIFT:
				// The button is hidden on the last page, but the modulus still wraps to page 0;
				// for example, with 3 pages, page 2 + 1 gives 0.
				giftPage = ++giftPage % GetGiftPageNum();
				UpdateGiftUI();
				break;
				
			case VipUIState.VIP_VIEW_DETAIL:
			    // With maxLevel 10, level 10 + 1 gives 11 % 11 = 0.
			    selectedLevel = ++selectedLevel % (maxLevel + 1);
				UpdateViewDetailUI();
				break;
		}
	}
	
	private static void UpdateBottomHint()
	{
		// Mark01 shows only in the recharge view and Mark02 only in the gift view, so the detail
		// view shows neither.
		rootTr.Find("Base/Center/Mark01").gameObject.SetActive(curUIState == VipUIState.VIP_CHARGE);
		rootTr.Find("Base/Center/Mark02").gameObject.SetActive(curUIState == VipUIState.VIP_GIFT);
	}
	
	private static void UpdateRightTitle()
	{
		if(!vipRightTr)
		{
			return;
		}
		
		string title = string.Empty;
		
		switch(curUIState)
		{
			case VipUIState.VIP_CHARGE:
				title = "充值军费";
				break;
				
			case VipUIState.VIP_GIFT:
				title = "尊享礼包";
				break;
				
			case VipUIState.VIP_VIEW_DETAIL:
                // The detail title puts the selected level number before a full-width space and
                // the privilege text.
                title = Mathf.Abs(selectedLevel) + "　独享特权";
				break;
		}

		vipRightTr.Find("Title/Mark1").GetComponent<UILabel>().text = title;
	}

	private static void UpdateGiftUI()
	{
		UpdateRightTitle();
		UpdateBottomHint();
		UpdateBtnsLogic();
		ShowChargeOrDetail();
		
		// The gift list is fetched again on every render, so a page or data change sees the
		// current list.
		vipData = CashShop.GetVipData();
		
		bool createParent = payItems.Count <= 0;
		
		for(int i=0; i<6; i++)
		{
			Transform itemTr = null;
			// Readers use the absolute page because PageLeft can leave a negative value.
			int tmpPage = Mathf.Abs(giftPage);
			
			if(createParent)
			{
				itemTr = UIManager.InstantiateToParent
					("UI/Panels/VipPanel/VipPayItem", 
					 "/UIRoot/Camera/Stretch/StretchPanel/VipPanel/Base/Right/PayParent", 
					 vipData[i+tmpPage*6]);
				itemTr.localPosition = new Vector3(i % 3*110 + 44, -140*(i/3), 0);
				
				payItems.Add(itemTr);
			}
			else
			{
				itemTr = payItems[i];
			}
			
			// On the last page, slots past the end of the list are hidden; for example, with 8
			// gifts, page 1 shows slots 0 and 1 only.
			if(i+tmpPage*6 < vipData.Count)
			{
				itemTr.name = vipData[i+tmpPage*6];
			
				itemTr.gameObject.SetActive(true);
			
				UpdateOneGiftItem(itemTr);
			}
			else
			{
				itemTr.gameObject.SetActive(false);
			}
		}
		
		UpdateLPageBtnLogic();
	}

	private static void UpdateOneGiftItem(Transform itemTr)
	{
		itemTr.Find("CostNum").GetComponent<UILabel>().text = 
			string.Format("{0}", CashShopInfo.GetPrice(itemTr.name));
		itemTr.Find("FeeIcon").GetComponent<UISprite>().spriteName = 
			CashShopInfo.GetGoodIcon(itemTr.name);
		// Gift prices are shown as plain numbers with a different currency icon from the recharge
		// goods.
		itemTr.Find("CostIcon").GetComponent<UISprite>().spriteName = 
			"junfei";
	
		
		string path = UtilUnity.GetFullPath(itemTr);
		UIEventManager.RegisterClickEvent(path, ViewGiftDetail, itemTr.name);
	}
	
	private static void ViewGiftDetail(object args)
	{
		// The quality value read from the weapon table must be one of "1" to "5", or the lookup
		// below throws KeyNotFoundException.
		Dictionary<string, string> qualityDic = new Dictionary<string, string>()
	    {
	        {"1", "p0006"},
			{"2", "p0007"},
			{"3", "p0008"},
			{"4", "p0009"},
			{"5", "p0010"}
	    };
	    
	    ShowGiftDetail(true);
		
		string giftId = (string)args;
		
		rootTr.Find("GiftDetail/Title/Mark1").GetComponent<UILabel>().text = 
			CashShopInfo.GetGoodName(giftId).Replace("VIP", string.Empty);
		
		List<object> prizeIdList = (List<object>)CashShopInfo.GetRewardIdList(giftId);
		// The reward id is unboxed as long before narrowing, so the list must hold boxed long
		// values.
		List<object> threeInfoList = LoginRewardDataInfo.GetRewardWeapons((int)((long)prizeIdList[0]));
		List<object> twoInfo = LoginRewardDataInfo.GetRewardPicture((int)((long)prizeIdList[0]));
		
		for(int i=0; i<4; i++)
		{
			Transform itemTr = rootTr.Find("GiftDetail/Prize/VipGiftItem" + i);
			
			itemTr.gameObject.SetActive(true);
			
			// Both reward lists are flat id/count pairs. Weapons fill the slots first, then
			// pictures, and four slots cap the total. For example, 2 weapon pairs and 2 picture
			// pairs fill slots 0–1 and 2–3. Pictures then use twoInfoId 0 and 1.
			if(i < threeInfoList.Count/2)
			{
				// Weapon table rows are keyed by the reward id with the suffix "_01".
				string threeId = string.Format("{0}_01", threeInfoList[2*i]);
				int threeNum = (int)threeInfoList[2*i+1];
				
				itemTr.Find("GiftIcon").GetComponent<UISprite>().spriteName = 
					(string)DataManager.GetTable<TableWeapon>().GetCell<object>(threeId, "iconName");
				itemTr.Find("Num").GetComponent<UILabel>().text = 
					string.Format("x{0}", threeNum);
				itemTr.Find("Name").GetComponent<UILabel>().text = 
					(string)DataManager.GetTable<TableWeapon>().GetCell<object>(threeId, "desc");
			
				string threeColor = (string)DataManager.GetTable<TableWeapon>().GetCell<object>(threeId, "quanlity");
				itemTr.Find("Quality").GetComponent<UISprite>().spriteName = qualityDic[threeColor];
				itemTr.Find("Quality").gameObject.SetActive(true);
			}
            else if (i < (threeInfoList.Count+twoInfo.Count)/2)
			{
				int twoInfoId = i - threeInfoList.Count/2;	
				string twoId = (string)twoInfo[2*twoInfoId];
				int twoNum = (int)twoInfo[2*twoInfoId+1];
				
				itemTr.Find("GiftIcon").GetComponent<UISprite>().spriteName = 
					(string)DataManager.GetTable<TablePicture>().GetCell<object>(twoId, "iconName");
				itemTr.Find("Num").GetComponent<UILabel>().text = 
					string.Format("x{0}", twoNum);
				itemTr.Find("Name").GetComponent<UILabel>().text = 
					(string)DataManager.GetTable<TablePicture>().GetCell<object>(twoId, "desc");
				
				// Picture rewards have no quality frame, so the frame left over from a weapon in
				// the same slot is hidden.
				itemTr.Find("Quality").gameObject.SetActive(false);
			}
			else
			{
				itemTr.gameObject.SetActive(false);
			}
		}
		
		UpdateBuyGiftBtn(giftId);
	}
	
	private static void UpdateBuyGiftBtn(string giftId)
	{
		if(!rootTr)
		{
			return;
		}
		
		string btnPath = UtilUnity.GetFullPath(rootTr.Find("GiftDetail/BuyBtn"));
		// The buy button is registered again each time it is shown, with the gift currently on
		// display.
		UIEventManager.RegisterClickEvent(btnPath, BuyVipGift, giftId);
	}
	
	private static void BuyVipGift(object args)
	{
		string giftId = (string)args;
		
		// The checks run in a fixed order: display window, sale window, VIP level, gold, then
		// purchase limits. The first check that fails shows its tip and stops the purchase.
		DateTime serverdt = UtilTime.GetServerDateTime();
		DateTime showStartdt = UtilTime.GetServerDateTime(CashShopInfo.GetShowStartTime(giftId));
		DateTime showEnddt = UtilTime.GetServerDateTime(CashShopInfo.GetShowEndTime(giftId));
		// CompareTo greater than zero means the server time is later than the end of the display
		// window.
		if(serverdt.CompareTo(showEnddt)>0)
		{
			TinyTip.Instance().SetTip("活动已结束!");
			return;
		}
		else if(serverdt.CompareTo(showStartdt)<0)
		{
			TinyTip.Instance().SetTip("活动未开始!");
			return;
		}
		
		if(serverdt.CompareTo(UtilTime.GetServerDateTime(CashShopInfo.GetStartTime(giftId)))<0 || 
			serverdt.CompareTo(UtilTime.GetServerDateTime(CashShopInfo.GetEndTime(giftId)))>0)
		{
			TinyTip.Instance().SetTip("当前时间不能购买!");
			return;
		}
				
		int levelLimit = CashShopInfo.GetVipLevelLimit(giftId);
		if(vipLevel<levelLimit)
		{
			TinyTip.Instance().SetTip("需要VIP[FF0000]"+levelLimit+"[-]级!");
			return;
		}
		
		int price = CashShopInfo.GetPrice(giftId);
		if(UserData.Instance.Gold < price)
		{
			AlertDialog.ShowDialog(GoToCashShop, null, 
									"军费不足!", "", new string[]{"去充值", "取消"}, AlertDialog.Style.Welcome);
			return;
		}
		
		int limitType = CashShopInfo.GetLimitType(giftId);
		int userLimit = CashShopInfo.GetUserLimit(giftId);
		int userLimitMax = CashShopInfo.GetMaxUserLimit(giftId);
		int serverLimit = CashShopInfo.GetServerLimit(giftId);
		int serverLimitMax = CashShopInfo.GetMaxServerLimit(giftId);
		// Type 3 checks both the per-user and the server-wide caps, type 2 only the server cap and
		// type 1 only the user cap. Any other type skips both caps.
		if(limitType == 3)
		{
			if(userLimit>=userLimitMax)
			{
				TinyTip.Instance().SetTip("已达购买上限!");
				return;
			}
			if(serverLimit>=serverLimitMax)
			{
				TinyTip.Instance().SetTip("已售完!");	
				return;
			}
		}
		else if(limitType == 2)
		{
			if(serverLimit>=serverLimitMax)
			{
				TinyTip.Instance().SetTip("已售完!");	
				return;
			}
		}
		else if(limitType == 1)
		{
			if(userLimit>=userLimitMax)
			{
				TinyTip.Instance().SetTip("已达购买上限!");
				return;
			}
		}
		
		string goodName = CashShopInfo.GetGoodName(giftId);
		// The list order (id, price as a string, name) is the contract that OnBuyVipGift and OnBuy
		// index into.
		OnBuyVipGift(new System.Collections.ArrayList(){giftId, price.ToString(), goodName});
	}
	
	private static void GoToCashShop(bool isSure, object args)
	{
		if(!isSure)
		{
			return;
		}
		AudioManager.PlaySecondLevelBtnAudio();
		// Clear resets the state to the recharge view and destroys the panel, so Open rebuilds it
		// through Init and the player lands on the recharge goods.
		Clear();
		Open();
	}
	
	private static void OnBuyVipGift(object args)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		
		System.Collections.ArrayList infos = (System.Collections.ArrayList)args;
		string giftId = (string)infos[0];
		string costNum = (string)infos[1];
		string name = (string)infos[2];
		AlertDialog.ShowDialog
			(OnBuy, 
			 args, 
			 "提示", 
			 string.Format("确定购买花费{1}军费购买{0}?", UtilString.FormatRed(name), UtilString.FormatRed(costNum)),	
			 new string[]{"确定", "取消"}, 
			 AlertDialog.Style.Pay);
	}
	
	private static void OnBuy(bool isSure, object args)
	{
		System.Collections.ArrayList infos = (System.Collections.ArrayList)args;
		string giftId = (string)infos[0];
		string name = (string)infos[2];
		
		if(isSure)
		{
			BuyGood(giftId);
		}
	}
	
	private static void BuyGood(string goodId)
	{
		// The server request carries the good id and a quantity of 1.
		List<object> args = new List<object>()
		{
			goodId,
			1
		};
		
		TcpRpc.Call((int)RPCMysticShopHandlerReqListType.RPCMysticShopHandlerReqListType_ShopBuy, args);
	}
	
	private static void ShowGiftDetail(bool show)
	{
		// The detail overlay and the base panel are never visible at the same time.
		rootTr.Find("GiftDetail").gameObject.SetActive(show);
		rootTr.Find("Base").gameObject.SetActive(!show);
	}

	private static void UpdateViewDetailUI()
	{
		UpdateRightTitle();
		UpdateBottomHint();
		UpdateBtnsLogic();
		ShowChargeOrDetail();
		UpdateCurDetail();
		UpdateLPageBtnLogic();
	}
	
	private static void UpdateCurDetail()
	{
		if(!vipRightTr)
		{
			return;
		}
		
		// The absolute value is used because PageLeft can leave the selection negative.
		int selLevel = Mathf.Abs(selectedLevel);
		
		vipRightTr.Find("VipDetail/SpeedCreate/Num").GetComponent<UILabel>().text = 
			VipInfo.GetFreeBuildTime(selLevel).ToString();
		vipRightTr.Find("VipDetail/PopLimit/Num").GetComponent<UILabel>().text = 
			(100 * VipInfo.GetFreePopulationPercent(selLevel)).ToString();
		vipRightTr.Find("VipDetail/DrawTime/Num").GetComponent<UILabel>().text = 
			VipInfo.GetFreeLotteryCnt(selLevel).ToString();
		vipRightTr.Find("VipDetail/ChanTime/Num").GetComponent<UILabel>().text = 
			VipInfo.GetFreeArenaFightCnt(selLevel).ToString();	
		vipRightTr.Find("VipDetail/FreeArmy/Num").GetComponent<UILabel>().text = 
			VipInfo.GetFreeTrainTime(selLevel).ToString();
		vipRightTr.Find("VipDetail/BuildList/Num").GetComponent<UILabel>().text = 
			VipInfo.GetFreeBuilderAmount(selLevel).ToString();
	}
	
	private static void ShowChargeOrDetail()
	{
		if(!vipRightTr)
		{
			return;
		}
		
		// Only the detail view shows VipDetail, and the other two views share PayParent with its
		// six slots.
		vipRightTr.Find("VipDetail").gameObject.SetActive(curUIState == VipUIState.VIP_VIEW_DETAIL);
		vipRightTr.Find("PayParent").gameObject.SetActive(curUIState != VipUIState.VIP_VIEW_DETAIL);
	}
	
	#region 事件回调
	
	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		// Close destroys the panel rather than hiding it, so the next Open rebuilds it.
		Close();
	}

	public static void OnGiftDetailCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		// Only the overlay closes; the base panel comes back in whatever view it was in.
		ShowGiftDetail(false);
	}
	#endregion
	
	#region 配置数据

	private static int usedPrizeDrawCnt = 0;//免费次数
	private static int prizeDrawCntUpdateTime = 0;//免费刷新时间
	private static int usedBuildAmount = 0;//vip免费创造数量
	private static int rechargeAmount = 0;//充值总金额
	private static int usedFightCnt = 0;//免费已用
	private static int fightCntUpdateTime = 0;//免费刷新时间

	public static int vipLevel = 0;//vip等级
	
	private static int maxLevel = 0;//最大vip等级
	private static int selectedLevel = 0;//选中vip等级
	
	/// <summary>
	/// This value can go negative through PageLeft, and readers take its absolute value.
	/// </summary>
	private static int giftPage = 0;//当前礼包页
	private static List<int> vipIds = new List<int>();//当前vip_id

	private static VipUIState curUIState = VipUIState.VIP_CHARGE;//当前UI状态
	
	private static int schId = -1;
	private static List<string> goodIds = new List<string>();
	/// <summary>
	/// The six slot transforms are shared by the recharge and gift views and are valid only while
	/// rootTr lives.
	/// </summary>
	private static List<Transform> payItems = new List<Transform>();
	/// <summary>
	/// This list holds the gift ids from the last gift render, and it is used for slot contents and
	/// the page count.
	/// </summary>
	private static List<string> vipData = new List<string>();
	
	private static Transform rootTr = null;//根结点

	private static Transform vipLeftTr = null;//左侧界面
	private static Transform vipLogicBtn1 = null;//逻辑按钮1
	private static Transform vipLogicBtn2 = null;//逻辑按钮2
	
	private static Transform vipRightTr= null;//右侧界面
	private static Transform vipLPageBtn = null;//左侧翻页按钮
	private static Transform vipRPageBtn = null;//右侧翻页按钮
	#endregion
}
