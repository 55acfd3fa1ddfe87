using System.Collections;

/// <summary>
/// Paths of the chat panel's buttons. Each PATH is the full scene path of a node of the Chat view
/// and the key its click handler is found by; the sub-menu buttons under "more" are wired by Chat
/// itself through UIEventListener.
/// </summary>
public class UIChat
{
    public const string NAME_CHAT_PANEL = "Chat";
    public const string PATH_CHAT_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/Chat";

    public const string PATH_CHAT_MIDDLE = PATH_CHAT_PANEL + "/Middle";

    // 关闭按钮
    public const string NAME_CHAT_CLOSE_BTN = "CloseBtn";
    public const string PATH_CHAT_CLOSE_BTN = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_CLOSE_BTN;

    // 频道按钮
    public const string PATH_CHAT_CLASSES = PATH_CHAT_MIDDLE + "/ClassesBtns";
    public const string NAME_CHAT_WORLD_BTN = "WorldBtn";
    public const string PATH_CHAT_WORLD_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_WORLD_BTN;
    public const string NAME_CHAT_LIANMENG_BTN = "LianmengBtn";
    public const string PATH_CHAT_LIANMENG_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_LIANMENG_BTN;
    public const string NAME_CHAT_LABA_BTN = "LabaBtn";
    public const string PATH_CHAT_LABA_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_LABA_BTN;
    public const string NAME_CHAT_SYSTEM_BTN = "SystemBtn";
    public const string PATH_CHAT_SYSTEM_BTN = PATH_CHAT_CLASSES + "/" + NAME_CHAT_SYSTEM_BTN;

    // 输入框, 更多菜单, 发送
    public const string NAME_CHAT_INPUT = "inputkuang";
    public const string PATH_CHAT_INPUT = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_INPUT;
    public const string NAME_CHAT_INPUT_MORE = "more";
    public const string PATH_CHAT_INPUT_MORE = PATH_CHAT_INPUT + "/" + NAME_CHAT_INPUT_MORE;
    public const string NAME_CHAT_SUBMIT_BTN = "SubmitBtn";
    public const string PATH_CHAT_SUBMIT_BTN = PATH_CHAT_MIDDLE + "/" + NAME_CHAT_SUBMIT_BTN;

    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_CHAT_CLOSE_BTN, new UIStaticEvent.EventHandler(Chat.OnCloseBtnClicked)},
        {PATH_CHAT_WORLD_BTN, new UIStaticEvent.EventHandler(Chat.OnWorldBtnClicked)},
        {PATH_CHAT_LIANMENG_BTN, new UIStaticEvent.EventHandler(Chat.OnLianmengBtnClicked)},
        {PATH_CHAT_LABA_BTN, new UIStaticEvent.EventHandler(Chat.OnLabaBtnClicked)},
        {PATH_CHAT_SYSTEM_BTN, new UIStaticEvent.EventHandler(Chat.OnSystemBtnClicked)},
        {PATH_CHAT_INPUT, new UIStaticEvent.EventHandler(Chat.OnInputClick)},
        {PATH_CHAT_INPUT_MORE, new UIStaticEvent.EventHandler(Chat.OnInputMore)},
        {PATH_CHAT_SUBMIT_BTN, new UIStaticEvent.EventHandler(Chat.OnSubmitBtnClicked)},
    };
}
