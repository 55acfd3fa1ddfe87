/// <summary>
/// Holds string constants for the fund panel: child names, full scene paths under the stretch
/// panel, and the two prefab resource paths. The panel and item prefab paths, the panel path, the
/// close-button path and the scroll-parent path match literals written out in StarcraftFundCtrl. A
/// renamed node or prefab must therefore be changed in both places.
/// </summary>
public class UiStarCraftFund
{
	public const string NAME_STARCRAFTFUND_PANEL = "StarcraftFundPanel";

	public const string PATH_STARCRAFTFUND_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel";

	public const string NAME_STARCRAFTFUNDPANEL_CLOSE_BTN = "CloseBtn";

	public const string PATH_STARCRAFTFUNDPANEL_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/CloseBtn";

	public const string NAME_STARCRAFTFUNDPANEL_LABEL = "Labels";

	public const string PATH_STARCRAFTFUNDPANEL_LABEL_DESC = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/Labels/Desc";

	public const string NAME_STARCRAFT_PURCHASE_BTN = "PurchaseFund";

	public const string PATH_STARCRAFT_PURCHASE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/Buttons/PurchaseFund";

	public const string NAME_STARCRAFT_CHARGE_BTN = "Charge";

	public const string PATH_STARCRAFT_CHARGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/Buttons/Charge";

	public const string NAME_STARCRAFT_CONTENT_LIST = "ContentLists";

	public const string PATH_STARCRAFT_CONTENT_LIST = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/ContentLists";

	public const string NAME_STARCRAFT_SCROLL_PARENT = "ScrollParent";

	public const string PATH_STARCRAFT_SCROLL_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/ContentLists/ScrollParent";

	public const string STARCRAFT_FUND_PANEL_PREFABE_PATH = "UI/StarCraftFund/StarcraftFundPanel";

	public const string STARCRAFT_FUND_ITEM_PREFABE_PATH = "UI/StarCraftFund/StarcraftFundItem";
}
