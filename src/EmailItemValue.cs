/*
 * Binds one mail record to an inbox row and handles claiming its attachments from that row.
 * setValue copies the key and status from the dictionary and fills the labels, and setStatus then
 * derives the read and attachment markers and the claim button state. Status is 0 before reading,
 * 1 after reading and 2 after claiming; IsEmptyAccessory treats any status above 1 as having
 * nothing left to claim. GetAccessory checks the dark matter and weapon storage limits, sends the
 * claim, and writes status 2 back into the shared message dictionary, so EmailRead sees the same
 * state. EmailRead also reuses the static checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//	消息中心--->邮件箱--->邮件--->设置消息属性

public class EmailItemValue : MonoBehaviour
{
	public UILabel titleL;
	public UILabel intrL;

    public UISprite prizeIcon;
	
    public GameObject statusContentReadObj;
    public GameObject statusContentUnReadObj;
	
    public GameObject statusExtraReadObj;
    public GameObject statusExtraUnReadObj;
	
    public string mailKey;
    private int status;
    /// <summary>
    /// Same dictionary object the list holds; ChangeStatusValue edits it in place.
    /// </summary>
    public Dictionary<string, object> message;
	
	/// <summary>
	/// Preview length in characters, used when the mail has no title.
	/// </summary>
	private const int EMAIL_CONTENT_PREVIEDW_LENGTH = 20;
	
    public void setValue(Dictionary<string, object> message)
	{
		this.message=message;
		
		mailKey = message["mailKey"] as string;
		this.status = System.Convert.ToInt32(message["status"]);
		int createTime = System.Convert.ToInt32(message["create_time"]);
		int expireTime=System.Convert.ToInt32(message["expire_time"]);
		int type = System.Convert.ToInt32(message["type"]);
        // A title, when present, is shown as the intro; otherwise the start of the details content
        // is shown.
        if (message.ContainsKey("title"))
        {
            string title = (string)message["title"];
            this.intrL.text = title;
        }
        else
        {
            this.intrL.text = GetIntro(message["details"]);
        }
		
		Dictionary<string, object> details = message["details"] as Dictionary<string, object>;
		
		this.titleL.text = Email.getTitle(type);
				
        setStatus();
    }
	
	private static string GetIntro(object contentData)
	{
		Dictionary<string, object> detailsObject = (Dictionary<string, object>)contentData;
		string content = UtilMath.GetJsonString(detailsObject["content"]);
		
		// A 30-character content becomes its first 20 characters; content of 20 characters or
		// fewer is shown whole.
		if(content.Length > EMAIL_CONTENT_PREVIEDW_LENGTH)
		{
			return content.Substring(0, EMAIL_CONTENT_PREVIEDW_LENGTH);
		}
		return content;
	}

    private void SetPrizeIcon(bool readed)
    {
        if (!prizeIcon)
        {
            return;
        }
        prizeIcon.spriteName = readed ? "youjian2" : "youjian";
    }

    private void setStatus()
	{
        // A mail with something left to claim gets a clickable claim button and the unread
        // attachment marker; an empty one shows the read marker.
        bool isEmptyAccessory = IsEmptyAccessory(message);
        SetGetBtState(!isEmptyAccessory);
        statusExtraReadObj.gameObject.SetActive(isEmptyAccessory);
        statusExtraUnReadObj.gameObject.SetActive(!isEmptyAccessory);

        // Only status 0 shows the unread content marker; 1, 2 and any other value show as read.
        if (this.status == 0)
		{
            statusContentReadObj.gameObject.SetActive(false);
            statusContentUnReadObj.gameObject.SetActive(true);
		}
		else
		{
            statusContentReadObj.gameObject.SetActive(true);
            statusContentUnReadObj.gameObject.SetActive(false);
		}
        SetPrizeIcon(status != 0);
	}

    /// <summary>
    /// Returns false as soon as a soldier, weapon or picture list is non-empty or any of the four
    /// resources is non-zero, but only while status is 0 or 1; a status of 2 or more always yields
    /// true. Resource keys that are absent count as 0.
    /// </summary>
    public static bool IsEmptyAccessory(Dictionary<string, object> message)
    {
        int isRead = System.Convert.ToInt32(message["status"]);

        Dictionary<string, object> resource = message["resource"] as Dictionary<string, object>;
        Dictionary<string, object> accessory = message["accessory"] as Dictionary<string, object>;

        if (accessory.ContainsKey("soldierList"))
        {
            List<object> soldierList = (List<object>)accessory["soldierList"];
            if (isRead <= 1 && soldierList != null && soldierList.Count != 0)
            {
                return false;
            }
        }

        if (accessory.ContainsKey("weaponList"))
        {
            List<object> weaponList = (List<object>)accessory["weaponList"];
            if (isRead <= 1 && weaponList != null && weaponList.Count != 0)
            {
               return false;
            }
        }


        if (accessory.ContainsKey("pictureList"))
        {
            List<object> picList = (List<object>)accessory["pictureList"];
            if (isRead <= 1 && picList != null && picList.Count != 0)
            {
                return false;
            }
        }


        if (resource.Count > 0)
        {
            int dark = resource.ContainsKey("dark") ? System.Convert.ToInt32(resource["dark"]) : 0;
            int cash = resource.ContainsKey("cash") ? System.Convert.ToInt32(resource["cash"]) : 0;
            int gold = resource.ContainsKey("gold") ? System.Convert.ToInt32(resource["gold"]) : 0;
            int mine = resource.ContainsKey("mine") ? System.Convert.ToInt32(resource["mine"]) : 0;
            if (isRead <= 1)
            {
                if (dark != 0 || gold != 0 || cash != 0 || mine != 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private void SetGetBtState(bool isCanClick)
    {
        Transform btnTrans = statusExtraUnReadObj.transform;
        if (isCanClick)
        {
            string btnFullPath = UtilUnity.GetFullPath(btnTrans);
            List<object> args = new List<object> { btnFullPath, mailKey };
            // Registers the click handler with the button's full path and the mail key;
            // GetAccessory reads them back from the args list in that order.
            UIEventManager.RegisterClickEvent(btnFullPath, GetAccessory, args, -1);
        }

        BoxCollider tmpBoxCollider = btnTrans.GetComponent<BoxCollider>();
        // The collider is toggled in both cases, so the button of an empty mail ignores clicks
        // even if a handler was registered earlier.
        tmpBoxCollider.enabled = isCanClick;
    }

    public void GetAccessory(object args)
    {
        // Either storage check may show a tip and return true; the claim is then not sent and the
        // row stays as it was.
        if (IsDarkMatterExceedLimit(message))
        {
            return;
        }
        if (IsWeaponWarehouseExceedLimit(message))
        {
            return;
        }

        List<object> list = (List<object>)args;
        string controlPath = (string)list[0];
        string key = (string)list[1];
        BoxCollider tmpBoxCollider = UIManager.GetUITransform(controlPath).GetComponent<BoxCollider>();
        if (tmpBoxCollider)
        {
            // The button is disabled before sending, so further clicks on this row do nothing.
            tmpBoxCollider.enabled = false;
        }

        EmailRead.CallC2SEmailAccessory(key);

        // Setting status 2 first makes setStatus see the mail as empty, which disables the button
        // and shows the read marker; setNoExtraState then forces the same markers.
        ChangeStatusValue(2);
        setStatus();
        setNoExtraState();
    }

    public static bool IsDarkMatterExceedLimit(Dictionary<string, object> message)
    {
        UtilLog.LogDebug("IsDarkMatterExceedLimit");

        Dictionary<string, object> resource = message["resource"] as Dictionary<string, object>;
        // With 800 stored, 300 in the mail and a capacity of 1000, the total is 100 over, so the
        // tip shows and true is returned; a missing controller or building, or a non-positive
        // amount, lets the claim go ahead.
        int dark = Convert.ToInt32(resource["dark"]);
        if (dark <= 0)
        {
            return false;
        }

        if (!CityBuildingCtrl.Instance)
        {
            return false;
        }
        if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1006"))
        {
            return false;
        }
        List<BuildingBase> darkList = CityBuildingCtrl.Instance.TypedBuildings["b1006"];
        if (darkList == null || darkList.Count <= 0)
        {
            return false;
        }
        ResourceBuilding resBuilding = (ResourceBuilding)darkList[0];//临时方案：取第一个，因为现在一定只有1个
        if (UserData.Instance.GetDarkMatter() + dark > resBuilding.Capacity)
        {
            TinyTip.Instance().SetTip("暗物质仓库已满, 无法领取附件。");
            return true;
        }
        return false;
    }

    public static bool IsWeaponWarehouseExceedLimit(Dictionary<string, object> message)
    {
        UtilLog.LogDebug("IsWeaponWarehouseExceedLimit");
        int restLibSize = WeaponSystem.GetWeaponData().GetRestLibSize();
        Dictionary<string, object> accessory = message["accessory"] as Dictionary<string, object>;
        if (accessory.ContainsKey("weaponList"))
        {
            List<object> weaponList = (List<object>)accessory["weaponList"];
            if (weaponList == null || weaponList.Count <= 0)
            {
                return false;
            }
            // Compares the number of weapons with the free slots: 3 weapons with 2 free slots
            // block the claim, 2 with 2 pass.
            if (weaponList.Count > restLibSize)
            {
                TinyTip.Instance().SetTip("武器仓库超过上限, 无法领取附件。");
                return true;
            }
        }
        return false;
    }

    public void setNoExtraState()
	{
        statusExtraReadObj.gameObject.SetActive(true);
        statusExtraUnReadObj.gameObject.SetActive(false);
	}

    /// <summary>
    /// Keeps the field and the dictionary's status in step; removing the key first lets Add succeed
    /// when it already exists.
    /// </summary>
    public void ChangeStatusValue(int value)
	{
		this.status=value;
		
		if(this.message.ContainsKey("status"))
		{
			this.message.Remove("status");
		}
		
		this.message.Add("status",value);
	}

    private void OnSetAccessory(string childName, string childDetail, int amount)
	{
	}
	
	private void Start()
	{
		// Rows carrying a UIDragCamera are linked to the inbox scroll camera, so dragging a row
		// scrolls the list.
		UIDragCamera tmpUIDragCamera = this.transform.GetComponent<UIDragCamera>();
		if(tmpUIDragCamera != null)
		{
			UIDraggableCamera tmpScrollCamera = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/EmailInbox/ScrollCamera").GetComponent<UIDraggableCamera>();
			tmpUIDragCamera.draggableCamera = tmpScrollCamera;
		}
	}
	
	void OnClick()
	{	
		EmailRead.Show(this.message, this);
		// Opening marks an unread row as read locally; EmailRead.setValue sends the read request
		// for status 0.
		if(this.status == 0)
		{
			this.status = 1;
		}
		setStatus();
	}

    public string GetMailKey()
    {
        return mailKey;
    }

    private void OnEnable()
    {
        // When the row is enabled again after a claim, the markers are forced back to the
        // nothing-to-claim state.
        if (this.status > 1)
        {
            setNoExtraState();
        }
    }
}
