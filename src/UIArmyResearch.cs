/*
 * Names the army research panel's scene nodes as concatenated path constants, records two prefab
 * locations, and maps the panel's close, finish and cancel button paths to ArmyResearchCtrl
 * handlers in clickEventTable.
 */
using System.Collections;

public class UIArmyResearch
{
	//-------------------------军事研究界面-----------------------------//
	#region 设置游戏物体路径
	public const string NAME_ARMY_RESEARCH_PANEL = "ArmyResearchPanel";
	public const string PATH_ARMY_RESEARCH_PANEL = "/UIRoot/Camera/Stretch/StretchPanel" + "/" + NAME_ARMY_RESEARCH_PANEL;

	public const string NAME_CURREARCHITEM = "CurResearchItem";
	public const string PATH_CURREARCHITEM = PATH_ARMY_RESEARCH_PANEL + "/" + NAME_CURREARCHITEM;

	/*当前按钮*/
	public const string NAME_FINISH_BUTTON = "ActionButton/FinishBtn";
	public const string PATH_FINISH_BUTTON = PATH_CURREARCHITEM + "/" + NAME_FINISH_BUTTON;
	public const string NAME_CANCEL_BUTTON = "ActionButton/CancelBtn";
	public const string PATH_CANCEL_BUTTON = PATH_CURREARCHITEM + "/" + NAME_CANCEL_BUTTON;

	/*没有当前*/
	public const string NAME_NOCURRESEARCH = "NoCurResearch";
	/// <summary>
	/// NoCurResearch is a sibling of CurResearchItem, directly under the panel.
	/// </summary>
	public const string PATH_NOCURRESEARCH = PATH_ARMY_RESEARCH_PANEL + "/" + NAME_NOCURRESEARCH;		

	public const string NAME_LEFT_CONTENT = "LeftContent";
	public const string PATH_LEFT_CONTENT = PATH_ARMY_RESEARCH_PANEL + "/" + NAME_LEFT_CONTENT;

	public const string NAME_CONTENT = "Content";
	public const string PATH_CONTENT = PATH_LEFT_CONTENT + "/" + NAME_CONTENT;

	public const string NAME_LISTS = "Lists";
	/// <summary>
	/// Lists and ScrollCamera are both children of LeftContent/Content.
	/// </summary>
	public const string PATH_LISTS = PATH_CONTENT + "/" + NAME_LISTS;

	public const string NAME_SCROLLCAMERA = "ScrollCamera";
	public const string PATH_SCROLLCAMERA = PATH_CONTENT + "/" + NAME_SCROLLCAMERA;

	public const string NAME_CLOSE_BUTTON = "CloseBtn";
	public const string PATH_CLOSE_BUTTON = PATH_ARMY_RESEARCH_PANEL + "/" + NAME_CLOSE_BUTTON;
	#endregion

	#region 设置预制对象体路径
	public const string ARMY_RESEARCH_PANEL_PREFABE_PATH = "UI/Panels/ArmyResearchPanel";
	public const string ARMY_RESEARCH_ITEM_PREFABE_PATH = "UI/ArmyResearch/ArmyResearchItem";
	#endregion
	/// <summary>
	/// Built once at class initialization; Hashtable.Add throws on a duplicate key, so each button
	/// path must be distinct.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable ()
	{	
		{PATH_CLOSE_BUTTON , new UIStaticEvent.EventHandler (ArmyResearchCtrl.OnCloseBtnClicked)},
		{PATH_FINISH_BUTTON , new UIStaticEvent.EventHandler (ArmyResearchCtrl.OnFinishBtnClicked)},
		{PATH_CANCEL_BUTTON , new UIStaticEvent.EventHandler (ArmyResearchCtrl.OnCancelBtnClicked)}
	};
}
