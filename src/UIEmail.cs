/*
 * Lays out the hierarchy paths of the mailbox window under the shared stretch panel: the tab
 * buttons, the center panel with the inbox and battle-report lists, the compose view, and the read
 * view with its attachment grid. Paths are chained, each one its parent path plus "/" plus a child
 * name, so changing any name constant moves every path under it. clickEventTable ties eight of the
 * buttons to static handlers of Email, EmailFeedback and EmailRead.
 */
using System.Collections;

public class UIEmail
{

    // 邮箱界面根路径
   public const string ROOT_EMAIL_PATH = UIHierarchy.PATH_STRETCH_PANEL;

    // 邮箱菜单面板
    public const string NAME_EMAIL_PANEL = "Email";
    public const string PATH_EMAIL_PANEL = ROOT_EMAIL_PATH + "/" + NAME_EMAIL_PANEL;

    // 邮箱菜单关闭按钮
    public const string NAME_EMAIL_CLOSE_BT = "CloseBtn";

    /// <summary>
    /// Resolves to "/UIRoot/Camera/Stretch/StretchPanel/Email/CloseBtn".
    /// </summary>
    public const string PATH_EMAIL_CLOSE_BT = PATH_EMAIL_PANEL + "/" +
                                              NAME_EMAIL_CLOSE_BT;

    // 邮箱菜单选项容器
    public const string NAME_EMAIL_CLASSES = "ClassesBtns";
    public const string PATH_EMAIL_CLASSES = PATH_EMAIL_PANEL + "/" + NAME_EMAIL_CLASSES;
    
    // 邮箱菜单选项，组队
    public const string NAME_EMAIL_CONTACT_BT = "ContactBtn";
    /// <summary>
    /// All three tab buttons sit under ClassesBtns, so they move together if that container is
    /// renamed.
    /// </summary>
    public const string PATH_EMAIL_CONTACT_BT = PATH_EMAIL_CLASSES + "/" + NAME_EMAIL_CONTACT_BT;


    // 邮箱菜单选项，收件箱
    public const string NAME_EMAIL_INBOX_BT = "InboxBtn";
    public const string PATH_EMAIL_INBOX_BT = PATH_EMAIL_CLASSES + "/" + NAME_EMAIL_INBOX_BT;

    // 邮箱菜单选项 ，战报
    public const string NAME_EMAIL_REPORT_BT = "ReportBtn";
    public const string PATH_EMAIL_REPORT_BT = PATH_EMAIL_CLASSES + "/" + NAME_EMAIL_REPORT_BT;

    // 邮箱内容面板容器
    public const string NAME_EMAIL_CENTER_PANEL = "CenterPanel";
    public const string PATH_EMAIL_CENTER_PANEL = PATH_EMAIL_PANEL + "/" + NAME_EMAIL_CENTER_PANEL;

    // 邮件收件箱列表结点
    public const string NAME_EMAILINBOX_LIST_NODE = "EmailInbox";
    public const string PATH_EMAILINBOX_LIST_NODE = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAILINBOX_LIST_NODE;

    // 邮件收件箱列表滚动相机
    public const string NAME_EMAILINBOX_LIST_CAMERA = "ScrollCamera";
    /// <summary>
    /// The inbox and report lists reuse the child names ScrollCamera and ScrollParent; their full
    /// paths differ only in the list node, so the PATH_ constants, not the bare names, tell them
    /// apart.
    /// </summary>
    public const string PATH_EMAILINBOX_LIST_CAMERA = PATH_EMAILINBOX_LIST_NODE + "/" + NAME_EMAILINBOX_LIST_CAMERA;

    // 邮件收件箱列表容器
    public const string NAME_EMAILINBOX_LIST_PARENT = "ScrollParent";
    public const string PATH_EMAILINBOX_LIST_PARENT = PATH_EMAILINBOX_LIST_NODE + "/" + NAME_EMAILINBOX_LIST_PARENT;

    // 邮件收件箱列表条目
    public const string NAME_EMAILINBOX_LIST_ITEM = "EmailItem";
    public const string PATH_EMAILINBOX_LIST_ITEM = PATH_EMAILINBOX_LIST_PARENT + "/" + NAME_EMAILINBOX_LIST_ITEM;

    // 邮件战报列表结点
    public const string NAME_EMAILREPORT_LIST_NODE = "EmailReport";
    public const string PATH_EMAILREPORT_LIST_NODE = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAILREPORT_LIST_NODE;

    // 邮件战报列表滚动相机
    public const string NAME_EMAILREPORT_LIST_CAMERA = "ScrollCamera";
    public const string PATH_EMAILREPORT_LIST_CAMERA = PATH_EMAILREPORT_LIST_NODE + "/" + NAME_EMAILREPORT_LIST_CAMERA;

    // 邮件战报列表容器
    public const string NAME_EMAILREPORT_LIST_PARENT = "ScrollParent";
    public const string PATH_EMAILREPORT_LIST_PARENT = PATH_EMAILREPORT_LIST_NODE + "/" + NAME_EMAILREPORT_LIST_PARENT;

    // 邮件战报列表拖动条
    public const string NAME_EMAILREPORT_LIST_SWITCH = "ScrollSwitch";
    /// <summary>
    /// Only the report list has a ScrollSwitch path; the inbox list defines none.
    /// </summary>
    public const string PATH_EMAILREPORT_LIST_SWITCH = PATH_EMAILREPORT_LIST_NODE + "/" + NAME_EMAILREPORT_LIST_SWITCH;

    // 邮件战报列表条目
    public const string NAME_EMAILREPORT_LIST_ITEM = "BattleReportItem";
    public const string PATH_EMAILREPORT_LIST_ITEM = PATH_EMAILREPORT_LIST_PARENT + "/" + NAME_EMAILREPORT_LIST_ITEM;

    public const string NAME_EMAILREPORT_LIST_ITEM_SOLIDER = "BattleReportSoliderIcon";
    /// <summary>
    /// Nested one level under the report item, giving
    /// ".../EmailReport/ScrollParent/BattleReportItem/BattleReportSoliderIcon".
    /// </summary>
    public const string PATH_EMAILREPORT_LIST_ITEM_SOLIDER = PATH_EMAILREPORT_LIST_ITEM + "/" + NAME_EMAILREPORT_LIST_ITEM_SOLIDER;


    // 邮件反馈面板
    public const string NAME_EMAIL_FEEDBACK = "Feedback";
    public const string PATH_EMAIL_FEEDBACK = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAIL_FEEDBACK;

    // 编辑邮件 内容
    public const string NAME_EMAIL_FEEDBACK_CONTENT = "Content";
    public const string PATH_EMAIL_FEEDBACK_CONTENT = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_CONTENT;

    // 选择发送对象 按钮位置
    public const string NAME_EMAIL_FEEDBACK_TYPE = "MailType";
    public const string PATH_EMAIL_FEEDBACK_TYPE = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_TYPE;

    // 发送按钮
    public const string NAME_EMAIL_FEEDBACK_BT = "Reply";
    public const string PATH_EMAIL_FEEDBACK_BT = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_BT;

    // 返回按钮
    public const string NAME_EMAIL_FEEDBACK_BACK_BT = "Back";
    /// <summary>
    /// This Back sits under Feedback, while PATH_EMAIL_READ_BACK_BT's Back sits under EmailRead;
    /// same name, different full paths, so each gets its own handler in clickEventTable.
    /// </summary>
    public const string PATH_EMAIL_FEEDBACK_BACK_BT = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_BACK_BT;

    // 当前时间
    public const string NAME_EMAIL_FEEDBACK_TIME = "NowTime";
    public const string PATH_EMAIL_FEEDBACK_TIME = PATH_EMAIL_FEEDBACK + "/" + NAME_EMAIL_FEEDBACK_TIME;

    // 邮件战报单体
    public const string NAME_EMAIL_REPORT_ITEM = "BattleReportItem";
    // 邮箱收件箱单体
    public const string NAME_EMAIL_ITEM = "EmailItem";

    // 邮箱回信面板
    public const string NAME_EMAIL_READ = "EmailRead";
    public const string PATH_EMAIL_READ = PATH_EMAIL_CENTER_PANEL + "/" + NAME_EMAIL_READ;

    // 邮箱输入邮件返回button
    public const string NAME_EMAIL_READ_BACK_BT = "Back";
    public const string PATH_EMAIL_READ_BACK_BT = PATH_EMAIL_READ + "/" + NAME_EMAIL_READ_BACK_BT;

    // 邮箱输入邮件，取出全部附件
    public const string NAME_EMAIL_READ_GET_BT = "GetBt";
    public const string PATH_EMAIL_READ_GET_BT = PATH_EMAIL_READ + "/" + NAME_EMAIL_READ_GET_BT;

    // 取出附件容器
    public const string NAME_EMAIL_READ_GRID = "GridList";
    public const string PATH_EMAIL_READ_GRID = PATH_EMAIL_READ + "/" + NAME_EMAIL_READ_GRID;

    // 取出附件容器--滚动主体
    public const string NAME_EMAIL_READ_GRID_SCROLL = "ScrollParent";
    /// <summary>
    /// The attachment grid repeats the ScrollParent/ScrollCamera pattern of the two lists, one
    /// level deeper under EmailRead/GridList.
    /// </summary>
    public const string PATH_EMAIL_READ_GRID_SCROLL = PATH_EMAIL_READ_GRID + "/" + NAME_EMAIL_READ_GRID_SCROLL;

    // 取出附件容器--滚动照相机
    public const string NAME_EMAIL_READ_GRID_SCROLLCAMERA = "ScrollCamera";
    public const string PATH_EMAIL_READ_GRID_SCROLLCAMERA = PATH_EMAIL_READ_GRID + "/" + NAME_EMAIL_READ_GRID_SCROLLCAMERA;

    // 附件item 预制
    public const string NAME_EMAIL_ACCESSORY_ITEM = "EmailAccessory";
    /// <summary>
    /// Resolves to ".../CenterPanel/EmailRead/GridList/ScrollParent/EmailAccessory".
    /// </summary>
    public const string PATH_EMAIL_ACCESSORY_ITEM = PATH_EMAIL_READ_GRID_SCROLL + "/" + NAME_EMAIL_ACCESSORY_ITEM;





    /// <summary>
    /// Keys are the full button paths above and values are static handlers; list items and
    /// attachments are not bound here. Hashtable.Add runs for each initializer entry, so a repeated
    /// path would throw during static initialization.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
    {
         {PATH_EMAIL_CLOSE_BT, new UIStaticEvent.EventHandler(Email.OnCloseBtOnClick)},
         {PATH_EMAIL_CONTACT_BT, new UIStaticEvent.EventHandler(Email.OnClickContactBt)},
         {PATH_EMAIL_INBOX_BT, new UIStaticEvent.EventHandler(Email.OnClickInboxBt)},
         {PATH_EMAIL_REPORT_BT, new UIStaticEvent.EventHandler(Email.OnClickReportBt)},
         {PATH_EMAIL_FEEDBACK_BT, new UIStaticEvent.EventHandler(EmailFeedback.OnReply)},
         {PATH_EMAIL_FEEDBACK_BACK_BT, new UIStaticEvent.EventHandler(EmailFeedback.OnBack)},
         {PATH_EMAIL_READ_BACK_BT, new UIStaticEvent.EventHandler(EmailRead.OnBackClick)},
         {PATH_EMAIL_READ_GET_BT, new UIStaticEvent.EventHandler(EmailRead.OnGetAllAccessoryClick)},
    };
}
