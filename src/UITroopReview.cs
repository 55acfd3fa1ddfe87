/*
 * Holds the names and hierarchy paths for the troop review panel, its buttons and its scroll list.
 * It also builds a table that routes each button's path to its TroopReview click handler. The
 * scroll camera and scroll parent paths match the ones TroopReview uses when it builds and scrolls
 * its rows.
 */
using System.Collections;

public class UITroopReview
{
	public const string NAME_TROOP_REVIEW_PANEL = "TroopReviewPanel";
	public const string PATH_TROOP_REVIEW_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel";
	// 按钮名字和对应路径
	public const string NAME_REVIEW_CLOSE_BTN = "CloseBtn";
	public const string PATH_REVIEW_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CloseBtn";
	public const string NAME_REVIEW_FIGHT_TROOP_BTN = "FightTroopBtn";
	public const string PATH_REVIEW_FIGHT_TROOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightTroopBtn";
	public const string NAME_REVIEW_DEFEND_TROOP_BTN = "DefendTroopBtn";
	public const string PATH_REVIEW_DEFEND_TROOP_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/DefendTroopBtn";
	public const string NAME_REVIEW_RESEARCH_BTN = "ResearchBtn";
	public const string PATH_REVIEW_RESEARCH_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/ResearchBtn";
	public const string NAME_REVIEW_CREATE_BTN = "CreateBtn";
	public const string PATH_REVIEW_CREATE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/CreateBtn";
	public const string NAME_REVIEW_EXERCISE_BTN = "FightExerciseBtn";
	public const string PATH_REVIEW_EXERCISE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/FightExerciseBtn";

	public const string NAME_REVIEW_SOLDIER_LIST = "SoldierList";
	public const string PATH_REVIEW_SOLDIER_LIST = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList";
	public const string PATH_REVIEW_SCROLL_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollCamera";
	public const string PATH_REVIEW_SCROLL_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/TroopReviewPanel/SoldierList/ScrollParent";

	/// <summary>
	/// Registers six buttons: close, both tabs, research, create and exercise. Each TroopReview
	/// handler ignores the UIEventSender it receives. Hashtable.Add throws on a duplicate key, so
	/// no two buttons may share a path.
	/// </summary>
	static UITroopReview()
	{
		Hashtable table = new Hashtable ();
		table.Add(PATH_REVIEW_CLOSE_BTN , new UIStaticEvent.EventHandler (TroopReview.OnCloseBtnClicked));
        table.Add(PATH_REVIEW_FIGHT_TROOP_BTN , new UIStaticEvent.EventHandler (TroopReview.OnFightTroopBtnClicked));
        table.Add(PATH_REVIEW_DEFEND_TROOP_BTN, new UIStaticEvent.EventHandler(TroopReview.OnDefendTroopBtnClicked));
        table.Add(PATH_REVIEW_RESEARCH_BTN, new UIStaticEvent.EventHandler(TroopReview.OnResearchBtnClicked));
        table.Add(PATH_REVIEW_CREATE_BTN, new UIStaticEvent.EventHandler(TroopReview.OnCreateBtnClicked));
        table.Add(PATH_REVIEW_EXERCISE_BTN, new UIStaticEvent.EventHandler(TroopReview.OnFightExerciseBtnClicked));
		clickEventTable = table;
	}

	/// <summary>
	/// Keys are full hierarchy paths. Panel parts without a handler, such as the soldier list, have
	/// no entry.
	/// </summary>
	public static Hashtable clickEventTable;
}
