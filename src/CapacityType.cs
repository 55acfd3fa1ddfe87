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
	// The server's names for the same three resources (its keys "cash", "mine", "dark").
	Cash = Mineral,
	Mine = Gas,
	Dark = DarkMatter,
}
