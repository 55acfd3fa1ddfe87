/*
 * Static controller for the charge rewards panel. Server replies arrive through InitShowStatus,
 * InitRewardsInfo and InitRewardsStatus and are kept in static fields. Open builds the panel on
 * first use (Init, then InitRewardsItems with one row per stored reward entry) and starts a
 * one-second timer that redraws the countdown. Because rows are built only once from
 * allRewadsInfo, the rewards info must arrive before the first Open. Close hides the main UI
 * pieces back into place and Clear destroys the panel, so the next Open rebuilds it from the
 * stored data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChargeRewards : MonoBehaviour
{
    private static Transform rootTr = null;
    private static Transform chargeBtnTr = null;
    private static Transform endTimeTr = null;
    private static Transform chargeCountTr = null;
    private static Transform itemParentTr = null;
    private static Transform scrollCameraTr = null;

    private static List<Transform> allRewardItems=new List<Transform>();
    private static List<object> allRewadsInfo=new List<object>();
    private static Dictionary<string, object> allReawardsStatus=new Dictionary<string, object>();
    private static bool canOpen=true;
    /// <summary>
    /// Seconds left as last reported; stays -1 until the first status arrives, and SlowUpdate draws
    /// nothing while it is negative.
    /// </summary>
    private static int leftTime=-1;
    private static float leftTimeReceivedAt=0f;
    private static int chargedAmount=0;

    /// <summary>
    /// Handle of the one-second SlowUpdate timer; -1 means none is running.
    /// </summary>
    private static int schId = -1;

    //从服务器拿状态
    public static void GetStatus()
    {
        TcpRpc.Call(2080, null);
    }
    
    public static void PickOneRewards (object id)
    {
        // The id a row passes here is its charge amount.
        TcpRpc.Call(2081, id);
    }

    //档当天转换的时候活动结束或者开始啊，根据当天的时候啊。
    public static void InitShowStatus(object data)
    {
        int showStatus = UtilMath.GetJsonInt(data);
        canOpen = showStatus == 1 ? true : false;

        // Each new day re-requests the status through NewdayCallback.
        TimeManager.RunAtNewDay(NewdayCallback, null);
    }

    public static void InitRewardsInfo(object data)
    {
        List<object> datalist=(List<object>)data;
        allRewadsInfo.Clear();
        foreach (object item in datalist)
        {
            allRewadsInfo.Add(item);
        }


    }

    public static void InitRewardsStatus(object data)
    {
        List<object> datalist=(List<object>)data;
        allReawardsStatus.Clear();
        
        // [0] seconds left, [1] total charged, [2] per-row statuses keyed by the 1-based row
        // number as a string.
        leftTime=UtilMath.GetJsonInt(datalist[0]);
        leftTimeReceivedAt=Time.realtimeSinceStartup;
        chargedAmount= UtilMath.GetJsonInt(datalist[1]);
        allReawardsStatus=(Dictionary<string, object>)datalist[2];

        // Rows are redrawn only while the panel exists and is shown; otherwise the stored values
        // are used when Init later builds the rows.
        if (rootTr && rootTr.gameObject.activeInHierarchy)
        {
            UpdateRewards();
        }
    }

    public static bool CanOpen()
    {
        return true ;
    }

    //打开界面啊。
    public static void Open()
    {
        if(!CanOpen())
        {
            TinyTip.ShowTips("该活动暂未开启，敬请期待！");
            return;
        }
        MainInfo.JustUnActive();
        BuildingMenu.Hide();

        if (rootTr== null)
        {
            Init();
        }
        rootTr.gameObject.SetActive(true);

		// Re-enables the button colliders, which Close turns off.
		rootTr.Find ("CloseBtn").gameObject.GetComponent<BoxCollider> ().enabled = true;
		chargeBtnTr.gameObject.GetComponent<BoxCollider>().enabled = true;
        // SlowUpdate then ticks once a second until Close or Clear removes the schedule.
        schId = TimeManager.RunTimeEvery(1f, SlowUpdate, null);
    }

    public static void Close()
    {
		rootTr.Find ("CloseBtn").gameObject.GetComponent<BoxCollider> ().enabled = false;
		chargeBtnTr.gameObject.GetComponent<BoxCollider>().enabled = false;
        itemParentTr.gameObject.SetActive(false);
        if (schId != -1)
        {
            TimeManager.RemoveSchedule(schId);
            schId = -1;
        }
        // HideRootTr restores the main info and building menu, then Clear destroys the panel.
        HideRootTr(null);
    }

    //清理界面
    public static void Clear()
    {
        if (schId != -1)
        {
            TimeManager.RemoveSchedule(schId);
        }
        schId = -1;
        chargeBtnTr = null;
        canOpen = true;
        allRewardItems.Clear();
        if (rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    public static void OnChargeBtnClicked(UIEventSender evtsender)
    {
        AudioManager.PlayFirstLevelBtnAudio();
        if (rootTr)
            rootTr.gameObject.SetActive(false);
        VipCtrl.Open();
    }

    public static void OnCloseBtnClicked(UIEventSender evtsender)
    {
        AudioManager.PlayFirstLevelBtnAudio();
        Close();
    }
	//初始化界面
    private static void Init()
    {
        // init UI
        string name = "ChargeRewardsPanel";
        string path = "UI/ChargeRewards/ChargeRewardsPanel";
        string parentPath = "/UIRoot/Camera/Stretch/StretchPanel";

        rootTr = UIManager.InstantiateToParent(path, parentPath, name);

        chargeBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ChargeBtn");
        endTimeTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/EndTime");
        chargeCountTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ChargeCount");
        itemParentTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ContentLists/ScrollParent");
        scrollCameraTr=UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ContentLists/ScrollCamera");
        var viewport=scrollCameraTr.GetComponent<UIViewport>();
        viewport.sourceCamera=UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        //初始化item啊
        InitRewardsItems(scrollCameraTr.GetComponent<UIDraggableCamera>());
    }

    private static void InitRewardsItems(UIDraggableCamera dragCamera)
    {
        allRewardItems.Clear();
        string path = "UI/ChargeRewards/ChargeRewardItem";
        int offset=-120;
        Transform itemTr=null;
        // Rows stack 120 units apart downward: y = 0, -120, -240 for index 0..2.
        for(int index=0;index<allRewadsInfo.Count;index++)
        {
            itemTr=UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel/ChargeRewardsPanel/ContentLists/ScrollParent", string.Format("RewardItem{0}",index));
            itemTr.localPosition = new Vector3(0,index*offset,0);
            // Letting each row drive the scroll camera means a drag that starts on a row still
            // scrolls the list.
            itemTr.GetComponent<UIDragCamera>().draggableCamera=dragCamera;
            allRewardItems.Add(itemTr);
            UpdateOneRewardItem(itemTr,index);
        }
        UpdateChargedAmount();
    }

    private static void UpdateRewards()
    {
        // Relies on allRewardItems holding one row per reward entry, as InitRewardsItems built
        // them.
        for(int index=0 ;index<allRewadsInfo.Count;index++)
        {
            UpdateOneRewardItem(allRewardItems[index], index);
        }
        UpdateChargedAmount();
    }

    //更新该item啊
    private static void UpdateOneRewardItem(Transform itemTr,int index)
    {
        var itemScript=itemTr.GetComponent<ChargeRewardItem>();
        // Row 0 reads key "1", row 1 reads key "2"; a missing key throws KeyNotFoundException.
        int status = UtilMath.GetJsonInt(allReawardsStatus[(index+1).ToString()]);
        itemScript.InitUI(allRewadsInfo[index],status);
    }
    
    //更新累计充值啊
    private static void UpdateChargedAmount()
    {
        // Returns when the count node has not been found yet.
        if (!chargeCountTr)
            return;
        chargeCountTr.Find("Count").GetComponent<UILabel>().text = string.Format("累计充值: [FF0000]{0}[-]军费", chargedAmount);
    }

    private static void HideRootTr(object args)
    {
        if (!rootTr)
            return;

        MainInfo.JustActive();
        BuildingMenu.Show();
        Clear();
    }

    private static void SlowUpdate(object args)
    {
        if (!endTimeTr)
            return;
        if (leftTime < 0)
            return;
        // leftTime counts down by the seconds elapsed since the status was received.
        int remainTime = leftTime - (int)(Time.realtimeSinceStartup - leftTimeReceivedAt);
        // Example: leftTime 3600 received at 100.0 s and now 130.6 s gives 3600 - 30 = 3570, the
        // int cast dropping the fraction.
        endTimeTr.Find("Time").GetComponent<UILabel>().text = string.Format(" 还剩下{0}:{1}结束", "[FF981A][-]", UtilMath.FormatColourCdTime(remainTime, "[00FF00]"));
    }

    //检测状态的方法啊
    private static void NewdayCallback(object args)
    {
        GetStatus();
    }

}
