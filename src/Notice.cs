using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The notice board. The server sends the notices (RPC_CLIENT_ON_GET_NOTICE_INFO) as a list of
/// {"title", "content"} dictionaries; the board shows them one after another in its text list.
/// It opens by itself once per account (CanOpen), and whenever the player asks for it.
/// </summary>
public class Notice
{
    /// <summary>
    /// Times the board was opened since the account signed in; ClearOpenCount starts over.
    /// </summary>
    private static int openCount = 0;

    private static List<Dictionary<string, object>> notices = new List<Dictionary<string, object>>();

    private static Transform rootTr;

    /// <summary>
    /// Asks the server for the notices (RPC_SERVER_GET_NOTICE_INFO).
    /// </summary>
    public static void GetNoticeData()
    {
        TcpRpc.Call(1047, new List<object>());
    }

    public static void InitNoticeData(object json)
    {
        notices.Clear();
        List<object> list = json as List<object>;
        if (list == null)
        {
            return;
        }
        foreach (object item in list)
        {
            Dictionary<string, object> notice = item as Dictionary<string, object>;
            if (notice != null)
            {
                notices.Add(notice);
            }
        }
        if (rootTr && rootTr.gameObject.activeInHierarchy)
        {
            UpdateContent();
        }
    }

    /// <summary>
    /// Whether the board may open by itself: there is a notice and it has not been shown to this
    /// account yet.
    /// </summary>
    public static bool CanOpen()
    {
        return openCount == 0 && notices.Count > 0;
    }

    public static void ClearOpenCount()
    {
        openCount = 0;
    }

    public static void Open()
    {
        if (!rootTr)
        {
            rootTr = UIManager.GetUITransformForAnyRoot(UINotice.PATH_NOTICE_PANEL);
        }
        if (!rootTr)
        {
            rootTr = UIManager.InstantiateToAnyParent(UINotice.NOTICE_PREFAB_PATH, UINotice.ROOT_NOTICE_PATH, UINotice.NAME_NOTICE_PANEL);
        }
        if (!rootTr)
        {
            UtilLog.LogError("can't find Notice panel!");
            return;
        }
        rootTr.localScale = Vector3.one;
        rootTr.gameObject.SetActive(true);
        openCount++;
        UpdateContent();
    }

    private static void UpdateContent()
    {
        Transform contentTr = rootTr.Find(UINotice.NAME_NOTICE_CONTENT);
        if (contentTr == null)
        {
            return;
        }
        UITextList textList = contentTr.GetComponent<UITextList>();
        textList.Clear();
        if (notices.Count == 0)
        {
            textList.Add("暂无公告");
            return;
        }
        foreach (Dictionary<string, object> notice in notices)
        {
            if (notice.ContainsKey("title"))
            {
                textList.Add("[00ff00]" + Convert.ToString(notice["title"]) + "[-]");
            }
            if (notice.ContainsKey("content"))
            {
                textList.Add(Convert.ToString(notice["content"]));
            }
        }
    }

    public static void OnCloseBtnClicked(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }

    /// <summary>
    /// Takes the board away; the next Open builds it again.
    /// </summary>
    public static void Close()
    {
        if (rootTr)
        {
            UIManager.DestoryUI(rootTr);
        }
        rootTr = null;
    }
}
