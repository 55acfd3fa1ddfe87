/*
 * Shows, hides and destroys one panel built from the StrategyPanel prefab, whose root is kept in a
 * static field. Open rebuilds through Init only when no panel exists; otherwise it just
 * reactivates it. Close hides the panel and then destroys it through Clear, while Hide only
 * deactivates it and keeps it for reuse.
 */
using UnityEngine;

public class Strategy
{
    #region 私有字段
    private static Transform rootTr = null;
    private static Transform scrollCamerTr;
    #endregion
    
    #region 公有方法
    public static void Open()
    {
        // A Transform tests false both when null and when its object was destroyed, so a panel
        // destroyed elsewhere is built again.
        if(rootTr)
        {
            rootTr.gameObject.SetActive(true);
            return ;
        }

        Init();
    }

    public static void Close()
    {
        rootTr.gameObject.SetActive(false);
        Clear();
    }

    public static void Clear()
    {
        scrollCamerTr = null;
        
        if((bool)rootTr)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }

    public static void Hide()
    {
        if(null == rootTr)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
    }
    #endregion

    #region 私有方法
    private static void Init()
    {
        string nodeName = "StrategyPanel";
        string resPath = "UI/Panels/StrategyPanel";
        string parentPath = "/UIRoot/Camera/Stretch/StretchPanel";
        rootTr = UIManager.InstantiateToParent(resPath,parentPath,nodeName);
        scrollCamerTr = rootTr.Find("ScrollCamera");
        UIViewport uiViewport = scrollCamerTr.GetComponent<UIViewport>();
        uiViewport.sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }

    #endregion

    #region 事件回调
    public static void OnCloseBtnClicked(UIEventSender evt)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }
    #endregion
}
