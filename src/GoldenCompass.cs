/*
 * Runs a paid draw panel tied to two login activities. Open shows or builds the panel, then parses
 * the activity data stored under ID and ExtraID. AnalyzeGoldenCompassS2CData keeps the cost and
 * gain tables in cosResource and buyResource, which IsCanBuy and the GetBuy*Info text builders
 * read. It also forwards reward ids to GoldenCompassCtr.Instance, either for a spin or for a
 * ten-item display. Single buys pass a confirm dialog and send RPC 1069, and ten-buys send RPC
 * 1082. readyBuy stays false while Open parses, and isRunningCompass blocks the single-buy and
 * close buttons while a spin runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GoldenCompass : MonoBehaviour
{
    public static string ID = "4";    //登陆活动id
    public static string ExtraID = "6";//额外奖励id
    public static int rewardId = -1;	//后台发的奖励id
    public static Transform GoldenCompassTr;  //界面prefab原始控件
    /// <summary>
    /// Backing value for NewCount; setting NewCount also reports the count to LoginActivity.
    /// </summary>
    private static int _newCount = 0;   //new图标次数 
    /// <summary>
    /// Ten-buy result container, looked up only when Active first finds or builds the panel.
    /// </summary>
    private static Transform buyTenShow;
    /// <summary>
    /// Raised by SendBuyTenCmd; OpenBuyTenShow displays results only while it is true, and Clear
    /// does not reset it.
    /// </summary>
    public static bool canTenBuyShowOn = false;
    //花费
    public static Dictionary<string, object> cosResource = null;
    //获得
    public static Dictionary<string, object> buyResource = null;
    /// <summary>
    /// 判断是否是用户点击操作
    /// </summary>
    public static bool readyBuy = false;
    //是否罗盘在旋转
    public static bool isRunningCompass = false;
    /// <summary>
    /// SuperRewardInfo child of the extra reward area, cached so the show and hide handlers can
    /// toggle it.
    /// </summary>
    private static Transform spInfoPanel;

    public static int NewCount
    {
        set
        {
            _newCount = value;
            LoginActivity.SetNewCountByActivityID(LoginActivity.ActivityID.GoldenCompass,_newCount);
        }
        get { return _newCount; }
    }

    /// <summary>
    /// readyBuy is lowered while the stored data is parsed, so that data cannot trigger a result
    /// dialog or a spin. It is raised afterwards so later parses can.
    /// </summary>
    public static void Open()
    {
        readyBuy = false;
        Active(true);
        AnalyzeGoldenCompassS2CData(LoginActivity.GetBeanByKey(GoldenCompass.ID).data);
        AnalyzeGoldenCompassExtraReward(LoginActivity.GetBeanByKey(ExtraID));
        readyBuy = true;
    }

    /// <summary>
    /// Resources are checked for ten purchases before the confirm dialog appears.
    /// </summary>
    public static void OnClickBuyTenBtn(UIEventSender sender)
    {
        if (IsCanBuy(10))
        {
            AlertDialog.ShowDialog(SendBuyTenCmd, null, "购买提示", "确定购买？", new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
    }

    /// <summary>
    /// The flag is raised after the RPC is sent, letting a later parse with several reward ids show
    /// the ten-result display.
    /// </summary>
    public static void SendBuyTenCmd(bool isSure, object args)
    {
        if (isSure)
        {
            UtilLog.LogDebug("send golden compass buy ten");
            TcpRpc.Call(1082, null);
            canTenBuyShowOn = true;
        }
    }

    /// <summary>
    /// Needs both the BuyTenShow child and a controller instance; if either is missing it logs and
    /// returns.
    /// </summary>
    private static void OpenBuyTenShow(List<object> rewardIdList, Dictionary<string, object> lotteryInfo)
    {
        if (buyTenShow == null)
        {
            UtilLog.LogWarning("No BuyTen Show");
            return;
        }
        if (GoldenCompassCtr.Instance == null)
        {
            UtilLog.LogError("No GoldenCompassCtrl Instance");
            return;
        }
        if (canTenBuyShowOn)
        {
            GoldenCompassCtr.Instance.TenBoxShow(rewardIdList, buyTenShow,lotteryInfo);
        }
    }

    /// <summary>
    /// Destroying the clicked object's UIEventListener drops the handlers attached to it;
    /// Object.Destroy takes effect at the end of the frame.
    /// </summary>
    public static void CloseBuyTenShow(GameObject go)
    {
        buyTenShow.gameObject.SetActive(false);
        UIEventListener uel = go.GetComponent<UIEventListener>();
        if (uel != null)
        {
            Object.Destroy(uel);
        }
    }

    /// <summary>
    /// When no panel is cached, an existing one under the stretch panel is reused before a new one
    /// is instantiated. Scale is reset to 1, and buyTenShow is found only on this path.
    /// </summary>
    public static void Active(bool active)
    {
        if (GoldenCompassTr != null)
        {
            GoldenCompassTr.gameObject.SetActive(active);
        }
        else
        {
            GoldenCompassTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/GoldenCompassPanel");
            if (GoldenCompassTr == null)
            {
                string name = "GoldenCompassPanel";
                string path = "UI/Panels/GoldenCompass/" + name;
                GoldenCompassTr = UIManager.InstantiateToAnyParent(path, "/UIRoot/Camera/Stretch/StretchPanel", name);
            }

            if (GoldenCompassTr != null)
            {
                GoldenCompassTr.localScale = new Vector3(1, 1, 1);
                GoldenCompassTr.gameObject.SetActive(active);
            }
            else
            {
                UtilLog.LogError("can't find GoldenCompassTr panel!");
            }
            buyTenShow = UtilUnity.FindChild(GoldenCompassTr, "BuyTenShow");
        }
    }

    /// <summary>
    /// A single buy needs resources for one purchase and no spin in progress; confirming leads
    /// through OnSureBuy to RPC 1069.
    /// </summary>
    public static void OnBuyBtClick(UIEventSender sender)
    {
        if (IsCanBuy(1) && !isRunningCompass)
        {
            AlertDialog.ShowDialog(OnSureBuy, null, "购买提示", "确定购买？", new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
    }

    public static void OnSureBuy(bool isOk, object args)
    {
        if (isOk)
        {
            GetC2SStarBuy();
        }
    }

    /// <summary>
    /// Ignored while the compass spins; otherwise the panel is destroyed and main info is restored.
    /// </summary>
    public static void OnCloseBtClick(UIEventSender sender)
    {
        if (!isRunningCompass)
        {
            OnClose();
            MainInfo.JustActive();
        }
    }

    public static void OnClose()
    {
        Clear();
    }

    /// <summary>
    /// Destroys the panel and resets the reward id, resource tables and flags, so the next Open
    /// rebuilds and reparses everything.
    /// </summary>
    public static void Clear()
    {
        Active(false);
        if (GoldenCompassTr)
        {
            Destroy(GoldenCompassTr.gameObject);
        }
        rewardId = -1;
        cosResource = null;
        buyResource = null;
        readyBuy = false;
        GoldenCompassTr = null;
        isRunningCompass = false;
    }

    public static void AnalyzeGoldenCompassS2CData(Dictionary<string, object> rwData)
    {
        // rewardId goes back to -1 first, so null data or an empty id list leaves it at -1.
        rewardId = -1;
        if (rwData != null)
        {
            Dictionary<string, object> lotteryInfo = (Dictionary<string, object>)rwData["lotteryInfo"];
            List<object> rIdList = (List<object>)rwData["rewardId"];

            // One id is a single draw. After a user buy, it shows a dialog when no controller
            // exists, or starts the spin and sets isRunningCompass when one does. More than one id
            // goes to the ten-result display, and an empty list does neither.
            if (rIdList.Count == 1)
            {
                rewardId = Convert.ToInt32(rIdList[0]);
                if (readyBuy && !GoldenCompassCtr.Instance)
                {
                    // GetBuyWayInfo reads buyResource as stored before this message, since the new
                    // table is assigned further down. readyBuy then drops, so later single results
                    // stay silent until Open runs again.
                    AlertDialog.ShowDialog(null, null, "成功提示", GetBuyWayInfo() + "\n恭喜你获得[00ff00]" + LoginRewardDataInfo.GetRewardTipsById(rewardId) + "[-]", new string[] { "确定"}, AlertDialog.Style.Pay);
                    readyBuy = false;
                }
                else if (readyBuy && GoldenCompassCtr.Instance)
                {
                    isRunningCompass = true;
                    GoldenCompassCtr.Instance.SetEnable(true);
                }
            }
            else if (rIdList.Count > 1)
            {
                OpenBuyTenShow(rIdList,lotteryInfo);
            }

            // Assigned before SetButInfo below, whose text GetBuyInfo builds from these tables.
            cosResource = (Dictionary<string, object>)rwData["costResource"];
            buyResource = (Dictionary<string, object>)rwData["buyResource"];

            if (GoldenCompassCtr.Instance)
            {
                GoldenCompassCtr.Instance.InitIcon(lotteryInfo);
                GoldenCompassCtr.Instance.SetButInfo(GetBuyInfo());
            }
        }
    }

    public static void AnalyzeGoldenCompassExtraReward(LoginActivityBean bean)
    {
        // Without a controller instance nothing is updated, and past end_time the super reward
        // area is hidden.
        if (GoldenCompassCtr.Instance == null)
            return;
        Transform superReward = GoldenCompassTr.Find("SuperReward");
        if (UtilTime.GetTimeStamp() > bean.end_time)
        {
            superReward.gameObject.SetActive(false);
            return;
        }

        Dictionary<string, object> rwData = bean.data;
        if (rwData != null && GoldenCompassCtr.Instance != null)
        {
            List<object> tipsList = (List<object>)rwData["tips"];
            int curCount = System.Convert.ToInt32(rwData["cnt"]);
            Dictionary<string, object> tipsDetailDictory = (Dictionary<string, object>)rwData["desc"];
            string tips = string.Empty;
            List<int> countLeftList = new List<int>();

            // The desc keys are purchase-count thresholds, and only those still above cnt are
            // kept.
            foreach (KeyValuePair<string, object> pair in tipsDetailDictory)
            {
                int key = Convert.ToInt32(pair.Key);
                if (curCount < key)
                {
                    countLeftList.Add(key);
                }
            }

            if (countLeftList.Count > 0)
            {
                // leftCount is the smallest remaining threshold minus cnt. With cnt 7 and keys 5,
                // 10 and 20, thresholds 10 and 20 remain, so the minimum is 10 and leftCount is 3.
                int minCount = countLeftList[0];
                for (int i = 0; i < countLeftList.Count;i ++)
                {
                    if (countLeftList[i] < minCount)
                    {
                        minCount = countLeftList[i];
                    }
                }

                int leftCount = minCount - curCount;
                // start_time and end_time are Unix seconds, converted to local time and shown as
                // month and day.
                System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime().AddSeconds((double)bean.start_time);
                System.DateTime endTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime().AddSeconds((double)bean.end_time);
                tips += string.Format("{0}月{1}日", startTime.Month, startTime.Day) + "~" + string.Format("{0}月{1}日", endTime.Month, endTime.Day);
                tips += "\n再买[FF0000]" + leftCount.ToString() + "[-]次可获得[FFFF15]超级奖励[-]";
            }
            else
            {
                // Reached when no threshold exceeds cnt.
                tips += "[FFFF15]超级奖励已经全部领取[-]";
            }
            
            UtilUnity.FindChild(superReward, "SuperRewardLabel").GetComponent<UILabel>().text = tips;

            spInfoPanel = UtilUnity.FindChild(superReward, "SuperRewardInfo");
            Transform scrollParent = UtilUnity.FindChild(spInfoPanel, "ScrollParent");
            Transform scrollCamera = UtilUnity.FindChild(spInfoPanel, "ScrollCamera");
            Transform infoItem = UtilUnity.FindChild(scrollParent, "Info");
            // Each tip reuses row info_i if it exists, or else clones the Info template under
            // ScrollParent. Rows are filled from the end of the list, so tips a, b, c become
            // info_0 = c, info_1 = b, info_2 = a.
            for (int i = 0; i < tipsList.Count; ++i)
            {
                GameObject go = null;
                if (UtilUnity.FindChild(spInfoPanel, "info_" + i) == null)
                {
                    go = Object.Instantiate(infoItem.gameObject) as GameObject;
                    go.transform.parent = scrollParent;
                    go.transform.localScale = Vector3.one;
                    go.name = "info_" + i;
                }
                else
                {
                    go = UtilUnity.FindChild(spInfoPanel, "info_" + i).gameObject;
                }
                go.SetActive(true);
                UILabel label = UtilUnity.FindChild(go.transform, "Label").GetComponent<UILabel>();
                label.text = tipsList[tipsList.Count - i - 1].ToString();
            }

            // The viewport renders through the UI root camera, and repositionNow makes the grid
            // lay out the new rows.
            scrollCamera.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
            scrollParent.GetComponent<UIGrid>().repositionNow = true;

            Transform closeBtn = UtilUnity.FindChild(spInfoPanel, "CloseSuperInfo");
            // Both handlers are registered by full path on every call and only toggle spInfoPanel.
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(closeBtn), HideExtraRewardList);

            Transform showBtn = UtilUnity.FindChild(superReward, "SuperRewardBtn");
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(showBtn), ShowExtraRewardList);
        }
    }

    //显示额外奖励物品展示框
    private static void ShowExtraRewardList(object args)
    {
        if (spInfoPanel != null)
        {
            spInfoPanel.gameObject.SetActive(true);
        }
    }

    //隐藏额外奖励物品展示框
    private static void HideExtraRewardList(object args)
    {
        if (spInfoPanel != null)
        {
            spInfoPanel.gameObject.SetActive(false);
        }
    }

    #region 辅助方法,获取购买资源信息和判断能否购买
    public static string GetBuyCostInfo()
    {
        // The first nonzero cost among dark, cash, gold and mine, checked in that order, sets the
        // text. For example, dark 0 and cash 50 gives the crystal line with 50. All zeros, like a
        // null table, give an empty string.
        if (cosResource == null)
            return string.Empty;
        int dark = Convert.ToInt32(cosResource["dark"]);
        int cash = Convert.ToInt32(cosResource["cash"]);
        int gold = Convert.ToInt32(cosResource["gold"]);
        int mine = Convert.ToInt32(cosResource["mine"]);
        string str = string.Empty;
        if (dark != 0)
        {
            str = "花费[ff0000]" + dark + "[-]暗物质\n";
        }
        else if (cash != 0)
        {
            str = "花费[ff0000]" + cash + "[-]晶体\n";
        }
        else if (gold != 0)
        {
            str = "花费[ff0000]" + gold + "[-]军费\n";
        }
        else if (mine != 0)
        {
            str = "花费[ff0000]" + mine + "[-]天然气\n";
        }
        return str;
    }

    // 获取购买资源信息
    public static string GetBuyWayInfo()
    {
        // Same order and rules as GetBuyCostInfo, applied to buyResource.
        if (buyResource == null)
            return string.Empty;
        string str = string.Empty;
        int dark = Convert.ToInt32(buyResource["dark"]);
        int cash = Convert.ToInt32(buyResource["cash"]);
        int gold = Convert.ToInt32(buyResource["gold"]);
        int mine = Convert.ToInt32(buyResource["mine"]);
        if (dark != 0)
        {
            str = "获得[00ff00]" + dark + "[-]暗物质";
        }
        else if (cash != 0)
        {
            str = "获得[00ff00]" + cash + "[-]晶体";
        }
        else if (gold != 0)
        {
            str = "获得[00ff00]" + gold + "[-]军费";
        }
        else if (mine != 0)
        {
            str = "获得[00ff00]" + mine + "[-]天然气";
        }
        return str;
    }

    /// <summary>
    /// 获取购买详细信息
    /// </summary>
    public static string GetBuyInfo()
    {
        // The cost text ends with a newline, so the gain and the gift suffix read on a second
        // line.
        return GetBuyCostInfo() + GetBuyWayInfo()+"+赠送礼品";
    }

    /// <summary>
    /// 购买条件判断
    /// </summary>
    public static bool IsCanBuy(int buyCount)
    {
        // A full dark matter store refuses the buy immediately, before any cost is read.
        if (ResourceBuilding.IsDarkMatterFull(false))
        {
            TinyTip.ShowTips("暗物质仓库已满，无法参加黄金罗盘");
            return false;
        }
        if (cosResource == null)
            return false;

        int dark = Convert.ToInt32(cosResource["dark"]);
        int cash = Convert.ToInt32(cosResource["cash"]);
        int gold = Convert.ToInt32(cosResource["gold"]);
        int mine = Convert.ToInt32(cosResource["mine"]);

        bool isCost = false;
        bool isBuy = false;

        // Only the first nonzero cost is checked, multiplied by buyCount: cash 50 with buyCount 10
        // needs Mineral of at least 500. Cash is compared with Mineral and mine with Gas. If every
        // cost is zero, isCost stays false and the buy is refused.
        if (dark != 0)
        {
            if (dark * buyCount > UserData.Instance.DarkMatter)
            {
                TinyTip.ShowTips("暗物质不足！");
                isCost = false;
            }
            else
            {
                isCost = true;
            }
        }
        else if (cash != 0)
        {
            if (cash * buyCount > UserData.Instance.Mineral)
            {
                TinyTip.ShowTips("晶体不足！");
                isCost = false;
            }
            else
            {
                isCost = true;
            }
        }
        else if (gold != 0)
        {
            if (gold * buyCount > UserData.Instance.Gold)
            {
                // A gold shortfall offers a dialog leading to the cash shop rather than a tip.
                AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
                isCost = false;
            }
            else
            {
                isCost = true;
            }
        }
        else if (mine != 0)
        {
            if (mine * buyCount > UserData.Instance.Gas)
            {
                TinyTip.ShowTips("天然气不足！");
                isCost = false;
            }
            else
            {
                isCost = true;
            }
        }

        int dark1 = Convert.ToInt32(buyResource["dark"]);
        int cash1 = Convert.ToInt32(buyResource["cash"]);
        int gold1 = Convert.ToInt32(buyResource["gold"]);
        int mine1 = Convert.ToInt32(buyResource["mine"]);

        int gasC = CityBuildingCtrl.GetGasTotalCapacity();
        int mineralC = CityBuildingCtrl.GetMineralTotalCapacity();
        int darkC = CityBuildingCtrl.GetDarkMatterTotalCapacity();

        // Gains are checked in the order dark, cash, mine against total capacity; dark matter 900
        // plus a gain of 200 against capacity 1000 refuses. isBuy turns true only in one of these
        // three branches.
        if (dark1 != 0)
        {
            if (UserData.Instance.GetDarkMatter() + dark1 > darkC)
            {
                TinyTip.ShowTips("您的[FF0000]暗物质仓库[-]已达上限,无法继续购买！");
                isBuy = false;
            }
            else
            {
                isBuy = true;
            }
        }
        else if (cash1 != 0)
        {
            if (UserData.Instance.GetMineral() + cash1 > mineralC)
            {
                TinyTip.ShowTips("您的[FF0000]晶体仓库[-]已达上限,无法继续购买！");
                isBuy = false;
            }
            else
            {
                isBuy = true;
            }
        }
        else if (mine1 != 0)
        {
            if (UserData.Instance.GetGas() + mine1 > gasC)
            {
                TinyTip.ShowTips("您的[FF0000]天然气仓库[-]已达上限,无法继续购买！");
                isBuy = false;
            }
            else
            {
                isBuy = true;
            }
        }

        // Both checks run even when the first fails, so one click can show two messages.
        return isBuy && isCost;
    }
    #endregion

    private static void GoToCashShop(bool isSure, object args)
    {
        // Dialog callback: cancelling does nothing, while confirming destroys this panel before
        // opening the VIP screen.
        if (!isSure)
            return;
        Clear();
        AudioManager.PlaySecondLevelBtnAudio();
        VipCtrl.Open();
    }

    /// <summary>
    /// 发购买协议
    /// </summary>
    public static void GetC2SStarBuy()
    {
        List<object> args = new List<object>();
        // Sends RPC 1069 with an empty argument list.
        TcpRpc.Call(1069, args);
    }
}
