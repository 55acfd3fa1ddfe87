/*
 * Runs an investment lottery panel for the activity keyed by ID. Open creates or reuses the UI,
 * registers its buttons and passes the stored activity bean to AnalyzeMassage, which formats the
 * remaining time and hands the data to AnalyzeData. AnalyzeData reads record, lottery, op_code and
 * rank. op_code 1 locks the panel and plays the digit-roll effect, which ends by sending a round
 * confirmation, and op_code 2 unlocks it and shows the win dialog. Static fields keep the state
 * between panels, and canCloseUI gates both closing and new purchases while a draw is in progress.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlaneOfMoney : MonoBehaviour
{
    public const string NAME_PLANE_OF_MONEY = "PlaneOfMoney";
    public const string PREFAB_PLANE_OF_MONEY = "UI/Panels/PlaneOfMoney";
    public const int ID = 21;
    public Transform NumberRoot;

    public static Transform myui = null;
    public Transform OtherShowRoot;
    public Transform NeedMoney;
    public static PlaneOfMoney instance = null;
    /// <summary>
    /// False while a draw is running, from op_code 1 until op_code 2. Close and the buy button both
    /// refuse while it is false.
    /// </summary>
    private static bool canCloseUI = true;
    /// <summary>
    /// Set when a draw starts, so the result dialog is shown once, on a later op_code 2.
    /// </summary>
    private static bool shouldShowSuccessTip = false;
    /// <summary>
    /// The server's record dictionary. Its Count sets the round number, and Count + 1 is the key of
    /// the next round in PlaneOfMoneyData.
    /// </summary>
    public static Dictionary<string, System.Object> Record = new Dictionary<string, System.Object>();
    /// <summary>
    /// Remaining-time text. It keeps its previous value once the activity end time has passed.
    /// </summary>
    public static string TimeLog = string.Empty;
    private static int lottery = 0;
    private static int op_code = 0;
    /// <summary>
    /// Copies of the last draw's win and cost, kept for the result dialog that follows the
    /// animation.
    /// </summary>
    private static int lastLottery = 0;
    private static int lastNeedMoney = 0;
    void Awake()
    {
        instance = this;
        myui = transform;
    }

    /// <summary>
    /// Returns early unless an activity bean with key ID exists. It reuses myui if set, registers
    /// the close and buy clicks, then fills the UI from the stored bean. The finish tip shows once
    /// Record holds as many rounds as the table has rows.
    /// </summary>
    public static void Open()
    {
        if (!CheckActivityOpen())
        {
            UtilLog.LogWarning("PlaneOfMoney is Not Opened");
            return;
        }

        if (myui == null)
            myui = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel", NAME_PLANE_OF_MONEY, PREFAB_PLANE_OF_MONEY);

        // Makes sure a component exists so that Awake has set instance, which InitUI and
        // AnalyzeData rely on.
        if (myui.GetComponent<PlaneOfMoney>() == null)
            myui.gameObject.AddComponent<PlaneOfMoney>();

        MainInfo.JustUnActive();
        Transform closeTr = UtilUnity.FindChild(myui, "CloseBtn");
        UIEventManager.RegisterClickEvent(closeTr.GetFullPath(), OnClickClose);

        Transform buyTr = UtilUnity.FindChild(myui, "BuyBtn");
        UIEventManager.RegisterClickEvent(buyTr.GetFullPath(), OnBuyBtnClicked);

        InitUI();
        AnalyzeMassage(LoginActivity.activityBeans[ID.ToString()]);

        UtilUnity.FindChild(myui, "FinishTip").gameObject.SetActive(Record.Count >= PlaneOfMoneyData.GetData().Count);
        myui.gameObject.SetActive(true);
    }

    public static bool CheckActivityOpen()
    {
        return LoginActivity.activityBeans.ContainsKey(ID.ToString());
    }

    public static void InitUI()
    {
        instance.NumberRoot = myui.Find("NumList");
        instance.OtherShowRoot = myui.Find("Infos/OtherShowList");
        instance.NeedMoney = myui.Find("NeedMoney");
        RefreshGoldShow();
    }

    /// <summary>
    /// The checks run in this order: enough gold for the next round, rounds left, no draw in
    /// progress. Only then is the buy request sent. When gold is short, the dialog offers to open
    /// the cash shop.
    /// </summary>
    public static void OnBuyBtnClicked(object args)
    {
        int needGold = Convert.ToInt32(PlaneOfMoneyData.GetValueByKey((Record.Count + 1).ToString(), "needGold"));
        if (UserData.Instance.Gold < needGold)
        {
            AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
            return;
        }

        if (Record.Count >= PlaneOfMoneyData.GetData().Count)
        {
            TinyTip.ShowTips("您已经达到土豪机的最高等级了");
            return;
        }

        if (!canCloseUI)
        {
            TinyTip.ShowTips(" 土豪舰队正在努力运转中");
            return;
        }

        SendMassageBuy();
    }

    /// <summary>
    /// Only the confirm choice goes on. VipCtrl.Open still runs if Close returned early because a
    /// draw was running.
    /// </summary>
    static void GoToCashShop(bool isSure, object args)
    {
        if (!isSure)
            return;

        Close();
        AudioManager.PlaySecondLevelBtnAudio();
        VipCtrl.Open();
    }

    /// <summary>
    /// Refuses while a draw runs, because destroying the object would stop the effect coroutine
    /// before it sends its confirmation.
    /// </summary>
    public static void Close()
    {
        if (!canCloseUI)
            return;

        instance = null;
        Destroy(myui.gameObject);

        MainInfo.JustActive();
    }

    public static void OnClickClose(object args)
    {
        Close();
    }

    /// <summary>
    /// Does nothing without a live panel. The Effect child shows only while op_code is 1, and the
    /// label counts up from 0 to the current gold.
    /// </summary>
    public static void RefreshGoldShow()
    {
        if (instance == null || myui == null)
            return;

        Transform myGoldTr = myui.Find("Infos/MyMoney");
        UtilUnity.FindChild(myGoldTr, "Effect").gameObject.SetActive(false);
        if (op_code == 1)
            UtilUnity.FindChild(myGoldTr, "Effect").gameObject.SetActive(true);
        ShowMyMoneyPlus(myGoldTr.GetComponent<UILabel>(), 0, UserData.Instance.Gold);
    }

    public static void ShowMyMoneyPlus(UILabel tr, int curValue, int nextValue)
    {
        instance.StartCoroutine(instance.RefreshText(tr, curValue, nextValue));
    }

    /// <summary>
    /// Animates the label over 30 steps about 0.033 s apart. From 0 to 300 the step is 10, showing
    /// 10, 20 and so on up to 300. Values below 0 show as 0, each step passes through
    /// UtilMath.ToInt, and the final line writes nextValue exactly.
    /// </summary>
    IEnumerator RefreshText(UILabel tr, int curValue, int nextValue)
    {
        int loops = 30;
        float unit = UtilMath.ToFloat(nextValue - curValue) / loops;

        float tmpInt = curValue;
        for (int i = 0; i <= loops - 1; i++)
        {
            tmpInt += unit;
            if (tmpInt <= 0)
                tmpInt = 0;
            tmpInt = UtilMath.ToInt(tmpInt);
            tr.text = string.Format("我的军费：[FF0000]{0}[-]", tmpInt);
            yield return new WaitForSeconds(0.033f);
        }
        tr.text = string.Format("我的军费：[FF0000]{0}[-]", nextValue);
    }


    public static void ShowSuccessedTips()
    {
        AlertDialog.ShowDialog(null, null, string.Empty, string.Format("恭喜您投资[FF0000]{0}[-]军费，土豪舰队掉落了[FF0000]{1}[-]军费给您", lastNeedMoney, lastLottery), new string[] { "确定" }, AlertDialog.Style.Welcome);
        shouldShowSuccessTip = false;
    }

    /// <summary>
    /// Requests the next round; with 2 entries in Record it sends "3".
    /// </summary>
    public static void SendMassageBuy()
    {
        string round = (Record.Count + 1).ToString();
        List<object> args = new List<object>() { round };
        TcpRpc.Call(1085, args);
    }

    /// <summary>
    /// Sends Record.Count, which is one lower than what SendMassageBuy sends for the same Record;
    /// with 2 entries it sends "2".
    /// </summary>
    public static void SendBuySuccessed()
    {
        string round = (Record.Count).ToString();
        List<object> args = new List<object>() { round };
        TcpRpc.Call(1086, args);
    }
    /// <summary>
    /// Formats the remaining seconds as days, hours and minutes only if the activity has not ended
    /// yet.
    /// </summary>
    public static void AnalyzeMassage(LoginActivityBean bean)
    {
        long now = TimeManager.GetServerTime();
        long left = bean.end_time - now;
        if (left > 0)
        {
            System.TimeSpan leftTime = System.TimeSpan.FromSeconds(left);
            TimeLog = string.Format("还有{0}天{1}小时{2}分钟就要离开\t", leftTime.Days.ToString(), leftTime.Hours.ToString(), leftTime.Minutes.ToString());
        }
        AnalyzeData(bean.data);
    }

    static void AnalyzeData(Dictionary<string, System.Object> data)
    {
        Record = (Dictionary<string, System.Object>)data["record"];
        lottery = Convert.ToInt32(data["lottery"]);
        op_code = Convert.ToInt32(data["op_code"]);
        // A nonzero lottery with op_code 0 sends a confirmation even when no panel is open.
        if (lottery != 0 && op_code == 0)
            SendBuySuccessed();

        // The state above is stored without a panel; everything below needs instance and myui.
        if (instance == null)
            return;


        switch (op_code)
        {
            case 0:
                break;
            // A draw starts here: closing and buying are locked, the win and cost are kept for the
            // later dialog, and the roll effect plays.
            case 1:
                canCloseUI = false;
                shouldShowSuccessTip = true;
                lastLottery = lottery;
                // The cost is keyed by Record.Count, whereas the next-round cost below uses
                // Record.Count + 1.
                lastNeedMoney = Convert.ToInt32(PlaneOfMoneyData.GetValueByKey(Record.Count.ToString(), "needGold"));
                instance.StartCoroutine(instance.ShowEffect(lottery));
                break;
            // Unlocks the panel and shows the result dialog only if a draw set the flag earlier.
            case 2:
                canCloseUI = true;
                if (shouldShowSuccessTip)
                    ShowSuccessedTips();
                break;
        }
        // The cost line is hidden while a draw is in progress.
        instance.NeedMoney.gameObject.SetActive(canCloseUI);
        myui.Find("Infos/Time").GetComponent<UILabel>().text = TimeLog;
        if (Record.Count < PlaneOfMoneyData.GetData().Count)
        {
            int round = Record.Count + 1;
            int needGold = Convert.ToInt32(PlaneOfMoneyData.GetValueByKey(round.ToString(), "needGold"));
            var arr = (object[])PlaneOfMoneyData.GetValueByKey((Record.Count + 1).ToString(), "expectScope");
            // The expected range adds the round cost to both bounds of expectScope; a cost of 100
            // with scope [20, 50] shows 120 to 150.
            int expectLowerScope = Convert.ToInt32(arr[0]) + needGold;
            int expectHighrScope = Convert.ToInt32(arr[1]) + needGold;
            string tip = string.Format("本次投资:[FF0000]{0}[-]军费，预期利润[FF0000]{1}[-]至[FF0000]{2}[-]军费", needGold, expectLowerScope.ToString(), expectHighrScope.ToString());
            instance.NeedMoney.GetComponent<UILabel>().text = tip;
            // Rounds left equal the table rows minus the Record entries, so 5 rows and 2 entries
            // show 3.
            myui.Find("Infos/LeftTimes").GetComponent<UILabel>().text = string.Format("还能投资{0}次", (PlaneOfMoneyData.GetData().Count - Record.Count).ToString());
        }
        else
        {
            instance.NeedMoney.GetComponent<UILabel>().text = "您已经达到土豪机的最高等级了";
            myui.Find("Infos/LeftTimes").GetComponent<UILabel>().text = "已达到最大投资次数";
        }

        List<object> otherdata = (List<object>)data["rank"];
        // There are three fixed slots, OtherShow_0 to OtherShow_2; with 2 rank entries, slot 2 is
        // hidden. repositionNow makes the grid lay out the visible slots again.
        for (int i = 0; i < 3; i++)
        {
            Transform otherTr = UtilUnity.FindChild(instance.OtherShowRoot, "OtherShow_" + i);
            if (otherdata.Count < i + 1)
            {
                otherTr.gameObject.SetActive(false);
                continue;
            }
            otherTr.gameObject.SetActive(true);
            otherTr.GetComponent<UILabel>().text = otherdata[i].ToString();
        }
        instance.OtherShowRoot.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Rolls random digits through the five Item_ slots, 10 passes of 5 slots at 0.1 s each, about
    /// 5 seconds. It then writes the last five decimal digits of the static lottery from right to
    /// left, units in Item_4: 1234 shows 0 1 2 3 4, and 123456 shows 23456. Finally it sends the
    /// round confirmation.
    /// </summary>
    IEnumerator ShowEffect(int num)
    {
        for (int j = 0; j < 10; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                Transform item = UtilUnity.FindChild(NumberRoot, "Item_" + i.ToString());
                UILabel lab = UtilUnity.FindChild(item, "Num").GetComponent<UILabel>();
                lab.text = UnityEngine.Random.Range(0, 10).ToString();
                yield return new WaitForSeconds(0.1f);
            }
        }
        int tmpInt = lottery;
        int digit = 10;
        for (int i = 4; i >= 0; i--)
        {
            Transform item = UtilUnity.FindChild(NumberRoot, "Item_" + i.ToString());
            UILabel lab = UtilUnity.FindChild(item, "Num").GetComponent<UILabel>();
            int showNum = tmpInt % digit;
            lab.text = showNum.ToString();
            tmpInt /= 10;
        }

        SendBuySuccessed();

        yield return 0;
    }
}
