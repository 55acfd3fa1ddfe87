/// <summary>
/// Byte-backed enum of two fight types, with Pve as the zero default.
/// </summary>
public enum FightType : byte
{
	Pve = 0,
	Pvp = 1,
}
