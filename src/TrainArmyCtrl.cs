/*
 * Drives the barracks troop-training panel and a small battle-result panel from static state. Open
 * takes the selected MilitaryBuilding, builds and caches the panel once through Init, fills the
 * soldier-type and queue slots, and starts a 0.25 s timer whose SlowerUpdate redraws population,
 * queue, countdown and resources until CloseOnly or Clear removes it. Local add/remove calls
 * change the building's queue and a pending population estimate at once; UpdateTrainInfo drops
 * that estimate when server data arrives and hands the queue to each building. UnDoTrainItem turns
 * a press or hold on a queue slot into local one-by-one removals and sends a single removal
 * request on release, blocking refresh requests meanwhile. EduBattleResult formats per-type losses
 * into one label and shows a win or loss panel with two callback buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 出征部队创建控制器
/// </summary>
public class TrainArmyCtrl : MonoBehaviour
{
    //出征部队界面
    private static Transform rootTr = null;
    //训练列表
    private static Transform trainListTr = null;
    //可造兵种列表
    private static Transform soldierListTr = null;
    //训练时间倒计时
    private static Transform timeCountTr = null;
    //立即完成建造UI
    private static Transform finishBtnTr = null;
    //人口
    private static Transform populationTr = null;

    /// <summary>
    /// Number of soldier-type slots; Init looks up AddSoldierItem0 to AddSoldierItem6 and
    /// UpdateTrainUI indexes allSoldierItems up to this count, so every such child must exist in
    /// the prefab and any soldier types beyond the seventh get no slot.
    /// </summary>
    private static int MAX_SOLDIER_NUM = 7 ;
    /// <summary>
    /// Number of queue slots, Item0 to Item4; queue entries past the fifth are kept in the building
    /// but not drawn.
    /// </summary>
    public static int MAX_TRAINITEM_NUM = 5;
    //当前兵营信息
    public static MilitaryBuilding curbuildLogic = null;
    //计时器Id
    private static int scheduleId = -1;
    //当前新添加的人口
    private static int costPopulation = 0;
    //当前部队训练总时间
    private static int allLeftTime = 0;
    //点击了 加减兵符号之后 无法修改兵种训练信息 直到点击了关闭按钮或外部事件通知重新可以更新出征部队 部队信息为止！

    private static List<Transform> allSoldierItems = new List<Transform>();
    /// <summary>
    /// Both slot lists are filled once by Init and emptied only by Clear, so their indices always
    /// match the slot names.
    /// </summary>
    private static List<Transform> allTrainItems = new List<Transform>();

    /// <summary>
    /// Soldier id to its slot, filled by UpdateTrainUI; an id keeps the first slot it was added
    /// with until Clear empties the map.
    /// </summary>
    private static Dictionary<string, Transform> soldierTypeTransformMap = new Dictionary<string, Transform>();


    /// <summary>
    /// Used by UnDoTrainItem: a press released within START_CONTINUOUS_CLICK_DELAY (0.4 s) counts
    /// as one click, while holding past it repeats a removal about every CLICK_INTERVAL (0.1 s),
    /// limited by frame rate.
    /// </summary>
    public static float CLICK_INTERVAL = 0.1f;
    public static float START_CONTINUOUS_CLICK_DELAY = 0.4f;

    /// <summary>
    /// Turned off while a queue slot is held down and back on at release or when the removal cap is
    /// reached; RefreshArmyTrainInfo sends nothing while it is off.
    /// </summary>
    private static bool canSyncTrainInfo = true;

    /// <summary>
    /// Scroll-camera position captured in Init and put back on every Open, so the soldier list
    /// always opens at its starting scroll.
    /// </summary>
    private static Vector3 curpos = new Vector3(0f, 0f, 0f);

    public static Transform GetTrBySoldierType(string type)
    {
        // The map is created with the field and never set to null, so in practice only an unknown
        // type gives null.
        if (soldierTypeTransformMap == null || !soldierTypeTransformMap.ContainsKey(type))
        {
            return null;
        }
        else
        {
            return soldierTypeTransformMap[type];
        }
    }

    public static void SetCanSyncTrainInfo(bool can)
    {
        canSyncTrainInfo = can;
    }

    /// <summary>
    /// 添加或减少训练队列里的兵种的要增加或减少人口
    /// </summary>
    /// <param name="delta"></param>
    public static void AddCostPopulation(int delta)
    {
        costPopulation += delta;
    }

    //减少要增加或
    public static void MinusCostPopulation(int delta)
    {
        costPopulation -= delta;
    }

    public static int GetCostPopulation()
    {
        return costPopulation;
    }

    /// <summary>
    /// Forwards the entry to the barracks, then adds count times the level-1 population of the type
    /// to the pending estimate; for example 3 soldiers of population 2 add 6, and the redraw shows
    /// it at once rather than on the next tick.
    /// </summary>
    public static void AddNewTrainInfo(SoldierInfo item)
    {
        if (curbuildLogic)
        {
            curbuildLogic.AddNewTrainInfo(item);
            //预计花费人口
            string sid = UtilString.GetIdFromTypeLevel(item.sType, 1);
            AddCostPopulation(item.sMount * ArmyNatureInfo.GetPopulation(sid));
            SlowerUpdate(null);
        }
        else
        {
            UtilLog.LogWarning("curBuldLogic is null!!");
        }
    }



    /// <summary>
    /// Mirror of AddNewTrainInfo: for example removing 1 soldier of population 2 lowers the pending
    /// estimate by 2, then redraws.
    /// </summary>
    public static void MinusSoldierInfo(SoldierInfo item)
    {
        if (curbuildLogic)
        {
            curbuildLogic.MinusSoldierInfo(item);

            string sid = UtilString.GetIdFromTypeLevel(item.sType, 1);
            MinusCostPopulation(item.sMount * ArmyNatureInfo.GetPopulation(sid));

            SlowerUpdate(null);
        }
        else
        {
            UtilLog.LogWarning("curBuldLogic is null!!");
        }
    }

    /// <summary>
    /// 收到服务器端同步信息后刷新UI
    /// 点击"加减兵"后不刷新"出征部队界面"信息
    /// 
    /// 1107
    ///     {"ret":[{
    ///                 "queue":{"id":[["顶尖科技兵","1","9",1306,1388539790]],"id2":[["顶尖科技兵","9"]]},
    ///                  "soldier_level_map":{"顶尖科技":1},
    ///                 "soldier_amount_map":{"核弹兵":9.0,"顶尖科技兵":9.0}
    ///              }],
    ///        "type":1107
    ///   }
    /// </summary>
    /// <param name="json"></param>
    public static void UpdateTrainInfo(object json)
    {
        // The local pending estimate is dropped here because the server's amounts are loaded into
        // UserData just below.
        costPopulation = 0;
        // The payload must be a list whose first element is a dictionary holding
        // soldier_amount_map, soldier_level_map, queue, soldier_zone and soldier_fight_info; a
        // missing key throws KeyNotFoundException and stops the rest of the update.
        List<object> jsonlist = (List<object>)json;
        Dictionary<String, System.Object> datamap = (Dictionary<String, System.Object>)jsonlist[0];
        object army = datamap["soldier_amount_map"];
        UserData.Instance.InitUnlockSoldierMap(datamap["soldier_level_map"]);
        UserData.Instance.InitArmyMap(army);

        //数据化
        Dictionary<String, System.Object> dic = (Dictionary<String, System.Object>)datamap["queue"];
        // Each queue key is used as a building key, and its value becomes that building's train
        // data, so every listed barracks is refreshed, not just the one shown.
        foreach (KeyValuePair<string, System.Object> kvp in dic)
        {
            string mbUid = kvp.Key;
            MilitaryBuilding bg = (MilitaryBuilding)CityBuildingCtrl.Instance.GetBuildingByKey(mbUid);
            bg.InitTrainData(kvp.Value);
        }
        
   
        //训练兵更新后要刷新科技列表中是否可放大的状态
        ArmyResearchCtrl.RefreshResearchStatus();

        //兵力变化
        Dictionary<String, System.Object> soldierzone = (Dictionary<String, System.Object>)datamap["soldier_zone"];
        Dictionary<String, System.Object> soldierFightInfo = (Dictionary<String, System.Object>)datamap["soldier_fight_info"];

        MassPointCtrl.UpdateMassPoints(soldierzone);        //更新已标记地点兵力
        MassPointCtrl.CheckUpdateSoldier(soldierFightInfo);      //更新出兵已返回兵力

        // The guide is notified only when one is active.
        if (BaseMissionGuide.Instance != null)
        {
            BaseMissionGuide.Instance.OnNewSoldierTrained();
        }
    }



    //=====================================================================================================================

    public static bool IsOpened()
    {
        // False both when the panel was never built and when it is built but inactive.
        return rootTr && rootTr.gameObject.activeSelf;
    }

    /// <summary>
    /// Order matters: curbuildLogic must be set before UpdateTrainUI reads it, and Init must run
    /// first so the slot lists exist. The explicit cast throws InvalidCastException if the selected
    /// building is not a MilitaryBuilding.
    /// </summary>
    public static void Open()
    {
        
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        //设置当前兵营
        curbuildLogic = (MilitaryBuilding)CityBuildingCtrl.Instance.SelectedBuilding;
        if (!rootTr)
        {
            Init();
        }

        UpdateTrainUI();
        rootTr.gameObject.SetActive(true);
        // The timer of an earlier Open that no CloseOnly ended (the panel hidden or opened again)
        // is removed first, so only one runs.
        if (scheduleId != -1)
        {
            TimeManager.RemoveSchedule(scheduleId);
        }
        // Redraws every 0.25 s; SlowerUpdate itself returns early once rootTr is gone.
        scheduleId = TimeManager.RunTimeEvery(0.25f, SlowerUpdate, null);
        // After the position is restored, any SpringPosition left on the scroll camera is
        // destroyed, so a spring tween from an earlier drag cannot move it away again.
        rootTr.Find("SoldierList/ScrollViewCamera").localPosition = curpos;
        if (rootTr.Find("SoldierList/ScrollViewCamera").gameObject.GetComponent<SpringPosition>() )
        {
            GameObject.Destroy(rootTr.Find("SoldierList/ScrollViewCamera").gameObject.GetComponent<SpringPosition>());
        }
        UpdateUserRes();
    }

    public static void Close()
    {
        CloseOnly();
        MainInfo.JustActive();
        BuildingMenu.Show();
    }

    /// <summary>
    /// Hides the panel and stops its timer but keeps all cached transforms, so the next Open skips
    /// Init; does nothing if the panel was never built. Close adds the restoring of the main info
    /// and building menu.
    /// </summary>
    public static void CloseOnly()
    {
        if (!rootTr)
        {
            return;
        }

        rootTr.gameObject.SetActive(false);
        if (scheduleId != -1)
        {
            TimeManager.RemoveSchedule(scheduleId);
        }

        AudioManager.PlaySecondLevelBtnAudio();
    }

    /// <summary>
    /// 清除储存信息
    /// </summary>
    public static void Clear()
    {
        // Resets every cached reference and destroys the panel so the next Open runs Init again.
        // The slot lists must be emptied here, because Init appends to them and indices 0 to 6
        // would otherwise keep pointing at destroyed objects.
        trainListTr = null;
        soldierListTr = null;
        timeCountTr = null;
        finishBtnTr = null;
        populationTr = null;


        curbuildLogic = null;
        if (scheduleId != -1)
        {
            TimeManager.RemoveSchedule(scheduleId);
        }
        scheduleId = -1;
        costPopulation = 0;

        allSoldierItems.Clear();
        allTrainItems.Clear();

        //清除兵种-UI词典
        soldierTypeTransformMap.Clear();

        canSyncTrainInfo = true;



        UIManager.DestoryUI(rootTr);
        rootTr = null;
    }


    /// <summary>
    /// Only deactivates the panel; the timer keeps running, and since rootTr stays set,
    /// SlowerUpdate keeps updating the hidden labels.
    /// </summary>
    public static void Hide()
    {
        if (rootTr == null)
        {
            return;
        }

        rootTr.gameObject.SetActive(false);
    }


    /// <summary>
    /// 刷新部队训练信息
    /// </summary>
    public static void RefreshArmyTrainInfo()
    {
        if (canSyncTrainInfo)
        {
            // Request 1015 asks the server for fresh training data.
            TcpRpc.Call(1015, null);
        }
    }

    //===========================================================================================
    //更新部队艇训练界面
    private static void UpdateTrainUI()
    {
        // Returns without touching the UI when no barracks is set. Each slot i shows the i-th
        // soldier id of the building type, or is hidden when the type has fewer ids.
        if (curbuildLogic == null)
        {
            return;
        }

        /////更新兵种列表 加减按钮
        List<String> ids = SoldierBuildInfo.GetSoldierIds(curbuildLogic.Type);
        Transform addSoldierTf = null;
        string curId = string.Empty;
        for (int i = 0; i < MAX_SOLDIER_NUM; i++)//更新兵种列表
        {
            addSoldierTf = allSoldierItems[i];
            if (i < ids.Count) //暂时把新的id添加到old队列
            {
                addSoldierTf.gameObject.SetActive(true);
                curId = ids[i];
                DoTrainItem ac = addSoldierTf.gameObject.GetComponent<DoTrainItem>();
                ac.UpdateUI(curId, curbuildLogic.Uid);

                //当兵种数量少于5个时 出征部队界面不可滑动
                if (ids.Count <= 5)
                {
                    addSoldierTf.GetComponent<UIDragCamera>().draggableCamera = null;
                    addSoldierTf.Find("InfoBtn").gameObject.GetComponent<UIDragCamera>().draggableCamera = null;
                }
                else
                {
                    addSoldierTf.GetComponent<UIDragCamera>().draggableCamera = rootTr.Find("SoldierList/ScrollViewCamera").GetComponent<UIDraggableCamera>();
                    addSoldierTf.Find("InfoBtn").gameObject.GetComponent<UIDragCamera>().draggableCamera = rootTr.Find("SoldierList/ScrollViewCamera").GetComponent<UIDraggableCamera>();
                }
                //兵种处理信息 除队列消息外 通知要刷新最新已存在部队列表
                if (!soldierTypeTransformMap.ContainsKey(curId))
                {
                    soldierTypeTransformMap.Add(curId, addSoldierTf);
                }
            }
            else
            {
                addSoldierTf.gameObject.SetActive(false);
            }
        }

        ///更新当前兵营人口列表
        UpdatePopulation();
        ////更新兵种训练队列
        UpdateTrainList();

        ////将兵种类型和训练等级设置上
        rootTr.Find("Title/Name").GetComponent<UILabel>().text = BuildingInfo.GetName(curbuildLogic.Id);

        rootTr.Find("Title/Level").GetComponent<UILabel>().text = curbuildLogic.Level.ToString();
    }

    /// <summary>
    /// 初始化兵营训练界面
    /// </summary>
    private static void Init()
    {
        // The transforms below are found by absolute paths built from UITrainArmyCtrl constants,
        // so they resolve only after the panel is instantiated under CommonPanelPath with the name
        // TrainPanel.
        string relativePath = "UI/Panels/TrainPanel";
        string instanceName = "TrainPanel";
        rootTr = UIManager.InstantiateToParent(relativePath, UIManager.CommonPanelPath, instanceName);

        //人口
        populationTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_POPULATION_HINT);

        //训练时间倒计时
        timeCountTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_TIME_COUNT);

        //训练列表
        trainListTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_TRAIN_LIST);
        //立即完成训练
        finishBtnTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_FINISH_TRAIN_BTN);

        //兵种列表
        soldierListTr = UIManager.GetUITransform(UITrainArmyCtrl.PATH_SOLDIER_LIST);

        curpos = rootTr.Find("SoldierList/ScrollViewCamera").localPosition;
        // The viewport renders through the scene object named "Camera" via its legacy camera
        // property.
        rootTr.Find("SoldierList/ScrollViewCamera").gameObject.GetComponent<UIViewport>().sourceCamera = GameObject.Find("Camera").camera;
        for (int i = 0; i < MAX_SOLDIER_NUM; i++)
        {
            Transform soldierTr = soldierListTr.Find(string.Format("AddSoldierItem{0}", i));
            allSoldierItems.Add(soldierTr);
        }

        for (int i = 0; i < MAX_TRAINITEM_NUM; i++)
        {
            Transform itemTr = trainListTr.Find(string.Format("Item{0}", i));
            allTrainItems.Add(itemTr);
        }
    }

    /// <summary>
    /// 更新兵营现在人口情况
    /// </summary>
    private static void UpdatePopulation()
    {
        if (populationTr == null)
        {
            return;
        }

        UILabel marksLb = populationTr.Find("Num").GetComponent<UILabel>();
        UIProgressBar ubar = populationTr.Find("ProgressBar").GetComponent<UIProgressBar>();

        //通过用户人口和这段时间内要产生的人口
        int cur = costPopulation + UserData.Instance.GetCurPopulation();
        int max = UserData.Instance.GetMaxPopulation();

        marksLb.text = string.Format("{0}/{1}", cur, max);
        ubar.value = (cur * 1.0f) / max;
    }

    /// <summary>
    /// 更新兵营训练倒计时
    /// </summary>
    private static void UpdateTimeCount()
    {
        if (curbuildLogic == null)
        {
            return;
        }

        UILabel marksLb = timeCountTr.Find("Mark").GetComponent<UILabel>();
        UIProgressBar ubar = timeCountTr.Find("ProgressBar").GetComponent<UIProgressBar>();
        UILabel goldLb = finishBtnTr.parent.Find("Num").GetComponent<UILabel>();


        //总的剩余时间
        int totalTime = curbuildLogic.GetTrainCostTime();
        if (totalTime >= 0)
        {
            allLeftTime =curbuildLogic.trainStartTime + totalTime - TimeManager.GetServerTime() + 1;
            marksLb.text = allLeftTime < 0 ? "没有训练任务" : string.Format("总共需要时间:\n {0}", UtilMath.FormatColourCdTime(allLeftTime, "[00FF00]"));

            //第一个兵种剩余时间=<总时间
            int firstTime = curbuildLogic.GetFirstCostTime();
            // The bar tracks only the first queued item: with first time 20 and now 1010,
            // firstLeftTime is 11 and the bar shows 1 - 11/20 = 0.45; once that item is past, the
            // bar is full.
            int firstLeftTime = curbuildLogic.trainStartTime + firstTime - TimeManager.GetServerTime() + 1;
            //都没有兵种正在训练
            if (allLeftTime < 0)
            {
                ubar.value = 0;
            }
            else //有兵在训练
            {
                ubar.value = 1 - (firstLeftTime >= 0 ? firstLeftTime / (firstTime * 1f) : 0);
            }
            
            //金币购买时间花费
            bool canFreeSpeed = allLeftTime - 1 < VipInfo.GetFreeTrainTime(VipCtrl.vipLevel);

            goldLb.text = allLeftTime >= 0 ? UtilMath.ConvertTrainArmyTimeToGold(allLeftTime).ToString() : "0";
            if (canFreeSpeed && allLeftTime >= 0)
            {
                // A free finish swaps the button text and hides the cost number and its two
                // backgrounds; otherwise they are shown with the gold price.
                rootTr.Find("FinishBtn/Mark").gameObject.GetComponent<UILabel>().text = "[FF0000]免费加速";
                rootTr.Find("Num").gameObject.SetActive(false);
                rootTr.Find("Bg1").gameObject.SetActive(false);
                rootTr.Find("Bg2").gameObject.SetActive(false);
            }
            else
            {
                rootTr.Find("FinishBtn/Mark").gameObject.GetComponent<UILabel>().text = "立即完成";
                rootTr.Find("Num").gameObject.SetActive(true);
                rootTr.Find("Bg1").gameObject.SetActive(true);
                rootTr.Find("Bg2").gameObject.SetActive(true);
            }
            // The finish button's collider is turned off while there is no remaining time, so it
            // cannot be clicked.
            finishBtnTr.GetComponent<BoxCollider>().enabled = (allLeftTime >= 0);
            // Once the first item's time has passed, a refresh is requested on every tick until
            // the server data changes the queue or syncing is blocked.
            if (firstLeftTime < 0 && firstTime > 0)
            {
                RefreshArmyTrainInfo();
            }
        }
    }

    /// <summary>
    /// 更新兵营训练队列
    /// </summary>
    private static void UpdateTrainList()
    {
        if (curbuildLogic == null)
        {
            return;
        }

        // Shows the first five queue entries in order and clears the icons of the remaining slots.
        for (int i = 0; i < MAX_TRAINITEM_NUM; i++)
        {
            Transform trainItem = allTrainItems[i];

            UnDoTrainItem backTrainItem = trainItem.GetComponent<UnDoTrainItem>();

            if (i < curbuildLogic.trainList.Count)
            {
                //某一个id的剩余 时间
                SoldierInfo item = curbuildLogic.GetAtIndexInTrainList(i);
                string type = item.sType;
                int mount = item.sMount;
                backTrainItem.UpdateUI(type, mount, curbuildLogic.Uid);
            }
            else
            {
                backTrainItem.HideIcon();
            }

        }
    }

    /// <summary>
    /// 定时调用，刷新人口、训练队列、倒计时和资源
    /// </summary>
    /// <param name="args"></param>
    private static void SlowerUpdate(System.Object args)
    {
        // The timer can outlive the panel, so a missing root ends the tick; otherwise population,
        // queue, countdown and resources are redrawn in that order.
        if (rootTr == null)
        {
            return;
        }
        UpdatePopulation();
        UpdateTrainList();
        UpdateTimeCount();
        UpdateUserRes();
    }

    #region 事件处理

    public static void OnCloseBtnClicked(UIEventSender evt)
    {
        UtilLog.LogWarning("OnCloseBtnClicked");
        //关闭训练兵面板
        Close();
    }

    /// <summary>
    /// 立即完成训练方法
    /// 
    /// </summary>
    /// <param name="evt"></param>
    public static void OnFinishBtnClicked(UIEventSender evt)
    {
        // Uses allLeftTime from the last timer tick, so the price can lag by up to 0.25 s. The
        // gold check is made only when the finish is not free.
        UtilLog.LogWarning("OnFinishBtnClicked");

        UILabel goldLb = finishBtnTr.parent.Find("Num").GetComponent<UILabel>();
        int cur = UtilMath.ConvertTrainArmyTimeToGold(allLeftTime);
        bool canFreeSpeed = allLeftTime - 1 < VipInfo.GetFreeTrainTime(VipCtrl.vipLevel);
        if(!canFreeSpeed && cur > UserData.Instance.Gold )
        {
            OnLessGold();
            return;
        }
        //弹出提示框
        string content = canFreeSpeed ? UtilString.FormatRed("使用vip特权加速！") : string.Format("确定花费{0}军费立即完成训练吗？", UtilString.FormatRed(cur.ToString()));
        // The barracks uid travels in the dialog's argument list and is read back by OnFinishNow.
        AlertDialog.ShowDialog(OnFinishNow, new System.Collections.ArrayList() { curbuildLogic.Uid }, "提示", content, new[] { "确定", "取消" }, AlertDialog.Style.Pay);
    }

    private static void OnLessGold()
    {
        AlertDialog.ShowDialog(null, null, "提示", string.Format("您的军费不够！"), new[] { "确定" }, AlertDialog.Style.UnEnough);
    }

    /// <summary>
    /// 在线立即完成
    /// </summary>
    /// <param name="isSure"></param>
    public static void OnFinishNow(bool isSure, object args)
    {
        // Only a confirmed dialog sends request 1014 with that barracks uid; cancelling sends
        // nothing.
        System.Collections.ArrayList buildInfos = (System.Collections.ArrayList)args;
        //确认才发协议
        if (isSure)
        {
            List<object> dataList = new List<object> { (String)buildInfos[0] };
            TcpRpc.Call(1014, dataList);
        }
    }


    #endregion

    /// <summary>
    /// Formats gas, mineral, dark matter and gold into the UserRes labels; skipped when the panel
    /// is not built.
    /// </summary>
    private static void UpdateUserRes()
    {
        if (!rootTr)
        {
            return;
        }

        Transform userResTr = rootTr.Find("UserRes");
        //气矿
        userResTr.Find("Gas/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetGas()).ToString();
        //矿石
        userResTr.Find("Mineral/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetMineral()).ToString();
        //暗矿
        userResTr.Find("DarkMatter/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetDarkMatter()).ToString();

        //金币
        userResTr.Find("Gold/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.Gold).ToString();
    }
}

/// <summary>
/// 兵种信息类
/// </summary>
public class SoldierInfo
{

    /// <summary>
    /// A soldier type with a count; queue entries carry any count, while removals from
    /// UnDoTrainItem always use 1.
    /// </summary>
    public SoldierInfo(String type, int mount)
    {
        sType = type;
        sMount = mount;
    }

    public string sType { get; set; }

    public int sMount { get; set; }
}

/// <summary>
/// 部队训练部分
/// </summary>
public class UITrainArmyCtrl
{
    /// <summary>
    /// 部队训练面板相关信息
    /// </summary>
    public const string NAME_ARMY_TRAIN_PANEL = "TrainPanel";
    /// <summary>
    /// Each PATH_ constant is the panel path, "/", and a child name, matching the name Init gives
    /// the instantiated panel.
    /// </summary>
    public const string PATH_ARMY_TRAIN_PANEL = UIManager.CommonPanelPath + "/" + NAME_ARMY_TRAIN_PANEL;

    //关闭训练兵列表按钮
    public const string NAME_ARMY_TRAIN_CLOSE_BTN = "CloseBtn";
    public const string PATH_ARMY_TRAIN_CLOSE_BTN = PATH_ARMY_TRAIN_PANEL + "/" + NAME_ARMY_TRAIN_CLOSE_BTN;
    //训练列表
    public const string NAME_TRAIN_LIST = "TrainList";
    public const string PATH_TRAIN_LIST = PATH_ARMY_TRAIN_PANEL + "/" + NAME_TRAIN_LIST;

    //兵种列表
    public const string NAME_SOLDIER_LIST = "SoldierList";
    public const string PATH_SOLDIER_LIST = PATH_ARMY_TRAIN_PANEL + "/" + NAME_SOLDIER_LIST;

    //立即完成训练
    public const string NAME_FINISH_TRAIN_BTN = "FinishBtn";
    public const string PATH_FINISH_TRAIN_BTN = PATH_ARMY_TRAIN_PANEL + "/" + NAME_FINISH_TRAIN_BTN;

    //人口
    public const string NAME_POPULATION_HINT = "Population";
    public const string PATH_POPULATION_HINT = PATH_ARMY_TRAIN_PANEL + "/" + NAME_POPULATION_HINT;

    //训练倒计时
    public const string NAME_TIME_COUNT = "TimeCount";
    public const string PATH_TIME_COUNT = PATH_ARMY_TRAIN_PANEL + "/" + NAME_TIME_COUNT;

    /// <summary>
    /// UI路径和处理事件绑定
    /// </summary>
    public static Hashtable clickEventTable;

    /// <summary>
    /// Runs once before the class is first used, mapping the close and finish button paths to
    /// TrainArmyCtrl's handlers.
    /// </summary>
    static UITrainArmyCtrl()
    {
        clickEventTable = new Hashtable
                              {
                                  //关闭兵营内训练兵界面
                                  {PATH_ARMY_TRAIN_CLOSE_BTN,new UIStaticEvent.EventHandler(TrainArmyCtrl.OnCloseBtnClicked)},
                                  //立即完成部队训练点击事件
                                  {PATH_FINISH_TRAIN_BTN, new UIStaticEvent.EventHandler(TrainArmyCtrl.OnFinishBtnClicked)}
                              };
    }
}

/// <summary>
/// 副集合 减兵种按钮
/// </summary>
public class UnDoTrainItem : MonoBehaviour
{
    //兵种id
    public string buildKey = string.Empty;

    //兵种类型
    public string sType = string.Empty;

    //兵种或者军队中军规人员数量
    public int sMount = 0;

    //UI兵种数量文本
    UILabel numLabel;
    //UI兵种名文本
    UILabel nameLabel;
    //UI兵种类型对应的图片
    UISprite iconSprite;

    /// <summary>
    /// Enabled when a slot shows a queue entry and disabled by HideIcon, so empty slots ignore
    /// presses.
    /// </summary>
    BoxCollider boxC;

    //按下时刻时间整
    private float pressDownTime;
    //抬起时刻时间
    private float pressUpTime;
    //下一次触发连续按下时间
    private float nextClickTime;

    //UI当前是否按下
    private bool curIsDown;

    //当前阶段减去的兵数
    private int minusedNum;

    //当前添加兵队列ID下 最大兵数
    private int curMaxMount;

    /// <summary>
    /// awake方法 用于对象初始化
    /// </summary>
    void Awake()
    {
        // The name label is optional; Num and SoldierIcon must exist, or their lookups throw.
        if (transform.Find("Name") && transform.Find("Name").GetComponent<UILabel>())
        {
            nameLabel = transform.Find("Name").GetComponent<UILabel>();
        }
        numLabel = transform.Find("Num").GetComponent<UILabel>();
        iconSprite = transform.Find("SoldierIcon").GetComponent<UISprite>();
        boxC = GetComponent<BoxCollider>();

    }

    /// <summary>
    /// 根据传来的信息更新兵营训练信息
    /// </summary>
    /// <param name="st"></param>
    /// <param name="mount"></param>
    /// <param name="bldKey"></param>
    public void UpdateUI(string st, int mount, string bldKey)
    {
        sType = st;
        sMount = mount;
        buildKey = bldKey;
        // NGUI markup: a count of 9 renders as a bold "X " followed by "9" in red.
        numLabel.text = "[b]X [FF0000]" + mount;

        iconSprite.spriteName = sType;
        //名字可有可无
        if (nameLabel)
        {
            nameLabel.text = "正在制造:" + ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(sType, 1));
        }
        boxC.enabled = true;
    }

    /// <summary>
    /// 不满足队列条件时 将人物设置为细小的
    /// </summary>
    public void HideIcon()
    {
        if (nameLabel)
        {
            nameLabel.text = String.Empty;
        }

        numLabel.text = string.Empty;
        // The sprite named "None" stands for an empty slot.
        iconSprite.spriteName = "None";
        boxC.enabled = false;
    }

    /// <summary>
    /// ugui 提供的匿名回调函数
    /// 用于串后台发请求
    /// </summary>
    /// <param name="isDown"></param>
    void OnPress(bool isDown)
    {
        // A press records its time, blocks refresh requests and fixes the removal cap at the
        // slot's current count. On release, a press shorter than the delay removes one soldier,
        // since the repeat loop never fired; then all accumulated removals go out in one request
        // and syncing is allowed again. For example a hold of about 0.65 s removes at roughly 0.4,
        // 0.5 and 0.6 s and sends 3.
        curIsDown = isDown;
        if (isDown)//按下
        {
            //按下时记录时间
            pressDownTime = Time.realtimeSinceStartup;
            TrainArmyCtrl.SetCanSyncTrainInfo(false);
            curMaxMount = sMount;
        }
        else//放手
        {
            pressUpTime = Time.realtimeSinceStartup;
            //判断是否是点击事件
            if (pressUpTime - pressDownTime < TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY)
            {
                DoMinusSoldier();
            }

            if (minusedNum > 0)
            {
                UnTrainSoldier(minusedNum);
                minusedNum = 0;
            }
            //减兵结束后 可以向右更新兵种信息
            TrainArmyCtrl.SetCanSyncTrainInfo(true);
            curMaxMount = 0;
        }
    }

    //ugui提供的非匿名回调函数
    void OnDrag(Vector2 delta)
    {
        // Dragging clears the held state, which stops the repeat loop in Update.
        if (curIsDown)
        {
            //跳过trainCamera中 代码已设置处理
            curIsDown = false;
        }
    }

    void Update()
    {
        DoClickContinuously();
    }

    void DoClickContinuously()
    {
        if (curIsDown)
        {
            float curTime = Time.realtimeSinceStartup;
            // Repeats start only after the initial delay and then follow nextClickTime, which is
            // stale from the previous hold and so allows the first repeat at once.
            if (curTime - pressDownTime >= TrainArmyCtrl.START_CONTINUOUS_CLICK_DELAY
                && curTime >= nextClickTime)
            {
                nextClickTime = curTime + TrainArmyCtrl.CLICK_INTERVAL;
                DoMinusSoldier();
            }
        }
    }


    /// <summary>
    /// 发送说服务端减少兵种信息
    /// </summary>
    /// <param name="num"></param>
    void UnTrainSoldier(int num)
    {
        // Request 1013 carries the building key, soldier type and number removed.
        List<object> dataList = new List<object> { buildKey, sType, num };
        TcpRpc.Call(1013, dataList);
    }

    /// <summary>
    /// 减少兵种数量
    /// </summary>
    private void DoMinusSoldier()
    {
        // While a guide restricts clicks, this slot may be ignored.
        if (!BaseMissionGuide.ShouldClickResponse(transform))
            return;

        //目前Minused < 当前sMount
        //还能减少兵种
        //减少一个 构造本地UI
        if (minusedNum < curMaxMount)
        {
            //构造要添加的j部队信息
            SoldierInfo info = new SoldierInfo(sType, 1);
            //更新部队界面和处理事件
            TrainArmyCtrl.MinusSoldierInfo(info);
            //并没有真正的通知服务器训练兵种信息 等到松开的时候与服务器段协议通知
            minusedNum += 1;
        }
        else //当添加可能已到该兵最大值的时候需要同步到服务端
        {
            if (minusedNum > 0)
            {
                //调用服务器协议
                UnTrainSoldier(minusedNum);
                //旧子集减到当前阶段服务器减除之后清除 下个阶段减法 从0开始
                minusedNum = 0;
            }
            //恢复同步训练信息
            TrainArmyCtrl.SetCanSyncTrainInfo(true);
            curMaxMount = 0;
        }
    }
}

/// <summary>
/// Losses of one soldier type in a tutorial battle: number dead out of total.
/// </summary>
public struct EduBattleResultBean
{
    public string soldiertype;
    public int deadnum;
    public int totalnum;

    public EduBattleResultBean(string _soldiertype, int _deadnum, int _totalnum)
    {
        soldiertype = _soldiertype;
        deadnum = _deadnum;
        totalnum = _totalnum;
    }
}

/// <summary>
/// 新手引导战役结束界面
/// </summary>
public class EduBattleResult
{
    ///////////////////
    //成员变量

    ///主界面
    static GameObject myui = null;

    /////////////////
    // 方法
    static string MAIN_UI_PATH = "UI/Panels/EduBattleResult";

    /// <summary>
    /// 打开战役界面
    /// </summary>
    public static void Open(UIEventManager.UIEventCallback returnBtnCb, 
        UIEventManager.UIEventCallback replayhBtnCb,
        bool win,                         //结果
        List<EduBattleResultBean> result
        )
    {
        // Builds one line per entry, "name   dead/total" with both numbers in green, joined by
        // newlines; two entries give two lines and an empty list leaves the label empty.
        string rs = string.Empty;
        foreach (EduBattleResultBean s in result)
        {
            string sid =UtilString.GetIdFromTypeLevel(s.soldiertype, 1);
            string soldiername = ArmyNatureInfo.GetName(sid);

            
            if (rs.Equals(string.Empty))
            {
            }
            else
            {
                rs += "\n";
            }
            rs += string.Format("{0}   [00FF00]{1}[-]/[00FF00]{2}[-]", soldiername, s.deadnum.ToString(), s.totalnum.ToString());
        }

        InitWnd(returnBtnCb, replayhBtnCb,win,rs);
    }

    /// <summary>
    /// 清除
    /// </summary>
    public static void Clear()
    {
        // Destroys the panel so the next Open builds it again.
        if (myui)
        {
            GameObject.Destroy(myui);
            myui = null;

        }
    }

    /// <summary>
    /// 初始化新手引导战役结束界面
    /// </summary>
    private static void InitWnd(UIEventManager.UIEventCallback returnBtnCb, 
        UIEventManager.UIEventCallback replayhBtnCb,
        bool win,
        string result)
    {
        // Reuses the panel if it exists, otherwise instantiates it, then sets the win or loss
        // label and the loss text.
        if (myui)
        {
            myui.gameObject.SetActive(true);
        }
        else
        {
            myui = UIManager.InstantiateToParent(MAIN_UI_PATH, UIManager.CommonPanelPath, "EduBattleResult").gameObject;
            myui.gameObject.SetActive(true);
        }

        if (win)
        {
            myui.transform.Find("win").gameObject.GetComponent<UILabel>().text = "[00AAFF]成功";
        }
        else
        {
            myui.transform.Find("win").gameObject.GetComponent<UILabel>().text = "[FF0000]失败";
        }
        myui.transform.Find("tip").gameObject.GetComponent<UILabel>().text = result;

        Transform returnBtn = myui.transform.Find("returnBtn");
        // Each button gets a UIEventSender if it lacks one, and its callback is registered under
        // the button's full path on every call.
        if (returnBtn)
        {
            UIEventSender sender = returnBtn.gameObject.GetComponent<UIEventSender>();
            if (!sender)
            {
                returnBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(returnBtn), returnBtnCb);
        }

        Transform replayBtn = myui.transform.Find("replayBtn");
        if (replayBtn)
        {
            UIEventSender sender = replayBtn.gameObject.GetComponent<UIEventSender>();
            if (!sender)
            {
                replayBtn.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(replayBtn), replayhBtnCb);
        }
    }
}
