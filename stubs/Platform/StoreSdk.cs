// Stands in for the store's SDK on the device: the sign-in and billing service that the channel's
// bridge reaches (the Java activity behind AndroidPlugin, the native side of UCGameSdk and
// IOSInterface). A desktop player has no store app and no Java, so there the game's platform
// classes (ThirdPlatformLogin, ThirdPlatformPay) reach this stand-in directly, and the UCGameSdk
// and IOSInterface stand-ins hand their calls on to it. It answers as such an SDK does, by
// messages to the objects that the game names (SdkMessage): the sign-in to the Login module's
// object, the sign-out and the exit to Main's object "/Main", the pay window's end to Main's
// object too. Sign-in makes a plain local account named by the setting PLATFORM_ACCOUNT (default
// "player"). No billing service is called: the pay window for an order closes unpaid, so the store
// never tells the game server of a payment and nothing is credited.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class StoreSdk
{
    public const string LoginObject = "Login";
    public const string MainObject = "/Main";

    /// <summary>The signed-in account, null while signed out.</summary>
    public static string Account { get; private set; }

    /// <summary>The order data of the last pay window opened (as the game handed it), null before one.</summary>
    public static string LastPayData { get; private set; }

    /// <summary>
    /// Signs in and answers "token&amp;account" (OnLoginThirdPlatformSccess); an empty account
    /// setting fails the sign-in (OnLoginThirdPlatformError).
    /// </summary>
    public static void Login()
    {
        string name = (Environment.GetEnvironmentVariable("PLATFORM_ACCOUNT") ?? "player").Trim();
        if (name.Length == 0)
        {
            SdkMessage.Send(LoginObject, "OnLoginThirdPlatformError", "no account");
            return;
        }
        Account = name;
        SdkMessage.Send(LoginObject, "OnLoginThirdPlatformSccess", Guid.NewGuid().ToString("N") + "&" + name);
    }

    /// <summary>
    /// Ends the session; the SDK's logout listener then tells the game (Main.OnSdkLogOut). Signed
    /// out already, there is nothing to end and nothing is sent.
    /// </summary>
    public static void Logout()
    {
        if (Account == null)
            return;
        Account = null;
        SdkMessage.Send(MainObject, "OnSdkLogOut", null);
    }

    /// <summary>A desktop SDK has no exit dialog of its own: it hands the back key to the game's quit dialog.</summary>
    public static void Exit()
    {
        SdkMessage.Send(MainObject, "OpenQuitDialog", null);
    }

    /// <summary>The desktop SDK has no user centre window; it only reports the account.</summary>
    public static void UserCenter()
    {
        Debug.Log("SDK user centre: " + (Account ?? "not signed in"));
    }

    /// <summary>
    /// Opens the pay window for an order (the game's order data, JSON with its "order_code"). The
    /// window closes unpaid: the answer {"order_code": ..., "paid": 0} goes to Main's object
    /// (OnPayResult).
    /// </summary>
    public static void Pay(string orderData)
    {
        LastPayData = orderData;
        string code = null;
        try
        {
            using (JsonDocument order = JsonDocument.Parse(orderData ?? string.Empty))
                if (order.RootElement.ValueKind == JsonValueKind.Object && order.RootElement.TryGetProperty("order_code", out JsonElement c))
                    code = c.ToString();
        }
        catch (JsonException)
        {
        }
        Debug.Log("SDK pay window for order " + code + ": closed, not paid");
        Dictionary<string, object> result = new Dictionary<string, object> { { "order_code", code }, { "paid", 0 } };
        SdkMessage.Send(MainObject, "OnPayResult", JsonSerializer.Serialize(result));
    }
}
