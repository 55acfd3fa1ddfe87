/// <summary>
/// Integer-backed enum of unit kinds, with None as zero for an unset value.
/// </summary>
public enum FightUnitType : int
{
	None = 0,
	Soldier = 1,
	Build = 2,
}
