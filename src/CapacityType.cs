/// <summary>
/// Mineral, Gas and DarkMatter equal ExpenseType's Mineral, Gas and Dark.
/// </summary>
public enum CapacityType : byte
{
	None = 0,
	Mineral = 1,
	Gas = 2,
	DarkMatter = 3,
	Population = 4,
}
