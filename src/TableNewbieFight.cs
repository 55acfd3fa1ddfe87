/*
 * Flattens newbie fight rows into one list of units, each a list prefixed with its row's row_col
 * value.
 */
using System.Collections.Generic;

public class TableNewbieFight : TableBase {
    public const string TABLE_NAME = "newbie_fight";
    public const string COL_ROW_COL = "row_col";
    public const string COL_INFO = "info";

    public TableNewbieFight() {
    }

    public override string GetTableName() {
        return TABLE_NAME;
    }

    public override string GetIDColumnName() {
        return COL_ROW_COL;
    }

    /// <summary>
    /// Reads the table named by the argument, not GetTableName, so any table with row_col and info
    /// columns works.
    /// </summary>
    public List<object> GetAllFightUnits(string tableName) {

        string sql = string.Format("select * from {0}",tableName);

        DataTable table = SQLQuery(sql);

        List<object> units = new List<object>();

        foreach (DataRow row in table.Rows) {
            string row_col = (string)row[COL_ROW_COL];
            List<object> infos = TableBase.ParseValue<List<object>>(row[COL_INFO]);

            foreach (object info in infos) {
                List<object> infoArr = (List<object>)info;
                // Inserting at index 0 changes the parsed list in place, so row "2_3" with info
                // [[1,5]] yields the unit ["2_3",1,5].
                infoArr.Insert(0, row_col);
                units.Add(infoArr);
            }
        }

        return units;
    }
}
