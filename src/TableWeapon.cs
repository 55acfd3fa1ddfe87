/// <summary>
/// Describes the weapon data table. It holds the table name "weapon" and the names of the columns
/// read from it, and it reports weaponId as the column that identifies each row through the two
/// overrides of TableBase.
/// </summary>
public class TableWeapon : TableBase
{
    public const string TABLE_NAME = "weapon";
    public const string COL_ID = "weaponId";
    public const string COL_NEED_EXP = "needExp";
    public const string COL_EXP = "exp";
    public const string COL_QUALITY = "quanlity";
    public const string COL_USE_TYPE = "type";
    public const string COL_BUFF_ID = "buffId";
    public const string COL_FIXED_VALUE = "fixedValue";
    public const string COL_PERCENT_VALUE = "percentValue";
    public const string COL_DESC = "desc";
    //这个是和title里面的填的一样 title填了icon的name
    public const string COL_ICON = "iconName";

    public override string GetTableName()
    {
        return TABLE_NAME;
    }  

    public override string GetIDColumnName()
    {
        return COL_ID;
    }
}
