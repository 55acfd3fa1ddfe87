/*
 * Sends player feedback text. OnReply reads the input field and the chosen category, asks for
 * confirmation, and on confirm sendMsg empties the field and sends the text with its category to
 * the server. The input reference and the category are cached in statics, so Clear must reset them
 * when the panel's objects are rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;

public class EmailFeedback : MonoBehaviour
{
    private static UIInput msgLabel;

    public static void OnBack(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Email.OnClickInboxBt(sender);
    }

    public static void OnReply(UIEventSender sender)
    {
        AudioManager.PlaySecondLevelBtnAudio();

        string msg = EmailFeedback.getSendMsg();
        if (!string.IsNullOrEmpty(msg))
        {
            AlertDialog.ShowDialog(new AlertDialog.Control(sendMsg), msg, "提示", "确定发送？", new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
        }
    }

    /// <summary>
    /// Category sent with the feedback; 1-based, taken from the popup's selected index, and reset
    /// to 1 by Clear.
    /// </summary>
    private static int feedType = 1;

    private static void sendMsg(bool isSure, object args)
    {
        if (!isSure)
        {
            return;
        }
        string msg = (string)args;
        if (msgLabel != null)
        {
            // Empties the input field once the player has confirmed, before the text goes out.
            msgLabel.value = null;
        }
        
        UtilLog.LogNormal(msg);
        EmailFeedback.CallServer(msg);
    }

    public static void CallServer(string msg)
    {
        List<object> args=new List<object>();
        args.Add(msg);
        args.Add(EmailFeedback.feedType);
        TcpRpc.Call(1021, args);
    }

	private static string getSendMsg()
	{
        if (msgLabel == null)
        {
            msgLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/Feedback/Content").GetComponent<UIInput>();
        }
        UIPopupList popup = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/Email/CenterPanel/Feedback/MailType").GetComponent<UIPopupList>();
        if (popup)
        {
            // Popup index 0 maps to category 1; if the value is not among the items, IndexOf gives
            // -1 and the category becomes 0.
            int index = popup.items.IndexOf(popup.value);
            EmailFeedback.feedType = index + 1;
        }
        
        string msg = msgLabel.value;
        if (string.IsNullOrEmpty(msg))
        {
            AlertDialog.ShowDialog(null, null, "提示", "发送内容不能为空", new string[] { "确定", "取消" }, AlertDialog.Style.Error);
            // Returning null makes OnReply skip the confirmation dialog.
            return null;
        }

        return msg;
	}

    public static void Clear()
    {
        EmailFeedback.msgLabel = null;
        EmailFeedback.feedType = 1;
    }
}
