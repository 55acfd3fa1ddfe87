/*
 * Holds the scene path of the strategy panel's close button and a table binding that path to
 * Strategy.OnCloseBtnClicked; the panel path matches the parent and name Strategy.Init uses.
 */
using System.Collections;
using UnityEngine;

public class UIStrategy
{
    public const string NAME_STRATEGY_PANEL = "StrategyPanel";
    public const string PATH_STRATEGY_PANEL =  "/UIRoot/Camera/Stretch/StretchPanel" + "/" + NAME_STRATEGY_PANEL;

    public const string NAME_STRATEGY_CLOSE_BTN = "CloseBtn";
    public const string PATH_STRATEGY_CLOSE_BTN = PATH_STRATEGY_PANEL + "/" + NAME_STRATEGY_CLOSE_BTN;

    //界面按钮的点击事件绑定表
    public static Hashtable clickEventTable = new Hashtable();

    static UIStrategy()
    {
        clickEventTable.Add(PATH_STRATEGY_CLOSE_BTN,new UIStaticEvent.EventHandler(Strategy.OnCloseBtnClicked));
    }
}
