/*
 * Holds the object names and scene paths of the ranking panel's UI and maps button paths to
 * Ranking click handlers. Each PATH constant is its parent's path plus "/" and the object name,
 * all under the shared RankingPanel root. The static constructor fills clickEventTable when the
 * class is first used. Reading only the constants does not run it, because const values are
 * compiled into the code that uses them.
 */
using UnityEngine;

using System.Collections;

//UIRanking 全局的常量定义
public class UIRanking : MonoBehaviour
{
    //污点部分之上
    public const string NAME_RANKING_PANEL = "RankingPanel";
    /// <summary>
    /// Root of every other path here. Moving the panel in the scene means changing every constant
    /// below.
    /// </summary>
    public const string PATH_RANKING_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel";
//污点部分右侧
    public const string NAME_RANKING_RIGHT_PART = "RightPart";
    public const string PATH_RANKING_RIGHT_PART = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/RightPart";
    public const string NAME_RANKING_CLOSE_BTN = "CloseBtn";
    /// <summary>
    /// The close button sits under RightPart, and its path is also a key in clickEventTable.
    /// </summary>
    public const string PATH_RANKING_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/RightPart/CloseBtn";

//污点部分 中央的名字 背景图
    public const string NAME_RANKING_MID_PART = "MidPart";
    public const string PATH_RANKING_MID_PART = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart";
//中央部分 背景图 军衔相关
    public const string NAME_RANKING_MILITARY_LIST = "MilitaryList";
    public const string PATH_RANKING_MILITARY_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList";
    /// <summary>
    /// The ScrollCamera, ScrollParent and SelfInfo paths have no NAME constants. Each of the four
    /// lists uses this same child layout.
    /// </summary>
    public const string PATH_RANKING_MILITARY_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollCamera";
    public const string PATH_RANKING_MILITARY_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/ScrollParent";
    public const string PATH_RANKING_MILITARY_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/MilitaryList/SelfInfo";

//中央部分 背景图 联盟相关
    public const string NAME_RANKING_ALLIANCE_LIST = "AllianceList";
    public const string PATH_RANKING_ALLIANCE_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList";
//联盟信息界面
    public const string NAME_RANKING_ALLIANCE_INFO = "Alliance Info";
    /// <summary>
    /// Unlike the lists, this panel is a direct child of MidPart. Its name contains a space, which
    /// must match the scene object exactly.
    /// </summary>
    public const string PATH_RANKING_ALLIANCE_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/Alliance Info";
    public const string PATH_RANKING_ALLIANCE_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollCamera";
    public const string PATH_RANKING_ALLIANCE_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/ScrollParent";
    public const string PATH_RANKING_ALLIANCE_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/AllianceList/SelfInfo";

//中央部分 背景图 消费相关
    public const string NAME_RANKING_CONSUME_LIST = "ConsumeList";
    public const string PATH_RANKING_CONSUME_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList";
    public const string PATH_RANKING_CONSUME_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollCamera";
    public const string PATH_RANKING_CONSUME_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/ScrollParent";
    public const string PATH_RANKING_CONSUME_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ConsumeList/SelfInfo";
//中央部分 背景图 充值相关
    public const string NAME_RANKING_CHARGE_LIST = "ChargeList";
    /// <summary>
    /// ChargeList follows the same layout as the other lists; its matching button under LeftPart is
    /// ChargeBtn.
    /// </summary>
    public const string PATH_RANKING_CHARGE_LIST = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList";
    public const string PATH_RANKING_CHARGE_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollCamera";
    public const string PATH_RANKING_CHARGE_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/ScrollParent";
    public const string PATH_RANKING_CHARGE_SELT_INFO = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/ChargeList/SelfInfo";

//中央低部 上下箭头
    public const string NAME_RANKING_NEXT_PAGE_BTN = "NextPageBtn";
    /// <summary>
    /// The page buttons and the loading and no-data hints have no entry in clickEventTable.
    /// </summary>
    public const string PATH_RANKING_NEXT_PAGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NextPageBtn";
    public const string NAME_RANKING_FRONT_PAGE_BTN = "FrontPageBtn";
    public const string PATH_RANKING_FRONT_PAGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/FrontPageBtn";

//中央部分 加载提示 和无数据提示
    public const string NAME_RANKING_LOADING_HINT = "LoadingHint";
    public const string PATH_RANKING_LOADING_HINT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/LoadingHint";
    public const string NAME_RANKING_NO_DATA_HINT = "NoDataHint";
    public const string PATH_RANKING_NO_DATA_HINT = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/NoDataHint";

//污点部分 左侧部分
    public const string NAME_RANKING_LEFT_PART = "LeftPart";
    public const string PATH_RANKING_LEFT_PART = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart";
//污点部分 左侧部分 消费按钮
    public const string NAME_RANKING_CONSUME_BTN = "ConsumeBtn";
    /// <summary>
    /// Each of the five LeftPart button paths below is a key in clickEventTable.
    /// </summary>
    public const string PATH_RANKING_CONSUME_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ConsumeBtn";
//污点部分 左侧部分 军衔排行 按钮
    public const string NAME_RANKING_MILITARY_BTN = "MilitaryBtn";
    public const string PATH_RANKING_MILITARY_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/MilitaryBtn";
//污点部分 左侧部分 联盟排行 按钮
    public const string NAME_RANKING_ALLIANCE_BTN = "AllianceBtn";
    public const string PATH_RANKING_ALLIANCE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/AllianceBtn";
//污点部分 左侧部分 充值排行 按钮
    public const string NAME_RANKING_CHARGE_BTN = "ChargeBtn";
    public const string PATH_RANKING_CHARGE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/ChargeBtn";
//污点部分 左侧部分 名人排行按钮
    public const string NAME_RANKING_FAMOUSE_BTN = "FamouseBtn";
    /// <summary>
    /// The spelling Famouse matches the handler name OnFamouseBtnClicked, and lookups must use this
    /// exact path string.
    /// </summary>
    public const string PATH_RANKING_FAMOUSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/LeftPart/FamouseBtn";
//污点部分 中央 上周排行按钮
    public const string NAME_RANKING_LASTWEEK = "lastweek";
    /// <summary>
    /// lastweek and tip use lowercase object names and have no handler in clickEventTable.
    /// </summary>
    public const string PATH_RANKING_LASTWEEK = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/lastweek";
//污点部分 中央 问号提示
    public const string NAME_RANKING_TIP = "tip";
    public const string PATH_RANKING_TIP = "/UIRoot/Camera/Stretch/StretchPanel/RankingPanel/MidPart/tip";
    /// <summary>
    /// Keyed by full path string, with each value a UIStaticEvent.EventHandler. A lookup must pass
    /// the exact path, since Hashtable compares string keys by value and returns null for a missing
    /// key.
    /// </summary>
    static public Hashtable clickEventTable;

    static UIRanking()
    {
        // Six entries: the five LeftPart buttons plus the close button. A duplicate path here
        // would make Add throw while the static constructor runs, which surfaces as a
        // TypeInitializationException.
        clickEventTable = new Hashtable
            {
                {PATH_RANKING_CONSUME_BTN, new UIStaticEvent.EventHandler(Ranking.OnConsumeBtnClicked)},
                {PATH_RANKING_MILITARY_BTN, new UIStaticEvent.EventHandler(Ranking.OnMilitaryBtnClicked)},
                {PATH_RANKING_ALLIANCE_BTN, new UIStaticEvent.EventHandler(Ranking.OnAllianceBtnClicked)},
                {PATH_RANKING_CHARGE_BTN, new UIStaticEvent.EventHandler(Ranking.OnChargeBtnClicked)},
                {PATH_RANKING_CLOSE_BTN, new UIStaticEvent.EventHandler(Ranking.OnCloseBtnClicked)},
                {PATH_RANKING_FAMOUSE_BTN, new UIStaticEvent.EventHandler(Ranking.OnFamouseBtnClicked)},
            };
    }
}
