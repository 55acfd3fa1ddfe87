/*
 * Shows one shared dialog window with a speaker portrait, name and typewriter-animated text on
 * either the left or the right side. Callers pass a dialog id, whose values are looked up through
 * FBDialogInfo and forwarded, or they pass those values directly. The window and the press
 * callback live in static fields, so every call reuses and repaints the same window until Clear
 * destroys it and drops the callback. A press on the window background invokes the most recent
 * callback, and the skip button reports through UIEventManager.
 */
using System;
using UnityEngine;

public class FightDialog : MonoBehaviour
{
    /// <summary>
    /// Holds the single window instance; the Unity null check also treats a destroyed object as
    /// absent.
    /// </summary>
    static Transform FBDialogWnd;
    static ButtonClickDelegate clickedCb;
    static string MAIN_UI_PATH = "UI/Panels/FightDialog";
    /// <summary>
    /// Prefix for the portrait prefab path.
    /// </summary>
    static string atlasmainpath = string.Empty;
    /// <summary>
    /// The portrait container name is fixed here, while the index within it, the size, the side,
    /// the speaker and the text all come from the dialog id.
    /// </summary>
    public static void InitFBWnd(UIEventManager.UIEventCallback jumpBtnCb, ButtonClickDelegate mclickedCb, string dialogId)
    {
        string content = FBDialogInfo.GetContent(dialogId);
        int position = FBDialogInfo.GetPosition(dialogId);
        string icon = "NonResourcesContaioner";
        string icon_s = FBDialogInfo.GetIconSecond(dialogId);
        int icon_w = FBDialogInfo.GetIconWidth(dialogId);
        int icon_h = FBDialogInfo.GetIconHeight(dialogId);
        string who = FBDialogInfo.GetWho(dialogId);
        InitFBWnd(jumpBtnCb, mclickedCb, content, icon, icon_s, who, position, icon_w, icon_h);
    }

    /// <summary>
    /// position 0 puts everything on the left; any other value puts it on the right.
    /// </summary>
    public static void InitFBWnd(UIEventManager.UIEventCallback jumpBtnCb, ButtonClickDelegate mclickedCb, string content, string iconf, string icons, string who, int position, int width, int height)
    {

        // Reuses the existing window, or instantiates it under the stretch panel when none exists
        // or it was destroyed.
        if (FBDialogWnd)
        {
            FBDialogWnd.gameObject.SetActive(true);
        }
        else
        {
            FBDialogWnd = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "FightDialog");
            FBDialogWnd.localPosition = Vector3.zero;
            FBDialogWnd.localScale = Vector3.one;
            FBDialogWnd.gameObject.SetActive(true);
        }
        // Each left/right pair is toggled in opposite states, so exactly one side is visible.
        FBDialogWnd.Find("dialogleft").gameObject.SetActive(position == 0 ? true : false);
        FBDialogWnd.Find("dialogright").gameObject.SetActive(position == 0 ? false : true);
        FBDialogWnd.Find("PersonLeft").gameObject.SetActive(position == 0 ? true : false);
        FBDialogWnd.Find("PersonRight").gameObject.SetActive(position == 0 ? false : true);
        FBDialogWnd.Find("tipleft").gameObject.SetActive(position == 0 ? true : false);
        FBDialogWnd.Find("tipright").gameObject.SetActive(position == 0 ? false : true);
        FBDialogWnd.Find("nameleft").gameObject.SetActive(position == 0 ? true : false);
        FBDialogWnd.Find("nameright").gameObject.SetActive(position == 0 ? false : true);
        // Both portraits get the size because only one of them is shown.
        FBDialogWnd.Find("PersonLeft").GetComponent<UITexture>().width = width;
        FBDialogWnd.Find("PersonLeft").GetComponent<UITexture>().height = height;
        FBDialogWnd.Find("PersonRight").GetComponent<UITexture>().width = width;
        FBDialogWnd.Find("PersonRight").GetComponent<UITexture>().height = height;
        // A non-numeric icons string makes Convert.ToInt32 throw, which is logged here. The dialog
        // still opens, but a reused window keeps the portrait from the previous call.
        try
        {
            GameObject go = AssetManager.GetAsset(atlasmainpath + iconf + ".prefab") as GameObject;
            if (go)
            {
                NonResourceContainerManager nrcm = go.GetComponent<NonResourceContainerManager>();
                if (nrcm)
                {
                    // icons is read as a decimal index into the container, so "13" selects texture
                    // 13.
                    int ntexturenum = Convert.ToInt32(icons);
                    FBDialogWnd.Find("PersonRight").gameObject.GetComponent<UITexture>().mainTexture = nrcm.GetNonResource(ntexturenum);
                    FBDialogWnd.Find("PersonLeft").gameObject.GetComponent<UITexture>().mainTexture = nrcm.GetNonResource(ntexturenum);
                }
            }
        }
        catch (Exception)
        {
            UtilLog.LogError("No Texture!");
        }
        string str = string.Empty;
        // Clears the text on both sides so that stale text from a reused window never appears
        // before the typewriter starts.
        FBDialogWnd.Find("dialogleft").gameObject.GetComponent<UILabel>().text = FBDialogWnd.Find("dialogright").gameObject.GetComponent<UILabel>().text = str;
        str = who;
        FBDialogWnd.Find("nameleft").gameObject.GetComponent<UILabel>().text = FBDialogWnd.Find("nameright").gameObject.GetComponent<UILabel>().text = str;
        if (position == 0)
        {
            // The old effect is removed with DestroyImmediate and a fresh one is added, which
            // restarts the animation. A deferred Destroy would leave the old component in place,
            // and the following GetComponent calls would configure it.
            if (FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>())
                UnityEngine.Object.DestroyImmediate(FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>());
            FBDialogWnd.Find("dialogleft").gameObject.AddComponent<TypewriterEffect>();
            // At 40 characters per second, a 120-character line takes about 3 seconds to appear.
            FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 40;
            FBDialogWnd.Find("dialogleft").gameObject.GetComponent<TypewriterEffect>().mText = content;
        }
        else
        {
            if (FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>())
                UnityEngine.Object.DestroyImmediate(FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>());
            FBDialogWnd.Find("dialogright").gameObject.AddComponent<TypewriterEffect>();
            FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>().charsPerSecond = 40;
            FBDialogWnd.Find("dialogright").gameObject.GetComponent<TypewriterEffect>().mText = content;
        }

        // The skip button is optional. Any existing UIEventSender is kept, and one is added only
        // when missing, before the click is registered by the button's full path.
        Transform t = FBDialogWnd.Find("JumpBtn");
        if (t)
        {
            t.gameObject.SetActive(true);
            UIEventSender btnSender = t.gameObject.GetComponent<UIEventSender>();
            if (!btnSender)
            {
                t.gameObject.AddComponent<UIEventSender>();
            }
            UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(t), jumpBtnCb, null, 1);
        }
        // Only the latest callback is kept, because each call overwrites it.
        clickedCb = mclickedCb;
        // Assigning rather than adding keeps repeated calls from stacking press handlers.
        UIEventListener.Get(FBDialogWnd.gameObject).onPress = BgPressCallBack;
    }
    public delegate void ButtonClickDelegate();

    /// <summary>
    /// Uses a fixed speaker, portrait index "13", left side and a 512x620 portrait, and hides the
    /// skip button afterwards because InitFBWnd always shows it.
    /// </summary>
    public static void ShowMMDialog(UIEventManager.UIEventCallback jumpBtnCb, ButtonClickDelegate mclickedCb, string content)
    {
        string who = FBDialogInfo.GetWho("fuben_46_01");
        InitFBWnd(jumpBtnCb, mclickedCb, content, "NonResourcesContaioner", "13", who, 0, 512, 620);
        FBDialogWnd.Find("JumpBtn").gameObject.SetActive(false);
    }

    private static void BgPressCallBack(GameObject go, bool state)
    {
        // Acts only on press-down, not on release. Any exception from the callback is swallowed.
        if (state)
        {
            if (null != clickedCb)
            {
                try
                {
                    clickedCb();
                }
                catch (System.Exception)
                {

                }
            }
        }
    }
    /// <summary>
    /// Nulling the field makes the next InitFBWnd instantiate a new window instead of reusing one
    /// that is pending destruction.
    /// </summary>
    public static void Clear()
    {
        if (FBDialogWnd)
        {
            UnityEngine.Object.Destroy(FBDialogWnd.gameObject);
            FBDialogWnd = null;
        }
        clickedCb = null;
    }
}
