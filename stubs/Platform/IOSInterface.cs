// Stands in for IOSInterface, the bridge to the iOS channel SDKs (init, floating toolbar, sign-in
// and payment). There is no SDK behind it: init and the toolbar keep only what was asked, as
// state; the sign-in, user centre and pay calls are handed on to the store SDK stand-in
// (StoreSdk), which answers them.
public static class IOSInterface
{
    public static bool Inited { get; private set; }
    public static bool FloatUIShown { get; private set; }

    public static void InitSDK()
    {
        Inited = true;
    }

    /// <summary>"0" shows the floating toolbar, "1" hides it (MainInfo.ShowIOSFloatUI).</summary>
    public static void ShowFloatUI(string s)
    {
        FloatUIShown = s == "0";
    }

    public static void Login()
    {
        StoreSdk.Login();
    }

    public static void Logout()
    {
        StoreSdk.Logout();
    }

    public static void UserCenter()
    {
        StoreSdk.UserCenter();
    }

    public static void Pay(string orderData)
    {
        StoreSdk.Pay(orderData);
    }
}
