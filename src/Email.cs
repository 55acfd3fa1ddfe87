using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mailbox: keeps the mails the server sends (system mails and battle reports, keyed by
/// mailKey), opens the mail panel on one of its tabs and serves the list, read and feedback views
/// under /UIRoot/Camera/Stretch/StretchPanel/Email. All state is static; Clear drops the panel,
/// ReLoginClear also the mails.
/// </summary>
public class Email
{
    /// <summary>
    /// Email and Report are the tabs ShowEmail opens; the current view is Email (inbox),
    /// BattleList (report list), Contact (feedback form) or ReadEmail (one open mail).
    /// </summary>
    public enum EmailType
    {
        Email,
        Report,
        Contact,
        ReadEmail,
        BattleList,
    }

    // 邮件类型: 0 系统消息 1 调查反馈 2 战报
    public const int MAIL_TYPE_SYSTEM = 0;
    public const int MAIL_TYPE_FEEDBACK = 1;
    public const int MAIL_TYPE_BATTLE = 2;

    private const string PANEL_PREFAB_DIR = "UI/Panels/Email/";

    public static EmailType emailType = EmailType.Email;

    /// <summary>
    /// Number of mails the server holds for the player, from the new-mail count reply.
    /// </summary>
    public static int totalEmailCount = 0;

    /// <summary>
    /// System and feedback mails by mailKey.
    /// </summary>
    public static Dictionary<string, Dictionary<string, object>> EmailsSystem = new Dictionary<string, Dictionary<string, object>>();

    /// <summary>
    /// Battle reports by mailKey.
    /// </summary>
    public static Dictionary<string, Dictionary<string, object>> EmailsBattle = new Dictionary<string, Dictionary<string, object>>();

    private static Transform rootTr;

    /// <summary>
    /// Set when the first counts after the login asked for the reports to open
    /// (EmailBattleReport.FirstLoginOpenReport): the mails that come next open the attacks'
    /// reports if someone attacked.
    /// </summary>
    public static bool openReportInfo = false;

    /// <summary>
    /// The mails of one store, newest first (create_time descending); mails of the same second
    /// keep the order of their keys, so the list is the same on every call.
    /// </summary>
    public static List<Dictionary<string, object>> GetSortMailList(Dictionary<string, Dictionary<string, object>> mails)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>(mails.Values);
        list.Sort(delegate(Dictionary<string, object> m1, Dictionary<string, object> m2)
        {
            long t1 = Convert.ToInt64(m1["create_time"]);
            long t2 = Convert.ToInt64(m2["create_time"]);
            if (t1 != t2)
            {
                return t2.CompareTo(t1);
            }
            return string.CompareOrdinal((string)m1["mailKey"], (string)m2["mailKey"]);
        });
        return list;
    }

    /// <summary>
    /// RPC_CLIENT_EMAIL_INFO: a list of mail dictionaries (one dictionary for a single pushed mail).
    /// A mail with a known key replaces the stored one; battle reports (type 2) go to EmailsBattle,
    /// all others to EmailsSystem. The list on show is rebuilt.
    /// </summary>
    public static void OnReceiveMessage(object json)
    {
        List<object> mails = json as List<object>;
        if (mails == null)
        {
            mails = new List<object>() { json };
        }
        foreach (object item in mails)
        {
            Dictionary<string, object> mail = item as Dictionary<string, object>;
            if (mail == null)
            {
                continue;
            }
            string mailKey = (string)mail["mailKey"];
            int type = Convert.ToInt32(mail["type"]);
            Dictionary<string, Dictionary<string, object>> store = type == MAIL_TYPE_BATTLE ? EmailsBattle : EmailsSystem;
            store[mailKey] = mail;
        }
        if (openReportInfo)
        {
            openReportInfo = false;
            if (BattleReportInfo.IsSomeoneAttackMe())
            {
                BattleReportInfo.Open();
            }
        }

        if (emailType == EmailType.Email && IsCanUpdateEmailUI())
        {
            EmailInbox.InitInbox();
        }
        else if (emailType == EmailType.BattleList)
        {
            EmailBattleReport.InitList();
        }
    }

    /// <summary>
    /// A mail was opened unread: the new-mail badge counts one less.
    /// </summary>
    public static void OnReadEmail()
    {
        int count = NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Email);
        if (count > 0)
        {
            NewMessageCount.SetCount(count - 1, NewMessageCount.NewsCountType.Email);
        }
    }

    public static string getTitle(int type)
    {
        switch (type)
        {
            case MAIL_TYPE_SYSTEM:
                return "系统消息";
            case MAIL_TYPE_FEEDBACK:
                return "调查反馈";
            case MAIL_TYPE_BATTLE:
                return "战报";
        }
        return "邮件";
    }

    public static string GetEmailPrefabPath(string name)
    {
        return PANEL_PREFAB_DIR + name;
    }

    /// <summary>
    /// Lists are only built while the mail panel is on screen.
    /// </summary>
    public static bool IsCanUpdateEmailUI()
    {
        return rootTr != null && rootTr.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Opens the panel (built from its prefab the first time), asks the server for the mails and
    /// shows the report tab for Report, the inbox otherwise.
    /// </summary>
    public static void ShowEmail(EmailType type)
    {
        if (rootTr == null)
        {
            rootTr = UIManager.GetUITransform(UIEmail.PATH_EMAIL_PANEL);
        }
        if (rootTr == null)
        {
            rootTr = UIManager.InstantiateToAnyParent(GetEmailPrefabPath(UIEmail.NAME_EMAIL_PANEL), UIEmail.ROOT_EMAIL_PATH, UIEmail.NAME_EMAIL_PANEL);
        }
        if (rootTr == null)
        {
            UtilLog.LogError("can't find Email panel!");
            return;
        }

        MainInfo.JustUnActive();
        BuildingMenu.Hide();
        rootTr.localScale = Vector3.one;
        rootTr.gameObject.SetActive(true);

        EmailInbox.CallServerInfo();
        EmailInbox.CallEmailUnreadInfo();

        if (type == EmailType.Report || type == EmailType.BattleList)
        {
            OnClickReportBt(null);
        }
        else
        {
            OnClickInboxBt(null);
        }
    }

    public static void OnClickInboxBt(UIEventSender sender)
    {
        ShowCenter(UIEmail.NAME_EMAILINBOX_LIST_NODE, UIEmail.PATH_EMAIL_INBOX_BT);
        emailType = EmailType.Email;
        EmailInbox.InitInbox();
    }

    public static void OnClickReportBt(UIEventSender sender)
    {
        ShowCenter(UIEmail.NAME_EMAILREPORT_LIST_NODE, UIEmail.PATH_EMAIL_REPORT_BT);
        emailType = EmailType.BattleList;
        EmailBattleReport.InitList();
    }

    public static void OnClickContactBt(UIEventSender sender)
    {
        ShowCenter(UIEmail.NAME_EMAIL_FEEDBACK, UIEmail.PATH_EMAIL_CONTACT_BT);
        emailType = EmailType.Contact;
        SetShowLoading(false);
        SetNoItemInfo(string.Empty, false);
    }

    /// <summary>
    /// Shows one child of CenterPanel and hides the other views; the tab button of that view
    /// shows its chosen background.
    /// </summary>
    private static void ShowCenter(string nodeName, string tabPath)
    {
        if (rootTr == null)
        {
            return;
        }
        if (EmailRead.GetInstance() != null)
        {
            EmailRead.GetInstance().DisableEmailRead();
        }
        // A mail being read hid the tabs; a tab change always shows them again.
        SetEmailPanelStatus(true);
        string[] views = { UIEmail.NAME_EMAILINBOX_LIST_NODE, UIEmail.NAME_EMAILREPORT_LIST_NODE, UIEmail.NAME_EMAIL_FEEDBACK };
        foreach (string view in views)
        {
            Transform viewTr = UIManager.GetUITransform(UIEmail.PATH_EMAIL_CENTER_PANEL + "/" + view);
            if (viewTr != null)
            {
                viewTr.gameObject.SetActive(view == nodeName);
            }
        }
        string[] tabs = { UIEmail.PATH_EMAIL_INBOX_BT, UIEmail.PATH_EMAIL_REPORT_BT, UIEmail.PATH_EMAIL_CONTACT_BT };
        foreach (string tab in tabs)
        {
            Transform tabTr = UIManager.GetUITransform(tab);
            if (tabTr == null)
            {
                continue;
            }
            Transform chosen = tabTr.Find("Bg_Choosed");
            if (chosen != null)
            {
                chosen.gameObject.SetActive(tab == tabPath);
            }
        }
    }

    /// <summary>
    /// Shows (true) or hides the inbox list and the tab buttons; a mail being read hides them.
    /// </summary>
    public static void SetEmailPanelStatus(bool status)
    {
        Transform listTr = UIManager.GetUITransform(UIEmail.PATH_EMAILINBOX_LIST_NODE);
        if (listTr != null)
        {
            listTr.gameObject.SetActive(status);
        }
        Transform classesTr = UIManager.GetUITransform(UIEmail.PATH_EMAIL_CLASSES);
        if (classesTr != null)
        {
            classesTr.gameObject.SetActive(status);
        }
    }

    /// <summary>
    /// The "nothing here" line of the centre panel.
    /// </summary>
    public static void SetNoItemInfo(string text, bool show)
    {
        Transform infoTr = UIManager.GetUITransform(UIEmail.PATH_EMAIL_CENTER_PANEL + "/NoItemInfo");
        if (infoTr == null)
        {
            return;
        }
        infoTr.GetComponent<UILabel>().text = text;
        infoTr.gameObject.SetActive(show);
    }

    public static void SetShowLoading(bool show)
    {
        Transform loadingTr = UIManager.GetUITransform(UIEmail.PATH_EMAIL_CENTER_PANEL + "/Loading");
        if (loadingTr != null)
        {
            loadingTr.gameObject.SetActive(show);
        }
    }

    public static Transform getContentNode(string path)
    {
        return UIManager.GetUITransform(path);
    }

    public static Transform getScrollParent(string path)
    {
        return UIManager.GetUITransform(path);
    }

    public static Camera getUICamera()
    {
        return UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
    }

    /// <summary>
    /// Removes every item of the list under contentNode/ScrollParent.
    /// </summary>
    public static void ClearGridHelperChildren(Transform contentNode)
    {
        if (contentNode == null)
        {
            return;
        }
        Transform parentTr = contentNode.Find("ScrollParent");
        if (parentTr == null)
        {
            return;
        }
        GridHelper grid = parentTr.GetComponent<GridHelper>();
        if (grid != null)
        {
            grid.DelAllChild();
        }
    }

    /// <summary>
    /// Empties a list view (the report list); the same as clearing its grid.
    /// </summary>
    public static void ClearList(Transform contentNode)
    {
        ClearGridHelperChildren(contentNode);
    }

    public static void OnCloseBtOnClick(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        disableEmail();
    }

    /// <summary>
    /// Closes the panel and gives the main screen back.
    /// </summary>
    public static void disableEmail()
    {
        if (rootTr == null)
        {
            return;
        }
        if (EmailRead.GetInstance() != null)
        {
            EmailRead.GetInstance().DisableEmailRead();
        }
        rootTr.gameObject.SetActive(false);
        emailType = EmailType.Email;
        BuildingMenu.Show();
        MainInfo.JustActive();
    }

    /// <summary>
    /// Hides the panel and leaves the main screen to the caller.
    /// </summary>
    public static void Hide()
    {
        if (rootTr != null)
        {
            rootTr.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Drops the panel; the mails stay for the next ShowEmail.
    /// </summary>
    public static void Clear()
    {
        if (rootTr != null)
        {
            UnityEngine.Object.Destroy(rootTr.gameObject);
        }
        rootTr = null;
        emailType = EmailType.Email;
    }

    /// <summary>
    /// Back at the login screen: the next account starts with no mails.
    /// </summary>
    public static void ReLoginClear()
    {
        Clear();
        EmailsSystem.Clear();
        EmailsBattle.Clear();
        totalEmailCount = 0;
        EmailBattleReport.RevangeList.Clear();
        EmailBattleReport.firstOpenLock = false;
        openReportInfo = false;
        NewMessageCount.Clear();
    }
}
