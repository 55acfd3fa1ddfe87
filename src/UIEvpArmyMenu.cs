/*
 * Holds the names and full scene paths of the event army menu and its four buttons, plus a table
 * mapping each button path to its static handler on EvpArmyMenu. Each PATH_ constant is
 * PATH_ARMY_MENU, a slash and the matching NAME_ constant, so a rename in the prefab must update
 * both.
 */
using System.Collections;

public class UIEvpArmyMenu
{
	public const string NAME_ARMY_MENU = "EvpArmyMenu";
	public const string PATH_ARMY_MENU = "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu";
	public const string ARMY_MENU_PREFAB = "UI/Panels/ArmyMenu";
	public const string NAME_WAIT_COMMAND = "Btn1/Btn_1_WaitCmd";
	public const string PATH_WAIT_COMMAND = "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn1/Btn_1_WaitCmd";
	public const string NAME_DEFENSE = "Btn2/Btn_2_Defense";
	public const string PATH_DEFENSE = "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn2/Btn_2_Defense";
	public const string NAME_ATTACK = "Btn3/Btn_3_Attack";
	public const string PATH_ATTACK = "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn3/Btn_3_Attack";
	public const string NAME_CANCEL = "Btn4/Btn_4_Cancel";
	public const string PATH_CANCEL = "/UIRoot/Camera/Stretch/StretchPanel/EvpArmyMenu/Btn4/Btn_4_Cancel";

	/// <summary>
	/// Keyed by the full PATH_ constants rather than the short names. The table is a static field
	/// built once when the class is initialised.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable()
	{
		{PATH_WAIT_COMMAND, new UIStaticEvent.EventHandler(EvpArmyMenu.OnBtnWaitCommand)},
		{PATH_DEFENSE, new UIStaticEvent.EventHandler(EvpArmyMenu.OnBtnDefense)},
		{PATH_ATTACK, new UIStaticEvent.EventHandler(EvpArmyMenu.OnBtnAttack)},
		{PATH_CANCEL, new UIStaticEvent.EventHandler(EvpArmyMenu.OnBtnCancel)},
	};

}
