using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seven-day event for new players: targets for each of the first seven days, a reward for
/// each day and a final reward. Main adds this module in the city (not during the newbie guide);
/// on waking it asks whether the event runs. The server's messages:
///   status (RPC_CLIENT_7DAY_TARGET_GET_STATUS): 1 while the event runs, 0 after it;
///   info (RPC_CLIENT_7DAY_TARGET_GET_INFO): {"day": today (1..7), "items": {id: [day, progress, target]},
///     "rewards": {day: status}, "final": status};
///   item update: [id, day, progress, target]; reward change: [day, status]; final reward: status.
/// A reward status is 0 not reached, 1 ready to pick, 2 picked. UnFinish counts the rewards ready
/// to pick (-1 until the info came); it is the event's badge.
/// </summary>
public class SevenDaysEvent : MonoBehaviour
{
    public const int DAY_COUNT = 7;

    public const int REWARD_NOT_REACHED = 0;
    public const int REWARD_CAN_PICK = 1;
    public const int REWARD_PICKED = 2;

    private const string PANEL_NAME = "SevenDaysEvent";
    private const string PANEL_PARENT = "/UIRoot/Camera/Stretch/StretchPanel";
    private const string PANEL_PREFAB_PATH = "UI/Panels/SevenDays/SevenDaysEvent";

    public static SevenDaysEvent Instance;

    public bool IsEnable;

    public int UnFinish = -1;

    private int Today = 1;

    /// <summary>
    /// Targets by id: [day, progress, target].
    /// </summary>
    private Dictionary<string, int[]> items = new Dictionary<string, int[]>();

    private int[] dayRewards = new int[DAY_COUNT + 1];

    private int finalReward = REWARD_NOT_REACHED;

    private Transform rootTr;

    private void Awake()
    {
        Instance = this;
        // RPC_SERVER_7DAY_EVENT_STATUS
        TcpRpc.Call(2050, null);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public static void OnSevenDayEventStatusReturn(object json)
    {
        if (!Instance)
        {
            return;
        }
        Instance.IsEnable = UtilMath.GetJsonInt(json) == 1;
        if (Instance.IsEnable)
        {
            // RPC_SERVER_7DAY_EVENT
            TcpRpc.Call(2051, null);
        }
        else
        {
            Instance.UnFinish = -1;
            Instance.UpdateBadge();
        }
    }

    public static void OnSevenDaysEventReturn(object json)
    {
        if (!Instance)
        {
            return;
        }
        Dictionary<string, object> data = (Dictionary<string, object>)json;
        Instance.Today = UtilMath.GetJsonInt(data["day"]);
        Instance.items.Clear();
        foreach (KeyValuePair<string, object> item in (Dictionary<string, object>)data["items"])
        {
            Instance.items[item.Key] = ToItem((List<object>)item.Value, 0);
        }
        Array.Clear(Instance.dayRewards, 0, Instance.dayRewards.Length);
        foreach (KeyValuePair<string, object> reward in (Dictionary<string, object>)data["rewards"])
        {
            Instance.SetDayReward(Convert.ToInt32(reward.Key), UtilMath.GetJsonInt(reward.Value));
        }
        Instance.finalReward = UtilMath.GetJsonInt(data["final"]);
        Instance.Refresh();
    }

    public static void OnSevenDaysItemUpdate(object json)
    {
        if (!Instance)
        {
            return;
        }
        List<object> data = (List<object>)json;
        Instance.items[Convert.ToString(data[0])] = ToItem(data, 1);
        Instance.Refresh();
    }

    public static void OnSevenDaysEventRewardChanged(object json)
    {
        if (!Instance)
        {
            return;
        }
        List<object> data = (List<object>)json;
        Instance.SetDayReward(UtilMath.GetJsonInt(data[0]), UtilMath.GetJsonInt(data[1]));
        Instance.Refresh();
    }

    public static void OnSevenDaysFinalRewardStatusUpdate(object json)
    {
        if (!Instance)
        {
            return;
        }
        Instance.finalReward = UtilMath.GetJsonInt(json);
        Instance.Refresh();
    }

    private static int[] ToItem(List<object> data, int start)
    {
        return new int[]
        {
            UtilMath.GetJsonInt(data[start]),
            UtilMath.GetJsonInt(data[start + 1]),
            UtilMath.GetJsonInt(data[start + 2]),
        };
    }

    private void SetDayReward(int day, int status)
    {
        if (day >= 1 && day <= DAY_COUNT)
        {
            dayRewards[day] = status;
        }
    }

    private void Refresh()
    {
        int count = finalReward == REWARD_CAN_PICK ? 1 : 0;
        for (int day = 1; day <= DAY_COUNT; day++)
        {
            if (dayRewards[day] == REWARD_CAN_PICK)
            {
                count++;
            }
        }
        UnFinish = count;
        UpdateBadge();
        if (rootTr && rootTr.gameObject.activeInHierarchy)
        {
            UpdateUI();
        }
    }

    private void UpdateBadge()
    {
        LoginActivity.SetNewCountByActivityID(LoginActivity.ActivityID.SevenDays, Mathf.Max(UnFinish, 0));
        LoginActivity.SetTotalNewCount();
    }

    public static void Open()
    {
        if (!Instance)
        {
            return;
        }
        Instance.Show();
    }

    private void Show()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        if (!rootTr)
        {
            rootTr = UIManager.InstantiateToParent(PANEL_PREFAB_PATH, PANEL_PARENT, PANEL_NAME);
            string rootPath = PANEL_PARENT + "/" + PANEL_NAME;
            for (int day = 1; day <= DAY_COUNT; day++)
            {
                UIEventManager.RegisterClickEvent(rootPath + "/Days/Day" + day + "/PickBtn", OnPickDayReward, day, -1);
            }
            UIEventManager.RegisterClickEvent(rootPath + "/FinalBtn", OnPickFinalReward, null, -1);
            UIEventManager.RegisterClickEvent(rootPath + "/CloseBtn", OnClose, null, -1);
        }
        rootTr.gameObject.SetActive(true);
        UpdateUI();
    }

    /// <summary>
    /// Each day shows how many of its targets are met and whether its reward can be picked;
    /// days after today show nothing met yet.
    /// </summary>
    private void UpdateUI()
    {
        for (int day = 1; day <= DAY_COUNT; day++)
        {
            Transform dayTr = rootTr.Find("Days/Day" + day);
            if (dayTr == null)
            {
                continue;
            }
            int done = 0;
            int total = 0;
            foreach (int[] item in items.Values)
            {
                if (item[0] != day)
                {
                    continue;
                }
                total++;
                if (item[1] >= item[2])
                {
                    done++;
                }
            }
            dayTr.Find("Progress").GetComponent<UILabel>().text = day > Today ? "未开启" : string.Format("{0}/{1}", done, total);
            SetPickBtn(dayTr.Find("PickBtn"), dayRewards[day]);
        }
        SetPickBtn(rootTr.Find("FinalBtn"), finalReward);
    }

    private static void SetPickBtn(Transform btnTr, int status)
    {
        if (btnTr == null)
        {
            return;
        }
        btnTr.GetComponent<BoxCollider>().enabled = status == REWARD_CAN_PICK;
        btnTr.Find("Label").GetComponent<UILabel>().text = status == REWARD_PICKED ? "已领取" : "领取";
    }

    private void OnPickDayReward(object args)
    {
        int day = (int)args;
        if (dayRewards[day] != REWARD_CAN_PICK)
        {
            return;
        }
        AudioManager.PlaySecondLevelBtnAudio();
        // RPC_SERVER_7DAY_TARGET_DAY_REWARD; the server's reward change follows.
        TcpRpc.Call(2052, new List<object>() { day });
    }

    private void OnPickFinalReward(object args)
    {
        if (finalReward != REWARD_CAN_PICK)
        {
            return;
        }
        AudioManager.PlaySecondLevelBtnAudio();
        // RPC_SERVER_7DAY_TARGET_FINAL_REWARD
        TcpRpc.Call(2053, null);
    }

    private void OnClose(object args)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        rootTr.gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }

    /// <summary>
    /// Leaving the city: the panel and the module go; the next city start adds the module again,
    /// which asks the server anew.
    /// </summary>
    public static void Clear()
    {
        if (!Instance)
        {
            return;
        }
        if (Instance.rootTr)
        {
            UIManager.DestoryUI(Instance.rootTr);
        }
        Main.DelModule(Instance);
        Instance = null;
    }
}
