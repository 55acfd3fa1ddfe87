/*
 * Builds the month's sign-in grid. At Start the component registers itself as the static
 * `Instance` and runs `Init` as a coroutine. `Init` counts the signed days in the activity bean's
 * sign_day map and destroys the previous items. After waiting for the end of the frame, it creates
 * one item per day of the current month from `LoginDailySignEvent` data. It then sets the sibling
 * lianxuqiandao button from the bean's continue_sign fields, repositions the grid and updates the
 * count label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginSignedRewardCtr : MonoBehaviour
{
    /// <summary>
    /// Tracks the items this component created, so `DelAllChild` can destroy exactly those before a
    /// rebuild.
    /// </summary>
    public List<GameObject> childList = new List<GameObject>();
    /// <summary>
    /// Assigned in Start; `LoginSignedReward` calls through it to refresh the grid, so it stays
    /// null until a controller has started.
    /// </summary>
    public static LoginSignedRewardCtr Instance;
    /// <summary>
    /// Number of signed dates this month, computed by `GetSignedCount`; the dates do not need to be
    /// consecutive.
    /// </summary>
    public int signedCount;
    // Use this for initialization
    void Start()
    {
        Instance = this;
        InitUIData();
    }

    public void InitUIData()
    {
        StartCoroutine(Init());
    }

    public IEnumerator Init()
    {
        GetSignedCount();
        DelAllChild();
        // Destroy only takes effect later in the frame, so the wait lets old items disappear
        // before new ones are added and repositioned.
        yield return new WaitForEndOfFrame();
        //获取所有数据
        Dictionary<object, object> tempTDictionaryAll = LoginDailySignEvent.GetData();
        int nowMonthDays = UtilMath.GetDaysInMonth();
        GridHelper helper = getGridHelperTr();
        LoginActivityBean bean = LoginActivity.GetBeanByKey(LoginSignedReward.getSignedRewardKey() + string.Empty);
        Dictionary<string,object> beanData = bean.data;
        Dictionary<string, object> sign_day =(Dictionary<string,object>) beanData["sign_day"];
        int nowDay = UtilMath.GetNowDateTime().Day;
        bool lockDoor = false;
        for (int i = 0; i < nowMonthDays; i++)
        {
            int day = i + 1;
            Dictionary<object, object> tempDayData = (Dictionary<object, object>)tempTDictionaryAll[day];
            int signCnt = Convert.ToInt32(tempDayData["signCnt"]);
            object[] rewardIdList = (object[])tempDayData["rewardIdList"];
            Dictionary<object, object> vipRewardIdList=(Dictionary<object,object>)tempDayData["vipRewardIdList"];
			int rewardId = Convert.ToInt32(rewardIdList[0]);
			
			List < object > iconInfo			= LoginReward.GetRewardValue(rewardId);
            Transform childTr = AddInboxItem();
            LoginSignedRewardItem itemValue = childTr.GetComponent<LoginSignedRewardItem>();
            childList.Add(childTr.gameObject);
            // A day counts as signed by position, not by date: with `signedCount` 3, days 1 to 3
            // appear signed whichever dates were actually signed.
            bool isSigned = signedCount >= day ? true : false;
            bool isNowDaySigned = Convert.ToInt32(sign_day[nowDay + string.Empty]) > 0 ? true : false;
            itemValue.setValue(signCnt, rewardId, isSigned,iconInfo,day);
            // Flags the next day to sign, here day `signedCount` + 1, but only while today is
            // unsigned; `lockDoor` keeps it to one flag.
            if (day == (signedCount + 1) && isNowDaySigned == false && lockDoor == false)
            {
                itemValue.ShowFlag();
                lockDoor = true;
            }
            if (vipRewardIdList.Count == 0)
            {
                itemValue.HideDouble();
            }
            else
            {
                // The double badge shows the smallest VIP level key in the day's VIP reward map.
                int minVip = GetDicKeyMin(vipRewardIdList);
                itemValue.ShowDouble(minVip);
                
            }
            // Items are named "1" to N by day.
            childTr.name = string.Empty + (i + 1);
        }
        int continue_sign_cnt =  Convert.ToInt32(beanData["continue_sign_cnt"]);
        int continue_sign_reward_status = Convert.ToInt32(beanData["continue_sign_reward_status"]);
        // Status 1 enables the button as a claim button. Otherwise it is disabled and labelled by
        // `continue_sign_cnt`: 3 or more shows the claimed text, 0 or less asks the player to
        // sign, and 2 shows "2" in red.
        if (continue_sign_reward_status == 1)
        {
			transform.parent.Find("lianxuqiandao").gameObject.GetComponent<BoxCollider>().enabled = true;
			transform.parent.Find("lianxuqiandao/label").GetComponent<UILabel>().text = "领取礼包";
            transform.parent.Find("lianxuqiandao/bg").GetComponent<UISprite>().spriteName = "button_01";
        }
        else
        {
			transform.parent.Find("lianxuqiandao").gameObject.GetComponent<BoxCollider>().enabled = false;
            if (continue_sign_cnt >= 3)
            {
				transform.parent.Find("lianxuqiandao/label").GetComponent<UILabel>().text = "已领取";
                transform.parent.Find("lianxuqiandao/bg").GetComponent<UISprite>().spriteName = "button_04";
            }
            else if (continue_sign_cnt <= 0)
            {
				transform.parent.Find("lianxuqiandao/label").GetComponent<UILabel>().text = "请签到";
                transform.parent.Find("lianxuqiandao/bg").GetComponent<UISprite>().spriteName = "button_04";
            }
            else
            {
				transform.parent.Find("lianxuqiandao/label").GetComponent<UILabel>().text = "已经连续签到[FF0000]"+continue_sign_cnt.ToString()+"[-]天";
                transform.parent.Find("lianxuqiandao/bg").GetComponent<UISprite>().spriteName = "button_04";
            }
        }
        helper.Reposition();
        LoginSignedReward.SetSignedCount(signedCount);

    }
    public int GetDicKeyMin(Dictionary<object,object> vipRewardIdList)
    {
        List<int> vipArray = new List<int>();
        // Each key is cast to int, so the map's keys must be boxed integers.
        foreach (int key in vipRewardIdList.Keys)
        {
            vipArray.Add(key);
        }
        return Mathf.Min(vipArray.ToArray());
    }
    public bool DelAllChild()
    {
        foreach (GameObject child in childList)
        {
            Destroy(child);
        }
        childList.Clear();
        return true;
    }

    /// <summary>
    /// Counts positive entries in sign_day for days 1 to N of this month: in a 30-day month where
    /// only "1", "2" and "5" are positive, the count is 3.
    /// </summary>
    public void GetSignedCount()
    {
        int nowMonthDays = UtilMath.GetDaysInMonth();
        LoginActivityBean bean = LoginActivity.GetBeanByKey(LoginSignedReward.getSignedRewardKey() + string.Empty);
        Dictionary<string, object> beanData = bean.data;
        Dictionary<string, object> sign_day = (Dictionary<string, object>)beanData["sign_day"];
        signedCount = 0;
        for (int i = 0; i < nowMonthDays; i++)
        {
            int day = i + 1;
            bool isSigned = Convert.ToInt32(sign_day[day + string.Empty]) > 0 ? true : false;
            if (isSigned)
            {
                signedCount++;
            }
        }

    }

    /// <summary>
    /// Reads one day's entry from the bean each time it is called, with the day number converted to
    /// its string key.
    /// </summary>
    public static bool GetOneDayStatus(int day)
    {
        LoginActivityBean bean = LoginActivity.GetBeanByKey(LoginSignedReward.getSignedRewardKey() + string.Empty);
        Dictionary<string, object> beanData = bean.data;
        Dictionary<string, object> sign_day = (Dictionary<string, object>)beanData["sign_day"];
        bool isSigned = Convert.ToInt32(sign_day[day + string.Empty]) > 0 ? true : false;
        return isSigned;
    }
    public Transform AddInboxItem()
    {
        GridHelper helper = getGridHelperTr();

        string panelChildName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid/LoginSignedRwardItem");

        // The item is instantiated from the prefab and parented to the grid; layout happens once,
        // when `Init` calls Reposition after adding all items.
        Transform instance = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid/LoginSignedRwardItem", LoginReward.GetLoginRewardPrefabPath(panelChildName));

        instance.parent = helper.transform;

        return instance;
    }
    public GridHelper getGridHelperTr()
    {
        return this.transform.GetComponent<GridHelper>();
    }
}
