/*
 * Drives a first-recharge panel with two views: a charge-and-rewards view chosen by a server
 * status value, or a countdown view with the total paid, used when a positive feedback time is
 * set. InitStatus, InitFeedbackTime and InitRewardList store server values in static fields. Open
 * then builds or reactivates the panel and picks the view from those fields. Close hides the panel
 * and destroys it through HideRootTr and Clear, so every later Open instantiates it again. While
 * the countdown view is up, a half-second schedule tracked in schId refreshes it and closes the
 * panel once time runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirstCharge
{
    /// <summary>
    /// -1 marks status, feedBackTime and schId as not yet set; 1 and 2 are the only status values
    /// UpdateFunctionBtn acts on.
    /// </summary>
    private const int NOT_INTIED = -1;
    private const int NOT_CHARGE = 1;
    private const int NOT_PICK_REWARDS = 2;

    private static int status = NOT_INTIED;
    private static int feedBackTime = NOT_INTIED;
    private static int schId = NOT_INTIED;

    private static Transform rootTr;
    private static Transform funcsBtnTr;
    private static Transform chargeBtnTr;

    /// <summary>
    /// Reward key handed to RewardInfo.GetRewardUIInfo when the prize slots are filled.
    /// </summary>
    private static int rewardsInfo;
    private static int totalPay;

    /// <summary>
    /// Server time stamped when a positive feedback time arrives; UpdateLeftTime measures elapsed
    /// time from it.
    /// </summary>
    private static int feedBackStartTime;

    /// <summary>
    /// UpdatePrizeUI loops Max_Prize_Num - 1 times, filling slots Prize2 through Prize6.
    /// </summary>
    private static int Max_Prize_Num = 6;

    #region 公开静态接口

    /// <summary>
    /// datas[0] is the time remaining as of arrival and datas[1] the total paid. The start is
    /// stamped here so UpdateLeftTime can subtract elapsed time, and the view is redrawn only if
    /// the panel is currently visible.
    /// </summary>
    public static void InitFeedbackTime(object json)
    {
        List<object> datas = (List<object>)json;
        feedBackTime = UtilMath.GetJsonInt(datas[0]);
        totalPay = UtilMath.GetJsonInt(datas[1]);

        UtilLog.LogNormal("InitFeedbackTime:\t" + feedBackTime + "\ttotalPay:\t" + totalPay);

        if (IsFeedBackActive())
        {
            feedBackStartTime = TimeManager.GetServerTime();
            if (rootTr && rootTr.gameObject.activeInHierarchy)
            {
                UpdateFeedBackUI();
            }
        }
    }

    public static void GetStatus()
    {
        TcpRpc.Call(2060, null);
    }

    /// <summary>
    /// A status of 1 or more also requests the reward list with RPC 2061 before the main charge
    /// button label is set; for -1 or 0 only the label changes.
    /// </summary>
    public static void InitStatus(object json)
    {
        status = UtilMath.GetJsonInt(json);
        UtilLog.LogNormal("statue is :\t" + status);
        if (CanFirstChargeBtnShow())
        {
            GetRewardList();
        }
        MainInfo.ChangeChargeBtnLabel(CanFirstChargeBtnShow());
    }

    /// <summary>
    /// Any status of 1 or more counts, including values above 2, which UpdateFunctionBtn leaves
    /// untouched.
    /// </summary>
    public static bool CanFirstChargeBtnShow()
    {
        return status >= NOT_CHARGE;
    }

    /// <summary>
    /// True for 2 and for 0, and status 0 also makes CanFirstChargeBtnShow false.
    /// </summary>
    public static bool IsFirstCharged()
    {
        return status == NOT_PICK_REWARDS || status == 0;
    }

    private static bool IsFeedBackActive()
    {
        return feedBackTime > 0;
    }

    public static void InitRewardList(object json)
    {
        rewardsInfo = UtilMath.GetJsonInt(json);
    }

    private static void GetRewardList()
    {
        TcpRpc.Call(2061, null);
    }

    /// <summary>
    /// When neither the charge view nor the countdown applies, the VIP screen opens instead.
    /// Otherwise main info and the building menu are hidden, and the panel is built on first use or
    /// after Clear. The close button's collider is re-enabled because Close disables it.
    /// </summary>
    public static void Open()
    {
        if(!CanFirstChargeBtnShow() && !IsFeedBackActive())
        {
            VipCtrl.Open();
            return;
        }
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        if (!rootTr)
        {
            Init();
        }
        else
        {
            rootTr.gameObject.SetActive(true);
        }

        UpdateUI();
        rootTr.Find(UIFirstCharge.NAME_FIRST_CHARGE_CLOSE_BTN).gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Disabling the close collider mirrors Open re-enabling it; HideRootTr then destroys the panel
    /// through Clear.
    /// </summary>
    public static void Close()
    {
        MainInfo.JustActive();
        rootTr.Find(UIFirstCharge.NAME_FIRST_CHARGE_CLOSE_BTN).gameObject.GetComponent<BoxCollider>().enabled = false;
        HideRootTr(null);
    }

    /// <summary>
    /// Only toggles visibility; unlike Close it keeps the panel, its schedule and the main info
    /// state.
    /// </summary>
    public static void JustActive(bool active)
    {
        if (rootTr)
        {
            rootTr.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Stops the countdown and destroys the panel. chargeBtnTr keeps its old reference, but Init
    /// reassigns it on the next build.
    /// </summary>
    public static void Clear()
    {
        funcsBtnTr = null;
        StopLeftTimeSchedule();
        if (rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    #endregion

    /// <summary>
    /// Instantiates the panel prefab under the stretch panel and caches both buttons by the full
    /// scene paths that UIFirstCharge builds under Charge.
    /// </summary>
    private static void Init()
    {
        string name = UIFirstCharge.NAME_FIRST_CHARGE_PANEL;
        string path = "UI/Panels/" + name;
        rootTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", name);

        funcsBtnTr = UIManager.GetUITransform(UIFirstCharge.PATH_FIRST_CHARGE_FUNCS_BTN);
        chargeBtnTr = UIManager.GetUITransform(UIFirstCharge.PATH_FIRST_CHARGE_CHARGE_BTN);
    }

    /// <summary>
    /// A positive feedback time takes precedence over the status-driven view.
    /// </summary>
    private static void UpdateUI()
    {
        if(!IsFeedBackActive())
        {
            UpdateFunctionBtn();
            UpdatePrizeUI();
        }
        else
        {
            UpdateFeedBackUI();
        }
    }

    private static void UpdateFeedBackUI()
    {
        if (!rootTr)
        {
            return;
        }
        // Swaps the Charge part for the FeedBack part. chargeBtnTr and funcsBtnTr are used
        // unchecked because a live rootTr means Init has set them.
        rootTr.Find(UIFirstCharge.NAME_FIRST_CHARGE_CHARGE_PART).gameObject.SetActive(false);
        rootTr.Find(UIFirstCharge.NAME_FIRST_CHARGE_FEEDBACK_PART).gameObject.SetActive(true);

        //PathName
        rootTr.Find("FeedBack/Amount0").GetComponent<UILabel>().text = totalPay.ToString();
        rootTr.Find("FeedBack/Amount1").GetComponent<UILabel>().text = totalPay.ToString();
        chargeBtnTr.gameObject.SetActive(true);
        funcsBtnTr.gameObject.SetActive(false);

        // The FeedBack part's own FunctionBtn is registered here at runtime, unlike the close and
        // charge buttons listed in UIFirstCharge.clickEventTable.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rootTr.Find("FeedBack/FunctionBtn")), GoToCashShop);
        // Any running schedule is removed before a new half-second schedule is started.
        StopLeftTimeSchedule();
        schId = TimeManager.RunTimeEvery(0.5f, UpdateLeftTime);
    }

    private static void StopLeftTimeSchedule()
    {
        // Only positive ids are removed; resetting to -1 makes a repeat call leave the schedules
        // alone.
        if (schId > 0)
        {
            TimeManager.RemoveSchedule(schId);
        }
        schId = NOT_INTIED;
    }

    private static void UpdateLeftTime(object args)
    {
        if (!rootTr)
        {
            return;
        }

        // Remaining time is the duration minus the time elapsed since arrival. For example,
        // feedBackTime 3600 stamped at 1000, with server time 1600, gives 3000.
        float leftTime = feedBackTime - TimeManager.GetServerTime() + feedBackStartTime;
        if (leftTime > 0)
        {
            //PathName
            rootTr.Find("FeedBack/ProgressBar").GetComponent<UISlider>().value = leftTime/86400f;
            rootTr.Find("FeedBack/LeftTime").GetComponent<UILabel>().text = string.Format("剩余{0}",UtilMath.FormatCdTime((int)leftTime)); 
        }
        else
        {
            // Close runs only if the panel is visible, but the schedule is stopped either way, so
            // a hidden panel also stops ticking.
            if (rootTr.gameObject.activeInHierarchy)
            {
                Close();
            }
            StopLeftTimeSchedule();
        }
    }

    private static void UpdateFunctionBtn()
    {
        if (!funcsBtnTr)
        {
            return;
        }
        string fullPath = UtilUnity.GetFullPath(funcsBtnTr);
        UILabel label = funcsBtnTr.Find("Label").GetComponent<UILabel>();
        // Only statuses 1 and 2 change the button; any other value leaves its position, label and
        // click handler as they were.
        switch(status)
        {
            case NOT_CHARGE:
                if(chargeBtnTr)
                {
                    chargeBtnTr.gameObject.SetActive(false);
                }
                // Status 1 hides the charge button, so the function button alone leads to the cash
                // shop.
                funcsBtnTr.localPosition = new Vector3(-180,-250,0);
                UIEventManager.RegisterClickEvent(fullPath,GoToCashShop);
                label.text = "立即充值";
                break;
            case NOT_PICK_REWARDS:
                if (chargeBtnTr)
                {
                    chargeBtnTr.gameObject.SetActive(true);
                    chargeBtnTr.localPosition = new Vector3(-275, -250, 0);
                }
                // Status 2 places both buttons side by side, and the function button claims the
                // rewards.
                funcsBtnTr.localPosition = new Vector3(-50, -250, 0);
                UIEventManager.RegisterClickEvent(fullPath, PickRewards);
                label.text = "领取奖励";
                break;
        }
        
    }

    private static void GoToCashShop(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // Hides the panel without destroying it, so the same panel can be reactivated later by
        // JustActive or Open.
        JustActive(false);
        VipCtrl.Open();
    }

    private static void PickRewards(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        // The panel is closed and destroyed before reward request 2062 is sent.
        Close();
        TcpRpc.Call(2062, null);
    }

    private static void UpdatePrizeUI()
    {
        Transform prizeRoot = UIManager.GetUITransform(UIFirstCharge.PATH_FIRST_CHARGE_PRIZE_ROOT);
        if (!prizeRoot)
        {
            return;
        }
        // For example, three reward entries fill Prize2, Prize3 and Prize4 and hide Prize5 and
        // Prize6; entries beyond the fifth are not shown.
        List<RewardUIInfo> uiInfos = RewardInfo.GetRewardUIInfo(rewardsInfo);
        for (int i = 0; i < Max_Prize_Num - 1; ++i)
        {
            //PathName
            Transform prizeTr = prizeRoot.Find(string.Format("Prize{0}", i + 2));

            if (i < uiInfos.Count)
            {
                prizeTr.gameObject.SetActive(true);
                UISprite iconSpr = prizeTr.Find("Icon").GetComponent<UISprite>();
                UIManager.ChangeAtlas(string.Format("Atlas/{0}.prefab", uiInfos[i].altasName), iconSpr);
                iconSpr.spriteName = uiInfos[i].iconName;
                prizeTr.Find("Name").GetComponent<UILabel>().text = uiInfos[i].assetName;
                prizeTr.Find("Num").GetComponent<UILabel>().text = "x " + uiInfos[i].amount.ToString();
            }
            else
            {
                prizeTr.gameObject.SetActive(false);
            }
        } 
    }

    private static void HideRootTr(object args)
    {
        // Reached from Close: the panel is hidden before Clear destroys it, then main info and the
        // building menu are restored.
        rootTr.gameObject.SetActive(false);
        Clear();
        MainInfo.JustActive();
        BuildingMenu.Show();
    }

    public static void OnCloseBtnClicked(UIEventSender evt)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }

    public static void OnChargeBtnClicked(UIEventSender evt)
    {
        // Same steps as GoToCashShop, wired through UIFirstCharge.clickEventTable instead of a
        // runtime registration.
        AudioManager.PlaySecondLevelBtnAudio();
        JustActive(false);
        VipCtrl.Open();
    }

}
