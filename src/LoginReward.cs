/*
 * Drives the daily login lottery panel: it reads the lottery state from the activity bean stored
 * in LoginActivity, decides whether the panel may open, finds or creates the panel under the
 * notice UI root, and sends the RPCs that fetch and claim the reward. Server data arrives through
 * AnalyzeLoginRewardS2CData and S2CLoginReward; the first sets the remaining draw count and badge,
 * then may open the notice. LoginRewardCtr spins a highlight over the slots and calls back into
 * EnableBaoCangPanel when it lands on the slot whose id matches getLoginRewardId. The static
 * loginLock flag lets OnCloseOpenNotice open the notice at most once until ClearData resets it.
 * The class also turns the daily reward configuration into the icon entries that LoginRewardItem
 * displays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NewbieGuide;


public class LoginReward : MonoBehaviour
{
    /// <summary>
    /// Cached panel root; Active fills it on first use and ClearUI destroys its GameObject.
    /// </summary>
    public static Transform loginRewardTr = null;
    private static int _newCount = 0;
    /// <summary>
    /// Setting the count also pushes it to LoginActivity as the badge for the lottery activity, so
    /// always assign through the property rather than the field.
    /// </summary>
    public static int NewCount
    {
        get { return _newCount; }
        set
        {
            _newCount = value;
            LoginActivity.SetNewCountByActivityID(LoginActivity.ActivityID.LoginLottery, _newCount);
        }
    }
    /// <summary>
    /// Once true, OnCloseOpenNotice and FirstLoginOpenNotice stop opening the notice; only
    /// ClearData sets it back to false.
    /// </summary>
    public static bool loginLock = false;
    /// <summary>
    /// Remaining draws as last reported by the server; the client does not decrement it.
    /// </summary>
    public static int cntCount = 0;
    /// <summary>
    /// open or close
    /// </summary>
    public static void Open()
    {
        // Nothing opens while the newbie guide runs or the alliance guide is unfinished, and the
        // notice is not shown either.
        if (NewbieGuideCtrl.IsRunningGuide() || !AllianceVanguardMgr.IsGuideFinished())
            return;
        if (IsCanOpen())
        {
            // When the panel cannot open, the notice is offered instead, which also sets
            // loginLock.
            Active(true);
        }
        else
        {
            OnCloseOpenNotice();
        }
    }
    public static void JustOpen()
    {
        // Passing true makes IsCanOpen show an alert when the panel is refused; on success
        // loginLock is set, so the notice will not auto-open afterwards.
        if (IsCanOpen(true))
        {
            Active(true);
            loginLock = true;
        }
    }
    /// <summary>
    /// active
    /// </summary>
    /// <param name="active"></param>
    public static void Active(bool active)
    {
        // A destroyed panel compares equal to null under Unity's overloaded operator, so after
        // ClearUI the else branch runs and the panel is looked up or created again.
        if (loginRewardTr != null)
        {
            loginRewardTr.gameObject.SetActive(active);
            SetCNT(cntCount);
        }
        else
        {
            // Reuses a panel already in the hierarchy before instantiating the prefab, so repeated
            // calls do not create duplicates.
            loginRewardTr = UIManager.GetUITransform("/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward");

            if (loginRewardTr == null)
            {
                string panelName = "LoginReward";
                string path = "UI/Panels/LoginReward/LoginReward";
                loginRewardTr = UIManager.InstantiateToAnyParent(path, "/NoticeUIRoot/Camera/Stretch/StretchPanel", panelName);

            }

            if (loginRewardTr != null)
            {
                // The scale is reset to 1 because the instantiated panel may not carry a unit
                // scale under its parent.
                loginRewardTr.localScale = new Vector3(1, 1, 1);
                loginRewardTr.gameObject.SetActive(active);
                SetCNT(cntCount);
            }
            else
            {
                UtilLog.LogError("can't find LoginReward panel!");
            }
        }
    }
    /// <summary>
    /// 请求 领奖信息入口
    /// </summary>
    public static void GetLoginRewardInfoData()
    {
        List<object> rpcInfo = new List<object>();
        // Sends the request with an empty argument list; the reply is handled outside this class.
        TcpRpc.Call(1042, rpcInfo);
    }
    /// <summary>
    /// 请求 领奖  入口
    /// </summary>
    public static void GetLoginReward()
    {
        List<object> rpcInfo = new List<object>();
        TcpRpc.Call(1043, rpcInfo);
    }

    /// <summary>
    /// The payload must be a list whose first item is the activity id and whose second is its data
    /// dictionary. Example: a first item of 5L is passed as "5" to LoginActivity and compared as
    /// its ToString() with DiscountSale.dataIndex.
    /// </summary>
    public static void S2CLoginReward(object json)
    {
        List<object> arr = (List<object>)json;
        Dictionary<string, object> rwData = (Dictionary<string, object>)arr[1];
        LoginActivity.AnalyzeData(Convert.ToInt32(arr[0]) + "", rwData);

        if (arr[0].ToString().Equals(DiscountSale.dataIndex))
        {
            DiscountSale.UpdateDiscountSaleData(rwData);
        }
    }
    /// <summary>
    /// 登录数据初始化
    /// </summary>
    /// <param name="rwData"></param>
    public static void AnalyzeLoginRewardS2CData(Dictionary<string, object> rwData)
    {
        // Payloads without "status" skip the count update, but FirstLoginOpenNotice below still
        // runs.
        if (rwData != null && rwData.ContainsKey("status"))
        {
            int status = Convert.ToInt32(rwData["status"]);
            int cnt = Convert.ToInt32(rwData["cnt"]);
            cntCount = cnt;
            // Status 2 means the reward has been claimed, so the badge clears; otherwise any
            // remaining draws count wins. Example: status 0 with cnt 3 gives a badge of 3, and
            // status 1 with cnt 0 gives 1.
            if (status == 2)
            {
                NewCount = 0;
            }
            else if (cnt != 0)
            {
                NewCount = cnt;
            }
            else if (status == 1)
            {
                NewCount = 1;
            }
            else
            {
                NewCount = 0;
            }

            // A claimed reward closes any panel that is already shown.
            if (loginRewardTr && status == 2)
            {
                ClearUI();
            }
        }

        FirstLoginOpenNotice();
    }
    /// <summary>
    /// first login check notice
    /// </summary>
    public static void FirstLoginOpenNotice()
    {
        if (NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }
        // Both guards matter: loginLock stops a second open, and Notice.CanOpen lets the notice
        // module veto it.
        if (loginLock == false && Notice.CanOpen())
        {
            OnCloseOpenNotice();
        }
    }
    /// <summary>
    /// check 
    /// </summary>
    public static bool IsCanOpen()
    {
        return IsCanOpen(false);
    }
    /// <summary>
    /// Besides answering the question, this has side effects: status 1 activates the panel, locks
    /// the reward button and makes the controller replay the landed result.
    /// </summary>
    public static bool IsCanOpen(bool isShowMsg)
    {
        // No bean means no lottery data has been received yet, so the panel stays closed and no
        // alert is shown.
        if (GetLoginRewardBean() == null)
        {
            return false;
        }

        int status = Convert.ToInt32(GetLoginRewardBean().data["status"]);
        int cnt = Convert.ToInt32(GetLoginRewardBean().data["cnt"]);
        if (status == 2)
        {
            if (isShowMsg)
            {
                AlertDialog.ShowDialog(null, null, "提示", "您已经领取过了！", new string[] { "确定" }, AlertDialog.Style.Error);
            }
            return false;
        }
        else if (status == 1)
        {
            // Status 1 returns true with the panel already active; Open then calls Active again,
            // which only re-shows the panel and refreshes the count.
            Active(true);
            SetRewardBtEnable(false);

            if (LoginRewardCtr.Instance)
            {
                LoginRewardCtr.Instance.GetRewardIndex();
            }
            return true;
        }
        else if (GetLoginRewardBean().isCanOpen(isShowMsg) && status == 0 && cnt != 0)
        {
            return true;
        }
        // Reached for any status other than 1 or 2 when the bean refuses, the status is not 0, or
        // no draws remain; the alert shows only when isShowMsg is true.
        if (isShowMsg)
        {
            AlertDialog.ShowDialog(null, null, "提示", "您今日领奖次数已经用完了！", new string[] { "确定" }, AlertDialog.Style.Error);
        }
        return false;
    }

    /// <summary>
    /// Looks the bean up under the key from getLoginRewardKey, converted to a string; it returns
    /// null when the activity has not been received.
    /// </summary>
    static LoginActivityBean GetLoginRewardBean()
    {
        if (LoginActivity.activityBeans.ContainsKey(""+getLoginRewardKey()))
        {
            return LoginActivity.activityBeans["" + getLoginRewardKey()];
        }
        return null;
    }
    
    public static int getLoginRewardKey()
    {
        return 1;
    }

    /// <summary>
    /// Requires the bean to exist; with no bean the data access throws. The result is the id the
    /// spin must stop on.
    /// </summary>
    public static int getLoginRewardId()
    {
        int rewardId = Convert.ToInt32(GetLoginRewardBean().data["reward_id"]);
        return rewardId;
    }

    public static string GetLoginRewardPrefabPath(string panelName)
    {
        return string.Format("UI/Panels/LoginReward/{0}", panelName);
    }

    /// <summary>
    /// Overload used by LoginRewardCtr when the spin lands; it forwards the landed item's slot
    /// index.
    /// </summary>
    public static void EnableBaoCangPanel(bool active, LoginRewardItem checkedItem)
    {
        EnableBaoCangPanel(active, checkedItem.index);
    }
	//暴暴宣传界面
    public static void EnableBaoCangPanel(bool active, int index)
    {
        // Requires the LoginReward panel to exist, because the BaoCang child is looked up under it
        // and used without a null check.
        Transform trans_BaoCang = UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang");
        trans_BaoCang.gameObject.SetActive(active);
        LoginRewardItem baocangReward = trans_BaoCang.FindChild("Item").GetComponent<LoginRewardItem>();
        // Points the showcase item at the landed slot so that setUiInfo shows that slot's reward.
        baocangReward.index = index;
        baocangReward.setUiInfo();
    }
    /// <summary>
    /// 暴暴点击事件
    /// </summary>
    /// <param name="sender"></param>
    public static void OnBaoCangClick(UIEventSender sender)
    {
        UtilLog.LogNormal("OnBaoCangClick");
        // The claim is sent before the UI decides what to do. The branch uses the count from the
        // last server data, so a count of 1 still leaves the panel open here.
        GetLoginReward();
        if (cntCount <= 0)
        {
            ClearUI();
            OnCloseOpenNotice();
        }
        else
        {
            // With draws remaining, the showcase is hidden and the reward button re-enabled so
            // that the player can spin again.
            Transform trans_BaoCang = UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang");
            trans_BaoCang.gameObject.SetActive(false);
            SetCNT(cntCount);
            SetRewardBtEnable(true);
        }
    }
    
    public static void OnCloseOpenNotice()
    {
        if (loginLock == false && AllianceVanguardMgr.IsGuideFinished())
        {
            Notice.Open();
        }
        // Set even when the notice was not opened, so that a later call cannot open it.
        loginLock = true;
    }
    /// <summary>
    /// reward on click
    /// </summary>
    /// <param name="sender"></param>
    public static void OnRewardOnClick(UIEventSender sender)
    {
        // The clicked button's collider is disabled before the request goes out, so repeated taps
        // cannot send it twice; SetRewardBtEnable(true) turns it back on.
        sender.transform.GetComponent<BoxCollider>().enabled = false;
        OnRewardClick();
    }
    /// <summary>
    /// set enable /disable
    /// </summary>
    /// <param name="isEnable"></param>
    public static void SetRewardBtEnable(bool isEnable)
    {
        // Does nothing when the button is not found, for example before the panel exists.
        Transform bt = UtilUnity.FindChild(loginRewardTr, "RewardBt");
        if (bt)
        {
            bt.GetComponent<BoxCollider>().enabled = isEnable;
        }
    }
    /// <summary>
    /// 剩余次数
    /// </summary>
    /// <param name="cnt"></param>
    public static void SetCNT(int cnt)
    {
        if (loginRewardTr == null)
        {
            return;
        }
        // Only a direct child named CNT is searched; when it is absent, the count is only logged.
        Transform trans = loginRewardTr.FindChild("CNT");
        if (trans)
        {
            trans.GetComponent<UILabel>().text = "今日剩余可抽奖次数 [00FF00]" + cnt;
        }
        else
        {
            UtilLog.LogDebug("cnt=" + cnt);
        }
    }
    /// <summary>
    /// close
    /// </summary>
    /// <param name="sender"></param>
    public static void OnCloseClick(UIEventSender sender)
    {
        ClearUI();

        OnCloseOpenNotice();
    }

    /// <summary>
    /// Sends the info request and starts the spin at the same time; the spin stops only when a slot
    /// matches getLoginRewardId, so it depends on the bean holding the new reward id.
    /// </summary>
    public static void OnRewardClick()
    {
        // 发送抽奖命令
        GetLoginRewardInfoData();
        if (LoginRewardCtr.Instance)
        {
            LoginRewardCtr.Instance.SetEnable(true);
        }
    }
    /// <summary>
    /// clear ...
    /// </summary>
    public static void ClearUI()
    {
        if (loginRewardTr)
        {
            // Destroys the panel GameObject but keeps the reference; Unity's null check makes
            // later checks treat it as gone.
            GameObject.Destroy(loginRewardTr.gameObject);
        }
    }
    /// <summary>
    /// clear all
    /// </summary>
    public static void Clear()
    {
        ClearUI();
        ClearData();
    }
    /// <summary>
    /// clear data
    /// </summary>
    public static void ClearData()
    {
        // Only the notice lock is reset; cntCount, NewCount and cached reward data keep their
        // values.
        loginLock = false;
    }

    /// <summary>
    /// Maps the local date to Monday = 1 through Sunday = 7, unlike DayOfWeek where Sunday is 0.
    /// Example: Sunday returns 7, which is the key used into LoginDailyLotteryEvent data.
    /// </summary>
    public static int getWeekDay()
    {
        DayOfWeek week = UtilMath.GetNowDateTime().DayOfWeek;
        if (week == DayOfWeek.Monday)
        {
            return 1;
        }
        else if (week == DayOfWeek.Tuesday)
        {
            return 2;
        }
        else if (week == DayOfWeek.Wednesday)
        {
            return 3;
        }
        else if (week == DayOfWeek.Thursday)
        {
            return 4;
        }
        else if (week == DayOfWeek.Friday)
        {
            return 5;
        }
        else if (week == DayOfWeek.Saturday)
        {
            return 6;
        }
        else if (week == DayOfWeek.Sunday)
        {
            return 7;
        }
        return 0;
    }

    /// <summary>
    /// The numeric values are stored as the first element of each reward entry and cast back by
    /// LoginRewardItem, so the order and values must stay in step with it.
    /// </summary>
    public enum RewardType
    {
        Resource = 0,
        Percent = 1,
        Soldier = 2,
        Weanpon = 3,
        Picture = 4,
        CdTime = 5,
        ArenaTimes = 6,
        YuanBingTimes = 7,
        BuilderAmount = 8,
    }

    /// <summary>
    /// Produces one entry per reward id listed for today, in the dictionary's enumeration order.
    /// LoginRewardItem indexes this list by slot name, so the order decides which slot shows which
    /// reward. The keys must be boxed ints for the foreach cast.
    /// </summary>
    public static List<List<object>> GetRewardIconValue()
    {
        Dictionary<object, object> todayRewardData = (Dictionary<object, object>)LoginDailyLotteryEvent.GetData()[getWeekDay()];
        Dictionary<object, object> todayRewardList = (Dictionary<object, object>)todayRewardData["rewardIdList"];

        List<List<object>> iconValue = new List<List<object>>();

        int len = todayRewardList.Keys.Count;
        foreach (int key in todayRewardList.Keys)
        {
             iconValue.Add(GetRewardValue(key));
        }

        return iconValue;
    }

    public static List<object> GetRewardValue(int rewardId)
    {
        // Every field read below must exist in the config row, or the dictionary lookup throws.
        Dictionary<object, object> rewardData = (Dictionary<object, object>)LoginRewardData.GetData()[rewardId];

        object[] resourceList = (object[])rewardData["resource"];
        object[] percentList = (object[])rewardData["percentResource"];
        object[] weaponList = (object[])rewardData["soldierList"];
        object[] weanponList = (object[])rewardData["weapon"];
        object[] pictureList = (object[])rewardData["picture"];
        object cdTime = rewardData["cdTime"];
        object arenaTimes = rewardData["arenaTimes"];
        object yuanbingTimes = rewardData["yuanbingTimes"];
        object builderAmount = rewardData["builderAmount"];

        List<object> resValue = GetListIndexValue(RewardType.Resource, resourceList, rewardId);
        List<object> percentValue = GetListIndexValue(RewardType.Percent, percentList, rewardId);
        List<object> weaponValue = GetListIndexValue(RewardType.Soldier, weaponList, rewardId);
        List<object> weanponValue = GetListIndexValue(RewardType.Weanpon, weanponList, rewardId);
        List<object> pictureValue = GetListIndexValue(RewardType.Picture, pictureList, rewardId);

        // Only one reward kind is shown per id, chosen in this priority order; later fields are
        // ignored once an earlier one yields an entry.
        if (resValue != null)
            return resValue;
        else if (percentValue != null)
            return percentValue;
        else if (weaponValue != null)
            return weaponValue;
        else if (weanponValue != null)
            return weanponValue;
        else if (pictureValue != null)
            return pictureValue;
        else if (cdTime != null)
        {
            // Scalar rewards use the layout type, reward id, icon name, value, atlas path, the
            // same layout as resource entries.
            List<object> obj = new List<object>();
            obj.Add(RewardType.CdTime);
            obj.Add(rewardId);
            obj.Add("CdTime");
            obj.Add(cdTime);
            obj.Add("Atlas/_IconAtlas01.prefab");
            return obj;
        }
        else if (arenaTimes != null)
        {
            List<object> obj = new List<object>();
            obj.Add(RewardType.ArenaTimes);
            obj.Add(rewardId);
            obj.Add("jinjichang");
            obj.Add(arenaTimes);
            obj.Add("Atlas/_IconAtlas01.prefab");
            return obj;
        }
        else if (yuanbingTimes != null)
        {
            List<object> obj = new List<object>();
            obj.Add(RewardType.YuanBingTimes);
            obj.Add(rewardId);
            obj.Add("yuanbin");
            obj.Add(yuanbingTimes);
            obj.Add("Atlas/_IconAtlas01.prefab");
            return obj;
        }
        else if (builderAmount != null)
        {
            List<object> obj = new List<object>();
            obj.Add(RewardType.BuilderAmount);
            obj.Add(rewardId);
            obj.Add("parade_tubiao");
            obj.Add(builderAmount);
            obj.Add("Atlas/_IconAtlas01.prefab");
            return obj;
        }

        // Null when no field yields anything; that null entry is then stored in the slot list.
        return null;
    }

    /// <summary>
    /// Returns the entry for the first usable element, or null for an empty array or when no
    /// element qualifies. Soldier entries carry one extra element: name, level and count in place
    /// of icon name and value.
    /// </summary>
    public static List<object> GetListIndexValue(RewardType rewardType, object[] rwList, int rewardId)
    {
        List<object> obj = new List<object>();
        if (rwList.Length == 0)
        {
            return null;
        }

        int len = rwList.Length;
        for (int i = 0; i < len; i++)
        {
            // Resource and percent arrays are indexed by resource type, so the first non-zero
            // position picks the icon. Example: [0, 500, 0, 0] stops at index 1 and yields value
            // 500 with getIconName(1).
            if (rewardType == RewardType.Resource || rewardType == RewardType.Percent)
            {
                double value = Convert.ToDouble(rwList[i]);
                if (value != 0)
                {
                    obj.Add(rewardType);
                    obj.Add(rewardId);
                    obj.Add(getIconName(i));
                    obj.Add(value);
                    obj.Add("Atlas/_IconAtlas01.prefab");
                    return obj;
                }
            }
            else if (rewardType == RewardType.Soldier)
            {
                object[] soldierArr = (object[])rwList[i];
                if (soldierArr != null)
                {
                    obj.Add(rewardType);
                    obj.Add(rewardId);
                    obj.Add((string)soldierArr[0]);
                    obj.Add(Convert.ToInt32(soldierArr[1]));
                    obj.Add(Convert.ToInt32(soldierArr[2]));
                    obj.Add("Atlas/_IconAtlas01.prefab");
                    return obj;
                }
            }
            else if (rewardType == RewardType.Weanpon)
            {
                object[] weanponArr = (object[])rwList[i];
                if (weanponArr != null)
                {
                    string iconName = WeaponSystem.GetWeaponIconName(UtilString.GetIdFromTypeLevel((string)weanponArr[0], 1));
                    obj.Add(rewardType);
                    obj.Add(rewardId);
                    obj.Add(iconName);
                    obj.Add(Convert.ToInt32(weanponArr[1]));
                    obj.Add("Atlas/_IconAtlas02.prefab");
                    return obj;
                }
            }
            else if (rewardType == RewardType.Picture)
            {
                object[] pictureArr = (object[])rwList[i];
                if (pictureArr != null)
                {
                    // The quality is stored as a string and parsed to an int, then used as a
                    // WeaponDataStructure.Quality to pick the sprite.
                    int quality = int.Parse((string)pictureArr[0]);
                    string iconName = WeaponSystem.GetQualitySpriteName((WeaponDataStructure.Quality)quality);
                    obj.Add(rewardType);
                    obj.Add(rewardId);
                    obj.Add(iconName);
                    obj.Add(Convert.ToInt32(pictureArr[1]));
                    obj.Add("Atlas/_IconAtlas02.prefab");
                    return obj;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Indexes 0 through 3 have icons; any other index yields an empty sprite name.
    /// </summary>
    public static string getIconName(int index)
    {
        string iconName = string.Empty;
        if (index == 0)
        {
            iconName = "jingkuang";
        }
        else if (index == 1)
        {
            iconName = "qikuang";
        }
        else if (index == 2)
        {
            iconName = "junfei";
        }
        else if (index == 3)
        {
            iconName = "anwuzhi";
        }
        return iconName;
    }

    /// <summary>
    /// Values of at most 1 are treated as fractions and shown as percent, larger values as whole
    /// numbers. Example: 0.25 gives "25%", 1 gives "100%" and 1500 gives "1500".
    /// </summary>
    public static string getRewardResourceValue(double value)
    {
        if (value <= 1)
        {
            return (int)(value*100) + "%";
        }
        return ""+(int)value;
    }
}
