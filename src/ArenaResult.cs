/*
 * Shows the arena result panel through static state. Open builds the panel under the stretch
 * panel, fills it from the fight result and schedules two delayed reveals. A click on the return
 * button hands control back through onBtnClick and then destroys the panel. myui holds the one
 * panel that Effect1, CloseEffect, fight_callback and Clear act on.
 */
using System;
using UnityEngine;

public class ArenaResult : MonoBehaviour
{
    public delegate void BtnClickDelegate(Main.RunAfterInitDelegate cb);

    /// <summary>
    /// Set by the caller after Open; fight_callback invokes it with ArenaCtrl.OpenWithoutCheck as
    /// the action to pass on.
    /// </summary>
    public static BtnClickDelegate onBtnClick;

    private static GameObject myui;

    protected ArenaResult()
        : base()
    {
    }

    private static string MAIN_UI_PATH = "UI/Panels/ArenaResult";

    public static void Open(bool won, int mylevel, int targetlevel, string myname, string targetname, int rankIncr, int destroyPercent)
    {
        myui = UIManager.InstantiateToParent(MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "ArenaResult").gameObject;
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(myui.transform.Find("return")), fight_callback, null);

        myui.transform.Find("percent").gameObject.GetComponent<UILabel>().text = destroyPercent.ToString() + "%";

        if (won == true)
        {
            // A win with no rank change hides the names and the rank tip and shows the bubian node
            // instead.
            if (rankIncr != 0)
            {
                myui.transform.Find("myname").gameObject.GetComponent<UILabel>().text = myname;
                myui.transform.Find("targetname").gameObject.GetComponent<UILabel>().text = targetname;
                myui.transform.Find("bubian").gameObject.SetActive(false);
                // 修改为匹配的数据
                myui.transform.Find("wintip/tip").gameObject.GetComponent<UILabel>().text = string.Format("从第[00FF00]{0}[-]上升到第[00FF00]{1}[-]名", targetlevel.ToString(), mylevel.ToString());
                TimeManager.RunAfterTime(1.0f, Effect1);
            }
            else
            {
                myui.transform.Find("myname").gameObject.SetActive(false);
                myui.transform.Find("targetname").gameObject.SetActive(false);
                myui.transform.Find("wintip").gameObject.SetActive(false);
                myui.transform.Find("bubian").gameObject.SetActive(true);
            }
            AudioManager.PlayOnce("m146");
        }
        else
        {
            myui.transform.Find("myname").gameObject.SetActive(false);
            myui.transform.Find("targetname").gameObject.SetActive(false);
            myui.transform.Find("win").gameObject.SetActive(false);
            myui.transform.Find("fail").gameObject.SetActive(true);
            myui.transform.Find("wintip").gameObject.SetActive(false);
            myui.transform.Find("bubian").gameObject.SetActive(true);
            AudioManager.PlayOnce("m147");
        }
        // The arrow and the return button start hidden. Effect1 shows the arrow after 1 second on
        // a ranked win only, while CloseEffect shows the return button after 1.5 seconds in every
        // case.
        myui.transform.Find("UI_jiantou_1").gameObject.SetActive(false);
        myui.transform.Find("return").gameObject.SetActive(false);
        TimeManager.RunAfterTime(1.5f, CloseEffect);
    }

    private static void Effect1(System.Object args)
    {
        // The panel may be destroyed before the timer fires; a destroyed Unity object tests false,
        // so the reveal is then skipped.
        if (myui)
        {
            myui.transform.Find("UI_jiantou_1").gameObject.SetActive(true);
        }
    }
    private static void CloseEffect(System.Object args)
    {
        if (myui)
        {
            myui.transform.Find("return").gameObject.SetActive(true);
        }
    }

    private static void fight_callback(System.Object args)
    {
        onBtnClick(ArenaCtrl.OpenWithoutCheck);
        // myui is nulled after Destroy, so Clear and any pending reveal skip it.
        UnityEngine.Object.Destroy(myui);
        myui = null;
    }

    public static void Clear()
    {
        if (myui)
        {
            UnityEngine.Object.Destroy(myui);
            myui = null;
        }
    }
}
