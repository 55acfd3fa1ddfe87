/// <summary>
/// Names the achievement table and its columns for TableBase, keying rows by id, so the inherited
/// GetRow and GetCell calls query this table.
/// </summary>
public class TableAchievement : TableBase {
    public const string TABLE_NAME = "achievement";
    public const string COL_ID = "id";
    public const string COL_REWARD_ID = "reward_id";
    public const string COL_NAME = "name";
    public const string COL_DESC = "desc";
    public const string COL_STAR = "star";
    public const string COL_AMOUNT = "amount";
    public TableAchievement() {
    }
    public override string GetTableName() {
        return TABLE_NAME;
    }
    public override string GetIDColumnName() {
        return COL_ID;
    }
}
