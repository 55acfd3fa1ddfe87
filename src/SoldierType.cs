/// <summary>
/// Names soldier types and gives each its string code, s001 through s005.
/// </summary>
public class SoldierType
{
    public const string MARINE = "s001";
    public const string MEDIC = "s002";
    public const string FIREBAT = "s003";
    public const string BOMBBOT = "s004";
    public const string SNIPER = "s005";
}
