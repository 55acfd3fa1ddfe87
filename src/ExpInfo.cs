using System;
using System.Collections.Generic;

/// <summary>
/// The player's level from his experience and back, over the table "exp" of the data file: one
/// row per level with the total experience needed to reach it (level 1 needs 0).
/// </summary>
public class ExpInfo
{
    public class TableExp : TableBase
    {
        public const string TABLE_NAME = "exp";
        public const string COL_LEVEL = "level";
        public const string COL_EXP = "exp";

        public override string GetTableName()
        {
            return TABLE_NAME;
        }

        public override string GetIDColumnName()
        {
            return COL_LEVEL;
        }
    }

    /// <summary>
    /// Total experience needed to reach level; 0 for a level the table does not have, which
    /// callers read as "no next level".
    /// </summary>
    public static int GetExpByLevel(int level)
    {
        return Convert.ToInt32(DataManager.GetTable<TableExp>().GetCell<object>(level, TableExp.COL_EXP));
    }

    /// <summary>
    /// The highest level whose experience is reached, at least 1.
    /// </summary>
    public static int GetLevelByExp(int exp)
    {
        int level = 1;
        foreach (KeyValuePair<int, int> row in GetLevels())
        {
            if (row.Value <= exp && row.Key > level)
                level = row.Key;
        }
        return level;
    }

    /// <summary>
    /// How far exp has come from its level's experience to the next level's, 0 to 1; 1 at the top
    /// level.
    /// </summary>
    public static float GetLevelUpProgress(int exp)
    {
        int level = GetLevelByExp(exp);
        int from = GetExpByLevel(level);
        int to = GetExpByLevel(level + 1);
        if (to <= from)
            return 1f;
        return Math.Min(1f, (float)(exp - from) / (to - from));
    }

    static List<KeyValuePair<int, int>> GetLevels()
    {
        List<KeyValuePair<int, int>> levels = new List<KeyValuePair<int, int>>();
        DataTable table = DataManager.GetTable<TableExp>().GetAllRows();
        if (table == null)
            return levels;
        foreach (DataRow row in table.Rows)
        {
            levels.Add(new KeyValuePair<int, int>(Convert.ToInt32(row[TableExp.COL_LEVEL]),
                Convert.ToInt32(row[TableExp.COL_EXP])));
        }
        return levels;
    }
}
