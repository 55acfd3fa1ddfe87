/*
 * Holds the hierarchy paths of the building shop panel and maps four button paths to BuildingShop
 * click handlers. Each PATH_ constant joins its parent's path and its own NAME_ with "/", starting
 * from UIManager.PATH_STRETCH_PANEL, so renaming a node needs only its NAME_ constant changed.
 */
using System;
using UnityEngine;
using System.Collections;
public class UIBuildingShop
{
	public const string NAME_BUILDING_SHOP_PANEL = "BuildingShopPanel";
	/// <summary>
	/// Constant string joins need constant parts, so UIManager.PATH_STRETCH_PANEL must itself be a
	/// const; for example PATH_BUILDING_RES_BTN comes out as that path followed by
	/// "/BuildingShopPanel/LeftPart/ResBtn".
	/// </summary>
	public const string PATH_BUILDING_SHOP_PANEL = "" + UIManager.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_SHOP_PANEL;
	
	public const string NAME_BUILDING_RIGHT_PART = "RightPart";
	public const string PATH_BUILDING_RIGHT_PART = "" + PATH_BUILDING_SHOP_PANEL + "/" + NAME_BUILDING_RIGHT_PART;
	
	public const string NAME_BUILDING_SHOP_CLOSE_BTN = "CloseBtn";
	public const string PATH_BUILDING_SHOP_CLOSE_BTN = "" + PATH_BUILDING_RIGHT_PART + "/" + NAME_BUILDING_SHOP_CLOSE_BTN;
	
	public const string NAME_BUILDING_MID_PART = "MidPart";
	public const string PATH_BUILDING_MID_PART = "" + PATH_BUILDING_SHOP_PANEL + "/" + NAME_BUILDING_MID_PART;
	
	public const string NAME_SHOP_CONTENT = "ContentLists";
	public const string PATH_SHOP_CONTENT = "" + PATH_BUILDING_MID_PART + "/" + NAME_SHOP_CONTENT;
	
	public const string NAME_SHOP_ITEMS_PARENT = "ScrollParent";
	public const string PATH_SHOP_ITEMS_PARENT = "" + PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_PARENT;
	
	public const string NAME_SHOP_ITEMS_CAMERA = "ScrollCamera";
	public const string PATH_SHOP_ITEMS_CAMERA = "" + PATH_SHOP_CONTENT + "/" + NAME_SHOP_ITEMS_CAMERA;
	
	public const string NAME_BUILDING_SHOP_USER_RES = "UserRes";
	public const string PATH_BUILDING_SHOP_USER_RES = "" + PATH_BUILDING_MID_PART + "/" + NAME_BUILDING_SHOP_USER_RES;
	
	public const string NAME_BUILDING_LEFT_PART = "LeftPart";
	public const string PATH_BUILDING_LEFT_PART = "" + PATH_BUILDING_SHOP_PANEL + "/" + NAME_BUILDING_LEFT_PART;
	
	/// <summary>
	/// The three category buttons sit under LeftPart, while the close button sits under RightPart.
	/// </summary>
	public const string NAME_BUILDING_RES_BTN = "ResBtn";
	public const string PATH_BUILDING_RES_BTN = "" + PATH_BUILDING_LEFT_PART + "/" + NAME_BUILDING_RES_BTN;
	
	public const string NAME_BUILDING_DEFEND_BTN = "DefendBtn";
	public const string PATH_BUILDING_DEFEND_BTN = "" + PATH_BUILDING_LEFT_PART + "/" + NAME_BUILDING_DEFEND_BTN;
	
	public const string NAME_BUILDING_ARMY_BTN = "ArmyBtn";
	public const string PATH_BUILDING_ARMY_BTN = "" + PATH_BUILDING_LEFT_PART + "/" + NAME_BUILDING_ARMY_BTN;
	
	/// <summary>
	/// Keys are full path strings, so a lookup finds a handler only when given the exact full path;
	/// a Hashtable holds one handler per path.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable()
	{
		{PATH_BUILDING_RES_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnResBtnClicked)},
		{PATH_BUILDING_DEFEND_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnDefendBtnClicked)},
		{PATH_BUILDING_ARMY_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnArmyBtnClicked)},
		{PATH_BUILDING_SHOP_CLOSE_BTN,new UIStaticEvent.EventHandler(BuildingShop.OnCloseBtnClicked)}
	};
}
