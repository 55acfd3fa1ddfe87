/*
 * Shows delayed level-up popups for rank, VIP and home level. Each public method compares the new
 * value with the last one saved through ClientStore as 'userId#value' text. It saves the new value
 * before it parses the old copy, so each call compares against the previous call. A popup is
 * scheduled on TimeManager only when the stored user id matches and the value rose.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExtraTipCtrl : MonoBehaviour
{
	public static void ShowExpJunGong(int Exp, int JunGong)
	{
		string localExpJunGongStr = ClientStore.GetExpJunGong();
		// An empty store leaves nothing to compare against, so the value is only recorded.
		if(localExpJunGongStr.Equals(string.Empty))
		{
			// first time
			ClientStore.SetExpJunGong(ClientStore.GetUserId()+ "#" + Exp.ToString()
			                                                  	 + "#" + JunGong.ToString());
			return;
		}
		
		// Example: if the stored text is 'u1#10#500' and the call passes (20, 800), 'u1#20#800' is
		// saved and 500 is compared with 800.
		ClientStore.SetExpJunGong(ClientStore.GetUserId() + "#" + Exp.ToString()
			                                                  	 + "#" + JunGong.ToString()); 
		string[] localExpJunGongArr = localExpJunGongStr.Split(new char[]{'#'});
		
		string tmpStr = string.Empty; 
		int tmpCivilization = 0;
		int tmpJunGong = 0;
		// If the stored text has fewer than three '#' parts or a non-numeric field, the method
		// returns without a tip.
		try
		{
			tmpStr = localExpJunGongArr[0];
			tmpCivilization = Convert.ToInt32(localExpJunGongArr[1]);
			tmpJunGong = Convert.ToInt32(localExpJunGongArr[2]);
		}
		catch(Exception msg)
		{
			return;
		}
		
		// Values saved under another user id are not compared, so switching accounts shows
		// nothing.
		if(ClientStore.GetUserId().Equals(tmpStr))
		{
			int newLevel = RankInfo.GetLevelByJungong(JunGong);
			int oldLevel = RankInfo.GetLevelByJungong(tmpJunGong);
			// The tip needs jungong to have risen across a rank level boundary and the alliance
			// guide to be finished.
			if(tmpJunGong < JunGong && oldLevel != newLevel && AllianceVanguardMgr.IsGuideFinished())
			{
				var rankRewardStatus = AllianceVanguardMgr.GetRankRewardStatus();
				List<object> args = new List<object>();
				args.Add(newLevel);

				if(newLevel != oldLevel || (newLevel == oldLevel && rankRewardStatus.CanPicked))
				{
					args.Add(true);
				}
				else
				{
					args.Add(false);
				}

				// RankTipByLevel casts args as [int level, bool flag], so the order of the Add
				// calls must match.
				TimeManager.RunAfterTime(2f, RankTipByLevel, args);
			}
		}
	}

	private static void ShowRankTipCb(object obj)
	{
		ExtraTip.DestroyRankTip();
	}
	
	private static void RankTipByLevel(object obj)
	{
		var args = (List<object>)obj;
		var level = (int)args[0];
		var isSkillEffect = (bool)args[1];
		ExtraTip.InitRankTipByLevel(ShowRankTipCb, level, isSkillEffect);
	}
	
	public static void ShowVipLevelUp(int VipLevel)
	{
		string localVipStr = ClientStore.GetVIP();
		if(localVipStr.Equals(string.Empty))
		{
			// first time
			ClientStore.SetVIP(ClientStore.GetUserId()+ "#" + VipLevel.ToString());
			return;
		}
		
		ClientStore.SetVIP(ClientStore.GetUserId()+ "#" + VipLevel.ToString());
		string[] localVipArr = localVipStr.Split(new char[]{'#'});
		
		string tmpStr = string.Empty; 
		int tmpVip = 0;
		try
		{
			tmpStr = localVipArr[0];
			tmpVip = Convert.ToInt32(localVipArr[1]);
		}
		catch(Exception msg)
		{
			return;
		}
		
		if(ClientStore.GetUserId().Equals(tmpStr))
		{
			string tmpVipStr = string.Empty;
			if(tmpVip < VipLevel )
			{
				TimeManager.RunAfterTime(3f, ShowTipLevelupTip, VipLevel);
			}
		}
	}
	
	private static void ShowTipLevelupTip(object obj)
	{
		ExtraTip.InitVipTipByLevel(VipTipCertainCb, (int)obj);
	}
	
	private static void VipTipCertainCb(object obj)
	{
		ExtraTip.DestroyVipTip();
	}
	
	public static void ShowHomeLevelUp()
	{
		int HomeLevel = CityBuildingCtrl.GetHomeLevel();
		// Levels below 1 return before anything is stored.
		if(HomeLevel < 1)
		{
			return;
		}
		string localHomeStr = ClientStore.GetHome();
		if(localHomeStr.Equals(string.Empty))
		{
			// first time
			ClientStore.SetHome(ClientStore.GetUserId()+ "#" + HomeLevel.ToString());
			return;
		}
		
		ClientStore.SetHome(ClientStore.GetUserId()+ "#" + HomeLevel.ToString());
		string[] localHomeArr = localHomeStr.Split(new char[]{'#'});
		
		string tmpStr = string.Empty; 
		int tmpHome = 0;
		try
		{
			tmpStr = localHomeArr[0];
			tmpHome = Convert.ToInt32(localHomeArr[1]);
		}
		catch(Exception msg)
		{
			return;
		}
		
		if(ClientStore.GetUserId().Equals(tmpStr))
		{
			string tmpHomeStr = string.Empty;
			if(tmpHome < HomeLevel)
			{
				TimeManager.RunAfterTime(2f, ShowHomeTipLevelupTip, HomeLevel);
			}
		}
	}
	
	private static void ShowHomeTipLevelupTip(object obj)
	{
		ExtraTip.InitHomeTipByLevel(HomeTipCertainCb, (int)obj);
	}
	
	private static void HomeTipCertainCb(object obj)
	{
		ExtraTip.DestroyHomeTip();
		// Besides closing the popup, this notifies AllianceVanguardMgr that the home tip was
		// dismissed.
		AllianceVanguardMgr.OnHomeTipsClosed();
	}
}
