/*
 * Keeps the server's activity list and drives the activity hub panel built from it.
 * S2CActivityData replaces activityBeans with one LoginActivityBean per activity id. Each bean
 * hands its payload to the matching feature parser and refreshes the hub button's total badge.
 * Active creates the panel on first use and fills the top and normal scroll lists from the beans,
 * sorted by their sort field. DispatchActivityEvent turns a clicked activity id into the feature
 * screen to open, and first tears the hub down with Clear or OnClose. Badge counts flow through
 * setNewCount, SetNewCountByActivityID and SetTotalNewCount, all keyed by the activity id as a
 * decimal string.
 */
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once CheckNamespace

public class LoginActivity : MonoBehaviour
{
    /// <summary>
    /// Values match the numeric keys used in activityBeans. DispatchActivityEvent converts a key
    /// with Convert.ToInt32 and casts it to this enum, so an id with no case in its switch does
    /// nothing.
    /// </summary>
    public enum ActivityID
    {
        None = 0,
        LoginLottery = 1,
        DailySign = 2,
        TimeLimitedDiscount = 3,
        GoldenCompass = 4,
        DiscountSale = 5,
        ExtraGoldCompass = 6,
        UniverseSuperSoldier = 7,
        RankUpgrade = 8,
        FirstCharge = 9,
        SevenDays = 10,
        WelfareGift = 11,
        Fund = 12,
        AccumCharge = 13,
        MonthCard = 14,
        SpaceFortress = 15,
        Arena = 16,
        ResearchWeapon = 17,
        Alliance = 18,
        CDKeyReward = 19,
        FightGod = 20,
        Tuhaoji = 21,
        JingjichangBazhu = 22,
        TuhaoJijiehao = 23,
        SingledayConsume = 24,
    }

    /// <summary>
    /// Sub-screens that OpenActivityByType can open. These numbers are separate from ActivityID:
    /// CDKReward is 3 here, while CDKeyReward is 19 there.
    /// </summary>
    public enum ActivityType
    {
        LoginReward = 1,
        LoginSign = 2,
        CDKReward = 3,
        SevenDaysEvent = 4,
    }

    /// <summary>
    /// Last raw payload from S2CActivityData, mapping activity id to that activity's field
    /// dictionary as received.
    /// </summary>
    public static Dictionary<string, object> activityBeanData;
    //key = aid , value = LoginActivityBean
    public static Dictionary<string, LoginActivityBean> activityBeans = new Dictionary<string, LoginActivityBean>();
    public static int updateScheduleID = -1;

    /// <summary>
    /// Cached hub panel root, tested by Active and Clear. After Clear destroys the object, Unity's
    /// overloaded null check treats this reference as null, which lets Active rebuild the panel.
    /// </summary>
    public static Transform loginActivityTr = null;
    public static UISprite Bg;
    public static Transform HighlightBg;
    /// <summary>
    /// These button references are assigned only by Active_Old, when it has to create the panel.
    /// </summary>
    public static Transform SevenDaysBtn;
    public static Transform VipBtn;
    public static Transform AllianceVanguardBtn;

    /// <summary>
    /// Shows the hub, refreshes every badge, then hides main info. setNewCount runs after Active
    /// has opened the scroll lists, so the badges are written into lists that already exist.
    /// </summary>
    public static void Open()
    {
        Active(true);
        setNewCount();
        Set7DaysEvent();
        MainInfo.JustUnActive();
    }

    /// <summary>
    /// Writes the SevenDays and Alliance badges on the normal list. SevenDays shows UnFinish as it
    /// is, except that -1 becomes 0; with no instance the badge is 0. Alliance counts one per
    /// pickable reward, so it ranges from 0 to 2, and it is 0 when the manager is missing or
    /// NotActive. This method neither clamps nor checks IsEnable, so UnFinish 8 gives a badge of 8
    /// here but adds only 5 to the total in SetTotalNewCount.
    /// </summary>
    private static void Set7DaysEvent()
    {
        if (SevenDaysEvent.Instance != null)
        {
            if (SevenDaysEvent.Instance.UnFinish == -1)
            {
                SetNewCountByActivityID(ActivityID.SevenDays, 0);
            }
            else
            {
                SetNewCountByActivityID(ActivityID.SevenDays, SevenDaysEvent.Instance.UnFinish);
            }
        }
        else
        {
            SetNewCountByActivityID(ActivityID.SevenDays, 0);
        }

        if (AllianceVanguardMgr.Instance != null && AllianceVanguardMgr.Instance.State != AllianceVanguardMgr.ActivityState.NotActive)
        {
            int newCount = 0;
            if (AllianceVanguardMgr.Instance.CanFirstRankLevelRewardPicked)
            {
                ++newCount;
            }
            if (AllianceVanguardMgr.Instance.CanTodayRewardPick)
            {
                ++newCount;
            }
            SetNewCountByActivityID(ActivityID.Alliance, newCount);
        }
        else
        {
            SetNewCountByActivityID(ActivityID.Alliance, 0);
        }
    }

    /// <summary>
    /// Variant of Active that first reuses a panel already present under UIRoot. Only when it has
    /// to create the panel does it look up the three top buttons and register their clicks.
    /// OnOpenSevenDays receives ActivityType.SevenDaysEvent as its argument and casts it back.
    /// </summary>
    public static void Active_Old(bool active)
    {
        if (loginActivityTr != null)
        {
            loginActivityTr.gameObject.SetActive(active);
            return;
        }

        loginActivityTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel");
        if (loginActivityTr == null)
        {
            string name = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel");
            loginActivityTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel"), name, LoginReward.GetLoginRewardPrefabPath(name));
            //SetTopActivity
            SevenDaysBtn = loginActivityTr.Find("SevenDaysBtn");
            AllianceVanguardBtn = loginActivityTr.Find("AllianceVanguardBtn");
            VipBtn = loginActivityTr.Find("VipBtn");
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(SevenDaysBtn), OnOpenSevenDays, LoginActivity.ActivityType.SevenDaysEvent);
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(VipBtn), OnVip, null);
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(AllianceVanguardBtn), AllianceVanguardMgr.OpenAllianceVanguard, null);
        }

        if (loginActivityTr != null)
        {
            // Forces unit scale before applying the active state to a found or newly created
            // panel.
            loginActivityTr.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            loginActivityTr.gameObject.SetActive(active);
        }
        else
        {
            UtilLog.LogError("can't find LoginReward panel!");
        }
    }

    /// <summary>
    /// An existing panel is shown or hidden according to the argument. The scroll lists are filled only
    /// when the panel is created, so a refresh needs Clear first.
    /// </summary>
    public static void Active(bool active)
    {
        if (loginActivityTr != null)
        {
            // Close calls Active(false), which hides the panel.
            loginActivityTr.gameObject.SetActive(active);
            return;
        }

        // When no panel exists yet, it is built from the prefab path under the parent path and
        // both lists are filled. The active argument is not used on this path.
        string name = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel");
        string path = UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel");
        string perfabPath = LoginReward.GetLoginRewardPrefabPath(name);
        loginActivityTr = UIManager.GetOrCreateUI(path, name, perfabPath);
        UpdateTopActivity();
        UpdateNormalActivity();
    }

    /// <summary>
    /// Comparison for List.Sort, ascending by sort. For example, sort 3 against sort 5 gives -2, so
    /// the bean with 3 comes first.
    /// </summary>
    static int CompareBean(LoginActivityBean bean1, LoginActivityBean bean2)
    {
        return bean1.sort - bean2.sort;
    }

    /// <summary>
    /// Returns beans whose top and show are both nonzero, in ascending sort order. A null
    /// dictionary yields an empty list. List.Sort is not stable, so beans with equal sort values
    /// may come out in any order.
    /// </summary>
    public static List<LoginActivityBean> GetSortedTopBeans()
    {
        List<LoginActivityBean> retBeans = new List<LoginActivityBean>();
        if (activityBeans == null)
        {
            return retBeans;
        }

        foreach (var bean in activityBeans.Values)
        {
            if (bean.top == 0)
            {
                continue;
            }
            if (bean.show == 0)
            {
                continue;
            }
            retBeans.Add(bean);
        }

        retBeans.Sort(CompareBean);

        return retBeans;
    }

    /// <summary>
    /// Uses the same filter without the top test, so top beans also appear in the normal list.
    /// </summary>
    public static List<LoginActivityBean> GetSortedNormalBeans()
    {
        List<LoginActivityBean> retBeans = new List<LoginActivityBean>();
        if (activityBeans == null)
        {
            return retBeans;
        }

        foreach (var bean in activityBeans.Values)
        {
            if (bean.show == 0)
            {
                continue;
            }
            retBeans.Add(bean);
        }

        retBeans.Sort(CompareBean);

        return retBeans;
    }

    /// <summary>
    /// Requires loginActivityTr to be set; the top scroll lives under the child path Top/Activity.
    /// </summary>
    private static void UpdateTopActivity()
    {
        Transform goTf = loginActivityTr.Find("Top/Activity");
        TopActivityScroll.Open(goTf, GetSortedTopBeans());
    }

    private static void UpdateNormalActivity()
    {
        Transform goTf = loginActivityTr.Find("Normal");
        NormalActivityScroll.Open(goTf, GetSortedNormalBeans());
    }

    /// <summary>
    /// Expects param to be an object array holding the activity id string first and the
    /// UIEventSender second.
    /// </summary>
    private static void OnClickActivity(object param)
    {
        var args = (object[])param;
        string activityID = (string)args[0];
        UIEventSender evtSender = (UIEventSender)args[1];
        DispatchActivityEvent(activityID, evtSender);
    }

    /// <summary>
    /// Handles a clicked activity. An unknown key only logs an error. An activity whose start_time
    /// is later than server time is blocked with a tip showing the wait: start 1000 against server
    /// time 940 passes 60 seconds to FormatCdTime. The key must be a decimal number, or
    /// Convert.ToInt32 fails. Cases that open a feature directly call Clear first; the others go
    /// through handlers that call OnClose or OpenLoginActivity, which also tear the hub down.
    /// </summary>
    public static void DispatchActivityEvent(string activityID, UIEventSender evtSender)
    {
        UtilLog.LogDebug("DispatchActivityEvent " + activityID + "," + evtSender);
        if (activityBeans == null || !activityBeans.ContainsKey(activityID))
        {
            UtilLog.LogError("no activity when click:" + activityID);
            return;
        }
        LoginActivityBean bean = activityBeans[activityID];
        if (bean.start_time > TimeManager.GetServerTime())
        {
            int leftTime = (int)bean.start_time - TimeManager.GetServerTime();
            TinyTip.ShowTips("活动尚未开启，还需" + UtilMath.FormatCdTime(leftTime));
            return;
        }
        ActivityID aid = (ActivityID)System.Convert.ToInt32(activityID);
        switch (aid)
        {
            // None and TimeLimitedDiscount do nothing, while GoldenCompass and ExtraGoldCompass
            // open the same screen.
            case ActivityID.None:
            {
                break;
            }
            case ActivityID.LoginLottery:
            {
                OnLoginRewardClick(evtSender);
                break;
            }
            case ActivityID.DailySign:
            {
                OnLoginSignClick(evtSender);
                break;
            }
            case ActivityID.TimeLimitedDiscount:
            {
                break;
            }
            case ActivityID.GoldenCompass:
            {
                OnGoldenCompassBtnClicked(evtSender);
                break;
            }
            case ActivityID.DiscountSale:
            {
                OnDiscountSaleBtnClicked(evtSender);
                break;
            }
            case ActivityID.ExtraGoldCompass:
            {
                OnGoldenCompassBtnClicked(evtSender);
                break;
            }
            case ActivityID.UniverseSuperSoldier:
            {
                Clear();
                UniversSuperSoldier.Open();
                break;
            }
            case ActivityID.RankUpgrade:
            {
                OnRankUpgradeBtnClicked(evtSender);
                break;
            }
            case ActivityID.FirstCharge:
            {
                Clear();
                FirstCharge.Open();
                break;
            }
            case ActivityID.SevenDays:
            {
                Clear();
                SevenDaysEvent.Open();
                break;
            }
            case ActivityID.WelfareGift:
            {
                OnWelfareGiftBtnClicked(evtSender);
                break;
            }
            case ActivityID.Fund:
            {
                OnNomarlBtnClicked(evtSender);
                break;
            }
            case ActivityID.AccumCharge:
            {
                OnChargeRewardsBtnClick(evtSender);
                break;
            }
            case ActivityID.MonthCard:
            {
                OnMonthCardBtnClick(evtSender);
                break;
            }
            case ActivityID.SpaceFortress:
            {
                OnEvpBtnClick(evtSender);
                break;
            }
            case ActivityID.Arena:
            {
                Clear();
                ArenaCtrl.Open();
                break;
            }
            case ActivityID.ResearchWeapon:
            {
                Clear();
                WeaponSystem.Open();
                break;
            }
            case ActivityID.Alliance:
            {
                Clear();
                AllianceVanguardMgr.OpenAllianceVanguard(null);
                break;
            }
            case ActivityID.CDKeyReward:
            {
                Clear();
                OnCdkRewardClick(evtSender);
                break;
            }
            case ActivityID.FightGod:
            {
                Clear();
                OnFightGodClicked(evtSender);
                break;
            }
            case ActivityID.Tuhaoji:
            {
                Clear();
                OnPlaneOfMoneyClicked(evtSender);
                break;
            }
            case ActivityID.JingjichangBazhu:
            {
                Clear();
                Ranking.OpenArenaRank();
                break;
            }
            case ActivityID.TuhaoJijiehao:
            {
                Clear();
                Ranking.OpenAssemblyRank();
                break;
            }
            case ActivityID.SingledayConsume:
                {
                    Clear();
                    SingledayConsume.Open();
                    break;
                }
        }
    }

    /// <summary>
    /// Hides the hub with Close rather than destroying it, then opens VIP with main info hidden.
    /// </summary>
    private static void OnVip(object args)
    {
        Close();
        MainInfo.JustUnActive();
        VipCtrl.Open();
    }

    private static void OnOpenSevenDays(object args)
    {
        var typeId = (ActivityType)args;
        OpenActivityByType(typeId);
    }

    /// <summary>
    /// Sends RPC 1045 with an empty argument list.
    /// </summary>
    public static void GetLoginInfoData()
    {
        var rpcArgs = new List<object>();
        TcpRpc.Call(1045, rpcArgs);
    }

    /// <summary>
    /// json must be a list whose first item maps each activity id to that activity's fields. An
    /// empty list returns before anything changes, so the old beans stay. Otherwise every bean is
    /// dropped and rebuilt, and then all badges are refreshed.
    /// </summary>
    public static void S2CActivityData(object json)
    {
        UtilLog.LogNormal("S2CActivityData=" + MiniJSON.Json.Serialize(json));
        List<object> pargs = (List<object>)json;
        if (pargs.Count == 0)
        {
            return;
        }

        // Cleared before parsing, so activities missing from this payload disappear.
        activityBeans.Clear();

        activityBeanData = (Dictionary<string, object>)pargs[0];
        foreach (string key in activityBeanData.Keys)
        {
            Dictionary<string, object> beanData = (Dictionary<string, object>)activityBeanData[key];
            AnalyzeActivityItemData(key, beanData);
        }

        setNewCount();
    }

    /// <summary>
    /// The bean is stored before setData runs, so the parsers and SetTotalNewCount called inside
    /// setData already find it in activityBeans. The old entry is removed first because
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    public static void AnalyzeActivityItemData(string key, Dictionary<string, object> beanData)
    {
        LoginActivityBean bean = new LoginActivityBean();
        if (activityBeans.ContainsKey(key))
        {
            activityBeans.Remove(key);
        }
        activityBeans.Add(key, bean);
        bean.setData(key, beanData);
    }

    /// <summary>
    /// Assigning each NewCount to itself runs its property setter; for LoginCDKReward that setter
    /// resets the count to 0. The AccumCharge badge takes the fund store's count, and the hub total
    /// is recomputed last.
    /// </summary>
    public static void setNewCount()
    {
        LoginReward.NewCount = LoginReward.NewCount;
        LoginCDKReward.NewCount = LoginCDKReward.NewCount;
        LoginSignedReward.NewCount = LoginSignedReward.NewCount;
        MonthCard.SetNewAccount();
        SetNewCountByActivityID(LoginActivity.ActivityID.AccumCharge, StarcraftFundDataStore.NewCount);
        SetTotalNewCount();
    }

    /// <summary>
    /// Updates the payload of an existing bean only; unknown keys are ignored, unlike
    /// AnalyzeActivityItemData, which creates the bean.
    /// </summary>
    public static void AnalyzeData(string key, Dictionary<string, object> beanData)
    {
        if (!activityBeans.ContainsKey(key))
        {
            return;
        }
        LoginActivityBean bean = activityBeans[key];
        bean.AnalyzeData(key, beanData);
    }

    /// <summary>
    /// Returns null for an unknown key.
    /// </summary>
    public static LoginActivityBean GetBeanByKey(string key)
    {
        if (!activityBeans.ContainsKey(key))
        {
            return null;
        }
        LoginActivityBean bean = activityBeans[key];
        return bean;
    }

    public static void OnCloseClick(UIEventSender sender)
    {
        Clear();
    }

    public static void OnLoginRewardClick(UIEventSender sender)
    {
        OpenLoginActivity(ActivityType.LoginReward);
    }

    public static void OnLoginSignClick(UIEventSender sender)
    {
        OpenLoginActivity(ActivityType.LoginSign);
    }

    public static void OnCdkRewardClick(UIEventSender sender)
    {
        OpenLoginActivity(ActivityType.CDKReward);
    }

    public static void OnEvpBtnClick(UIEventSender sender)
    {
        OnClose();

        EvpCtrl.IntoEvpWnd(EvpCtrl.EvpMainMenuActive);
    }

    public static void OnNewsBtClick(UIEventSender sender)
    {
        OnClose();
        Notice.Open();
        MainInfo.OnNewsBtnClicked(sender);
    }

    public static void OnRenWuBtClick(UIEventSender sender)
    {
        OnClose();
        TaskCtrl.Open();
        AudioManager.PlaySecondLevelBtnAudio();
    }

    public static void OnFightSquareBtnClicked(UIEventSender sender)
    {
        if (!StarUserInfo.IsCanFight())
        {
            return;
        }
        OnClose();
        MainInfo.OnFightSquareBtnClicked(sender);
    }

    public static void OnPvpBtnClicked(UIEventSender sender)
    {
        if (!StarUserInfo.IsCanFight())
        {
            return;
        }
        OnClose();//需要先关掉原来的面板
        MainInfo.JustUnActive();
        FightChooseCtrl.CheckIntoRankSearch();
    }

    public static void OnPveBtnClicked(UIEventSender sender)
    {
        if (!StarUserInfo.IsCanFight())
        {
            return;
        }
    }

    public static void OnNomarlBtnClicked(UIEventSender sender)
    {
        OnClose();
        AudioManager.PlaySecondLevelBtnAudio();
        StarcraftFundCtrl.Open();
    }

    public static void OnGoldenCompassBtnClicked(UIEventSender sender)
    {
        OnClose();
        AudioManager.PlaySecondLevelBtnAudio();
        GoldenCompass.Open();
    }

    /// <summary>
    /// Destroys the hub through Clear and shows main info again. Most feature handlers call this
    /// before opening their own screen, whereas Close only hides the panel.
    /// </summary>
    public static void OnClose()
    {
        Clear();
        MainInfo.JustActive();
    }
    public static void Close()
    {
        Active(false);
    }

    /// <summary>
    /// Destroys the panel object (Unity defers this to the end of the frame), clears the
    /// LoginReward and LoginCDKReward panels and shows main info. loginActivityTr is not reset, but
    /// once destroyed it compares equal to null, so a later Active rebuilds and refills the lists.
    /// </summary>
    public static void Clear()
    {
        if (loginActivityTr)
        {
            Destroy(loginActivityTr.gameObject);
        }
        LoginReward.Clear();
        LoginCDKReward.Clear();
        MainInfo.JustActive();
    }

    /// <summary>
    /// Opens one sub-screen; any other value does nothing. Only the SevenDaysEvent branch hides the
    /// hub with Close first, and the LoginReward branch leaves main info untouched.
    /// </summary>
    public static void OpenActivityByType(ActivityType typeId)
    {
        if (typeId == ActivityType.LoginReward)
        {
            LoginReward.JustOpen();
        }
        else if (typeId == ActivityType.LoginSign)
        {
            MainInfo.JustUnActive();
            LoginSignedReward.Open();
        }
        else if (typeId == ActivityType.CDKReward)
        {
            MainInfo.JustUnActive();
            LoginCDKReward.Open();
        }
        else if (typeId == ActivityType.SevenDaysEvent)
        {
            Close();
            MainInfo.JustUnActive();
            SevenDaysEvent.Open();
        }
    }

    /// <summary>
    /// The key is the enum value as a decimal string, so SevenDays looks up "10". A missing bean or
    /// a show of 0 gives false.
    /// </summary>
    private static bool IsActivityShow(ActivityID aid)
    {
        if (activityBeans == null)
        {
            return false;
        }
        string key = ((int)aid).ToString();
        if (!activityBeans.ContainsKey(key))
        {
            return false;
        }
        LoginActivityBean bean = activityBeans[key];
        return bean.show != 0;
    }

    /// <summary>
    /// Sums the pending counts of shown activities onto the HuodongBtn badge. The sum covers the
    /// three reward NewCounts, SevenDays UnFinish clamped to 0..5 while the instance is enabled, up
    /// to 2 for Alliance, 1 for a pickable month card, and the fund store count. For example,
    /// LoginReward 1 plus SevenDays UnFinish 7 plus a pickable month card gives 1 + 5 + 1 = 7. With
    /// no beans the badge is set to 0.
    /// </summary>
    public static void SetTotalNewCount()
    {
        if (activityBeans == null || activityBeans.Count <= 0)
        {
            SetNewCountByParentPath("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn", 0);
            return;
        }

        int count = 0;
        if (IsActivityShow(ActivityID.LoginLottery))
        {
            count += LoginReward.NewCount;
        }
        if (IsActivityShow(ActivityID.CDKeyReward))
        {
            count += LoginCDKReward.NewCount;
        }
        if (IsActivityShow(ActivityID.DailySign))
        {
            count += LoginSignedReward.NewCount;
        }
        if (IsActivityShow(ActivityID.SevenDays))
        {
            count += (SevenDaysEvent.Instance == null || !SevenDaysEvent.Instance.IsEnable) ? 0 : Mathf.Clamp(SevenDaysEvent.Instance.UnFinish, 0, 5);
        }
        if (IsActivityShow(ActivityID.Alliance) && AllianceVanguardMgr.Instance != null && AllianceVanguardMgr.Instance.State != AllianceVanguardMgr.ActivityState.NotActive)
        {
            if (AllianceVanguardMgr.Instance.CanFirstRankLevelRewardPicked)
            {
                ++count;
            }
            if (AllianceVanguardMgr.Instance.CanTodayRewardPick)
            {
                ++count;
            }
        }
        if (IsActivityShow(ActivityID.MonthCard) && MonthCard.CanPick())
        {
            ++count;
        }
        if (IsActivityShow(ActivityID.Fund))
        {
            count += StarcraftFundDataStore.NewCount;
        }
        SetNewCountByParentPath("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn", count);
    }

    /// <summary>
    /// Uses the same key format as activityBeans, so Alliance writes to "18".
    /// </summary>
    public static void SetNewCountByActivityID(ActivityID aid, int count)
    {
        NormalActivityScroll.SetNewCount("" + (int)aid, count);
    }

    /// <summary>
    /// Does nothing when the path is not found. A found transform must have a NewCount child that
    /// carries a NewCountItem.
    /// </summary>
    public static void SetNewCountByParentPath(string parentPath, int count)
    {
        Transform parentTrans = UIManager.GetUITransformForAnyRoot(parentPath);
        if (parentTrans == null)
        {
            return;
        }
        NewCountItem newCountView = parentTrans.FindChild("NewCount").GetComponent<NewCountItem>();
        newCountView.Amount = count;
    }

    /// <summary>
    /// OnClose re-shows main info, and OpenActivityByType hides it again for every type except
    /// LoginReward.
    /// </summary>
    public static void OpenLoginActivity(ActivityType rewardType)
    {
        OnClose();
        OpenActivityByType(rewardType);
    }

    public static void OnChargeRewardsBtnClick(UIEventSender sender)
    {
        OnClose();
        ChargeRewards.Open();
    }

    public static void OnMonthCardBtnClick(UIEventSender sender)
    {
        OnClose();
        MonthCard.Open();
    }

    public static void OnResourceSupplyBtnClicked(UIEventSender sender)
    {
        OnClose();
        CashShop.OpenResShop();
    }

    public static void OnWelfareGiftBtnClicked(UIEventSender sender)
    {
        OnClose();
        CashShop.OpenTimeShop();
    }

    /// <summary>
    /// When RandomSelectOneBuilding finds no building with the given id, the army building shop
    /// opens centered on the given item instead of the feature. The next two handlers follow the
    /// same pattern.
    /// </summary>
    public static void OnResearchBtnClicked(UIEventSender sender)
    {
        OnClose();
        if (CityBuildingCtrl.RandomSelectOneBuilding("b1010") == null)
        {
            BuildingShop.OpenArmyBuildingShop();
            BuildingShop.ShowItemCentered("s2003");
            return;
        }
        WeaponSystem.Open();
    }

    public static void OnMilitaryTechBtnClicked(UIEventSender sender)
    {
        OnClose();
        if (CityBuildingCtrl.RandomSelectOneBuilding("b1014") == null)
        {
            BuildingShop.OpenArmyBuildingShop();
            BuildingShop.ShowItemCentered("s2007");
            return;
        }
        ArmyResearchCtrl.Show();
    }

    public static void OnAllianceListBtnClicked(UIEventSender sender)
    {
        OnClose();
        if (CityBuildingCtrl.RandomSelectOneBuilding("b1020") == null)
        {
            BuildingShop.OpenArmyBuildingShop();
            BuildingShop.ShowItemCentered("s2008");
            return;
        }
        if (UserData.Instance.LeagueId >= 0)
        {
            AllianceCtrl.OpenMainPanel();
        }
        else
        {
            AllianceCtrl.OpenMainPanel();
        }
    }

    public static void OnRankUpgradeBtnClicked(UIEventSender sender)
    {
        OnClose();
        Ranking.OpenExploitRank();
    }

    public static void OnFightGodClicked(UIEventSender sender)
    {
        OnClose();
        Ranking.OpenFightGodRank();
    }

    public static void OnPlaneOfMoneyClicked(UIEventSender sender)
    {
        OnClose();
        PlaneOfMoney.Open();
    }

    public static void OnDiscountSaleBtnClicked(UIEventSender sender)
    {
        OnClose();
        DiscountSale.Open();
    }

    private static void OnActive(bool active)
    {
        if (loginActivityTr)
        {
            loginActivityTr.gameObject.SetActive(active);
        }
    }
}

/// <summary>
/// One server activity record, with fields named after the payload keys.
/// </summary>
public class LoginActivityBean
{
    public string id;
    public int sort;
    public int status;
    public string name;
    public long destroy_time;
    public long start_time;
    public List<object> channel_type;
    public List<object> member;
    public long create_time;
    public long end_time;
    public Dictionary<string, object> data;
    public int top;
    public string desc;
    public int show;
    public string icon = string.Empty;
    public string image = string.Empty;
    public int isNew;

    /// <summary>
    /// Every key read here must be present, because the Dictionary indexer throws
    /// KeyNotFoundException on a missing one. Numbers go through Convert, so any numeric JSON type
    /// is accepted. The method ends by passing the data dictionary to AnalyzeData.
    /// </summary>
    public void setData(string id, Dictionary<string, object> data)
    {
        this.id = id;
        this.sort = System.Convert.ToInt32(data["sort"]);
        this.status = System.Convert.ToInt32(data["status"]);
        this.destroy_time = System.Convert.ToInt64(data["destroy_time"]);
        this.start_time = System.Convert.ToInt64(data["start_time"]);
        this.create_time = System.Convert.ToInt64(data["create_time"]);
        this.end_time = System.Convert.ToInt64(data["end_time"]);
        this.top = System.Convert.ToInt32(data["top"]);
        this.name = (string)data["name"];
        desc = (string)data["desc"];
        this.channel_type = (List<object>)data["channel_type"];
        this.member = (List<object>)data["member"];
        this.data = (Dictionary<string, object>)data["data"];
        this.icon = (string)data["icon"];
        this.image = (string)data["image"];
        this.show = System.Convert.ToInt32(data["show"]);
        isNew = System.Convert.ToInt32(data["new"]);//是否新开需求

        AnalyzeData(id, this.data);
    }

    /// <summary>
    /// Stores the payload first, then hands it to the first feature whose key string equals id.
    /// Some parsers get the bare dictionary, others the whole bean. An id that matches none is
    /// still stored, and the hub total is recalculated in every case.
    /// </summary>
    public void AnalyzeData(string id, Dictionary<string, object> data)
    {
        this.data = data;
        if (id == string.Empty + LoginReward.getLoginRewardKey())
        {
            LoginReward.AnalyzeLoginRewardS2CData(data);
        }
        else if (id == string.Empty + LoginDiscounts.getLoginRewardKey())
        {
            LoginDiscounts.AnalyzeLoginDiscountsS2CData(data);
        }
        else if (id == string.Empty + LoginSignedReward.getSignedRewardKey())
        {
            LoginSignedReward.AnalyzeSignedRewardS2CData(data);
        }
        else if (id == string.Empty + GoldenCompass.ID)
        {
            GoldenCompass.AnalyzeGoldenCompassS2CData(data);
        }
        else if (id == string.Empty + GoldenCompass.ExtraID)
        {
            GoldenCompass.AnalyzeGoldenCompassExtraReward(this);
        }
        else if (id == "7")
        {
            UniversSuperSoldier.AnalyzeUniversData(this);
        }
        else if (id == string.Empty + DiscountSale.dataIndex)
        {
            DiscountSale.InitData(this);
        }
        else if (id == string.Empty + FamouseMan.exploitDataIndex)
        {
            FamouseMan.GetExploitData(this);
        }
        else if (id == string.Empty + FamouseMan.fightGodDataIndex)
        {
            FamouseMan.GetFightGodData(this);
        }
        else if (id == string.Empty + FamouseMan.arenaDataIndex)
        {
            FamouseMan.GetArenaData(this); 
        }
        else if (id == string.Empty + FamouseMan.assemblyDataIndex)
        {
            FamouseMan.GetAssemblyData(this);
        }
        else if (id == string.Empty + (int)LoginActivity.ActivityID.Tuhaoji)
        {
            PlaneOfMoney.AnalyzeMassage(this);
        }
        else if (id == string.Empty + (int)LoginActivity.ActivityID.SingledayConsume)
        {
            SingledayConsume.AnalyzeBean(this);
        }

        LoginActivity.SetTotalNewCount();
    }

    public bool isCanOpen()
    {
        return isCanOpen(false);
    }

    /// <summary>
    /// Checks in order for status 1, a start_time after now, and a create_time after now, using
    /// UtilMath.UnixTimeStempNow rather than the server time that DispatchActivityEvent compares
    /// with. The first failing check logs a warning, optionally shows a dialog, and returns false.
    /// </summary>
    public bool isCanOpen(bool isShowMsg)
    {
        string str = string.Empty;

        //活动暂时不可用 
        if (status == 1)
        {
            //1 被临时关闭 2显示
            str = "被临时关闭";
            UtilLog.LogWarning(name + "被临时关闭");
            if (isShowMsg)
            {
                AlertDialog.ShowDialog(null, null, "提示", str, new string[] { "确定" }, AlertDialog.Style.BeAttack);
            }
            return false;
        }

        //活动开始时间
        if (start_time > UtilMath.UnixTimeStempNow())
        {
            str = "还未开始";
            if (isShowMsg)
            {
                AlertDialog.ShowDialog(null, null, "提示", str, new string[] { "确定" }, AlertDialog.Style.BeAttack);
            }
            UtilLog.LogWarning(name + "还未开始");
            return false;
        }

        //活动创建时间
        if (create_time > UtilMath.UnixTimeStempNow())
        {
            str = "活动暂时未开放";
            if (isShowMsg)
            {
                AlertDialog.ShowDialog(null, null, "提示", str, new string[] { "确定" }, AlertDialog.Style.BeAttack);
            }
            UtilLog.LogWarning(name + str);
            return false;
        }
        return true;
    }
}
