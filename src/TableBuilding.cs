/// <summary>
/// Points TableBase at the building table, keyed by the upper-case ID column, and names the columns
/// that callers pass to the inherited GetCell and GetRow lookups.
/// </summary>
public class TableBuilding : TableBase {
    public const string TABLE_NAME = "building";

    /// <summary>
    /// These strings go verbatim into queries and row lookups, so a rename must match the table's
    /// columns exactly, including mixed casing and spellings such as Producity.
    /// </summary>
    public const string COL_ID = "ID";
    public const string BUILDING_RES_ID = "ResourceId";
    public const string BUILDING_TRANS_P = "Transform_p";
    public const string BUILDING_TRANS_R = "Transform_r";
    public const string BUILDING_TRANS_S = "Transform_s";
    public const string BUILDING_BUILD_TYPE = "build_type";
    public const string BUILDING_NAME = "Name";
    public const string BUILDING_SIZE = "Size";
    public const string BUILDING_ATTACK_RANGE = "AttackRange";
    public const string BUILDING_BLIND_RANGE = "BlindRange";
    public const string BUILDING_INFO_LIMIT = "InfoLimit";

    public const string BUILDING_GRADE = "Grade";
    public const string BUILDING_MAX_GRADE = "MaxGrade";
    public const string BUILDING_COST_TIME = "CostTime";
    public const string BUILDING_COST = "Cost";
    public const string BUILDING_CAPACITY_TYPE = "CapacityType";
    public const string BUILDING_CAPACITY = "Capacity";
    public const string BUILDING_CASH_PRODUCITY = "CashProducity";
    public const string BUILDING_MINE_PRODUCITY = "MineProducity";
    public const string BUILDING_INTERVAL = "Interval";
    public const string BUILDING_PRICE = "Price";

    public const string BUILDING_DESC = "Des";
    public const string BUILDING_TINY_DESC = "TinyDes";
    public const string BUILDING_CLICK_AUDIO = "ClickAudio";
    public const string BUILDING_EFFECT_TARGET = "EffectTarget";
    public const string BUILDING_HEIGHT = "BuildingHeight";

    public TableBuilding() {
    }
    public override string GetTableName() {
        return TABLE_NAME;
    }
    /// <summary>
    /// The key column here is ID rather than id, so GetRow(5) builds where ID='5'.
    /// </summary>
    public override string GetIDColumnName() {
        return COL_ID;
    }
}
