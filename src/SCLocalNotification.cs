/*
 * Schedules Android local notifications for the game. Each Push* helper works out a delay or
 * target time from player, building or clock data. The result goes through Push into Register,
 * which turns the time into seconds and hands it to AndroidPlugin. Every message is scheduled
 * under the same id and title. OnLogout chooses between registering the whole set and calling
 * Unregister, which does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SCLocalNotification
{
    const string TITLE = "星际:重返地球";
    const string ANDROID_PUSH_ID = "100";

    //android需要注册具体通知时间和信息 source = SendNoticeActivity //
    public static void Register(string id, string title, string msg, DateTime time, string extraData)
    {
        // The delay in seconds comes from UtilTime.DeltaSeconds of time against now. id must parse
        // as an int, as ANDROID_PUSH_ID does.
        int afterSeconds = UtilTime.DeltaSeconds(time, DateTime.Now);
        AndroidPlugin.CallSendNotice(afterSeconds, msg, title, Convert.ToInt32(id),extraData);
    }

    public static void Unregister(string id)
    {
        //android本地推送不需要手动取消，本地进程会自动取消
    }

    public static void Push(string title, string msg, DateTime time)
    {
        // Every message shares id 100 and carries no extra data.
        Register(ANDROID_PUSH_ID, title, msg, time, string.Empty);
    }

    /// <summary>
    /// 在多少秒后推送
    /// </summary>
    static void PushAfterSeconds(int afterSeconds, string msg)
    {
        // A zero or negative delay schedules nothing here.
        if (afterSeconds <= 0)
        {
            return;
        }
        DateTime time = DateTime.Now.AddSeconds(afterSeconds);
        Push(TITLE, msg, time);
    }

    #region 具体推送消息

    /// <summary>
    /// 回城提醒 一天后
    /// </summary>
    public static void PushComeBack()
    {
        // 86400 seconds is one day.
        PushAfterSeconds(86400, "指挥官，您已经有一段时间没有管理过您的基地了，快回来看看吧。");
    }

    /// <summary>
    /// 在线提醒 12点和20点，每天重复
    /// </summary>
    public static void PushAlertOnline()
    {
        string msg = "指挥官，贴心小秘提醒您，今天的星际活动您还没有参加！";
        int now = UtilTime.GetTimeStamp();
        //12点
        int time = UtilTime.GetTimeOfDay(12, 0, 0);
        DateTime cur = UtilTime.GetNextDateTime(12, 0, 0);
        // When now is at or before today's 12:00 timestamp, one day is added to the date from
        // GetNextDateTime. The 20:00 push below follows the same rule.
        if (now <= time)
        {
            cur = cur.AddSeconds(24 * 60 * 60);
        }
        Push(TITLE, msg, cur);
        //20点
        time = UtilTime.GetTimeOfDay(20, 0, 0);
        cur = UtilTime.GetNextDateTime(20, 0, 0);
        if (now <= time)
        {
            cur = cur.AddSeconds(24 * 60 * 60);
        }
        Push(TITLE, msg, cur);
    }

    /// <summary>
    /// 训练完成提醒
    /// </summary>
    static void PushFinishTrainSoldier()
    {
        if (CityBuildingCtrl.Instance == null)
        {
            return;
        }
        List<BuildingBase> buildings = CityBuildingCtrl.GetCustCategoryBuiidingIds(BuildingCategory.Military);
        if (buildings == null || buildings.Count <= 0)
        {
            return;
        }
        foreach(BuildingBase item in buildings)
        {
            MilitaryBuilding mb = item as MilitaryBuilding;
            int costTime = mb.GetTrainCostTime();

            // Only the first military building with a positive training time is pushed, then the
            // loop breaks.
            if(costTime > 0)
            {
                PushAfterSeconds(costTime, "您的部队已经准备好战斗了！");
                break;
            }
        }
    }

    /// <summary>
    /// 升级完成提醒
    /// </summary>
    static void PushFinishBuild()
    {
        if (CityBuildingCtrl.Instance == null)
        {
            return;
        }
        List<BuildingBase> items = CityBuildingCtrl.Instance.GetUpgradingBuildings();
        if (items.Count <= 0)
        {
            return;
        }
        foreach (BuildingBase item in items)
        {
            // Remaining seconds are start plus duration minus server time, e.g. 1000 + 600 - 1300
            // = 300. Buildings with 1 second or less left are skipped, and only the first that
            // qualifies is pushed. A level below 1 picks the construction wording, otherwise the
            // upgrade wording.
            int remain = item.UpgradeStartTime + item.UpgradeDuration - TimeManager.GetServerTime();
            if (remain > 1)
            {
                string name = BuildingInfo.GetName(item.Id);
                string tip = (item.Level < 1 ? "建造" : "升级");
                PushAfterSeconds(remain, name + "已经" + tip + "完毕");
                break;
            }
        }
    }

    /// <summary>
    /// 研究完成
    /// </summary>
    static void PushFinishResearch()
    {
        if (CityBuildingCtrl.Instance == null)
        {
            return;
        }
        BuildingBase item = CityBuildingCtrl.Instance.FusionResearcher;
        if (item == null)
        {
            return;
        }
        int remain = item.ResearchStartTime + item.ResearchDuration - TimeManager.GetServerTime();
        if (remain<=0)
        {
            return;
        }
        // The research name is read for the target at level 1.
        string fullid = UtilString.GetIdFromTypeLevel(item.ResearchTarget, 1);
        string name = ArmyNatureInfo.GetName(fullid);
        PushAfterSeconds(remain, name + "已经研究完毕");
    }

    /// <summary>
    /// 光罩到期
    /// </summary>
    static void PushAlertProtectTime()
    {
        if (UserData.Instance == null)
        {
            return;
        }
        int remain = (UserData.Instance.Protecttime - TimeManager.GetServerTime());
        // The alert fires 300 s before the shield ends. With remain 900, it pushes after 600. With
        // remain exactly 300, the delay is 0 and PushAfterSeconds drops it.
        if (remain >= 300)
        {
            PushAfterSeconds(remain - 300, "指挥官，基地的护盾还有5分钟就要失效了！");
        }
    }
    #endregion

    /// <summary>
    /// 注销掉所有的本地推送
    /// </summary>
    public static void UnregisterAllLocal()
    {
        Unregister(ANDROID_PUSH_ID);
    }

    /// <summary>
    /// 注册掉所有的本地推送
    /// </summary>
    public static void RegisterAllLocal()
    {
        PushComeBack();
        PushAlertOnline();
        PushFinishTrainSoldier();
        PushFinishBuild();
        PushFinishResearch();
        PushAlertProtectTime();
    }

    public static void OnLogout(bool bOut)
    {
        // false unregisters, which does nothing on Android. true schedules all reminders.
        if (!bOut)
        {
            UnregisterAllLocal();
        }
        else
        {
            RegisterAllLocal();
        }
    }
}
