/*
 * Maps TableBase onto the vip table, keyed by level, and adds a scan that lists every level value
 * in the order the query returns them.
 */
using System.Collections.Generic;

public class TableVip : TableBase
{
    public const string TABLE_NAME = "vip";
    public const string COL_LEVEL = "level";
    public const string COL_RECHARGE_AMOUNT = "rechargeAmount";
    public const string COL_FREE_BUILD_TIME = "freeBuildTime";
    public const string COL_FREE_POPULATION_PERCENT = "freePopulationPercent";
    public const string COL_FREE_LOTTERY_CNT = "freeLotteryCnt";
    public const string COL_FREE_ARENA_FIGHT_CNT = "freeArenaFightCnt";
    public const string COL_TRAIN_TIME = "freeTrainTime";
    public const string COL_FREE_BUILDER_AMOUNT = "freeBuilderAmount";
    public TableVip()
    {
    }

    public override string GetTableName()
    {
        return TableVip.TABLE_NAME;
    }

    /// <summary>
    /// Level serves as the row id, so GetRow(2) queries where level='2'.
    /// </summary>
    public override string GetIDColumnName()
    {
        return TableVip.COL_LEVEL;
    }

    /// <summary>
    /// Only the level column is selected. The (int) cast unboxes, so each level must come back as a
    /// boxed int, and a long or a string would throw InvalidCastException.
    /// </summary>
    public List<int> GetAllIDList()
    {
        string str = string.Format("select {0} from {1}", TableVip.COL_LEVEL, TableVip.TABLE_NAME);
        DataTable dataTable = this.SQLQuery(str);
        List<int> list = new List<int>();
        foreach (DataRow dataRow in dataTable.Rows)
        {
            int item = (int)dataRow[TableVip.COL_LEVEL];
            list.Add(item);
        }
        return list;
    }
}
