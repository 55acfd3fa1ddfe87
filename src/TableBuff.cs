/// <summary>
/// Points TableBase at the buff table, keyed by the id column, and names the columns callers pass
/// to the inherited GetCell lookups.
/// </summary>
public class TableBuff : TableBase {
    public const string TABLE_NAME = "buff";
    public const string COL_ID = "id";
    public const string COL_BUFF_TYPE = "buff_type";
    public const string COL_EFFECT = "buff_effect";
    public const string COL_AFFECT = "affect";
    public const string COL_FORMULA = "formula";
    public TableBuff() {
    }
    public override string GetTableName() {
        return TABLE_NAME;
    }
    public override string GetIDColumnName() {
        return COL_ID;
    }
}
