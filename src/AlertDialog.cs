using UnityEngine;

/// <summary>
/// The modal dialog over the paths of UIAlertDialog, under TopUIRoot so it stays above every
/// panel. One dialog at a time: showing another replaces the text, the buttons and the callback.
/// A button press calls the callback with ok = true for the sure button and false for the cancel
/// button, and the args given to ShowDialog; ShowDialog's dialog closes first, ShowDialogNoClose's
/// stays open (the callback decides, e.g. quitting the game).
/// </summary>
public class AlertDialog
{
    public delegate void Control(bool ok, object args);

    /// <summary>
    /// The look of the dialog: the icon at Main/Sprite is the atlas sprite named after the style.
    /// </summary>
    public enum Style
    {
        BeAttack,
        Error,
        Pay,
        UnEnough,
        Welcome,
    }

    public const string PREFAB_ALERT_DIALOG = "UI/Panels/AlertDialog";

    private static Transform rootTr = null;
    private static Control control = null;
    private static object controlArgs = null;
    private static bool closeOnClick = true;

    /// <summary>
    /// The sure button of the open dialog, or null when none is open.
    /// </summary>
    public static Transform ConfirmButton
    {
        get { return rootTr ? UIManager.GetUITransformForAnyRoot(UIAlertDialog.PATH_ALERT_SURE_BUTTON) : null; }
    }

    public static Transform CancelButton
    {
        get { return rootTr ? UIManager.GetUITransformForAnyRoot(UIAlertDialog.PATH_ALERT_CANCEL_BUTTON) : null; }
    }

    /// <summary>
    /// Opens the dialog. buttonText holds the sure button's text, then the cancel button's; with
    /// one text only the sure button shows.
    /// </summary>
    public static void ShowDialog(Control callback, object args, string title, string msg, string[] buttonText, Style style)
    {
        Show(callback, args, title, msg, buttonText, style, true);
    }

    public static void ShowDialogNoClose(Control callback, object args, string title, string msg, string[] buttonText, Style style)
    {
        Show(callback, args, title, msg, buttonText, style, false);
    }

    public static void Close()
    {
        control = null;
        controlArgs = null;
        if (rootTr)
            UIManager.DestoryUI(rootTr);
        rootTr = null;
    }

    /// <summary>
    /// Changes the message of the open dialog, e.g. a countdown; does nothing when none is open.
    /// </summary>
    public static void setMsg(string msg)
    {
        if (!rootTr)
            return;
        SetLabel(UIAlertDialog.PATH_ALERTDIALOG_MSG, msg);
    }

    public static void OnSureBtClick(UIEventSender evtSender)
    {
        OnButton(true);
    }

    public static void OnCancelBtClick(UIEventSender evtSender)
    {
        OnButton(false);
    }

    static void OnButton(bool ok)
    {
        Control callback = control;
        object args = controlArgs;
        if (closeOnClick)
            Close();
        if (callback != null)
            callback(ok, args);
    }

    static void Show(Control callback, object args, string title, string msg, string[] buttonText, Style style, bool close)
    {
        if (!rootTr)
        {
            rootTr = UIManager.GetOrCreateUIForAnyParent(UIAlertDialog.PATH_ALERT_STRETCH_PANEL,
                UIAlertDialog.NAME_ALERTDIALOG_PANEL, PREFAB_ALERT_DIALOG);
            if (!rootTr)
                return;
        }
        rootTr.gameObject.SetActive(true);

        control = callback;
        controlArgs = args;
        closeOnClick = close;

        SetLabel(UIAlertDialog.PATH_ALERTDIALOG_TITLE, title);
        SetLabel(UIAlertDialog.PATH_ALERTDIALOG_MSG, msg);

        Transform icon = UIManager.GetUITransformForAnyRoot(UIAlertDialog.PATH_ALERT_SPRITE);
        if (icon)
            icon.GetComponent<UISprite>().spriteName = style.ToString();

        int count = buttonText == null ? 0 : buttonText.Length;
        SetButton(UIAlertDialog.PATH_ALERT_SURE_BUTTON, UIAlertDialog.PATH_SURE_LABEL, count > 0 ? buttonText[0] : null);
        SetButton(UIAlertDialog.PATH_ALERT_CANCEL_BUTTON, UIAlertDialog.PATH_CANCEL_LABEL, count > 1 ? buttonText[1] : null);
    }

    static void SetButton(string buttonPath, string labelPath, string text)
    {
        Transform button = UIManager.GetUITransformForAnyRoot(buttonPath);
        if (!button)
            return;
        button.gameObject.SetActive(text != null);
        if (text != null)
            SetLabel(labelPath, text);
    }

    static void SetLabel(string path, string text)
    {
        Transform tr = UIManager.GetUITransformForAnyRoot(path);
        if (tr)
            tr.GetComponent<UILabel>().text = text == null ? string.Empty : text;
    }
}
