/// <summary>
/// Points TableBase at the space table, keyed by id, and adds star lookups that wrap the inherited
/// multi-row and single-cell reads.
/// </summary>
public class TableSpace : TableBase {
	public const string TABLE_NAME="space";
	public const string COL_ID="id";
	public const string COL_NAME="name";
	public const string COL_TYPE="type";
	public const string COL_POS="pos";
	public const string COL_RES="res";
	public const string COL_PRODUCTIVITY="productivity";
	public const string COL_MAP_FILE="mapFile";

	public TableSpace() {
	}
	public override string GetTableName() {
		return TABLE_NAME;
	}
	public override string GetIDColumnName() {
		return COL_ID;
	}
	public DataTable GetStars(int[] idList) {
		return GetMultiRow(idList);
	}
	/// <summary>
	/// After an error log, it returns null when the id has no row or the row has no name value.
	/// </summary>
	public string GetStarName(int starID) {
		return GetCell<string>(starID,COL_NAME);
	}
	public string GetStarRes(int starID) {
		return GetCell<string>(starID,COL_RES);
	}
}
