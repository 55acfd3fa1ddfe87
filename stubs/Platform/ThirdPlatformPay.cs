// Stands in for ThirdPlatformPay, the bridge to the store billing SDKs. No billing service is
// called and no purchase ever completes: the pay window answers unpaid, so the store never tells
// the game server of a payment and nothing is credited.
using System.Collections;
using UnityEngine;

public static class ThirdPlatformPay
{
    /// <summary>The good of the last payment, its order code from the server, and whether it was paid.</summary>
    public static string GoodId { get; private set; }
    public static string OrderCode { get; private set; }
    public static bool Paid { get; private set; }

    /// <summary>Opens the store's pay window for goodId; it closes unpaid.</summary>
    public static void CallPay(string goodId, string hintMsg)
    {
        GoodId = goodId;
        OrderCode = null;
        CloseUnpaid("pay " + goodId + " (" + hintMsg + ")");
    }

    /// <summary>
    /// The game server's order code for the pending good (the first item of the reply): the pay
    /// window opens for that order and closes unpaid as in CallPay.
    /// </summary>
    public static void OnRpcGetOrderCode(object rpcParam)
    {
        IList list = rpcParam as IList;
        object code = list != null && list.Count > 0 ? list[0] : rpcParam;
        OrderCode = code == null ? null : code.ToString();
        CloseUnpaid("pay order " + OrderCode + " for " + GoodId);
    }

    private static void CloseUnpaid(string what)
    {
        Paid = false;
        Debug.Log(what + ": not paid");
    }
}
