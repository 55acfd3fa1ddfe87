/*
 * Drives the battle-report tab of the mail panel. It keeps a static unread count and a set of ids
 * that may be revenged, decides after login whether reports open on their own, and fills the
 * report grid with at most 20 items, one per frame. InitList reaches the coroutine through the
 * Instance stored in Awake, so nothing is built before the component has awoken. IsCanOpen reads
 * the report count from NewMessageCount together with firstOpenLock, which EmailInbox.S2CNewNum
 * sets after the first counts arrive. S2CRevangeList refills the revenge set from a server reply,
 * and IsCanRevange looks ids up in it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EmailBattleReport : MonoBehaviour
{
	public static EmailBattleReport Instance;		

    /// <summary>
    /// Backing store for UnreadCount, shared by all instances; ReloadReportCount copies it into the
    /// report badge count.
    /// </summary>
    private static int _UnreadCount = 0;

    void Awake()
    {
        Instance=this;
    }

	public static int UnreadCount
	{
		get
		{
            return _UnreadCount;
		}
		set
		{
            _UnreadCount = value;
		}
	}

    /// <summary>
    /// Returns IsCanOpen's verdict and, only when it is true, also requests the report info, so one
    /// call gives both the decision and the request.
    /// </summary>
    public static bool FirstLoginOpenReport()
    {
        bool canOpen = false;
        canOpen = IsCanOpen();
        if (canOpen)
        {
            BattleReportInfo.GetBattleReportInfo();
        }
        return canOpen;
    }

    public static bool IsCanOpen()
    {
        if (BaseMissionGuide.IsHomeLevelLessThanTwo())
        {
            return false;
        }
        // True only when at least one report is counted and the first-login lock is still off;
        // once firstOpenLock is set this is always false.
        bool autoShow = NewMessageCount.GetAmountType(NewMessageCount.NewsCountType.Junqing) != 0 && !firstOpenLock;
        return autoShow;
    }

    public static void InitList()
    {
        if (Instance)
        {
            Instance.StartInitList();
        }
    }

    /// <summary>
    /// Keys are the ids that may be revenged; every value stored is true, so only the presence of a
    /// key matters.
    /// </summary>
    public static Dictionary<string, bool> RevangeList = new Dictionary<string, bool>();

    public static bool firstOpenLock = false;

    /// <summary>
    /// Skips the rebuild unless the mail UI may update and the battle list is the selected tab, so
    /// a different tab leaves this grid alone.
    /// </summary>
    public void StartInitList()
    {
        if (!Email.IsCanUpdateEmailUI())
        {
            return;
        }
        if (Email.emailType != Email.EmailType.BattleList)
        {
            return;
        }

        // Started by name, so it can also be stopped by the same name.
        StartCoroutine("OnInitList");
    }

    public IEnumerator OnInitList()
    {
        Email.SetNoItemInfo("暂无战斗信息", false);
        Email.SetShowLoading(true);

        Email.ClearList(Email.getContentNode("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport"));

        List<Dictionary<string, object>> mailList = Email.GetSortMailList(Email.EmailsBattle);

        int len = mailList.Count;

        // Caps the list at 20 items; with 35 sorted mails only the first 20 are shown.
        if (len >= 20)
        {
            len = 20;
        }

        for (int i = 0; i < len; i++)
        {
            Dictionary<string, object> message = mailList[i] as Dictionary<string, object>;

            AddReportItem(message);
            // One item per frame spreads the instantiation cost; AddReportItem rechecks the tab on
            // each call, so leaving the tab mid-build stops further items from being added.
            yield return new WaitForEndOfFrame();
        }

        Email.SetShowLoading(false);

        if (len == 0)
        {
            Email.SetNoItemInfo("暂无战斗信息", true);
        }
        else
        {
            Email.SetNoItemInfo("暂无战斗信息", false);
        }
    }

    public static void ReloadReportCount()
    {
        NewMessageCount.SetCount(UnreadCount, NewMessageCount.NewsCountType.Junqing);         
    }

    public void AddReportItem(Dictionary<string, object> message)
    {
        if (Email.emailType != Email.EmailType.BattleList)
        {
            return;
        }
		
        // Instantiates one BattleReportItem under the report scroll parent, gives it the mail
        // data, and registers it with the grid so the grid lays it out.
        GridHelper grid = Email.getScrollParent("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport/ScrollParent").GetComponent< GridHelper>();
		
        string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport/ScrollParent/BattleReportItem");
		Transform child = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport/ScrollParent/BattleReportItem", Email.GetEmailPrefabPath(childName));
        BattleReportItem bri = child.GetComponent<BattleReportItem>();
        if (bri != null)
        {
            bri.SetData(message);
        }

        grid.AddItem(child.gameObject);
    }

    public static void LoadBattleInfo()
    {
        GridHelper grid = Email.getScrollParent("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport/ScrollParent").GetComponent< GridHelper>();		
		
        // Adds ten items from the report prefab path without any data; unlike AddReportItem it
        // does not check the selected tab.
        for( int i=0 ; i<10; i++ )
		{	
            string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport/ScrollParent/BattleReportItem");
            Transform child = UIManager.InstantiateToParent(GetReportPrefabPath(childName), UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport/ScrollParent/BattleReportItem"), childName);
			
            grid.AddItem( child.gameObject);
		}
	}

    public static void S2CRevangeList(object json)
    {
        // The set is rebuilt from scratch on each reply; duplicate ids collapse to one key, so [a,
        // b, a] leaves keys a and b.
        RevangeList.Clear();

        List<object> revangeList = (List<object>)json;
        foreach (string rid in revangeList)
        {
            if (RevangeList.ContainsKey(rid))
            {
                RevangeList.Remove(rid);
            }
            RevangeList.Add(rid, true);
        }
    }

    public static bool IsCanRevange(string uid)
    {
        if (RevangeList.ContainsKey(uid))
        {
            return true;
        }
        return false;
    }

    public static void CallServerRevangeList()
    {
        List<object> args = new List<object>();
        // Sends request 1050 with an empty argument list.
        TcpRpc.Call(1050, args);
    }

    private static string GetReportPrefabPath(string panelName)
    {
        return "UI/Panels/Email/" + panelName;
    }

    public static void ClearList()
    {
        Email.ClearList(Email.getContentNode("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailReport"));
    }
}
