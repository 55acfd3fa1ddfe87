/*
 * Holds the names and scene paths of the main info panel's widgets, plus a table that maps
 * clickable paths to MainInfo's static click handlers. Each PATH constant is a full hierarchy path
 * under the InfoPanel node, and its NAME partner is usually the path's last segment. The table is
 * keyed by these full paths, so a handler is found only by an exact string match on a widget's
 * full path.
 */
using System.Collections;

/// <summary>
/// Static data only; nothing here checks the scene, so the paths must match the real hierarchy for
/// any code that looks them up.
/// </summary>
public class UIMainInfo
{
    /// <summary>
    /// InfoPanel is the root of every path below, so moving it in the hierarchy means changing each
    /// PATH constant; as const values, they are copied into each use at compile time.
    /// </summary>
    public const string NAME_MAIN_INFO_PANEL = "InfoPanel";
    public const string PATH_MAIN_INFO_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel";

    /// <summary>
    /// The text chat button and the chat icon button are both bound to OnChatBtnClicked in the
    /// table.
    /// </summary>
    public const string NAME_MAIN_CHAT_BTN = "ChatBtn";
    public const string PATH_MAIN_CHAT_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn";

    public const string NAME_MAIN_CHAT_ICON_BTN = "ChatIconBtn";
    public const string PATH_MAIN_CHAT_ICON_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatIconBtn";

    public const string NAME_MAIN_CREATE_BTN = "CreateBtn";
    public const string PATH_MAIN_CREATE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn";

    /// <summary>
    /// NewCount is a child of CreateBtn, so its path extends the create button's path.
    /// </summary>
    public const string NAME_MAIN_CREATE_BTN_COUNT = "NewCount";
    public const string PATH_MAIN_CREATE_BTN_COUNT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn/NewCount";

    public const string NAME_MAIN_STARSYS_BTN = "StarSysBtn";
    public const string PATH_MAIN_STARSYS_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/StarSysBtn";

    public const string NAME_MAIN_HIDE_PART = "HidePart";
    public const string PATH_MAIN_HIDE_PART = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HidePart";

    /// <summary>
    /// Has no NAME partner; it points at a Mission node under a MainSceneAccesories node, the same
    /// child name that MainSceneAccesories looks up in InitUiElements.
    /// </summary>
    public const string PATH_MISSION_HINT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainSceneAccesories/Mission";

    public const string NAME_MAIN_HORIZONTAL = "Horizontal";
    public const string PATH_MAIN_HORIZONTAL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal";

    /// <summary>
    /// The Horizontal row's buttons are named by position, Btn1 to Btn8, so only the constant names
    /// and the handlers bound in the table pair each position with a role: Btn1 with
    /// OnSettingBtnClicked, Btn8 with OnShopBtnClicked, and so on.
    /// </summary>
    public const string NAME_MAIN_SHOP_BTN = "Btn8";
    public const string PATH_MAIN_SHOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn8";

    public const string NAME_MAIN_RENWU_BTN = "Btn7";
    public const string PATH_MAIN_RENWU_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7";

    public const string NAME_MAIN_RANK_BTN = "Btn6";
    public const string PATH_MAIN_RANK_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn6";

    public const string NAME_MAIN_STRENGTH_GUIDE_BTN = "Btn5";
    public const string PATH_MAIN_STRENGTH_GUIDE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn5";

    public const string NAME_MAIN_REVIEW_BTN = "Btn4";
    public const string PATH_MAIN_REVIEW_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn4";

    public const string NAME_MAIN_MAIL_BTN = "Btn3";
    public const string PATH_MAIN_MAIL_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn3";

    public const string NAME_MAIN_NEWS_BTN = "Btn2";
    public const string PATH_MAIN_NEWS_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn2";

    public const string NAME_MAIN_SETTING_BTN = "Btn1";
    public const string PATH_MAIN_SETTING_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn1";

    public const string NAME_MAIN_CTRL_BTN = "MainCtrlBtn";
    public const string PATH_MAIN_CTRL_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn";

    /// <summary>
    /// Sits under Btn7, the button that the table binds to OnRenwuBtnClicked.
    /// </summary>
    public const string NAME_NEW_MISSION_AMOUNT = "NewMissionAmount";
    public const string PATH_NEW_MISSION_AMOUNT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7/NewMissionAmount";

    public const string NAME_MAIN_USER_INFO = "UserInfo";
    public const string PATH_MAIN_USER_INFO = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo";

    public const string NAME_MAIN_EXP_INFO = "ExpInfo";
    public const string PATH_MAIN_EXP_INFO = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/ExpInfo";

    /// <summary>
    /// The product list under UserInfo is also clickable; the table binds this path to
    /// OnFarmerBtnClicked.
    /// </summary>
    public const string NAME_MAIN_FARMER_INFO = "pruductlist";
    public const string PATH_MAIN_FARMER_INFO = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/pruductlist";

    public const string NAME_MAIN_USER_RES = "UserRes";
    public const string PATH_MAIN_USER_RES = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes";

    public const string NAME_MAIN_USER_RES_DARKMATTER = "DarkMatter";
    public const string PATH_MAIN_USER_RES_DARKMATTER = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/DarkMatter";

    /// <summary>
    /// DarkMatter, Gas and Mineral each have a child named TipBg, so the three NAME constants are
    /// equal and only the PATH constants tell them apart.
    /// </summary>
    public const string NAME_MAIN_USER_RES_DARKMATTER_TIPBG = "TipBg";
    public const string PATH_MAIN_USER_RES_DARKMATTER_TIPBG = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/DarkMatter/TipBg";

    public const string NAME_MAIN_USER_RES_GAS = "Gas";
    public const string PATH_MAIN_USER_RES_GAS = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Gas";

    public const string NAME_MAIN_USER_RES_GAS_TIPBG = "TipBg";
    public const string PATH_MAIN_USER_RES_GAS_TIPBG = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Gas/TipBg";

    public const string NAME_MAIN_USER_RES_MINERAL = "Mineral";
    public const string PATH_MAIN_USER_RES_MINERAL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Mineral";

    public const string NAME_MAIN_USER_RES_MINERAL_TIPBG = "TipBg";
    public const string PATH_MAIN_USER_RES_MINERAL_TIPBG = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserRes/Mineral/TipBg";

    public const string NAME_MAIN_VERTICAL = "Vertical";
    public const string PATH_MAIN_VERTICAL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical";

    public const string NAME_MAIN_FIGHT_SQUARE_BTN = "FightSquareBtn";
    public const string PATH_MAIN_FIGHT_SQUARE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/FightSquareBtn";

    public const string NAME_MAIN_PLAYER_INFO_BTN = "PlayerInfoBtn";
    public const string PATH_MAIN_PLAYER_INFO_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/PlayerInfoBtn";

    public const string NAME_MAIN_USER_INFO_BG1 = "Bg1";
    public const string PATH_MAIN_USER_INFO_BG1 = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/Bg1";

    /// <summary>
    /// Unlike the others, these three NAME constants are multi-segment paths relative to InfoPanel,
    /// not single child names.
    /// </summary>
    public const string NAME_MAIN_LABA_CAMERA = "Laba/LabaScrollParent/ScrollCamera";
    public const string PATH_MAIN_LABA_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/ScrollCamera";

    public const string NAME_MAIN_LABA_CONTENT = "Laba/LabaScrollParent/Content";
    public const string PATH_MAIN_LABA_CONTENT = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/Content";

    public const string NAME_MAIN_LABA_LABEL = "Laba/LabaScrollParent/Content/Label";
    public const string PATH_MAIN_LABA_LABEL = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Laba/LabaScrollParent/Content/Label";

    public const string NAME_MAIN_RANK = "Rank";
    public const string PATH_MAIN_RANK = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/UserInfo/Rank";

    public const string NAME_MAIN_CHARGE_BTN = "ChargeBtn";
    public const string PATH_MAIN_CHARGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChargeBtn";

    /// <summary>
    /// This ShopBtn path and the Horizontal Btn8 path share the OnShopBtnClicked handler.
    /// </summary>
    public const string NAME_MAIN_CSHOP_BTN = "ShopBtn";
    public const string PATH_MAIN_CSHOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ShopBtn";

    public const string NAME_MAIN_EVP_BTN = "EvpBtn";
    public const string PATH_MAIN_EVP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/EvpBtn";

    public const string NAME_MAIN_HUODONG_BTN = "HuodongBtn";
    public const string PATH_MAIN_HUODONG_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn";

    /// <summary>
    /// MainSceneAccesories also calls this button's handler, MainInfo.OnFightBtnClicked, directly
    /// with a null argument when a FinishNFuben mission is clicked.
    /// </summary>
    public const string NAME_MAIN_FIGHT_BTN = "FightBtn";
    public const string PATH_MAIN_FIGHT_BTN = "/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/FightBtn";
    
    /// <summary>
    /// Built once when the class is first used. The collection initializer calls Hashtable.Add, so
    /// listing the same path twice throws during type initialization. A path left out, such as
    /// HidePart, Horizontal, UserRes or the resource entries, gets no handler from this table.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
            {
                {PATH_MAIN_RENWU_BTN , new UIStaticEvent.EventHandler (MainInfo.OnRenwuBtnClicked)},
                {PATH_MAIN_CHAT_BTN , new UIStaticEvent.EventHandler (MainInfo.OnChatBtnClicked)},
                {PATH_MAIN_CHAT_ICON_BTN , new UIStaticEvent.EventHandler (MainInfo.OnChatBtnClicked)},
                {PATH_MAIN_FIGHT_BTN , new UIStaticEvent.EventHandler (MainInfo.OnFightBtnClicked)},
                {PATH_MAIN_CREATE_BTN , new UIStaticEvent.EventHandler (MainInfo.OnCreateBtnClicked)},
                {PATH_MAIN_HUODONG_BTN , new UIStaticEvent.EventHandler (MainInfo.OnHuodongBtnClicked)},
                {PATH_MAIN_CTRL_BTN , new UIStaticEvent.EventHandler (MainInfo.OnMainCtrlBtnClicked)},
                {PATH_MAIN_FIGHT_SQUARE_BTN , new UIStaticEvent.EventHandler (MainInfo.OnFightSquareBtnClicked)},
                {PATH_MAIN_MAIL_BTN , new UIStaticEvent.EventHandler (MainInfo.OnMailBtnClicked)},
                {PATH_MAIN_SETTING_BTN , new UIStaticEvent.EventHandler (MainInfo.OnSettingBtnClicked)},
                {PATH_MAIN_RANK_BTN , new UIStaticEvent.EventHandler (MainInfo.OnRankBtnClicked)},
                {PATH_MAIN_SHOP_BTN , new UIStaticEvent.EventHandler (MainInfo.OnShopBtnClicked)},
                {PATH_MAIN_CSHOP_BTN , new UIStaticEvent.EventHandler (MainInfo.OnShopBtnClicked)},
                {PATH_MAIN_PLAYER_INFO_BTN , new UIStaticEvent.EventHandler (MainInfo.OnPlayerInfoBtnClicked)},
                {PATH_MAIN_STARSYS_BTN , new UIStaticEvent.EventHandler (MainInfo.OnStarSystemClicked)},
                {PATH_MAIN_REVIEW_BTN , new UIStaticEvent.EventHandler (MainInfo.OnReviewClicked)},
                {PATH_MAIN_NEWS_BTN , new UIStaticEvent.EventHandler (MainInfo.OnNewsBtnClicked)},
                {PATH_MAIN_CHARGE_BTN , new UIStaticEvent.EventHandler (MainInfo.OnChargeClicked)},
                {PATH_MAIN_EVP_BTN , new UIStaticEvent.EventHandler (MainInfo.OnEvpClicked)},
                {PATH_MAIN_STRENGTH_GUIDE_BTN , new UIStaticEvent.EventHandler (MainInfo.OnStrengthGuideClicked)},
                {PATH_MAIN_FARMER_INFO , new UIStaticEvent.EventHandler (MainInfo.OnFarmerBtnClicked)}
            };
}
