/*
 * Names and absolute scene paths of the task panel's parts. Each path is the panel path with the
 * part names appended. It also holds the static table that maps clickable button paths to
 * TaskCtrl's handlers, which a static event dispatcher can look up by path. TaskCtrl repeats
 * several of these paths as literals, so a change to the prefab hierarchy has to be made in both
 * places.
 */
using UnityEngine;
using System.Collections;

public class UITaskPanel 
{

	#region 常量(Constant)

	//面板名
	public const string NAME_TASK_PANEL = "TaskPanel";
	public const string PATH_TASK_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel";

	//左边部分
	public const string NAME_TASK_LEFT_PART = "LeftPart";
	public const string PATH_TASK_LEFT_PART = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart";
	public const string NAME_TASK_ACHIEVE_BTN = "AchievementBtn";
	public const string PATH_TASK_ACHIEVE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/AchievementBtn";
	public const string NAME_TASK_DAILY_BTN = "DailyBtn";
	public const string PATH_TASK_DAILY_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/DailyBtn";

	//中间部分
	public const string NAME_TASK_MID_PART = "MidPart";
	public const string PATH_TASK_MID_PART = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart";
	public const string NAME_TASK_DAILY_TASK = "Daily";
	public const string PATH_TASK_DAILY_TASK = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Daily";
	public const string NAME_TASK_ACHIEVEMENT_TASK = "Achievement";
	public const string PATH_TASK_ACHIEVEMENT_TASK = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement";
	public const string PATH_TASK_ACHIEVEMENT_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement/ScrollParent";
	public const string PATH_TASK_ACHIEVEMENT_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement/ScrollCamera";

	//右边部分
	public const string NAME_TASK_RIGHT_PART = "RightPart";
	public const string PATH_TASK_RIGHT_PART = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/RightPart";
	public const string NAME_TASK_CLOSE_BTN = "CloseBtn";
	public const string PATH_TASK_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/RightPart/CloseBtn";

	#endregion

	#region 变量(Variables)

	//静态事件绑定表
	public static Hashtable clickEventTable;

	#endregion

	#region 构造函数(Constructor)

	/// <summary>
	/// Runs once, before the first access to the class. Hashtable.Add throws on a duplicate key, so
	/// every registered button path must be distinct. The close path leads to CloseToMain, and the
	/// daily and achievement paths switch tabs.
	/// </summary>
	static UITaskPanel()
	{	
		Hashtable table = new Hashtable ();
		table.Add (PATH_TASK_DAILY_BTN, new UIStaticEvent.EventHandler (TaskCtrl.OnDailyBtnClicked));
		table.Add (PATH_TASK_ACHIEVE_BTN, new UIStaticEvent.EventHandler (TaskCtrl.OnAchieveBtnClicked));
		table.Add (PATH_TASK_CLOSE_BTN, new UIStaticEvent.EventHandler(TaskCtrl.OnCloseBtnClicked));
		clickEventTable = table;
	}	
	#endregion
}
