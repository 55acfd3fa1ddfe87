/// <summary>
/// Points TableBase at the space_star_name table, keyed by upper-case ID, and names its cash, mine
/// and dark name columns.
/// </summary>
public class TableSpaceStarName : TableBase {
	public const string TABLE_NAME="space_star_name";
	public const string COL_ID="ID";
	public const string COL_CASH_NAME="CashName";
	public const string COL_MINE_NAME="MineName";
	public const string COL_DARK_NAME="DarkName";

	public TableSpaceStarName() {
	}
	public override string GetTableName() {
		return TABLE_NAME;
	}
	public override string GetIDColumnName() {
		return COL_ID;
	}
}
