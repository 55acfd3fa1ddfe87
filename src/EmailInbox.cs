/*
 * Builds the system-mail inbox list and handles the mail-count requests and replies. InitInbox
 * reaches the coroutine through the Instance stored in Awake, and isRunning stops a second start
 * from launching another build while one is under way. The coroutine clears the grid, then adds
 * every sorted system mail, one per frame, through AddInboxItem, which returns early unless the
 * mail tab is active. S2CNewNum takes the server's counts, updates the mail and report badges and
 * the total, and on its first call lets EmailBattleReport decide whether to open the reports.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Email inbox.
/// </summary>
public class EmailInbox : MonoBehaviour
{
    /// <summary>
    /// True from StartInit until the coroutine reaches its end; it blocks overlapping rebuilds.
    /// </summary>
    private bool isRunning;

    public static EmailInbox Instance;
    private void Awake()
    {

        Instance=this;
    }

	public static void InitInbox()
	{
		if(Instance)
		{
			Instance.StartInit();
		}
	}
	
	public void StartInit()
	{
		if( isRunning )
			return;
		
		this.StartCoroutine("OnInitInbox");
		isRunning=true;
	}
    
    //初始化邮件收信箱
	public IEnumerator OnInitInbox()
	{
        if (!Email.IsCanUpdateEmailUI())
        {
            yield return null;
        }
        Email.SetNoItemInfo("没有邮件", false);
        Email.SetShowLoading(true);

        Email.ClearGridHelperChildren(Email.getContentNode("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailInbox"));
		yield return new WaitForEndOfFrame();
		
		List<Dictionary<string, object>> mailList = Email.GetSortMailList(Email.EmailsSystem);

		int len = mailList.Count;
		// No cap applies here, unlike the battle report list: every system mail gets an item.
		for( int i = 0; i < len ; i++ )
		{
            Dictionary<string, object> message = mailList[i] as Dictionary<string, object>;
            AddInboxItem(message);

			yield return new WaitForEndOfFrame();
		}

        Email.SetShowLoading(false);

        if (len == 0)
        {
            Email.SetNoItemInfo("没有邮件", true);
        }
        else
        {
            Email.SetNoItemInfo("没有邮件", false);
        }

		isRunning = false;
	}
	
	public static void AddInboxItem(  Dictionary<string ,object> message )
	{
        if (Email.emailType != Email.EmailType.Email)
            return;

		GridHelper grid = Email.getScrollParent("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailInbox/ScrollParent").GetComponent<GridHelper>();
		string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailInbox/ScrollParent/EmailItem");
        UnityEngine.Transform child = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailInbox/ScrollParent/EmailItem", Email.GetEmailPrefabPath(childName));
		       
		EmailItemValue emailItemValue = child.GetComponent<EmailItemValue>();
        // The item joins the grid before its values are set from the message.
        grid.AddItem(child.gameObject);
		if(emailItemValue!=null)
		{
			emailItemValue.setValue(message);
		}
	}

	/// <summary>
	/// 发送信息请求
	/// </summary>
	public static void CallServerInfo()
	{
        List<object> args = new List<object>();
        TcpRpc.Call(1019, args);
	}

    public static void CallEmailUnreadInfo()
	{
        // Asking for unread counts also refreshes the revenge list.
        EmailBattleReport.CallServerRevangeList();

        List<object> args = new List<object>();
        TcpRpc.Call(1023, args);
	}

    public static void S2CNewNum(object json)
	{
        List<object> args = (List<object>)json;
        if (args.Count <= 0)
        {
            return;
        }
        // Reply layout: index 0 is the mail count, 1 the report count, 2 the total mail count.
        int emailCount = Convert.ToInt32(args[0]);
        int reportCount = Convert.ToInt32(args[1]);
        Email.totalEmailCount = Convert.ToInt32(args[2]);

        NewMessageCount.SetCount(emailCount, NewMessageCount.NewsCountType.Email);
        NewMessageCount.SetCount(reportCount, NewMessageCount.NewsCountType.Junqing);
        // The first counts after the login decide, once, whether the attacks' reports open.
        if (!EmailBattleReport.firstOpenLock)
        {
            Email.openReportInfo = EmailBattleReport.FirstLoginOpenReport();
            EmailBattleReport.firstOpenLock = true;
        }
	}
}
