/*
 * Defines the battle report info panel's node paths, each composed from ROOT_BATTLEREPORT_PATH or
 * a parent path plus a child name, and registers click handlers from BattleReportInfo for the
 * detail, strongest-general and close buttons.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from MonoBehaviour yet declares only constants and a static table, so nothing here
/// depends on an instance.
/// </summary>
public class UIBattleReportInfo : MonoBehaviour {

	/// <summary>
	/// 根targetTransform
	/// </summary>
	public const string ROOT_BATTLEREPORT_PATH = "/UIRoot/Camera/Stretch/StretchPanel";


	/// <summary>
	/// 面板targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_PANEL = "BattleReportInfoPanel";
	/// <summary>
	/// 面板targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_PANEL = ROOT_BATTLEREPORT_PATH + "/" + NAME_BATTLEREPORT_PANEL;

	/// <summary>
	/// 右边信息targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_RIGHT = "Right";
	/// <summary>
	/// 右边信息targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_RIGHT = PATH_BATTLEREPORT_PANEL + "/" + NAME_BATTLEREPORT_RIGHT;

	/// <summary>
	/// 关闭按钮targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_CLOSEBT = "CloseBt";
	/// <summary>
	/// 关闭按钮targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_CLOSEBT = PATH_BATTLEREPORT_PANEL + "/" + NAME_BATTLEREPORT_CLOSEBT;

	/// <summary>
	/// 战报详情容器targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_GRID = "Center/Grid";
	/// <summary>
	/// 战报详情容器targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_GRID = PATH_BATTLEREPORT_RIGHT + "/" + NAME_BATTLEREPORT_GRID;

	/// <summary>
	/// 战报详情按钮targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_DETAIL_BT = "DetailBt";
	/// <summary>
	/// 战报详情按钮targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_DETAIL_BT = PATH_BATTLEREPORT_RIGHT + "/" + NAME_BATTLEREPORT_DETAIL_BT;

	/// <summary>
	/// 战报最强武将按钮targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_BESTRONGER_BT = "StrongerBt";
	/// <summary>
	/// 战报最强武将按钮targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_BESTRONGER_BT = PATH_BATTLEREPORT_RIGHT + "/" + NAME_BATTLEREPORT_BESTRONGER_BT;

	/// <summary>
	/// 军功文本targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_JUNGONG = "JunGong";
	/// <summary>
	/// 军功文本targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_JUNGONG = PATH_BATTLEREPORT_RIGHT + "/" + NAME_BATTLEREPORT_JUNGONG;

	/// <summary>
	/// 战报item  targetTransform名称
	/// </summary>
	public const string NAME_BATTLEREPORT_GRID_ITEM = "BattleReportInfoItem";
	/// <summary>
	/// 战报item targetTransform路径
	/// </summary>
	public const string PATH_BATTLEREPORT_GRID_ITEM = PATH_BATTLEREPORT_GRID + "/" + NAME_BATTLEREPORT_GRID_ITEM;

	/// <summary>
	/// Keys are the full path strings above: the close button sits directly under the panel, while
	/// the detail and strongest buttons sit under Right. The grid name carries a slash, so
	/// PATH_BATTLEREPORT_GRID_ITEM resolves to
	/// /UIRoot/Camera/Stretch/StretchPanel/BattleReportInfoPanel/Right/Center/Grid/BattleReportInfoItem.
	/// The initializer runs once, and a duplicate key would make Hashtable.Add throw.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable ()
		{
			{PATH_BATTLEREPORT_DETAIL_BT, new UIStaticEvent.EventHandler (BattleReportInfo.OnDetailBtClick)},
			{PATH_BATTLEREPORT_BESTRONGER_BT, new UIStaticEvent.EventHandler (BattleReportInfo.OnStrongerBtClick)},
			{PATH_BATTLEREPORT_CLOSEBT, new UIStaticEvent.EventHandler (BattleReportInfo.OnCloseBtClick)},
		};
}
