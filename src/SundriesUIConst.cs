/*
 * Holds the scene paths of the sundries menu and its two buttons, built by joining names under the
 * stretch panel path. It also holds a table mapping the full remove and cancel button paths to
 * their SundriesUI click handlers.
 */
using System.Collections;
using System;

public class SundriesUIConst
{
    /// <summary>
    /// The remove and cancel buttons are bound here.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
	{
        { PATH_SUNDRIES_BTN_REMOVE, new UIStaticEvent.EventHandler(SundriesUI.OnRemoveBtnClick) },
        { PATH_SUNDRIES_BTN_CANCEL, new UIStaticEvent.EventHandler(SundriesUI.OnCancelBtnClick) },
	};

    public const string PATH_PREFAB_SUNDRIES_MENU = "UI/Panels/SundriesMenu";

    public const string NAME_SUNDRIES_MENU = "SundriesMenu";
    /// <summary>
    /// Expands to /UIRoot/Camera/Stretch/StretchPanel/SundriesMenu, the same parent and name that
    /// SundriesUI.Init uses when it creates the menu.
    /// </summary>
    public const string PATH_SUNDRIES_MENU = "/UIRoot/Camera/Stretch/StretchPanel" + "/" + NAME_SUNDRIES_MENU;

    public const string NAME_SUNDRIES_CANCEL = "Btn_Cancel";
    public const string PATH_SUNDRIES_CANCEL = PATH_SUNDRIES_MENU + "/" + NAME_SUNDRIES_CANCEL;
    public const string NAME_SUNDRIES_BTN_CANCEL = "Btn_4_Cancel";
    public const string PATH_SUNDRIES_BTN_CANCEL = PATH_SUNDRIES_CANCEL + "/" + NAME_SUNDRIES_BTN_CANCEL;

    public const string NAME_SUNDRIES_REMOVE = "Btn_Remove";
    public const string PATH_SUNDRIES_REMOVE = PATH_SUNDRIES_MENU + "/" + NAME_SUNDRIES_REMOVE;
    public const string NAME_SUNDRIES_BTN_REMOVE = "Btn_3_Remove";
    public const string PATH_SUNDRIES_BTN_REMOVE = PATH_SUNDRIES_REMOVE + "/" + NAME_SUNDRIES_BTN_REMOVE;
}
