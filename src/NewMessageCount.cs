using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unread counts of the mailbox: new mails (Email) and new battle reports (Junqing). Each count
/// shows on its tab of the mail panel, and their sum on the main screen's mail button, as a
/// NewCount badge.
/// </summary>
public class NewMessageCount
{
    public enum NewsCountType
    {
        Email,
        Junqing,
    }

    private const string PATH_MAIL_BTN_COUNT = UIMainInfo.PATH_MAIN_MAIL_BTN + "/NewCount";

    private static Dictionary<NewsCountType, int> counts = new Dictionary<NewsCountType, int>();

    /// <summary>
    /// Asks the server for the counts; the reply comes to EmailInbox.S2CNewNum.
    /// </summary>
    public static void GetS2CNewAmount()
    {
        EmailInbox.CallEmailUnreadInfo();
    }

    public static void SetCount(int count, NewsCountType type)
    {
        counts[type] = count < 0 ? 0 : count;
        UpdateBadges();
    }

    public static int GetAmountType(NewsCountType type)
    {
        int count;
        return counts.TryGetValue(type, out count) ? count : 0;
    }

    public static void Clear()
    {
        counts.Clear();
        UpdateBadges();
    }

    private static void UpdateBadges()
    {
        int emailCount = GetAmountType(NewsCountType.Email);
        int reportCount = GetAmountType(NewsCountType.Junqing);
        SetBadge(PATH_MAIL_BTN_COUNT, emailCount + reportCount);
        SetBadge(UIEmail.PATH_EMAIL_INBOX_BT + "/NewCount", emailCount);
        SetBadge(UIEmail.PATH_EMAIL_REPORT_BT + "/NewCount", reportCount);
    }

    private static void SetBadge(string path, int count)
    {
        Transform badgeTr = UIManager.GetUITransform(path);
        if (badgeTr == null)
        {
            return;
        }
        NewCountItem item = badgeTr.GetComponent<NewCountItem>();
        if (item != null)
        {
            item.Amount = count;
        }
        else
        {
            badgeTr.gameObject.SetActive(count > 0);
        }
    }
}
