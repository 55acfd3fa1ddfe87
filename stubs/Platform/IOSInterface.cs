// Stands in for IOSInterface, the bridge to the iOS channel SDKs (init, floating toolbar). There
// is no SDK behind it: each call keeps only what was asked, as state.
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
}
