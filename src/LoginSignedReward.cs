/*
 * Static controller for the daily sign-in panel, with all its state held in two static fields.
 * `signedRewardTr` is the panel root: `Active` sets it, `Clear` destroys the panel and nulls it,
 * and most handlers skip their work when it is missing. `AnalyzeSignedRewardS2CData` reads today's
 * sign status from the activity bean, drives the `NewCount` badge and asks
 * `LoginSignedRewardCtr.Instance` to rebuild the grid. The ChouJiang overlay works as a three-card
 * pick. A tap sends RPC 1056 and stores the tapped card's path in `clickname`. The reply handler
 * then fills the tapped card with the earned reward and the other two with greyed random rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginSignedReward : MonoBehaviour
{
    /// <summary>
    /// Root of the panel hierarchy under the stretch panel; compared with null or tested as a Unity
    /// object before the panel's children are touched.
    /// </summary>
    public static Transform signedRewardTr;
    private static int _newCount;
    /// <summary>
    /// Full hierarchy path of the card last tapped, written when the reward request is sent and
    /// read when the reply arrives; any path other than reward1 or reward2 falls into the reward3
    /// branch.
    /// </summary>
    private static string clickname = string.Empty;

    /// <summary>
    /// Setting this also pushes the value to LoginActivity under the DailySign activity, so the
    /// activity badge follows it; `AnalyzeSignedRewardS2CData` only ever sets 0 or 1.
    /// </summary>
    public static int NewCount
    {
        get
        {
            return _newCount;
        }
        set
        {
            _newCount = value;
            LoginActivity.SetNewCountByActivityID(LoginActivity.ActivityID.DailySign, _newCount);
        }
    }

    /// <summary>
    /// Shows the panel only when `IsCanOpen` passes, that is, when a bean exists under the sign-in
    /// key and reports itself open.
    /// </summary>
    public static void Open()
    {
        if (IsCanOpen())
        {
            Active(true);
        }
    }

    /// <summary>
    /// Reuses the cached transform when present. Otherwise it looks the panel up at its fixed path
    /// and, if that fails, creates it from the prefab. The title is rewritten every time the panel
    /// is shown.
    /// </summary>
    public static void Active(bool active)
    {
        if (signedRewardTr != null)
        {
            signedRewardTr.gameObject.SetActive(active);
            LoginSignedReward.SetSignedPanelTitle();
        }
        else
        {
            signedRewardTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward");
            if (signedRewardTr == null)
            {
                // Child name and parent path are split from the same fixed path so `GetOrCreateUI`
                // places the new panel under the stretch panel; the prefab path is derived from
                // that child name.
                string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward");
                signedRewardTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward"), childName, LoginReward.GetLoginRewardPrefabPath(childName));
            }
            if (signedRewardTr)
            {
                // A freshly found or created panel has its local scale reset to one before it is
                // shown.
                signedRewardTr.localScale = new Vector3(1, 1, 1);
                signedRewardTr.gameObject.SetActive(active);
                LoginSignedReward.SetSignedPanelTitle();

            }
            else
            {
                UtilLog.LogError("can't find LoginReward panel!");
            }
        }
    }

    /// <summary>
    /// Only the null check uses `rwData`; the status comes from the activity bean through
    /// `GetOneDayStatus` for today's day of month. On the 14th, for example, `sign_day["14"]`
    /// greater than zero sets `NewCount` to 0, otherwise to 1.
    /// </summary>
    public static void AnalyzeSignedRewardS2CData(Dictionary<string, object> rwData)
    {
        if (rwData != null)
        {
            DateTime dts = UtilMath.GetNowDateTime();
            int day = dts.Day;
            bool isSigned = LoginSignedRewardCtr.GetOneDayStatus(day);
            if (isSigned == true)
            {
                NewCount = 0;
            }
            else
            {
                NewCount = 1;
            }
            // Only runs when the panel exists and today is signed. The success dialog is skipped
            // while the ChouJiang overlay is visible, but the grid is rebuilt in both cases.
            if (signedRewardTr&&isSigned==true)
            {
                if (!signedRewardTr.Find("ChouJiang").gameObject.activeInHierarchy)
                {
                     AlertDialog.ShowDialog(null, null, "提示", "恭喜你，今天签到成功！", new string[] { "确定" }, AlertDialog.Style.Welcome);
                }
                LoginSignedRewardCtr.Instance.InitUIData();
            }
        }

    }

    public static void SetSignedPanelTitle()
    {
        if (signedRewardTr)
        {
            signedRewardTr.FindChild("Title").GetComponent<UILabel>().text = "签到奖励";
        }
    }

    public static void SetSignedCount(int count)
    {
        if (signedRewardTr)
        {
            // Builds NGUI colour-tagged text in which each [rrggbb]…[-] pair colours its span; a
            // count of 5 puts "5" in the green span between the two red ones.
            signedRewardTr.FindChild("CountLabel").GetComponent<UILabel>().text = "[ff0000]本月已累计签到[-][00ff00]"+count+"[-][ff0000]天[-]";
        }
    }
    /// <summary>
    /// 是否开启
    /// </summary>
    public static bool IsCanOpen()
    {
        // Returns false when no bean is registered under the sign-in key; otherwise the bean's own
        // `isCanOpen` decides.
        if (GetSignedRewardBean() == null)
        {
            return false;
        }

        return GetSignedRewardBean().isCanOpen();
    }

    private static LoginActivityBean GetSignedRewardBean()
    {
        // The integer key is turned into the dictionary's string key by prefixing an empty string,
        // so the lookup is for "2".
        if (LoginActivity.activityBeans.ContainsKey(string.Empty + getSignedRewardKey()))
        {
            return LoginActivity.activityBeans[string.Empty + getSignedRewardKey()];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Key of the sign-in activity bean; every caller in both files appends or prefixes an empty
    /// string to use it as a string key.
    /// </summary>
    public static int getSignedRewardKey()
    {
        return 2;
    }

    /// <summary>
    /// Closing destroys the panel rather than hiding it, so the next `Active` call looks it up or
    /// creates it again from the prefab.
    /// </summary>
    public static void OnCloseClick(UIEventSender sender)
    {

        Clear();

        MainInfo.JustActive();
    }

    public static void OnDetailCloseClick(UIEventSender sender)
    {
        LoginSignedReward.ShowInfo(false);
    }

    public static void OnShowInfoClick(UIEventSender sender)
    {
        LoginSignedReward.ShowInfo(true);
    }

    /// <summary>
    /// Toggles the Detail child by its absolute path, and only while the panel exists.
    /// </summary>
    public static void ShowInfo(bool isShow)
    {
        if (LoginSignedReward.signedRewardTr)
        {
            UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail").gameObject.SetActive(isShow);
        }

    }

    /// <summary>
    /// Destroys the panel's GameObject and nulls the cached transform, so later handlers see the
    /// panel as missing.
    /// </summary>
    public static void Clear()
    {
        if (LoginSignedReward.signedRewardTr)
        {
            UnityEngine.Object.Destroy(LoginSignedReward.signedRewardTr.gameObject);
            LoginSignedReward.signedRewardTr = null;
        }

    }

    public static UIDraggableCamera GetListCamera()
    {
        // Looks up ListCamera by absolute path with no check on the panel or the lookup result.
        return UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ListCamera").GetComponent<UIDraggableCamera>();
    }

    /// <summary>
    /// Puts the overlay into its pick state. Each of the three cards is shown with front active and
    /// back hidden. The close button and the hint label are shown, and the confirm button is
    /// hidden.
    /// </summary>
    public static void OnLianXuQianDaoClick(UIEventSender sender)
    {
        if (signedRewardTr == null)
        {
            return;
        }
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/CloseBt").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/tip").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/tip").gameObject.GetComponent<UILabel>().text = "点击卡片获取奖励!";
        
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1").Find("back").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1").Find("front").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2").Find("back").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2").Find("front").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3").Find("back").gameObject.SetActive(false);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3").Find("front").gameObject.SetActive(true);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/certain").gameObject.SetActive(false);
    }

    public static void OnLianXuQianDaoCloseClick(UIEventSender sender)
    {
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang").gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends RPC 1056 with an empty argument list and records which card was tapped. It then turns
    /// off all three card colliders, so the cards receive no further clicks while the reply is
    /// pending.
    /// </summary>
    public static void OnGetLianXuQianDaoRewardClick(UIEventSender sender)
    {
        if (signedRewardTr == null)
        {
            return;
        }
        List<object> list = new List<object>();
        TcpRpc.Call(1056, list); //客户端发送领取礼包请求
        // Stored as a full path so the reply handler can compare it against the fixed card paths.
        clickname = UtilUnity.GetFullPath(sender.transform);
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1").gameObject.GetComponent<BoxCollider>().enabled = false;
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2").gameObject.GetComponent<BoxCollider>().enabled = false;
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3").gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Expects `data` as a list whose first element is a list holding the earned reward id and
    /// whose second holds at least two random reward ids. Each id indexes `LoginRewardData`. From
    /// each record it reads the percentResource, resource, soldierList, weapon and picture arrays,
    /// plus iconAtlas when that key exists.
    /// </summary>
    public static void OnGetLianXuSignReward(object data)
    {
        List < object > items				= (List < object >) data;
		List < object > rewardIdList		= (List < object >) items [0];
		List < object > randomRewardIdList	= (List < object >) items [1];
		int rewardid						= Convert.ToInt32(rewardIdList[0]);
		int rewardid1						= Convert.ToInt32(randomRewardIdList[0]);
  		int rewardid2						= Convert.ToInt32(randomRewardIdList[1]);
 
		//构造发货礼包的对象
		Dictionary <object,object> rewardmsg	= (Dictionary <object,object>) LoginRewardData.GetData()[rewardid];
		object[] percentResourceList			= (object[])rewardmsg["percentResource"];
		object[] resourceList					= (object[])rewardmsg["resource"];
		object[] soldierList					= (object[])rewardmsg["soldierList"];
		object[] weapon							= (object[])rewardmsg["weapon"]; 
		object[] picture				  		= (object[])rewardmsg["picture"]; 
		string atlasName						= string.Empty;
		
		if(rewardmsg.ContainsKey("iconAtlas"))
		{
			object[] iconAtlas					= (object[])rewardmsg["iconAtlas"];
			atlasName							= iconAtlas[0].ToString();
		}
			
		// Only the earned reward's tips text is read; it is the text shown to the player in either
		// branch below.
		string tips								= (string)rewardmsg["tips"];
		
		//构造随机礼包1的对象
		Dictionary <object,object> rewardmsg1	= (Dictionary <object,object>) LoginRewardData.GetData()[rewardid1];
		object[] percentResourceList1			= (object[])rewardmsg1["percentResource"];
		object[] resourceList1					= (object[])rewardmsg1["resource"];
		object[] soldierList1					= (object[])rewardmsg1["soldierList"];
		object[] weapon1						= (object[])rewardmsg1["weapon"]; 
		object[] picture1				  		= (object[])rewardmsg1["picture"]; 
		string atlasName1						= string.Empty;
		
		if(rewardmsg1.ContainsKey("iconAtlas"))
		{
			object[] iconAtlas					= (object[])rewardmsg1["iconAtlas"];
			atlasName1							= iconAtlas[0].ToString();
		}
		//构造随机礼包2的对象
		Dictionary <object,object> rewardmsg2	= (Dictionary <object,object>) LoginRewardData.GetData()[rewardid2];
		object[] percentResourceList2			= (object[])rewardmsg2["percentResource"];
		object[] resourceList2					= (object[])rewardmsg2["resource"];
		object[] soldierList2					= (object[])rewardmsg2["soldierList"];
		object[] weapon2						= (object[])rewardmsg2["weapon"]; 
		object[] picture2					  	= (object[])rewardmsg2["picture"]; 
		string atlasName2						= string.Empty;
		
		if(rewardmsg2.ContainsKey("iconAtlas"))
		{
			object[] iconAtlas					= (object[])rewardmsg2["iconAtlas"];
			atlasName2							= iconAtlas[0].ToString();
		}
		// With no panel, or with the overlay hidden, the result is shown only as a TinyTip.
		// Otherwise the hint label shows it, the confirm button appears and the close button is
		// hidden.
		if (signedRewardTr == null || UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang").gameObject.activeInHierarchy == false)
		{
			TinyTip.Instance().SetTip("您获得:[FF0000]"+tips);
		}
		else
		{
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/tip").gameObject.GetComponent<UILabel>().text = "您获得:[FF0000]"+tips;
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/certain").gameObject.SetActive(true);
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/CloseBt").gameObject.SetActive(false);
			UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/tip").gameObject.SetActive(true);
			// The earned reward goes to the tapped card at full colour, and the two random rewards
			// fill the remaining cards in ascending order, greyed. Tapping reward2, for example,
			// puts the earned reward on reward2, random reward 1 on reward1 and random reward 2 on
			// reward3.
			if(clickname == "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1")
			{
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1"),percentResourceList,resourceList,soldierList,weapon,picture,atlasName,true);
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2"),percentResourceList1,resourceList1,soldierList1,weapon1,picture1,atlasName1,false);
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3"),percentResourceList2,resourceList2,soldierList2,weapon2,picture2,atlasName2,false);
			}
			else if(clickname == "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2")
			{
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2"),percentResourceList,resourceList,soldierList,weapon,picture,atlasName,true);
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1"),percentResourceList1,resourceList1,soldierList1,weapon1,picture1,atlasName1,false);
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3"),percentResourceList2,resourceList2,soldierList2,weapon2,picture2,atlasName2,false);
			}
			else
			{
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3"),percentResourceList,resourceList,soldierList,weapon,picture,atlasName,true);
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1"),percentResourceList1,resourceList1,soldierList1,weapon1,picture1,atlasName1,false);
				LoginSignedReward.UpdateRewardWnd(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2"),percentResourceList2,resourceList2,soldierList2,weapon2,picture2,atlasName2,false);
			}
			
		}

    }
	/// <summary>
	/// Shows the card's front, hides its back and plays the card's animation, then writes the icon
	/// and count under back. It takes the first non-empty array in a fixed order: percentResource,
	/// resource, soldierList, weapon, picture. Once an array is chosen, later ones are not
	/// examined, even if the chosen one writes nothing.
	/// </summary>
	public static void UpdateRewardWnd(Transform tr,object[] percentResource,object[] resource,object[] soldierList,object[] weaponlist,object[] picturelist,string atlasName,bool enable)
	{
		if (!tr)
		{
			return;
		}
		tr.gameObject.SetActive(true);
		
		// show front and play animation
		tr.Find("front").gameObject.SetActive(true);
		tr.Find("back").gameObject.SetActive(false);
		tr.gameObject.animation.Play();
		
		// An empty or null atlas name falls back to _IconAtlas01.
		if (string.IsNullOrEmpty(atlasName)){
			atlasName 						= "_IconAtlas01";
		}
		// The atlas is loaded from Atlas/ plus its name, and every sprite name assigned below is
		// looked up in it.
		GameObject item					 	= AssetManager.GetAsset("Atlas/"+atlasName) as GameObject;
		UIAtlas uiatlas 					= item.GetComponent<UIAtlas>();
		
		// The cards that were not tapped get grey text and icon; the tapped one is reset to white,
		// since the same card objects are reused between rounds.
		if (!enable)
		{
			tr.Find("back/num").gameObject.GetComponent<UILabel>().color = new Color(0.5f,0.5f,0.5f);
			tr.Find("back/icon").gameObject.GetComponent<UISprite>().color = new Color(0.5f,0.5f,0.5f);
		}
		else
		{
			tr.Find("back/num").gameObject.GetComponent<UILabel>().color = new Color(1f,1f,1f);
			tr.Find("back/icon").gameObject.GetComponent<UISprite>().color = new Color(1f,1f,1f);
		}
		
		tr.Find("back/icon").gameObject.GetComponent<UISprite>().atlas = uiatlas;
		//设置奖励百分比值，等于0直接赋值0
		if (percentResource.Length > 0) {
			float jingkuang=(float)Convert.ToDouble(percentResource[0]);
			float qikuang=(float)Convert.ToDouble(percentResource[1]);
			float junfei=(float)Convert.ToDouble(percentResource[2]);
			float anwuzhi=(float)Convert.ToDouble(percentResource[3]);
			// The first positive entry wins. [0, 0.5, 0.25, 0] shows the qikuang sprite with
			// "50%"; if all four are zero, nothing is written to the card's back.
			if(jingkuang>0)
			{
					  tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "jingkuang";
                      tr.Find("back/num").gameObject.GetComponent<UILabel>().text = (jingkuang * 100).ToString() + "%";
                      return;
			}
			else if(qikuang>0)
			{
					  tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "qikuang";
                      tr.Find("back/num").gameObject.GetComponent<UILabel>().text = (qikuang * 100).ToString() + "%";
                      return;
			}
			else if(junfei>0)
			{
					  tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "junfei";
                      tr.Find("back/num").gameObject.GetComponent<UILabel>().text = (junfei * 100).ToString() + "%";
                      return;
			}
			else if(anwuzhi>0)
			{
					  tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "anwuzhi";
                      tr.Find("back/num").gameObject.GetComponent<UILabel>().text = (anwuzhi * 100).ToString() + "%";
                      return;
			}
        }
        //设置奖励资源数量
        else if (resource.Length > 0)
        {

            // Resource amounts are whole numbers in the same four-slot order; [0, 0, 300, 0] shows
            // the junfei sprite with "300".
            int jingkuang = Convert.ToInt32(resource[0]);
            int qikuang = Convert.ToInt32(resource[1]);
            int junfei = Convert.ToInt32(resource[2]);
            int anwuzhi = Convert.ToInt32(resource[3]);
            if (jingkuang > 0)
            {
                tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "jingkuang";
                tr.Find("back/num").gameObject.GetComponent<UILabel>().text = jingkuang.ToString();
                return;
            }
            else if (qikuang > 0)
            {
                tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "qikuang";
                tr.Find("back/num").gameObject.GetComponent<UILabel>().text = qikuang.ToString();
                return;
            }
            else if (junfei > 0)
            {
                tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "junfei";
                tr.Find("back/num").gameObject.GetComponent<UILabel>().text = junfei.ToString();
                return;
            }
            else if (anwuzhi > 0)
            {
                tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = "anwuzhi";
                tr.Find("back/num").gameObject.GetComponent<UILabel>().text = anwuzhi.ToString();
                return;
            }
        }
        //设置奖励士兵数量
        else if (soldierList.Length > 0)
        {
            // Only the first soldier entry is used: its element [0] is the sprite name and its
            // element [2] is the count.
            object[] soldierData = (object[])soldierList[0];
			string soldierId = (string)soldierData[0];//士兵ID
			int soldiernum = Convert.ToInt32(soldierData[2]);//士兵数量
			if(soldiernum>0)
			{
				tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = soldierId;
                tr.Find("back/num").gameObject.GetComponent<UILabel>().text = soldiernum.ToString();
				return;
			}
        }
		//设置奖励物品数量
        else if (weaponlist.Length > 0)
        {
            object[] soldierData = (object[])weaponlist[0];
			string weaponId = (string)soldierData[0];//物品ID
			// The weapon table is keyed by id plus "_01", so for an id X the iconName cell is read
			// from row X_01; element [1] is the count.
			string weaponLv = weaponId + "_01";
			int weaponnum = Convert.ToInt32(soldierData[1]);//数量
			if(weaponnum>0)
			{
				string iconName = DataManager.GetTable<TableWeapon>().GetCell<string>(weaponLv, "iconName");
				tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = iconName;
				tr.Find("back/num").gameObject.GetComponent<UILabel>().text = weaponnum.ToString();
				return;
			}
        }
		//设置奖励图纸数量
        else if (picturelist.Length > 0)
        {
            object[] pictureData = (object[])picturelist[0];
			string pictureId = (string)pictureData[0];//图纸ID
			int picturenum = Convert.ToInt32(pictureData[1]);//数量
			if(picturenum>0)
			{
				// Unlike weapons, the picture id is used as the table row key unchanged.
				string iconName = DataManager.GetTable<TablePicture>().GetCell<string>(pictureId, "iconName");
				tr.Find("back/icon").gameObject.GetComponent<UISprite>().spriteName = iconName;
				tr.Find("back/num").gameObject.GetComponent<UILabel>().text = picturenum.ToString();
				return;
			}
        }

	}
}
