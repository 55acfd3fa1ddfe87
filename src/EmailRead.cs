/*
 * Shows one mail in the read view and lets the player claim its attachments. A single instance,
 * stored and hidden in Awake, is driven through static entry points: Show switches the mail panel
 * to the read state and calls setValue, which marks an unread mail as read on the server, fills
 * the title, age and body, and builds one grid entry per attachment. The shown message is kept in
 * a static field so the claim-all handler can run the storage checks, and Clear resets it together
 * with the panel state. When the view is opened from an inbox row, that row's EmailItemValue is
 * updated alongside, so both views agree on the mail's status.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EmailRead : MonoBehaviour
{

	//	消息中心--->邮件箱--->邮件--->设置消息属性
	public enum AccessoryType
	{
		Soldier = 0, 				//兵种
		Weapon = 1, 				//武器
        Picture = 2,                // 画册
        Resouce = 3, 				// 资源 包括矿石 金币 现金
	}

    public UILabel titleL;
    public UILabel beforTimeL;
    public UITextList contentL;
	
	private string mailKey;
	private int status;
    private Transform emailRead;
	
    /// <summary>
    /// Set in Awake; the static methods reach the view through it, and Show returns early while it
    /// is null.
    /// </summary>
    private static EmailRead instance;

    public EmailItemValue chosedItemValue;

    /// <summary>
    /// Static copy of the shown mail, read by OnGetAllAccessoryClick and set to null by
    /// Clear(bool).
    /// </summary>
    private static Dictionary<string, object> message;

    /// <summary>
    /// 显示邮件信息
    /// </summary>
    public static void Show(Dictionary<string, object> message, EmailItemValue chosedItemValue)
    {      
        if (GetInstance() == null)
        {
            return;
        }

        // Hides the list panel and sets read mode before filling the view; Clear reverses both.
        Email.SetEmailPanelStatus(false);
        Email.emailType = Email.EmailType.ReadEmail;

        GetInstance().chosedItemValue = chosedItemValue;
        GetInstance().Active(true);
		GetInstance().setValue(message);
	}

	public void Active(bool active)
	{
		this.gameObject.SetActive(active);
	}

	public void setValue(Dictionary<string, object> message)
	{
        EmailRead.message = message;
        GridHelper grid = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList/ScrollParent").GetComponent<GridHelper>();
        // Old attachment entries are removed before the new ones are added.
        grid.DelAllChild();

		this.mailKey = message["mailKey"] as string;
        int createTime = System.Convert.ToInt32(message["create_time"]);
        int expireTime = System.Convert.ToInt32(message["expire_time"]);
        this.status = System.Convert.ToInt32(message["status"]);

        //邮件已读
        if (this.status == 0)
        {
            // Only an unread mail triggers the read request, and its status then becomes 1.
            CallC2SReadEmail(this.mailKey);
            this.status = 1;
            if (GetInstance())
            {
                GetInstance().status = 1;
            }
        }
		
		int type = System.Convert.ToInt32(message["type"]); 

        //title timestamp
        string beforeTime = UtilMath.FormatColourCdTime((int)(UtilMath.UnixTimeStempNow() - createTime), "[00ff00]");
        // Age is the current Unix time minus create_time; a mail created 90 seconds ago passes 90
        // to the formatter.
        this.beforTimeL.text = beforeTime;

        //Content
        Dictionary<string, object> details = message["details"] as Dictionary<string, object>;
        this.titleL.text = Email.getTitle(type);

        bool isEmptyAccessory = EmailItemValue.IsEmptyAccessory(message);
        // A mail with nothing to claim gets the taller content area.
        UpdateContentUI(isEmptyAccessory);

        //Type 0 系统消息 1 调查反馈
		if(type == 0)
		{
            // Type 0 adds its content as one entry; type 1 adds question then answer as two
            // coloured entries; any other type adds no body text.
            string tc = details["content"].ToString();
            this.contentL.Add(tc);
		}
        else if (type == 1)
		{
            //Content
            string content = details["answer"].ToString();
            string title = details["question"].ToString();

            // NGUI colour markup: the text between the hex colour tag and [-] is tinted.
            content = "[ff0000]" + content + "[-]";
            title = "[00ff00]" + title + "[-]";
            
            this.contentL.Add(title);
            this.contentL.Add(content);
		}

        
        RepositionListCamera();

        // The claim button is enabled only while something can be claimed, and attachment entries
        // are built only in that case.
        setGetBtState(!isEmptyAccessory);
        
        
        if (!isEmptyAccessory)
        {
            SetAccessory(message);
        }
        // Repositions once all entries have been added, so the grid lays them all out.
        grid.Reposition();
	}
    private void UpdateContentUI(bool showBig)
    {
        // Background width is 1010; height is 385 with no attachments and 250 when the attachment
        // grid needs room, and Bg0 is shown only in the second case.
        contentL.GetComponent<UISprite>().SetDimensions(1010, showBig ? 385 : 250);
        Transform parent = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList");
        if (!parent)
        {
            return;
        }
        parent.Find("Bg0").gameObject.SetActive(!showBig);
    }
    private void UpdateBtnsUI(bool isPrizeEmpty)
    {
        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/Back").gameObject.SetActive(isPrizeEmpty);

        UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GetBt").gameObject.SetActive(!isPrizeEmpty);
    }

    /// <summary>
    /// Switches sprite and collider together, so a greyed button also stops taking clicks.
    /// </summary>
    public static void setGetBtState(bool isShow)
    {
        Transform getBtTransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GetBt");
        if (!getBtTransform)
        {
            return;
        }
        getBtTransform.transform.Find("Bg").gameObject.GetComponent<UISprite>().spriteName = isShow ? "button_01" : "button_04";
        getBtTransform.gameObject.GetComponent<BoxCollider>().enabled = isShow;
    }

    private void SetAccessory(Dictionary<string, object> message)
	{
		Dictionary<string, object> resource = message["resource"] as Dictionary<string, object>;
		Dictionary<string, object> accessory = message["accessory"] as Dictionary<string, object>;

        // Each soldier and picture entry is itself a list passed whole; weapons are plain id
        // strings.
        if (accessory.ContainsKey("soldierList"))
		{
			List<object> soldierList = (List<object>)accessory["soldierList"];
			for(int i = 0; i < soldierList.Count; i ++)
			{
				List<object> soldierInfo = (List<object>)soldierList[i];
                AddAccessory(EmailRead.AccessoryType.Soldier, soldierInfo);
			}
		}
		
        if (accessory.ContainsKey("weaponList"))
		{
			List<object> weaponList = (List<object>)accessory["weaponList"];
			for(int i = 0; i < weaponList.Count; i ++)
			{
				string weaponId = (string)weaponList[i];
                AddAccessory(EmailRead.AccessoryType.Weapon, weaponId);
			}
		}


        if (accessory.ContainsKey("pictureList"))
		{
            List<object> picList = (List<object>)accessory["pictureList"];
            for (int i = 0; i < picList.Count; i++)
			{
                List<object> wht = (List<object>)picList[i];
                AddAccessory(EmailRead.AccessoryType.Picture, wht);	
			}	
		}
		
		
        // Each non-zero amount becomes a two-element [name, amount] entry; gold 500 gives ["gold",
        // 500].
        int dark = System.Convert.ToInt32(resource["dark"]);
		int cash = System.Convert.ToInt32(resource["cash"]);
		int gold = System.Convert.ToInt32(resource["gold"]);
		int mine = System.Convert.ToInt32(resource["mine"]);
        if (dark != 0)
		{
			List<object> dataItem = new List<object>();
            dataItem.Add("dark");
			dataItem.Add(dark);
            AddAccessory(AccessoryType.Resouce, dataItem);
		}
		if (cash != 0)
		{
			List<object> dataItem = new List<object>();
			dataItem.Add("cash");
			dataItem.Add(cash);	
			AddAccessory(EmailRead.AccessoryType.Resouce, dataItem);	
		}
		if (gold != 0)
		{
			List<object> dataItem = new List<object>();
			dataItem.Add("gold");
			dataItem.Add(gold);
			AddAccessory(EmailRead.AccessoryType.Resouce, dataItem);	
		}
        if (mine != 0)
		{
			List<object> dataItem = new List<object>();
			dataItem.Add("mine");
			dataItem.Add(mine);
            AddAccessory(AccessoryType.Resouce, dataItem);
		}
	}		
	
	
	public static void AddAccessory(  EmailRead.AccessoryType type, object info )
	{		
		GridHelper grid = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList/ScrollParent").GetComponent<GridHelper>();
		string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList/ScrollParent/EmailAccessory");
        Transform child = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList/ScrollParent/EmailAccessory", Email.GetEmailPrefabPath(childName));
		
		EmailAccessory emailAccessory = child.GetComponent<EmailAccessory>();
        // Entries carry the key of the shown mail taken from the instance, so setValue must have
        // run first.
        emailAccessory.setValue(instance.mailKey, type, info);
        grid.AddItem(child.gameObject);
	}


    public static void RepositionListCamera()
    {
        Transform tmpCameraTrans = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList/ScrollCamera");
        if (tmpCameraTrans)
        {
            // Places the attachment list camera at a fixed local position, x 3000, each time a
            // mail is shown.
            tmpCameraTrans.localPosition = new Vector3(3000, 0, 0);
        }
    }
	/// <summary>
	/// 发送信息请求
	/// </summary>
	public static void CallC2SReadEmail(string mailKey)
	{
        // Updates the local mail state through Email.OnReadEmail before sending the read request
        // with the key.
        Email.OnReadEmail();

        List<object> args = new List<object>();
        args.Add(mailKey);
        TcpRpc.Call(1020, args);
	}



	
	/// <summary>
	/// 发送附件收取请求
	/// </summary>
	public static void CallC2SEmailAccessory(string mailKey)
	{
        List<object> args = new List<object>();
        args.Add(mailKey);
        TcpRpc.Call(1022, args);
	}

    private void Awake()
    {
        instance = this;
        Active(false);
    }
	public static EmailRead GetInstance()
	{
        return instance;
	}

    public static void OnBackClick(UIEventSender sender)
    {
        GetInstance().Clear();
    }

    public static void OnGetAllAccessoryClick(UIEventSender sender)
    {
        // The storage checks run before the status check, so a full store shows its tip even for a
        // mail that was already claimed.
        if (EmailItemValue.IsDarkMatterExceedLimit(message))
        {
            return;
        }
        if (EmailItemValue.IsWeaponWarehouseExceedLimit(message))
        {
            return;
        }
        // Statuses 2 and 3 mean nothing is left to claim; otherwise the claim is sent, status
        // becomes 2 and the button is greyed, so it is not sent twice.
        if (GetInstance() && GetInstance().status != 2 && GetInstance().status != 3)
        {
            CallC2SEmailAccessory(GetInstance().mailKey);
            GetInstance().status = 2;
            setGetBtState(false);
            ClearAccessory();

            if (GetInstance().chosedItemValue)
            {
                // The inbox row is updated too, so going back to the list shows the mail as
                // claimed.
                GetInstance().chosedItemValue.ChangeStatusValue(2);
                GetInstance().chosedItemValue.setNoExtraState();
                GetInstance().UpdateContentUI(true);
            }
        }
    }

    public static void ClearAccessory()
    {
        GridHelper grid = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead/GridList/ScrollParent").GetComponent<GridHelper>();
        grid.DelAllChild();
    }

    public void Clear()
    {
        Clear(false);
    }

    /// <summary>
    /// Resets the view and returns to the inbox state; isActive decides only whether the view stays
    /// visible.
    /// </summary>
    public void Clear(bool isActive)
    {
		this.Active(isActive);
        this.mailKey = null;
        this.status = 0;
        this.titleL.text = string.Empty;
        this.beforTimeL.text = string.Empty;
        this.contentL.Clear();
        Email.emailType = Email.EmailType.Email;
        Email.SetEmailPanelStatus(true);
        EmailRead.message = null;
    }

    /// <summary>
    /// Clears the view the way Clear does, but leaves the panel state, the mail type and the stored
    /// message as they are.
    /// </summary>
    public void DisableEmailRead()
    {
        this.Active(false);
        this.mailKey = null;
        this.status = 0;
        this.titleL.text = string.Empty;
        this.beforTimeL.text = string.Empty;
        this.contentL.Clear();
    }

	public static bool IsActive()
	{
		Transform tmpEmailRead = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailRead");
		// Reports the view object's own active flag, not whether its parents are active.
		return tmpEmailRead.gameObject.activeSelf;
	}


}
