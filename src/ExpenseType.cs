/// <summary>
/// Byte-backed enum of expense kinds numbered 1–5, with None as zero.
/// </summary>
public enum ExpenseType : byte
{
	None 		= 0,
	Mineral		= 1,
	Gas			= 2,
	Dark		= 3,
	Gold		= 4,
	RMB			= 5,
}
