/*
 * Holds the child names and full scene paths of the first-charge panel, and maps two of its
 * buttons to FirstCharge handlers. Paths are built by concatenation, so FunctionBtn, ChargeBtn and
 * PrizeList resolve under Charge. Renaming a part changes every path built on it.
 */
using System;
using System.Collections;

public class UIFirstCharge
{
    public const string NAME_FIRST_CHARGE_PANEL = "FirstChargePanel";
    public const string PATH_FIRST_CHARGE_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/FirstChargePanel";

    public const string NAME_FIRST_CHARGE_CLOSE_BTN = "CloseBtn";
    public const string PATH_FIRST_CHARGE_CLOSE_BTN = PATH_FIRST_CHARGE_PANEL + "/" + NAME_FIRST_CHARGE_CLOSE_BTN;

    public const string NAME_FIRST_CHARGE_FEEDBACK_PART = "FeedBack";
    public const string PATH_FIRST_CHARGE_FEEDBACK_PART = PATH_FIRST_CHARGE_PANEL + "/" + NAME_FIRST_CHARGE_FEEDBACK_PART;

    public const string NAME_FIRST_CHARGE_CHARGE_PART = "Charge"; 
    public const string PATH_FIRST_CHARGE_CHARGE_PART = PATH_FIRST_CHARGE_PANEL + "/" + NAME_FIRST_CHARGE_CHARGE_PART;

    public const string NAME_FIRST_CHARGE_FUNCS_BTN = "FunctionBtn"; 
    public const string PATH_FIRST_CHARGE_FUNCS_BTN = PATH_FIRST_CHARGE_CHARGE_PART + "/" + NAME_FIRST_CHARGE_FUNCS_BTN;

    public const string NAME_FIRST_CHARGE_CHARGE_BTN = "ChargeBtn";
    public const string PATH_FIRST_CHARGE_CHARGE_BTN = PATH_FIRST_CHARGE_CHARGE_PART + "/" + NAME_FIRST_CHARGE_CHARGE_BTN;

    public const string NAME_FIRST_CHARGE_PRIZE_ROOT = "PrizeList";
    public const string PATH_FIRST_CHARGE_PRIZE_ROOT = PATH_FIRST_CHARGE_CHARGE_PART + "/" + NAME_FIRST_CHARGE_PRIZE_ROOT;

    /// <summary>
    /// Keys are full scene paths, so they match only while the panel sits at
    /// PATH_FIRST_CHARGE_PANEL. The feedback FunctionBtn is registered at runtime instead.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        {PATH_FIRST_CHARGE_CLOSE_BTN,new UIStaticEvent.EventHandler(FirstCharge.OnCloseBtnClicked) },
        {PATH_FIRST_CHARGE_CHARGE_BTN,new UIStaticEvent.EventHandler(FirstCharge.OnChargeBtnClicked) }
    };
}
