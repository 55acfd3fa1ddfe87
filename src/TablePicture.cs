/// <summary>
/// Points TableBase at the picture table, whose rows are keyed by the quanlity column, so GetCell
/// ids are matched against that column.
/// </summary>
public class TablePicture : TableBase {
	public const string TABLE_NAME="picture";
	public const string COL_ID="quanlity";
	public const string COL_CREDITS="credits";
	public const string COL_NEED_CREDITS="needCredits";
	public const string COL_ICON="iconName";
	public const string COL_DESC="desc";
	public TablePicture() {
	}
	public override string GetTableName() {
		return TABLE_NAME;
	}
	public override string GetIDColumnName() {
		return COL_ID;
	}
}
