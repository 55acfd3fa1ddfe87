/*
 * Maps the scene paths of the four army menu buttons to their ArmyMenu click handlers in one
 * Hashtable. The static constructor builds it once, before the class is first used. Each PATH
 * constant is the menu path joined with the matching NAME constant, so renaming a button means
 * updating both.
 */
using System.Collections;

public class UIArmyMenu
{
    public const string NAME_ARMY_MENU = "ArmyMenu";
    public const string PATH_ARMY_MENU = "/UIRoot/Camera/Stretch/StretchPanel/ArmyMenu";
    public const string ARMY_MENU_PREFAB = "UI/Panels/ArmyMenu";
    public const string NAME_WAIT_COMMAND = "Btn1/Btn_1_WaitCmd";
    public const string PATH_WAIT_COMMAND = "/UIRoot/Camera/Stretch/StretchPanel/ArmyMenu/Btn1/Btn_1_WaitCmd";
    public const string NAME_DEFENSE = "Btn2/Btn_2_Defense";
    public const string PATH_DEFENSE = "/UIRoot/Camera/Stretch/StretchPanel/ArmyMenu/Btn2/Btn_2_Defense";
    public const string NAME_ATTACK = "Btn3/Btn_3_Attack";
    public const string PATH_ATTACK = "/UIRoot/Camera/Stretch/StretchPanel/ArmyMenu/Btn3/Btn_3_Attack";
    public const string NAME_CANCEL = "Btn4/Btn_4_Cancel";
    public const string PATH_CANCEL = "/UIRoot/Camera/Stretch/StretchPanel/ArmyMenu/Btn4/Btn_4_Cancel";
    
    #region NODE_CODE

    /// <summary>
    /// Keys are full button paths and values are UIStaticEvent.EventHandler delegates.
    /// Hashtable.Add throws on a duplicate key, so every path must stay distinct.
    /// </summary>
    public static Hashtable clickEventTable;
    static UIArmyMenu()
    {
        Hashtable lBtnTable = new Hashtable();

        lBtnTable.Add(PATH_WAIT_COMMAND, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnWaitCommand));
		lBtnTable.Add(PATH_DEFENSE, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnDefense));
		lBtnTable.Add(PATH_ATTACK, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnAttack));
		lBtnTable.Add(PATH_CANCEL, new UIStaticEvent.EventHandler(ArmyMenu.OnBtnCancel));

        clickEventTable = lBtnTable;
    }

    #endregion
}
