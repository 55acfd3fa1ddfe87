/// <summary>
/// Holds string keys for a soldier's id, amount and x and y fields.
/// </summary>
public class SoldierConsts
{
    public const string SOLDIER_ID = "id";
    public const string SOLDIER_AMOUNT = "amount";
    public const string SOLDIER_X = "x";
    public const string SOLDIER_Y = "y";

}
