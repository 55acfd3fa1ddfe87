/// <summary>
/// Integer-backed enum of three status values, with Disabled as the zero default.
/// </summary>
public enum EvpStatus : int
{
	Disabled		= 0,
	Enabled			= 1,
	ShowingRank		= 2,
}
