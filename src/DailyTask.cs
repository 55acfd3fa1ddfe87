/*
 * Drives the daily task panel: five pooled rows fed by a task data entity from the server, a
 * header with the remaining count, and a countdown to the next refresh that ticks once a second.
 * Data and view can arrive in either order: OnTaskRefresh marks the data ready, OnEnable builds
 * rows only when it is, and whichever of the two comes second builds the view. After the rows
 * exist, refreshes and per-task updates reapply data to them. Rows passed to AddHiddenItem are
 * kept for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyTask : MonoBehaviour
{
    private string prefabPath = "UI/Task/DailyTaskItem";
    private bool isLoading = true;
    private List<Transform> items = new List<Transform>();
    //由包 提供的数据源
    private DailyTaskEntity taskSources = new DailyTaskEntity();
    /// <summary>
    /// Rows whose task was dropped through AddHiddenItem; OnTaskItemUpdate refills the first one,
    /// and OnTaskRefresh reverts and clears them all.
    /// </summary>
    private List<DailyTaskItem> hiddenItems = new List<DailyTaskItem>();

    private UIDraggableCamera draggableCam;
    private Transform loading;
    private UILabel remains;
    private UILabel countDown;
    private Transform updateBtn;

    private Transform listParent;
    private string listParentPath;

    private static DailyTask instance;
    public static DailyTask Instance
    {
        get { return instance; }
    }
    private bool isDataReady = false;
    private bool isViewInited = false;

    private int finished;
    public int Finished
    {
        get { return finished; }
    }
    /// <summary>
    /// Server time at which the tasks expire; OnEnable requests new tasks once it has passed, and
    /// CountDown shows the time left.
    /// </summary>
    public int refreshTime;
    private bool isManualRefreshed;

    void Awake()
    {
        instance = this;

        listParent = transform.Find("DetailContent/ScrollParent");
        listParentPath = UtilUnity.GetFullPath(listParent);

        draggableCam = transform.Find("DetailContent/ScrollCamera").GetComponent<UIDraggableCamera>();
        loading = transform.Find("DetailContent/Loading");
        draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();

        remains = transform.Find("Head/Remains").GetComponent<UILabel>();
        countDown = transform.Find("Head/Countdown").GetComponent<UILabel>();
        updateBtn = transform.Find("Head/UpdateBtn");

        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(updateBtn), OnRefreshTaskClick, null, UIEventType.EVENT_TYPE_NONE);
    }

    void OnRefreshTaskClick(object args)
    {
        // The first manual refresh sends request 2034 at once; after that, the same request is
        // sent only when the payment dialog is confirmed.
        if (isManualRefreshed)
        {
            AlertDialog.ShowDialog(OnPayGoldForRefreshing, null, "提示", "是否花费[00FF00]8军费[-]完成刷新", new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
        else
        {
            TcpRpc.Call(2034, null);
            isLoading = true;
            loading.gameObject.SetActive(true);
        }
    }
    void OnPayGoldForRefreshing(bool issure, object args)
    {
        if (!issure)
        {
            return;
        }
        TcpRpc.Call(2034, null);
        isLoading = true;
        loading.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        // Opening the panel after refreshTime requests the task list (2030) and shows the loading
        // indicator until OnTaskRefresh arrives.
        if (TimeManager.GetServerTime() >= refreshTime)
        {
            TcpRpc.Call(2030, null);
            isLoading = true;
            loading.gameObject.SetActive(true);
        }

        StartCoroutine("CountDown");

        if (draggableCam != null && draggableCam.transform != null)
        {
            draggableCam.transform.localPosition = new Vector3(3003f, -101.5473f, 0f);
        }

        // Rows are built only once; later enables just restart the countdown and reposition the
        // scroll camera.
        if (isViewInited)
        {
            return;
        }
        isLoading = true;
        loading.gameObject.SetActive(true);

        if (!isDataReady)
        {
            return;
        }
        SpwanTaskItems();


        if (draggableCam != null && draggableCam.transform != null)
        {
            draggableCam.transform.localPosition = new Vector3(3003.589f, -101.5473f, 0f);
        }
        isLoading = false;
        loading.gameObject.SetActive(false);

    }

    void OnDisable()
    {
        StopCoroutine("CountDown");
    }

    void SpwanTaskItems()
    {
        // Five rows are stacked 140 units apart, at y 0, -140 and so on down to -560.
        for (int i = 0; i < 5; i++)
        {
            Transform task = UIManager.InstantiateToParent(prefabPath, listParentPath, string.Format("Daily Task Item {0}", i + 1));
            task.localPosition = new Vector3(0f, -140 * i, 0f);
            task.gameObject.AddComponent<DailyTaskItem>();
            task.GetComponent<UIDragCamera>().draggableCamera = draggableCam;
            items.Add(task);
        }
        ApplyData();
        isViewInited = true;
    }
    void ApplyData()
    {
        finished = taskSources.Finished;
        refreshTime = taskSources.RefreshTime;
        isManualRefreshed = taskSources.IsManuallyRefreshed;
        // The remaining count is 5 minus finished, clamped at zero: 2 finished shows 3/5, and 7
        // finished shows 0/5.
        remains.text = string.Format("今天还可以完成[00FF00]{0}/5[-]次日常任务", 5 - finished < 0 ? 0 : 5 - finished);

        foreach (var item in items)
        {
            item.gameObject.SetActive(false);
        }

        // Each task goes to the row with the same index, and all rows are hidden first, so any
        // rows past the task count stay hidden.
        for (int i = 0; i < taskSources.Tasks.Count; i++)
        {
            items[i].GetComponent<DailyTaskItem>().ApplyData(taskSources.Tasks[i]);
            items[i].gameObject.SetActive(true);
        }
    }

    public void AddHiddenItem(DailyTaskItem item)
    {
        hiddenItems.Add(item);
        // Clearing the mission id stops OnTaskItemUpdate from matching this row, and removing the
        // task from the source list keeps ApplyData from showing it again.
        item.GetComponent<DailyTaskItem>().task.MissionId = string.Empty;
        taskSources.Tasks.Remove(item.task);
    }

    //刷新
    public void OnTaskRefresh(DailyTaskEntity tasks)
    {
        taskSources = tasks;

        if (isViewInited)
        {
            foreach (var hidden in hiddenItems)
            {
                hidden.Revert();
            }
            hiddenItems.Clear();
            ApplyData();
            isLoading = false;
            loading.gameObject.SetActive(false);
        }
        else
        {
            // The ready flag is set before the active check, so an OnEnable that comes later can
            // build the rows from this data.
            instance.isDataReady = true;
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            SpwanTaskItems();

            isLoading = false;
            loading.gameObject.SetActive(false);
        }
    }
    //数据更新 
    public void OnTaskItemUpdate(DailyTaskEntityItem item)
    {
        // An update whose mission id matches a shown row rewrites that row; an unknown id is added
        // to the task list and, if a hidden row is free, placed in the first one, which is then
        // reverted.
        foreach (var curtask in items)
        {
            if (curtask.GetComponent<DailyTaskItem>().task.MissionId == item.MissionId)
            {
                curtask.GetComponent<DailyTaskItem>().ApplyData(item);
                return;
            }
        }
        taskSources.Tasks.Add(item);
        if (hiddenItems.Count > 0)
        {
            DailyTaskItem _item = hiddenItems[0];
            _item.ApplyData(item);
            _item.Revert();
            hiddenItems.Remove(_item);
        }
    }

    //任务完成
    public void OnTaskFinished()
    {
        // Counts a completion locally, without waiting for a refresh, and redraws the header with
        // the same clamp that ApplyData uses.
        taskSources.Finished++;
        finished = taskSources.Finished;
        remains.text = string.Format("今天还可以完成[00FF00]{0}/5[-]次日常任务", 5 - finished < 0 ? 0 : 5 - finished);
    }

    IEnumerator CountDown()
    {
        while (true)
        {
            // Shows refreshTime minus the server time every second; the string form of
            // StartCoroutine in OnEnable is what lets OnDisable stop it by name.
            countDown.text = string.Format("下次刷新倒计时：[FF0000]{0}", UtilMath.FormatCdTime(refreshTime - TimeManager.GetServerTime()));
            yield return new WaitForSeconds(1f);
        }
    }
}
