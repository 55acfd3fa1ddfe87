/*
 * Defines the names, absolute scene paths and click bindings for the soldier info panel that
 * SoldierInfoCtrl builds. Each PATH_* is PATH_SOLDIER_INFO_PANEL plus "/" and the matching NAME_*,
 * so the paths resolve only while the panel exists under that name.
 */
using System.Collections;

public class UISoldierInfo
{

    #region SoldierInfoUI
    //界面相关的常量及事件绑定
    //SoldierInfoPanel
	public const string NAME_SOLDIER_INFO_PANEL = "SoldierInfoPanel";
	public const string PATH_SOLDIER_INFO_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/SoldierInfoPanel";
	public const string NAME_SOLDIER_INFO_CLOSE_BTN = "CloseBtn";
	/// <summary>
	/// This path is the key in clickEventTable below, which binds the close button to
	/// SoldierInfoCtrl.OnCloseBtnClicked.
	/// </summary>
	public const string PATH_SOLDIER_INFO_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/SoldierInfoPanel/CloseBtn";
	public const string NAME_SOLDIER_INFO_TITLE = "Title";
	public const string PATH_SOLDIER_INFO_TITLE = "/UIRoot/Camera/Stretch/StretchPanel/SoldierInfoPanel/Title";
	public const string NAME_SOLDIER_INFO_CONTENT = "Contents";
	public const string PATH_SOLDIER_INFO_CONTENT = "/UIRoot/Camera/Stretch/StretchPanel/SoldierInfoPanel/Contents";
	public const string NAME_SOLDIER_INFO_MARK = "Mark";
	public const string PATH_SOLDIER_INFO_MARK = "/UIRoot/Camera/Stretch/StretchPanel/SoldierInfoPanel/Mark";
    #endregion
    //所有事件绑定
    public static Hashtable clickEventTable = new Hashtable()
                                              {
                                                  {UISoldierInfo.PATH_SOLDIER_INFO_CLOSE_BTN, new UIStaticEvent.EventHandler(SoldierInfoCtrl.OnCloseBtnClicked)},
                                              };
                                             
}
