using System.Collections;

/// <summary>
/// Paths of the VIP panel's static buttons; the charge, gift and page buttons are registered by
/// VipCtrl when it builds them.
/// </summary>
public class UIVip
{
    public const string NAME_VIP_PANEL = "VipPanel";
    public const string PATH_VIP_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/VipPanel";

    // 关闭按钮
    public const string NAME_VIP_CLOSE_BTN = "CloseBtn";
    public const string PATH_VIP_CLOSE_BTN = PATH_VIP_PANEL + "/" + NAME_VIP_CLOSE_BTN;

    // 礼包详情关闭按钮
    public const string NAME_VIP_GIFT_DETAIL = "GiftDetail";
    public const string PATH_VIP_GIFT_DETAIL = PATH_VIP_PANEL + "/" + NAME_VIP_GIFT_DETAIL;
    public const string NAME_VIP_GIFT_DETAIL_CLOSE_BTN = "CloseBtn";
    public const string PATH_VIP_GIFT_DETAIL_CLOSE_BTN = PATH_VIP_GIFT_DETAIL + "/" + NAME_VIP_GIFT_DETAIL_CLOSE_BTN;

    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_VIP_CLOSE_BTN, new UIStaticEvent.EventHandler(VipCtrl.OnCloseBtnClicked)},
        {PATH_VIP_GIFT_DETAIL_CLOSE_BTN, new UIStaticEvent.EventHandler(VipCtrl.OnGiftDetailCloseBtnClicked)},
    };
}
