/*
 * Opens and closes the space help panel, which is held in one static transform. HaveOpen reports
 * whether that reference is set.
 */
using System;

public class SpaceHelp
{
    public SpaceHelp()
    {
    }
    private static UnityEngine.Transform sPanelTr = null;       // help panel

    public static void Open()
    {
        // Any previous panel is destroyed first, so repeated Open calls leave a single panel. The
        // panel's Close child is wired to OnClickClose by its full path.
        UIManager.DestoryUI(sPanelTr);
        sPanelTr = UIManager.InstantiateToParent("UI/Space/SpaceHelp",
                                                 "/UIRoot/Camera/Stretch/StretchPanel", "SpaceHelp");

        UnityEngine.Transform closeTr = sPanelTr.Find("Close");
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(closeTr),
                                          OnClickClose, null);
    }

    public static void Close()
    {
        UIManager.DestoryUI(sPanelTr);
    }

    public static void OnClickClose(System.Object param)
    {
        Close();
    }

    public static bool HaveOpen()
    {
        return sPanelTr != null;
    }
}
