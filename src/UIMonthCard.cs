/*
 * Holds the names and scene paths of the month card panel's nodes, plus the table that ties each
 * clickable button path to its MonthCard handler.
 */
using System.Collections;

/// <summary>
/// Paths of the month card panel.
/// </summary>
public class UIMonthCard
{
    public const string NAME_MONTH_CARD_PANEL = "MonthCardPanel";
    public const string PATH_MONTH_CARD_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/MonthCardPanel";

    // 关闭按钮
    public const string NAME_MONTH_CARD_CLOSE_BTN = "CloseBtn";
    /// <summary>
    /// Each path is the panel path plus the node name, e.g.
    /// "/UIRoot/Camera/Stretch/StretchPanel/MonthCardPanel/CloseBtn", so renaming a node means
    /// changing its NAME constant.
    /// </summary>
    public const string PATH_MONTH_CARD_CLOSE_BTN = PATH_MONTH_CARD_PANEL + "/" + NAME_MONTH_CARD_CLOSE_BTN;

    // 领取今日奖励
    public const string NAME_MONTH_CARD_PICK_BTN = "PickBtn";
    public const string PATH_MONTH_CARD_PICK_BTN = PATH_MONTH_CARD_PANEL + "/" + NAME_MONTH_CARD_PICK_BTN;

    // 购买月卡
    public const string NAME_MONTH_CARD_BUY_BTN = "BuyBtn";
    public const string PATH_MONTH_CARD_BUY_BTN = PATH_MONTH_CARD_PANEL + "/" + NAME_MONTH_CARD_BUY_BTN;

    // 剩余天数
    public const string NAME_MONTH_CARD_REMAIN_DAYS = "RemainDays";
    public const string PATH_MONTH_CARD_REMAIN_DAYS = PATH_MONTH_CARD_PANEL + "/" + NAME_MONTH_CARD_REMAIN_DAYS;

    /// <summary>
    /// The prefab's asset path, separate from its scene path above.
    /// </summary>
    public const string MONTH_CARD_PREFAB_PATH = "UI/Panels/MonthCard/MonthCardPanel";

    /// <summary>
    /// Keys are full scene paths, so a moved or renamed node no longer finds its handler.
    /// RemainDays has no entry here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_MONTH_CARD_CLOSE_BTN, new UIStaticEvent.EventHandler(MonthCard.OnCloseBtnClicked)},
        {PATH_MONTH_CARD_PICK_BTN, new UIStaticEvent.EventHandler(MonthCard.OnPickBtnClicked)},
        {PATH_MONTH_CARD_BUY_BTN, new UIStaticEvent.EventHandler(MonthCard.OnBuyBtnClicked)},
    };
}
