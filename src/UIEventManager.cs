/*
 * Dispatches UI events from UIEventSender components by the sender's full hierarchy path and event
 * type. OnEvent first lets two newbie-guide checks veto the event, then hands it to UIStaticEvent,
 * then looks up one registered callback in callbackTable, runs it and counts down its remaining
 * calls. The register and unregister methods add, replace and drop those callbacks, at most one
 * per path and type.
 */
using UnityEngine;
using System.Collections;

public class UIEventManager
{
    /* 事件类型 */
    public static readonly int EVENT_CLICK = 1;
    public static readonly int EVENT_INPUT_CHANGE = 2;
    public static readonly int EVENT_SUBMIT = 3;
    public static readonly int EVENT_CHECK = 4;

    /// <summary>
    /// Path -&gt; (event type -&gt; ArrayList {callback, args, remaining count}); created on first
    /// registration and set back to null by ClearAll.
    /// </summary>
    private static Hashtable callbackTable;

    public delegate void UIEventCallback(object args);

    public static void OnEvent(UIEventSender evtSender, int evtType)
    {
        UtilLog.LogNormal("on event:" + evtSender);
        
        //新手引导拦截区
        if (!BaseMissionGuide.ShouldClickResponse(evtSender.transform))
            return;

        //3d特效拦截editor中设置的UI路径
        if (NewbieGuide.NewbieGuideCtrl.HaveShieldedUIEvent(evtSender))
            return;

        string fullName = evtSender.GetEventFullName();
        if (string.IsNullOrEmpty(fullName))
        {
            return;
        }

        //静态事件优先
        UIStaticEvent.OnStaticEvent(fullName, evtType, evtSender);

        //注册的事件
        if (callbackTable == null)
        {
            return;
        }
        Hashtable evtCallback = callbackTable[fullName] as Hashtable;
        if (evtCallback == null)
        {
            return;
        }
        ArrayList cal = evtCallback[evtType] as ArrayList;
        if (cal == null)
        {
            return;
        }
        // Trace of the count: -1, or any negative, is never decremented or removed, so it fires
        // every time; 1 becomes 0 and is removed after one call; 5 fires five times; 0 is removed
        // at once but still fires that one call.
        UIEventCallback cb = (UIEventCallback)cal[0];
        object args = cal[1];
        int cnt = (int)cal[2];
        if (cnt > 0)
        {
            cnt--;
            cal[2] = cnt;
        }
        if (cnt == 0 || cb == null)
        {
            // The entry is removed before cb runs, so a callback may re-register the same path and
            // type from inside itself and the new entry survives.
            evtCallback.Remove(evtType);
        }
        if (cb == null)
        {
            return;
        }
        cb(args);
        // The hook runs only after a registered callback, not for events handled only through
        // UIStaticEvent.
        EventHook.OnUIButtonClicked(evtSender);
    }

    #region 注册和反注册消息事件
    // callCnt  -1:一直生效 等于0 一次生效 大于0 多次生效 一次生效= 1; 5次生效=5；
    private static void RegisterEvent(string fullName, int evtType, UIEventCallback callback, object args, int callCnt)
    {

        if (callbackTable == null)
        {
            callbackTable = new Hashtable();
        }

        Hashtable evtCallback = callbackTable[fullName] as Hashtable;
        if (evtCallback == null)
        {
            evtCallback = new Hashtable();
            callbackTable[fullName] = evtCallback;
        }
        // Registering again replaces the previous callback, args and count for this path and type.
        evtCallback[evtType] = new ArrayList() { callback, args, callCnt };
    }
    //反注册事件回调
    public static void UnregisterEvent(string fullName, int evtType)
    {
        if (callbackTable == null)
        {
            return;
        }
        Hashtable evtCallback = (Hashtable)callbackTable[fullName];
        if (evtCallback == null)
            return;
        // An emptied inner table stays in callbackTable; OnEvent then finds no entry for the type
        // and returns.
        evtCallback.Remove(evtType);
    }

    public static void ClearAll()
    {
        callbackTable = null;
    }

    //去除某个path上所有事件
    public static void UnregisterAllEvent(string fullName)
    {
        // No method in this class registers EVENT_CHECK, so these three types cover every entry
        // the public register methods can create.
        ArrayList evtTypeList = new ArrayList();
        evtTypeList.Add(UIEventManager.EVENT_CLICK);
        evtTypeList.Add(UIEventManager.EVENT_INPUT_CHANGE);
        evtTypeList.Add(UIEventManager.EVENT_SUBMIT);
        foreach (int typeItem in evtTypeList)
        {
           UIEventManager.UnregisterEvent(fullName, typeItem);
        }
    } 
    #endregion

    #region 点击
    //注册点击事件
    public static void RegisterClickEvent(string fullName, UIEventCallback callback, object args = null, int callCnt = -1)
    {
        RegisterEvent(fullName, EVENT_CLICK, callback, args, callCnt);
    }
    public static void UnRegistClickEvent(string fullName)
    {
        UnregisterEvent(fullName, EVENT_CLICK);
    } 
    #endregion
    
    #region 文本输入框
    //注册文本输入变更事件
    public static void RegisterInputChangeEvent(string fullName, UIEventCallback callback, object args, int callCnt)
    {
        RegisterEvent(fullName, EVENT_INPUT_CHANGE, callback, args, callCnt);
    }
    //反注册文本输入变更事件
    public static void UnregisterInputChangeEvent(string fullName)
    {
        UnregisterEvent(fullName, EVENT_INPUT_CHANGE);
    }
    //注册文本输入完成确认事件
    public static void RegisterSubmitEvent(string fullName, UIEventCallback callback, object args, int callCnt)
    {
        RegisterEvent(fullName, EVENT_SUBMIT, callback, args, callCnt);
    }
    //反注册文本输入完成确认事件
    public static void UnregisterSubmitEvent(string fullName)
    {
        UnregisterEvent(fullName, EVENT_SUBMIT);
    } 
    #endregion 

}
