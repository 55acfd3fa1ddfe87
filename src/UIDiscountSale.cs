/*
 * Holds name and absolute path constants for the discount-sale panel and its parts, all rooted at
 * the DiscountSalePanel that DiscountSale instantiates under StretchPanel. The static constructor
 * fills clickEventTable, mapping the close, pick and buy button paths to DiscountSale's static
 * handlers. The draw button is not in the table; DiscountSale registers it directly through
 * UIEventManager.
 */
using System.Collections;
using UnityEngine;

public class UIDiscountSale : MonoBehaviour {
	////////////////////////////////////////
    //命名常量
    ///////////////////////////////////////
    //折扣购买面板
    public const string NAME_DISCOUNT_SALE_PANEL = "DiscountSalePanel";
    public const string PATH_DISCOUNT_SALE_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel";

    //绝对路径
    public const string NAME_DISCOUNT_CLOSE_BTN = "CloseBtn";
    public const string PATH_DISCOUNT_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/CloseBtn";
    
    public const string NAME_DISCOUNT_BUY_PART = "BuyGoods";
    public const string PATH_DISCOUNT_BUY_PART = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/BuyGoods";

    public const string NAME_DISCOUNT_BUY_BTN = "BuyBtn";
    public const string PATH_DISCOUNT_BUY_BTN = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/BuyGoods/BuyBtn";

    public const string NAME_DISCOUNT_DRAW_PART = "DrawDiscount";
    public const string PATH_DISCOUNT_DRAW_PART = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/DrawDiscount";

    public const string NAME_DISCOUNT_DRAW_BTN = "DrawBtn";
    public const string PATH_DISCOUNT_DRAW_BTN = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/DrawDiscount/DrawBtn";

    public const string NAME_DISCOUNT_BOTTOM_PART = "Bottom";
    public const string PATH_DISCOUNT_BOTTOM_PART = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/Bottom";

    public const string NAME_DISCOUNT_PICK_BTN = "PickBtn";
    public const string PATH_DISCOUNT_PICK_BTN = "/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/Bottom/PickBtn";

    /// <summary>
    /// Keys are absolute button paths and values are UIStaticEvent.EventHandler delegates.
    /// Hashtable.Add throws on a duplicate key, so every path added must be distinct.
    /// </summary>
    public static Hashtable clickEventTable;
	
	/// <summary>
	/// Runs once, before clickEventTable is first read. Reading the const fields does not trigger
	/// it, because their values are compiled in.
	/// </summary>
	static UIDiscountSale(){
        Hashtable  table = new Hashtable();
        table.Add(PATH_DISCOUNT_CLOSE_BTN, new UIStaticEvent.EventHandler(DiscountSale.OnCloseBtnClicked));
        table.Add(PATH_DISCOUNT_PICK_BTN, new UIStaticEvent.EventHandler(DiscountSale.OnPickBtnClicked));
        table.Add(PATH_DISCOUNT_BUY_BTN, new UIStaticEvent.EventHandler(DiscountSale.OnBuyBtnClicked));
        clickEventTable = table;
    }
}
