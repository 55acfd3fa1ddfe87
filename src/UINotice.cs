/*
 * Holds the scene paths of the notice panel's nodes and the click table that routes its buttons to
 * Notice handlers.
 */
using System.Collections;

/// <summary>
/// Paths of the notice board, which stands on the notice UI root above the main screen.
/// </summary>
public class UINotice
{
    /// <summary>
    /// The notice sits under its own UI root, not under /UIRoot like the month card panel.
    /// </summary>
    public const string ROOT_NOTICE_PATH = "/NoticeUIRoot/Camera/Stretch/StretchPanel";

    public const string NAME_NOTICE_PANEL = "Notice";
    public const string PATH_NOTICE_PANEL = ROOT_NOTICE_PATH + "/" + NAME_NOTICE_PANEL;

    // 公告内容
    public const string NAME_NOTICE_CONTENT = "Content";
    public const string PATH_NOTICE_CONTENT = PATH_NOTICE_PANEL + "/" + NAME_NOTICE_CONTENT;

    // 关闭按钮
    public const string NAME_NOTICE_CLOSE_BTN = "CloseBtn";
    public const string PATH_NOTICE_CLOSE_BTN = PATH_NOTICE_PANEL + "/" + NAME_NOTICE_CLOSE_BTN;

    // 确定按钮
    public const string NAME_NOTICE_OK_BTN = "OkBtn";
    public const string PATH_NOTICE_OK_BTN = PATH_NOTICE_PANEL + "/" + NAME_NOTICE_OK_BTN;

    public const string NOTICE_PREFAB_PATH = "UI/Panels/Notice/Notice";

    /// <summary>
    /// The close and OK buttons share OnCloseBtnClicked, so OK only closes the board. The content
    /// node has no entry here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_NOTICE_CLOSE_BTN, new UIStaticEvent.EventHandler(Notice.OnCloseBtnClicked)},
        {PATH_NOTICE_OK_BTN, new UIStaticEvent.EventHandler(Notice.OnCloseBtnClicked)},
    };
}
