/// <summary>
/// Holds the prompt and button text for research dialogs. Entries containing {0} are format
/// templates that expect one value to be filled in.
/// </summary>
public class ArmyResearchConsts
{
    public const string TIPS = "提示";
    public const string CONFIRM = "确定";
    public const string CANCEL = "取消";

    public const string RESEARCHER_LEVEL_IS_TOO_LOW = "聚变研究所需达{0}级";
    public const string CANCEL_RESEARCH = "是否取消研究，将返还50%费用";
    public const string FINISH_IMMEDIATELY_CONFIRM = "是否花费{0}军费立即完成研究";

    public const string RESEARCH_REACH_TOP_LEVEL = "研究已满级";
}
