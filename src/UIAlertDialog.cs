/*
 * Holds the names and full hierarchy paths of the alert dialog's parts. It also builds a table
 * that maps the two button paths to the AlertDialog click handlers.
 */
using System.Collections;
public class UIAlertDialog
{
	public const string PATH_ALERT_STRETCH_PANEL = "/TopUIRoot/Camera/Stretch/StretchPanel";
	public const string PATH_ALERT_ROOT = "/TopUIRoot";
	public const string NAME_ALERTDIALOG_PANEL = "AlertDialog";
	public const string PATH_ALERTDIALOG_PANEL = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog";
	
	public const string NAME_ALERTDIALOG_MAIN = "Main";
	public const string PATH_ALERTDIALOG_MAIN = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main";
	public const string NAME_ALERTDIALOG_CONTENT = "Content";
	public const string PATH_ALERTDIALOG_CONTENT = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content";
	public const string NAME_ALERT_SPRITE = "Sprite";
	public const string PATH_ALERT_SPRITE = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Sprite";

	public const string NAME_ALERT_CANCEL_BUTTON = "BtCancel";
	public const string PATH_ALERT_CANCEL_BUTTON = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel";
	public const string NAME_ALERT_SURE_BUTTON = "BtSure";
	public const string PATH_ALERT_SURE_BUTTON = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure";
	public const string NAME_CANCEL_LABEL = "Label";
	public const string PATH_CANCEL_LABEL = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtCancel/Label";
	public const string NAME_SURE_LABEL = "Label";
	public const string PATH_SURE_LABEL = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure/Label";

	public const string NAME_ALERTDIALOG_MSG = "Msg";
	public const string PATH_ALERTDIALOG_MSG = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Msg";
	public const string NAME_ALERTDIALOG_TITLE = "Title";
	public const string PATH_ALERTDIALOG_TITLE = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/Title";
	
	/// <summary>
	/// Runs before the first access to clickEventTable. Reading only a const does not trigger it,
	/// because consts are compiled into the code that uses them. Hashtable.Add throws on a
	/// duplicate key, so the two button paths must stay distinct.
	/// </summary>
	static UIAlertDialog()
	{
		Hashtable table = new Hashtable ();
		table.Add (PATH_ALERT_CANCEL_BUTTON, new UIStaticEvent.EventHandler (AlertDialog.OnCancelBtClick));
		table.Add (PATH_ALERT_SURE_BUTTON, new UIStaticEvent.EventHandler (AlertDialog.OnSureBtClick));
		clickEventTable = table;
	}
	
	/// <summary>
	/// Keyed by a button's full hierarchy path, with a UIStaticEvent.EventHandler as each value. It
	/// is filled only by the static constructor.
	/// </summary>
	public static Hashtable clickEventTable;
}
