/*
 * Reads every line of one fuben from the fuben_pline table and returns them as an array of plain
 * dictionaries, one per row, copying each column name and value.
 */
using System.Collections.Generic;

public class TableFubenPLine : TableBase {
	public const string TABLE_NAME = "fuben_pline";
	public const string COL_ID = "id";
	public const string COL_FUBEN_NAME = "fubenName";
	public const string COL_COORDINATE = "coordinate";
	public const string COL_BUILDING_ID = "building_id";
	public const string COL_DIRECTION = "direction";
	public TableFubenPLine() {
	}
	public override string GetTableName() {
		return TABLE_NAME;
	}
	public override string GetIDColumnName() {
		return COL_ID;
	}
	public object[] GetFubenObj(int fubenID) {
		// D2 pads to at least two digits, so 3 gives p_line_03 and 123 gives p_line_123.
		string fubenKey=string.Format("p_line_{0:D2}",fubenID);
		string sql=string.Format("select * from {0} where {1}='{2}'"
			,GetTableName()
			,COL_FUBEN_NAME
			,fubenKey
			);
		DataTable table=SQLQuery(sql);
		int lineCount=table.Rows.Count;
		// When no rows match, it logs an error and returns null rather than an empty array.
		if(lineCount<=0) {
			UtilLog.LogError("no fuben data of:"+fubenID);
			return null;
		}
		object[] res=new object[lineCount];
		for(int i=0;i<lineCount;i++) {
			DataRow line=table[i];
			Dictionary<object,object> lineDic=new Dictionary<object, object>();
			foreach (string key in line.Keys)
			{
				lineDic[key]=line[key];
			}
			res[i]=(object)lineDic;
		}
		return res;
	}
}
