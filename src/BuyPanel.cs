/*
 * Shows a single quantity-purchase dialog. Open replaces any existing panel, stores the callback,
 * limit, unit price and cost name in static fields, and wires the Close, Sub, Add and Confirm
 * buttons. The input label's text is the only record of the chosen amount: GetInputAmount reads it
 * back, and SetInputAmount rewrites it and refreshes the total cost. Confirm passes the amount to
 * the callback and then closes the panel.
 */
using UnityEngine;

using System;

public class BuyPanel : MonoBehaviour
{

    private static Transform sPanelTr = null;
    private static Action<int> sBuyCallback;
    private static int sMaxAmount;
    private static int sPrice;
    private static string sCostName;

    public static void Open(string title, Action<int> buyCallback, int initAmount, int maxAmount, int price, string costName)
    {
        // Only one panel exists at a time; the statics below belong to whichever panel was opened
        // last.
        if (sPanelTr != null)
        {
            Destroy(sPanelTr.gameObject);
        }

        sBuyCallback = buyCallback;

        sCostName = costName;
        sMaxAmount = maxAmount;
        sPrice = price;

        sPanelTr = UIManager.InstantiateToParent("UI/Common/BuyPanel", "/UIRoot/Camera/Stretch/StretchPanel", "BuyPanel");

        GameObject titleGO = sPanelTr.Find("Title").gameObject;
        titleGO.GetComponent<UILabel>().text = title;

        var close = sPanelTr.Find("Close");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(close), OnClickClose);

        var sub = sPanelTr.Find("Sub");
        // Sub and Add share one handler and are told apart by the offset passed as its parameter.
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(sub), OnClickAdd, -1);
        var add = sPanelTr.Find("Add");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(add), OnClickAdd, 1);

        var confirm = sPanelTr.Find("Confirm");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(confirm), OnClickConfirm);

        SetInputAmount(initAmount);
    }

    static void OnClickClose(object param)
    {
        Close();
    }

    static int GetInputAmount()
    {
        GameObject input = sPanelTr.Find("Input").gameObject;
        UIInput uiInput = input.GetComponent<UIInput>();
        string amountStr = uiInput.label.text;
        int amount;
        if (String.IsNullOrEmpty(amountStr))
        {
            amount = 1;
        }

        // Empty or non-numeric text makes the conversion throw, and the catch then falls back to
        // 1.
        try
        {
            amount = Convert.ToInt32(amountStr);
        }
        catch (Exception)
        {
            amount = 1;
        }

        return amount;
    }

    static void SetInputAmount(int iAmount)
    {
        // Zero or negative amounts are displayed as 1.
        if (iAmount <= 0)
        {
            iAmount = 1;
        }
        string amount = "" + iAmount;
        GameObject input = sPanelTr.Find("Input").gameObject;
        UIInput uiInput = input.GetComponent<UIInput>();
        uiInput.label.text = amount;

        GameObject cost = sPanelTr.Find("Cost").gameObject;
        // The total is price times amount, wrapped in NGUI colour markup; price 50 and amount 3
        // show 150.
        cost.GetComponent<UILabel>().text = "需要 [00FF00]" + (sPrice * iAmount) + "[-] " + sCostName;
    }

    static void OnClickAdd(object param)
    {
        int amount = GetInputAmount();
        int offset = (int)param;

        amount += offset;
        // The clamp allows 0, but SetInputAmount displays it as 1; pressing Sub at 1 gives 0,
        // which is shown as 1.
        amount = Mathf.Clamp(amount, 0, sMaxAmount);
        SetInputAmount(amount);
    }

    static void OnClickConfirm(object param)
    {
        int amount = GetInputAmount();
        // Typed text can exceed the limit because only the buttons clamp; with maxAmount 0, every
        // amount is rejected here.
        if (amount > sMaxAmount)
        {
            TinyTip.ShowTips("您的" + sCostName + "不足");
            return;
        }
        else if (amount < 1)
        {
            TinyTip.ShowTips("至少要买1个");
            SetInputAmount(1);
            return;
        }

        if (sBuyCallback != null)
        {
            sBuyCallback(amount);
        }
        Close();
    }

    static void Close()
    {
        UIManager.DestoryUI(sPanelTr);
    }

}
