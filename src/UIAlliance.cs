/*
 * Holds the scene-hierarchy locations of the alliance screens as compile-time string constants,
 * along with the resource paths of their prefabs and a table that ties close-button paths to
 * handlers. Each PATH constant is built by appending "/" and a child name to its parent's PATH, so
 * the strings mirror the object tree under /UIRoot/Camera/Stretch/StretchPanel, and changing a
 * parent constant shifts every path built from it. Three roots are written out as full literals:
 * the main panel, the creation-and-list panel and the event panel. clickEventTable is the only
 * non-constant member, and its keys are these full path strings.
 */
using System.Collections;

/// <summary>
/// Has no instance members, so everything is reached statically; every const value here is
/// substituted into the code that uses it at compile time.
/// </summary>
public class UIAlliance
{
	//----------------创建联盟相关操作---------------//

	#region
	/*联盟主界面*/
	public const string NAME_ALLIANCE_MAIN_PANEL = "AllianceMainPanel";
	/// <summary>
	/// A full literal rather than a concatenation: it ends with the same text as
	/// NAME_ALLIANCE_MAIN_PANEL but is not built from it, so renaming one does not change the
	/// other.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/AllianceMainPanel";
	
	/**联盟主界面-中部*/
	public const string PATH_ALLIANCE_MAIN_PANEL_MID_PART = PATH_ALLIANCE_MAIN_PANEL + "/MidPart";
	
	/*联盟列表界面*/
	public const string NAME_ALLIANCE_CREATION_LIST = "AllianceCreationAndList";
	/// <summary>
	/// Also a full literal, independent of NAME_ALLIANCE_CREATION_LIST; the left, middle and right
	/// part paths below are built from it.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST = "/UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList";
	
	/**联盟列表界面-左部*/
	public const string NAME_ALLIANCE_CREATION_LIST_LEFT_PART = "LeftPart";
	/// <summary>
	/// Resolves to /UIRoot/Camera/Stretch/StretchPanel/AllianceCreationAndList/LeftPart; the middle
	/// and right parts follow the same pattern with their own names.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_LEFT_PART = PATH_ALLIANCE_CREATION_LIST + "/" + NAME_ALLIANCE_CREATION_LIST_LEFT_PART;
	/*---按钮*/
	public const string NAME_LIST_BTN = "ListBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_LIST_BTN = PATH_ALLIANCE_CREATION_LIST_LEFT_PART + "/" + NAME_LIST_BTN;

	/**联盟列表界面-中部*/
	public const string NAME_ALLIANCE_CREATION_LIST_MID_PART = "MidPart";
	public const string PATH_ALLIANCE_CREATION_LIST_MID_PART = PATH_ALLIANCE_CREATION_LIST + "/" + NAME_ALLIANCE_CREATION_LIST_MID_PART;
	
	/**联盟列表界面-右部*/
	public const string NAME_ALLIANCE_CREATION_LIST_RIGHT_PART = "RightPart";
	public const string PATH_ALLIANCE_CREATION_LIST_RIGHT_PART = PATH_ALLIANCE_CREATION_LIST + "/" + NAME_ALLIANCE_CREATION_LIST_RIGHT_PART;
	/*---按钮*/
	public const string NAME_ALLIANCE_CREATION_LIST_CLOSE_BTN = "CloseBtn";
	/// <summary>
	/// This full path is one of the three keys in clickEventTable, so changing its text or any
	/// parent it is built from changes which path maps to AllianceCtrl.CloseCreationAndList.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_CLOSE_BTN = PATH_ALLIANCE_CREATION_LIST_RIGHT_PART + "/" + NAME_ALLIANCE_CREATION_LIST_CLOSE_BTN;



	/*联盟列表------------------------------------------------------------------------------------------------------------------*/
	public const string NAME_ALLIANCE_CREATION_LIST_ALLIANCELIST = "Alliance List";
	/// <summary>
	/// Built on PATH_ALLIANCE_MAIN_PANEL, not on PATH_ALLIANCE_CREATION_LIST, so it resolves to
	/// .../AllianceMainPanel/MidPart/Alliance List, with the space kept as part of the node name;
	/// the create and info paths that follow use the same base.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_ALLIANCELIST = PATH_ALLIANCE_MAIN_PANEL + "/MidPart/" + NAME_ALLIANCE_CREATION_LIST_ALLIANCELIST;
	/*创建联盟*/
	public const string NAME_ALLIANCE_CREATION_LIST_CREATEALLIANCE = "Create Alliance";
	public const string PATH_ALLIANCE_CREATION_LIST_CREATEALLIANCE = PATH_ALLIANCE_MAIN_PANEL + "/MidPart/" + NAME_ALLIANCE_CREATION_LIST_CREATEALLIANCE;
	/*联盟信息*/
	public const string NAME_ALLIANCE_CREATION_LIST_ALLIANCEINFO = "Alliance List Info";
	public const string PATH_ALLIANCE_CREATION_LIST_ALLIANCEINFO = PATH_ALLIANCE_MAIN_PANEL + "/MidPart/" + NAME_ALLIANCE_CREATION_LIST_ALLIANCEINFO;

	/*输入部件*/
	public const string NAME_ALLIANCE_CREATION_LIST_INPUTS = "Inputs";
	/// <summary>
	/// Inputs is a child of the Create Alliance node, and the name, announcement, join-mode and
	/// merit-limit paths that follow are its children.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_INPUTS = PATH_ALLIANCE_CREATION_LIST_CREATEALLIANCE + "/" + NAME_ALLIANCE_CREATION_LIST_INPUTS;
	/*联盟名*/
	public const string NAME_ALLIANCE_CREATION_LIST_NAME = "Name";
	public const string PATH_ALLIANCE_CREATION_LIST_NAME = PATH_ALLIANCE_CREATION_LIST_INPUTS + "/" +NAME_ALLIANCE_CREATION_LIST_NAME;
	/*联盟公告*/
	public const string NAME_ALLIANCE_CREATION_LIST_ANNOUNCEMENT = "Announcement";
	public const string PATH_ALLIANCE_CREATION_LIST_ANNOUNCEMENT = PATH_ALLIANCE_CREATION_LIST_INPUTS + "/" + NAME_ALLIANCE_CREATION_LIST_ANNOUNCEMENT;
	/*联盟加入方式*/
	public const string NAME_ALLIANCE_CREATION_LIST_LIMITATION = "Limitation";
	public const string PATH_ALLIANCE_CREATION_LIST_LIMITATION = PATH_ALLIANCE_CREATION_LIST_INPUTS + "/" +NAME_ALLIANCE_CREATION_LIST_LIMITATION;
	/*联盟加入功勋限制*/
	public const string NAME_ALLIANCE_CREATION_LIST_JUNGONGLIMIT = "JungongLimit";
	public const string PATH_ALLIANCE_CREATION_LIST_JUNGONGLIMIT = PATH_ALLIANCE_CREATION_LIST_INPUTS + "/" +NAME_ALLIANCE_CREATION_LIST_JUNGONGLIMIT;
	
	/*清空按钮*/
	public const string NAME_ALLIANCE_CREATION_LIST_RESET_BTN = "ResetBtn";
	/// <summary>
	/// The reset and create buttons sit beside Inputs, directly under Create Alliance, not inside
	/// it.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_RESET_BTN = PATH_ALLIANCE_CREATION_LIST_CREATEALLIANCE +"/"+NAME_ALLIANCE_CREATION_LIST_RESET_BTN;

	/*创建按钮*/
	public const string NAME_ALLIANCE_CREATION_LIST_CREATE_BTN = "CreateBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_CREATE_BTN = PATH_ALLIANCE_CREATION_LIST_CREATEALLIANCE + "/" + NAME_ALLIANCE_CREATION_LIST_CREATE_BTN; 

/*联盟列表*/
	public const string NAME_ALLIANCE_CREATION_LIST_LIST = "List";
	/// <summary>
	/// Resolves to .../MidPart/Alliance List/List; the drag camera and loading nodes below are its
	/// children.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_LIST = PATH_ALLIANCE_CREATION_LIST_ALLIANCELIST + "/" + NAME_ALLIANCE_CREATION_LIST_LIST;
	/*拖动镜头*/
	public const string NAME_ALLIANCE_CREATION_LIST_DRAGGABLECAM = "DraggableCam";
	public const string PATH_ALLIANCE_CREATION_LIST_DRAGGABLECAM = PATH_ALLIANCE_CREATION_LIST_LIST + "/" + NAME_ALLIANCE_CREATION_LIST_DRAGGABLECAM;
	/*加载框*/
	public const string NAME_ALLIANCE_CREATION_LIST_LOADING = "Loading";
	public const string PATH_ALLIANCE_CREATION_LIST_LOADING = PATH_ALLIANCE_CREATION_LIST_LIST + "/" + NAME_ALLIANCE_CREATION_LIST_LOADING;

	/*搜索输入框*/
	public const string NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT = "Search";
	/// <summary>
	/// The search button is nested three levels down, Alliance List/Search/Search Name/SearchBtn,
	/// so it lives inside the name input node rather than next to it.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT = PATH_ALLIANCE_CREATION_LIST_ALLIANCELIST + "/" + NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT;
	public const string NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME = "Search Name";
	public const string PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME = PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT + "/" + NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME;
	public const string NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT_BTN = "SearchBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT_BTN = PATH_ALLIANCE_CREATION_LIST_SEARCH_INPUT_NAME + "/" + NAME_ALLIANCE_CREATION_LIST_SEARCH_INPUT_BTN;

	/*刷新按钮*/
	public const string NAME_ALLIANCE_CREATION_LIST_REFRESH_BTN = "RefreshBtn";
	/// <summary>
	/// Refresh and the creation entry button are direct children of Alliance List, siblings of
	/// Search and List.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_REFRESH_BTN = PATH_ALLIANCE_CREATION_LIST_ALLIANCELIST + "/" + NAME_ALLIANCE_CREATION_LIST_REFRESH_BTN;
	
	/*创建联盟入口*/
	public const string NAME_CREATION_BTN = "CreationBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_CREATION_BTN = PATH_ALLIANCE_CREATION_LIST_ALLIANCELIST +"/"+NAME_CREATION_BTN;

/*联盟简略信息*/
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS = "Infos";
	/// <summary>
	/// The names Announcement, Limitation, JungongLimit and Name repeat those used under Inputs,
	/// but the parent here is Alliance List Info/Infos, so the full paths differ; only the full
	/// paths tell these nodes apart.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS = PATH_ALLIANCE_CREATION_LIST_ALLIANCEINFO + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_ANNOUNCE = "Announcement";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_ANNOUNCE = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_ANNOUNCE;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_EXP = "Exp";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_EXP = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_EXP;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_LIMItATION = "Limitation";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_LIMItATION = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_LIMItATION;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_JUNGONGLIMIT = "JungongLimit";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_JUNGONGLIMIT = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_JUNGONGLIMIT;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_MEMBERS = "Members";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_MEMBERS = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_MEMBERS;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_NAME = "Name";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_NAME = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_NAME;
	/*简略信息按钮*/
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_APPLY_BTN = "ApplyBtn";
	/// <summary>
	/// ApplyBtn and ListBtn under Infos share their names with buttons elsewhere in this class;
	/// ListBtn, for example, also appears under the creation list's LeftPart and the main panel's
	/// LeftPart.
	/// </summary>
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_APPLY_BTN = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_APPLY_BTN;
	public const string NAME_ALLIANCE_CREATION_LIST_INFOS_LIST_BTN = "ListBtn";
	public const string PATH_ALLIANCE_CREATION_LIST_INFOS_LIST_BTN = PATH_ALLIANCE_CREATION_LIST_INFOS + "/" + NAME_ALLIANCE_CREATION_LIST_INFOS_LIST_BTN;
	
	/*联盟主界面*/
	/*选项面板*/
	public const string NAME_ALLIANCE_MAIN_PANEL_ALLIANCE_INFO = "Alliance Info";
	/// <summary>
	/// These tab nodes all hang off PATH_ALLIANCE_MAIN_PANEL_MID_PART, the same parent as Alliance
	/// List, Create Alliance and Alliance List Info above.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_ALLIANCE_INFO = PATH_ALLIANCE_MAIN_PANEL_MID_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_ALLIANCE_INFO;
	/*成员列表*/
	public const string NAME_ALLIANCE_MAIN_PANEL_MEMBER_LIST = "Member List";
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST = PATH_ALLIANCE_MAIN_PANEL_MID_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_MEMBER_LIST;
	/*申请列表*/
	public const string NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST = "Request List";
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST = PATH_ALLIANCE_MAIN_PANEL_MID_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST;
	/*修改联盟信息*/
	public const string NAME_ALLIANCE_MAIN_PANEL_UPDATE_ALLIANCE = "Update Alliance";
	public const string PATH_ALLIANCE_MAIN_PANEL_UPDATE_ALLIANCE = PATH_ALLIANCE_MAIN_PANEL_MID_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_UPDATE_ALLIANCE;
	/**申请总统*/
	public const string NAME_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT = "Apply President";
	public const string PATH_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT = PATH_ALLIANCE_MAIN_PANEL_MID_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT;
	/*--申请按钮*/
	public const string NAME_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT_BTN = "ApplyBtn";
	/// <summary>
	/// The apply and back buttons are children of Apply President, for example
	/// .../AllianceMainPanel/MidPart/Apply President/ApplyBtn.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT_BTN = PATH_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT + "/" + NAME_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT_BTN;
	public const string NAME_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT_BACK_BTN = "BackBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT_BACK_BTN = PATH_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT + "/" + NAME_ALLIANCE_MAIN_PANEL_APPLY_PRESIDENT_BACK_BTN;
	
	/**联盟主界面-左部*/
	public const string PATH_ALLIANCE_MAIN_PANEL_LEFT_PART = PATH_ALLIANCE_MAIN_PANEL + "/LeftPart";
	/*解散联盟*/
	public const string NAME_ALLIANCE_MAIN_PANEL_DISMISS_BTN = "DismissBtn";
	/// <summary>
	/// LeftPart is appended as a literal, so this resolves to
	/// .../AllianceMainPanel/LeftPart/DismissBtn; the event, info, list and request buttons are its
	/// siblings.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_DISMISS_BTN = PATH_ALLIANCE_MAIN_PANEL_LEFT_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_DISMISS_BTN;
	/*联盟事件*/
	public const string NAME_ALLIANCE_MAIN_PANEL_EVENT_BTN = "EventBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_EVENT_BTN = PATH_ALLIANCE_MAIN_PANEL_LEFT_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_EVENT_BTN;
	/*联盟信息*/
	public const string NAME_ALLIANCE_MAIN_PANEL_INFO_BTN = "InfoBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_INFO_BTN = PATH_ALLIANCE_MAIN_PANEL_LEFT_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_INFO_BTN;
	/*联盟列表*/
	public const string NAME_ALLIANCE_MAIN_PANEL_LIST_BTN = "ListBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_LIST_BTN = PATH_ALLIANCE_MAIN_PANEL_LEFT_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_LIST_BTN;
	/*申请列表*/
	public const string NAME_ALLIANCE_MAIN_PANEL_REQUEST_BTN = "RequestBtn";
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_BTN = PATH_ALLIANCE_MAIN_PANEL_LEFT_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_REQUEST_BTN;
	
	/**联盟主界面-右部*/
	public const string PATH_ALLIANCE_MAIN_PANEL_RIGHT_PART = PATH_ALLIANCE_MAIN_PANEL + "/RightPart";
	/*关闭按钮*/
	public const string NAME_ALLIANCE_MAIN_PANEL_CLOSE_BTN = "CloseBtn";
	/// <summary>
	/// A key in clickEventTable, mapped to AllianceCtrl.CloseMainPanel.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_CLOSE_BTN = PATH_ALLIANCE_MAIN_PANEL_RIGHT_PART + "/" + NAME_ALLIANCE_MAIN_PANEL_CLOSE_BTN;

	/*成员列表**/
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LIST = PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST + "/List";
	/*拖动镜头*/
	public const string NAME_ALLIANCE_MAIN_PANEL_MEMBER_LIST_DRAGGABLE_CAM = "DraggableCam";
	/// <summary>
	/// The member and request lists each have a List node with DraggableCam and Loading children;
	/// the loading paths append the literal "Loading" without a NAME constant.
	/// </summary>
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_DRAGGABLE_CAM = PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LIST + "/" + NAME_ALLIANCE_MAIN_PANEL_MEMBER_LIST_DRAGGABLE_CAM;
	/*加载框*/
	public const string PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LOADING = PATH_ALLIANCE_MAIN_PANEL_MEMBER_LIST_LIST + "/" + "Loading";

	/*申请列表**/
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_LIST = PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST + "/List";
	/*拖动镜头*/
	public const string NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST_DRAGGABLE_CAM = "DraggableCam";
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_DRAGGABLE_CAM = PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_LIST + "/" + NAME_ALLIANCE_MAIN_PANEL_REQUEST_LIST_DRAGGABLE_CAM;
	/*加载框*/
	public const string PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_LOADING = PATH_ALLIANCE_MAIN_PANEL_REQUEST_LIST_LIST + "/" + "Loading";



	/*联盟事件-----------------------------------------------------------------------------------------------------------------*/
	/*联盟大事件*/
	public const string NAME_ALLIANCE_EVENT_PANEL = "AllianceEventPanel";
	/// <summary>
	/// Another full literal root, independent of NAME_ALLIANCE_EVENT_PANEL; the left, middle and
	/// right parts append literal names to it.
	/// </summary>
	public const string PATH_ALLIANCE_EVENT_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel";

	/**联盟成员*/ 
	public const string PATH_ALLIANCE_EVENT_PANEL_LEFT_PART = PATH_ALLIANCE_EVENT_PANEL + "/LeftPart";
	/**签到列表*/
	public const string PATH_ALLIANCE_EVENT_PANEL_MID_PART = PATH_ALLIANCE_EVENT_PANEL + "/MidPart";
	/// <summary>
	/// Parent of the event panel's close button, whose path is a key in clickEventTable mapped to
	/// AllianceCtrl.CLoseEventPanel.
	/// </summary>
	public const string PATH_ALLIANCE_EVENT_PANEL_RIGHT_PART = PATH_ALLIANCE_EVENT_PANEL + "/RightPart";
	/*关闭按钮*/
	public const string PATH_ALLIANCE_EVENT_PANEL_CLOSE_BTN = PATH_ALLIANCE_EVENT_PANEL_RIGHT_PART + "/CloseBtn";


	/*签到按钮界面*/
	public const string NAME_ALLIANCE_CHECK_IN_PANEL = "Checkin Panel";
	/// <summary>
	/// Though grouped with the event constants, the check-in panel is placed under the main panel's
	/// MidPart, not under AllianceEventPanel.
	/// </summary>
	public const string PATH_ALLIANCE_CHECK_IN_PANEL = PATH_ALLIANCE_MAIN_PANEL_MID_PART + "/"+NAME_ALLIANCE_CHECK_IN_PANEL;
	/*签到列表*/
	public const string NAME_ALLIANCE_CHECK_IN_LIST = "Checkedin List";
	public const string PATH_ALLIANCE_CHECK_IN_LIST = PATH_ALLIANCE_CHECK_IN_PANEL + "/"+NAME_ALLIANCE_CHECK_IN_LIST;
	/*返回信息界面*/
	public const string Name_ALLIANCE_CHECK_IN_BACKTOMAINPANEL = "BackToInfo";
	/// <summary>
	/// Written out in full; the text equals PATH_ALLIANCE_EVENT_PANEL_RIGHT_PART + "/BackToInfo"
	/// but is not built from it, so edits to the event-panel constants do not reach it.
	/// </summary>
	public const string PATH_ALLIANCE_CHECK_IN_BACKTOMAINPANEL = "/UIRoot/Camera/Stretch/StretchPanel/AllianceEventPanel/RightPart/BackToInfo";
	

	/**签到列表*/ 
	public const string PATH_ALLIANCE_CHECK_IN_LIST_LIST = PATH_ALLIANCE_CHECK_IN_LIST + "/List";


	#endregion
	#region 设置预制对象体路径
	/// <summary>
	/// Prefab paths are relative, with no leading slash, and are separate from the scene paths
	/// above; the list prefab file is named AllianceList while the scene node constant is
	/// AllianceCreationAndList.
	/// </summary>
	public const string ALLIANCE_CREATION_LIST_PREFABE_PATH = "UI/Alliance/AllianceList";
	public const string ALLIANCE_MAIN_PANEL_PREFABE_PATH = "UI/Alliance/AllianceMainPanel";
	public const string ALLIANCE_EVENT_PANEL_PREFABE_PATH = "UI/Alliance/AllianceEventPanel";
	public const string ALLIANCE_ITEM_PREFABE_PATH = "UI/Alliance/AllianceItem";
	public const string ALLIANCE_MEMBER_ITEM_PREFABE_PATH = "UI/Alliance/AllianceMemberItem";
	public const string ALLIANCE_REQUEST_ITEM_PREFABE_PATH = "UI/Alliance/AllianceRequestItem";
	public const string ALLIANCE_CHECKITEM_ITEM_PREFABE_PATH = "UI/Alliance/AllianceCheckinItem";
	#endregion
	/// <summary>
	/// Built once when the class is first initialized. The collection initializer calls
	/// Hashtable.Add, which throws on a duplicate key, so two entries with equal path strings would
	/// make the type initializer fail. Values are delegates wrapping static AllianceCtrl methods,
	/// which must match the UIStaticEvent.EventHandler signature; only the three close buttons are
	/// registered, so no other path in this class has an entry.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable ()
	{
		{PATH_ALLIANCE_CREATION_LIST_CLOSE_BTN, new UIStaticEvent.EventHandler (AllianceCtrl.CloseCreationAndList)},
		{PATH_ALLIANCE_MAIN_PANEL_CLOSE_BTN, new UIStaticEvent.EventHandler (AllianceCtrl.CloseMainPanel)},
		{PATH_ALLIANCE_EVENT_PANEL_CLOSE_BTN, new UIStaticEvent.EventHandler (AllianceCtrl.CLoseEventPanel)}
	};
}
