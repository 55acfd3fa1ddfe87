// Stands in for ThirdPlatformLogin, the bridge to the store sign-in SDKs (login, logout, exit,
// user centre, auth data). No sign-in service is called: signing in makes a plain local account
// named by the setting PLATFORM_ACCOUNT (default "player"). Answers go to the game as the SDKs
// send them, as messages to the named objects: sign-in results to the Login module's object
// (Login.OnLoginThirdPlatformSccess / OnLoginThirdPlatformError), sign-out and exit to Main's
// root object "Main" (Main.OnSdkLogOut, Main.OpenQuitDialog).
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class ThirdPlatformLogin
{
    public const string LoginObject = "Login";
    public const string MainObject = "/Main";

    /// <summary>The signed-in account, null while signed out.</summary>
    public static string Account { get; private set; }
    private static string token;

    /// <summary>
    /// Signs in and hands the game "token&amp;account", the same "token&amp;..." shape as the
    /// account server's own login (Login.OnVerify). An empty account setting fails the sign-in.
    /// </summary>
    public static void UnityCallSDKLogin()
    {
        string name = (Environment.GetEnvironmentVariable("PLATFORM_ACCOUNT") ?? "player").Trim();
        if (name.Length == 0)
        {
            SdkMessage.Send(LoginObject, "OnLoginThirdPlatformError", "no account");
            return;
        }
        Account = name;
        token = Guid.NewGuid().ToString("N");
        SdkMessage.Send(LoginObject, "OnLoginThirdPlatformSccess", token + "&" + name);
    }

    /// <summary>
    /// Ends the session; the SDK's logout listener then tells the game (Main.OnSdkLogOut). Signed
    /// out already, there is nothing to end and nothing is sent.
    /// </summary>
    public static void UnityCallSDKLogout()
    {
        if (Account == null)
            return;
        Account = null;
        token = null;
        SdkMessage.Send(MainObject, "OnSdkLogOut", null);
    }

    /// <summary>
    /// A desktop SDK has no exit dialog of its own, so it hands the back key to the game's quit
    /// dialog.
    /// </summary>
    public static void UnityCallSDKExit()
    {
        SdkMessage.Send(MainObject, "OpenQuitDialog", null);
    }

    /// <summary>The desktop SDK has no user centre window; it only reports the account.</summary>
    public static void UnityCallSDKUserCenter()
    {
        Debug.Log("SDK user centre: " + (Account ?? "not signed in"));
    }

    /// <summary>
    /// The auth data the account server checks, made from a sign-in answer "token&amp;uid":
    /// {"token":...,"uid":...} (uid empty when the answer has none).
    /// </summary>
    public static string UnityCallGetAuthData(string data)
    {
        string s = data ?? string.Empty;
        int amp = s.IndexOf('&');
        Dictionary<string, string> auth = new Dictionary<string, string>();
        auth["token"] = amp < 0 ? s : s.Substring(0, amp);
        auth["uid"] = amp < 0 ? string.Empty : s.Substring(amp + 1);
        return JsonSerializer.Serialize(auth);
    }
}
