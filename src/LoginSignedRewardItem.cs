/*
 * Shows one day's sign-in reward cell and sends the sign, re-sign and reward-claim requests for
 * it. setValue stores the reward data and then sets IsSigned, whose setter toggles the Checked
 * child and redraws the cell through setIconName, so iconInfo has to be stored before IsSigned is
 * assigned. A click signs only the cell whose day equals the controller's signed count plus one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

public class LoginSignedRewardItem : MonoBehaviour
{
	public int signCnt;
	public int rewardId;
	private bool _isSigned;
	
	private List<object> iconInfo;
	private int day;

	/// <summary>
	/// Setting this redraws the cell from iconInfo, so iconInfo must already be set; a null list
	/// fails when it is indexed.
	/// </summary>
	public bool IsSigned
	{
		get { return _isSigned; }
		set
		{
			_isSigned = value;
			transform.FindChild("Checked").gameObject.SetActive(_isSigned);
			setIconName(iconInfo);
		}
	}

	public void setValue(int signCnt, int rewardId, bool isSigned, List<object> iconInfo, int day)
	{
		this.iconInfo = iconInfo;
		this.signCnt = signCnt;
		this.rewardId = rewardId;
		this.day = day;
		// Lets a drag on this cell scroll the shared list camera.
		this.transform.GetComponent<UIDragCamera>().draggableCamera = LoginSignedReward.GetListCamera();
		IsSigned = isSigned;
	}

	/// <summary>
	/// Reads value as [type, reward id, sprite name, value...], and soldier rewards also need [4].
	/// Element [0] must be a boxed int for the unboxing cast. The id read from [1] replaces the
	/// rewardId given to setValue, so GetSignRewardC2S sends this one.
	/// </summary>
	public void setIconName(List<object> value)
	{
		UISprite icon = transform.GetComponent<UISprite>();
		GameObject cdTime = transform.FindChild("CDTime").gameObject;
		cdTime.SetActive(false);
		UILabel nameLabel = transform.FindChild("Info").GetComponent<UILabel>();
		UILabel levelLabel = transform.FindChild("Level").GetComponent<UILabel>();
		levelLabel.gameObject.SetActive(false);
		
		LoginReward.RewardType type = (LoginReward.RewardType)(int)value[0];
		this.rewardId = Convert.ToInt32(value[1]);
		
		string iconName = (string)value[2];
		string valueString = string.Empty;
		// A type that matches none of the branches below keeps an empty value label but still gets
		// its sprite and day.
		if (type == LoginReward.RewardType.Resource || type == LoginReward.RewardType.Percent)
		{
			double val = Convert.ToDouble(value[3]);
			icon.enabled = true;
			cdTime.SetActive(false);
			valueString = LoginReward.getRewardResourceValue(val);
		}
		else if (type == LoginReward.RewardType.Soldier)
		{
			int level = Convert.ToInt32(value[3]);
			int amount = Convert.ToInt32(value[4]);
			valueString = "x" + amount;
			levelLabel.gameObject.SetActive(true);
			levelLabel.text = UtilString.GetLevelString(level);
		}
		else if (type == LoginReward.RewardType.Weanpon)
		{
			LoginRewardItem.ChangeAtlas("Atlas/_IconAtlas02.prefab", icon);
			int amount = Convert.ToInt32(value[3]);
			valueString = "x" + amount;
		}
		else if (type == LoginReward.RewardType.Picture)
		{
			LoginRewardItem.ChangeAtlas("Atlas/_IconAtlas02.prefab", icon);
			int pictureId = Convert.ToInt32(value[3]);
			valueString = "x" + pictureId;
		}
		else if(type == LoginReward.RewardType.CdTime)
		{ 
			double valcdTime = Convert.ToDouble(value[3]);
			icon.enabled = false;
			cdTime.SetActive(true);
			// CdTime hides the sprite and shows the CDTime child instead, and the value is
			// truncated to a whole number before formatting.
			valueString = UtilMath.FormatColourCdTime((int)valcdTime, "[00ff00]");
		}
		else if(type == LoginReward.RewardType.ArenaTimes)
		{
			int times = Convert.ToInt32(value[3]);
			valueString = "x" + times;
		}
		else if(type == LoginReward.RewardType.YuanBingTimes)
		{
			int times = Convert.ToInt32(value[3]);
			valueString = "x" + times;
		}
		else if(type == LoginReward.RewardType.BuilderAmount)
		{
			int count = Convert.ToInt32(value[3]);
			valueString = "x" + count;
		}

		icon.spriteName = iconName;
		nameLabel.text = valueString;
		transform.FindChild("Day").GetComponent<UILabel>().text = day+"";
	}

	public void ShowFlag()
	{
		transform.FindChild("Flag").gameObject.SetActive(true);
	}

	public void HideDouble()
	{
		transform.FindChild("Double").gameObject.SetActive(false);
	}

	public void ShowDouble(int minVip)
	{
		transform.FindChild("Double").gameObject.SetActive(true);
		// For example, minVip 3 gives a label that starts with v3 and ends with the fixed suffix.
		transform.FindChild("Double").FindChild("Label").GetComponent<UILabel>().text = "v" + minVip + "双倍";
	}

	private void OnClick()
	{
		if (!IsSigned)
		{
			// This local day is today's day of the month and is used only for the once-per-day
			// check, while this.day is the cell's slot.
			int day = UtilMath.GetNowDateTime().Day;
			// 今天 但是没有签到 可以签
			if (this.day == LoginSignedRewardCtr.Instance.signedCount + 1)
			{
				// Only the next unsigned slot can be signed, and only while today's status is
				// still false. Clicking an earlier slot matches neither branch and does nothing.
				if (!LoginSignedRewardCtr.GetOneDayStatus(day))
				{
					SignC2S();
				}
				else
				{
					TinyTip.Instance().SetTip("每天只能签一次！");
				}
			}
			else if (this.day > LoginSignedRewardCtr.Instance.signedCount + 1)
			{
				TinyTip.Instance().SetTip("每天只能签一次！");
			}
		}
	}
	
	/// <summary>
	/// Sends a re-sign request only when isOk is true.
	/// </summary>
	public void BuySigned(bool isOk, object obj)
	{
		if (isOk)
		{
			GetResignC2S();
		}
	}

	public void GetResignC2S()
	{
		// The re-sign request carries signCnt as its only argument, while SignC2S sends an empty
		// list.
		var param = new List<object>(){ signCnt };
		TcpRpc.Call((int)eTcpMsgType._MsgType_CS_LOGIN_GET_RESIGN, param);
	}
	
	public void SignC2S()
	{
		var param = new List<object>();
		TcpRpc.Call((int)eTcpMsgType._MsgType_CS_LOGIN_GET_SIGN, param);
	}

	public void GetSignRewardC2S()
	{
		var param = new List<object>(){ rewardId };
		TcpRpc.Call((int)eTcpMsgType._MsgType_Cs_LOGIN_GET_SIGNREWARD, param);
	}
}
