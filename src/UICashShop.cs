/*
 * Holds the hierarchy paths of the cash shop panel and maps five button paths to CashShop click
 * handlers. Each PATH_ constant joins its parent's path and its own NAME_ with "/", starting from
 * UIManager.PATH_STRETCH_PANEL, so a renamed node needs only its NAME_ changed.
 */
using System;
using UnityEngine;
using System.Collections;
public class UICashShop
{
	public const string NAME_CASH_SHOP_PANEL = "CashShopPanel";
	public const string PATH_CASH_SHOP_PANEL = "" + UIManager.PATH_STRETCH_PANEL + "/" + NAME_CASH_SHOP_PANEL;
	
	public const string NAME_CASH_RIGHT_PART = "RightPart";
	public const string PATH_CASH_RIGHT_PART = "" + PATH_CASH_SHOP_PANEL + "/" + NAME_CASH_RIGHT_PART;
	
	public const string NAME_CASH_MID_PART = "MidPart";
	public const string PATH_CASH_MID_PART = "" + PATH_CASH_SHOP_PANEL + "/" + NAME_CASH_MID_PART;
	
	public const string NAME_CASH_SHOP_CLOSE_BTN = "CloseBtn";
	/// <summary>
	/// The close button is under MidPart, so its full path is the stretch panel path followed by
	/// "/CashShopPanel/MidPart/CloseBtn".
	/// </summary>
	public const string PATH_CASH_SHOP_CLOSE_BTN = "" + PATH_CASH_MID_PART + "/" + NAME_CASH_SHOP_CLOSE_BTN;
	
	public const string NAME_SHOP_CONTENT = "ContentLists";
	public const string PATH_SHOP_CONTENT = "" + PATH_CASH_MID_PART + "/" + NAME_SHOP_CONTENT;
	
	public const string NAME_SHOP_ITEMS_PARENT = "ScrollParent";
	public const string PATH_SHOP_ITEMS_PARENT = "" + PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_PARENT;
	
	public const string NAME_SHOP_ITEMS_CAMERA = "ScrollCamera";
	public const string PATH_SHOP_ITEMS_CAMERA = "" + PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_CAMERA;
	
	public const string NAME_CASH_LOADING_HINT = "LoadingHint";
	/// <summary>
	/// The loading hint sits under ContentLists, next to the scroll parent and scroll camera.
	/// </summary>
	public const string PATH_CASH_LOADING_HINT = "" + PATH_SHOP_CONTENT + "/" + NAME_CASH_LOADING_HINT;
	
	public const string NAME_CASH_SHOP_USER_RES = "UserRes";
	public const string PATH_CASH_SHOP_USER_RES = "" + PATH_CASH_MID_PART + "/" + NAME_CASH_SHOP_USER_RES;
	
	public const string NAME_CASH_LEFT_PART = "LeftPart";
	public const string PATH_CASH_LEFT_PART = "" + PATH_CASH_SHOP_PANEL + "/" + NAME_CASH_LEFT_PART;
	
	/// <summary>
	/// All four category buttons are built from PATH_CASH_MID_PART, so moving them in the prefab
	/// means changing that parent here as well.
	/// </summary>
	public const string NAME_CASH_RES_BTN = "ResBtn";
	public const string PATH_CASH_RES_BTN = "" + PATH_CASH_MID_PART + "/" + NAME_CASH_RES_BTN;
	
	public const string NAME_CASH_PROTECT_BTN = "ProtectBtn";
	public const string PATH_CASH_PROTECT_BTN = "" + PATH_CASH_MID_PART + "/" + NAME_CASH_PROTECT_BTN;
	
	public const string NAME_CASH_ARMYFEE_BTN = "ArmyFeeBtn";
	public const string PATH_CASH_ARMYFEE_BTN = "" + PATH_CASH_MID_PART + "/" + NAME_CASH_ARMYFEE_BTN;
	
	public const string NAME_CASH_VIP_BTN = "VIPBtn";
	public const string PATH_CASH_VIP_BTN = "" + PATH_CASH_MID_PART + "/" + NAME_CASH_VIP_BTN;
	
	/// <summary>
	/// Keys are full path strings, so a lookup finds a handler only when given the exact full path;
	/// the VIPBtn path goes to CashShop.OnTimeBtnClicked.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable()
	{
		{PATH_CASH_RES_BTN,new UIStaticEvent.EventHandler(CashShop.OnResBtnClicked)},
		{PATH_CASH_PROTECT_BTN,new UIStaticEvent.EventHandler(CashShop.OnProtectBtnClicked)},
		{PATH_CASH_ARMYFEE_BTN,new UIStaticEvent.EventHandler(CashShop.OnArmyFeeBtnClicked)},
		{PATH_CASH_VIP_BTN,new UIStaticEvent.EventHandler(CashShop.OnTimeBtnClicked)},
		{PATH_CASH_SHOP_CLOSE_BTN,new UIStaticEvent.EventHandler(CashShop.OnCloseBtnClicked)}
	};
}
