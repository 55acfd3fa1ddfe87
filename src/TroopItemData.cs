/// <summary>
/// One slot of a troop review row: a soldier type with its amount and level, or a defence
/// building. An empty type (and no building) is an empty slot.
/// </summary>
public class TroopItemData
{
	public string Type { get; private set; }
	public int Amount { get; private set; }
	public int Level { get; private set; }
	public BuildingBase Building { get; private set; }

	public TroopItemData(string type, int amount, int level)
	{
		Type = type;
		Amount = amount;
		Level = level;
	}

	public TroopItemData(BuildingBase building)
	{
		Building = building;
		Type = building != null ? building.Type : string.Empty;
		Amount = building != null ? 1 : 0;
		Level = building != null ? building.Level : 0;
	}

	public bool IsEmpty
	{
		get { return string.IsNullOrEmpty(Type); }
	}
}
