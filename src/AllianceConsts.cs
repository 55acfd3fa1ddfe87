using System.Collections.Generic;

/// <summary>
/// Fixed values of the alliance screens. Title values are the ones the server sends and takes
/// (member rows carry them as a byte; appointments send them back as int), so a higher value is a
/// higher rank.
/// </summary>
public class AllianceConsts
{
    public enum AllianceTitle : byte
    {
        Member = 0,
        Advisor = 16,
        VicePresident = 32,
        President = 64,
    }

    /// <summary>
    /// Shown names of the titles; the assignment popup of AllianceMemberItem uses the same words.
    /// </summary>
    public static readonly Dictionary<AllianceTitle, string> AllianceTitleMap = new Dictionary<AllianceTitle, string>
    {
        {AllianceTitle.Member, "联盟成员"},
        {AllianceTitle.Advisor, "参谋官"},
        {AllianceTitle.VicePresident, "副会长"},
        {AllianceTitle.President, "会长"},
    };

    public enum AlliancePackageStatus
    {
        NotEnough,
        CanPick,
        Picked,
    }

    /// <summary>
    /// Text of a check-in package's pick button for each status.
    /// </summary>
    public static readonly Dictionary<AlliancePackageStatus, string> AlliancePackageLabelMap = new Dictionary<AlliancePackageStatus, string>
    {
        {AlliancePackageStatus.NotEnough, "人数不足"},
        {AlliancePackageStatus.CanPick, "领取"},
        {AlliancePackageStatus.Picked, "已领取"},
    };

    public enum CreationAndListPanel
    {
        Creation,
        List,
    }

    /// <summary>
    /// Join rules indexed by AllianceDetail.Limitation: 0 anyone may join, 1 a request needs
    /// approval, 2 joining is closed.
    /// </summary>
    public static readonly List<string> LimitationList = new List<string>
    {
        "任何人可加入",
        "需要批准",
        "不允许加入",
    };
}
