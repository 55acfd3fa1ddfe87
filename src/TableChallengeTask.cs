/// <summary>
/// The daily challenge tasks, looked up by the "id" column. The columns follow the main-line
/// missions of MissionData: type is a BaseMissionGuide.MissionType, cash pays minerals and food
/// pays gas.
/// </summary>
public class TableChallengeTask : TableBase {
    public const string TABLE_NAME = "challenge_task";
    public const string COL_ID = "id";
    public const string COL_NAME = "name";
    public const string COL_DESC = "desc";
    public const string COL_TYPE = "type";
    public const string COL_BUILD_TYPE = "buildType";
    public const string COL_BUILD_AMOUNT = "buildAmount";
    public const string COL_CASH = "cash";
    public const string COL_FOOD = "food";
    public const string COL_GOLD = "gold";
    public const string COL_EXP = "exp";
    public const string COL_STAR = "star";
    public TableChallengeTask() {
    }
    public override string GetTableName() {
        return TABLE_NAME;
    }
    public override string GetIDColumnName() {
        return COL_ID;
    }
}
