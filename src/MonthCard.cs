using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The month card: a card bought in the shop that gives a reward on each of its days. The server
/// says whether the offer shows (RPC_CLIENT_ON_GET_YUEKA_SHOW, 1 shows) and the card's state
/// (RPC_CLIENTON_GET_YUEKA_INFO, [days left, today's reward picked 0/1]). Today's reward can be
/// picked while the card has days left and it is not picked yet; the activity badge shows that.
/// </summary>
public class MonthCard
{
    private const int NOT_INITED = -1;

    private static int showState = NOT_INITED;
    private static int remainDays = 0;
    private static bool todayPicked = true;

    private static Transform rootTr;

    /// <summary>
    /// Asks for the card's state (RPC_SERVER_YUEKA_INFO).
    /// </summary>
    public static void GetStatus()
    {
        TcpRpc.Call(2070, null);
    }

    public static void InitShowState(object json)
    {
        showState = UtilMath.GetJsonInt(json);
        SetNewAccount();
        LoginActivity.SetTotalNewCount();
    }

    public static void InitRewardsInfo(object json)
    {
        List<object> datas = (List<object>)json;
        remainDays = UtilMath.GetJsonInt(datas[0]);
        todayPicked = UtilMath.GetJsonInt(datas[1]) != 0;
        SetNewAccount();
        LoginActivity.SetTotalNewCount();
        if (rootTr && rootTr.gameObject.activeInHierarchy)
        {
            UpdateUI();
        }
    }

    public static bool CanPick()
    {
        return remainDays > 0 && !todayPicked;
    }

    /// <summary>
    /// Puts the pickable reward on the month card's activity badge, while the offer shows.
    /// </summary>
    public static void SetNewAccount()
    {
        LoginActivity.SetNewCountByActivityID(LoginActivity.ActivityID.MonthCard, showState > 0 && CanPick() ? 1 : 0);
    }

    public static void Open()
    {
        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        if (!rootTr)
        {
            rootTr = UIManager.InstantiateToParent(UIMonthCard.MONTH_CARD_PREFAB_PATH, "/UIRoot/Camera/Stretch/StretchPanel", UIMonthCard.NAME_MONTH_CARD_PANEL);
        }
        rootTr.gameObject.SetActive(true);
        UpdateUI();
        GetStatus();
    }

    private static void UpdateUI()
    {
        rootTr.Find(UIMonthCard.NAME_MONTH_CARD_REMAIN_DAYS).GetComponent<UILabel>().text =
            remainDays > 0 ? string.Format("剩余[00ff00]{0}[-]天", remainDays) : "未购买月卡";
        Transform pickTr = rootTr.Find(UIMonthCard.NAME_MONTH_CARD_PICK_BTN);
        pickTr.GetComponent<BoxCollider>().enabled = CanPick();
        pickTr.Find("Label").GetComponent<UILabel>().text = remainDays > 0 && todayPicked ? "已领取" : "领取";
        rootTr.Find(UIMonthCard.NAME_MONTH_CARD_BUY_BTN).gameObject.SetActive(remainDays <= 0);
    }

    public static void OnPickBtnClicked(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        if (!CanPick())
        {
            return;
        }
        // Marked picked at once so a second click sends nothing; the server's card info follows.
        todayPicked = true;
        TcpRpc.Call(2071, null);
        SetNewAccount();
        LoginActivity.SetTotalNewCount();
        UpdateUI();
    }

    public static void OnBuyBtnClicked(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
        VipCtrl.Open();
    }

    public static void OnCloseBtnClicked(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }

    public static void Close()
    {
        if (!rootTr)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
        BuildingMenu.Show();
        MainInfo.JustActive();
    }

    /// <summary>
    /// Drops the panel; isDelete (a new account) also forgets the card.
    /// </summary>
    public static void Clear(bool isDelete)
    {
        if (rootTr)
        {
            UIManager.DestoryUI(rootTr);
        }
        rootTr = null;
        if (isDelete)
        {
            showState = NOT_INITED;
            remainDays = 0;
            todayPicked = true;
        }
    }
}
