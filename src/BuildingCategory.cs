/// <summary>
/// Byte-backed enum of five building categories, with Decoration as the zero default.
/// </summary>
public enum BuildingCategory : byte
{
	Decoration 	= 0,
    Normal      = 1,
	Resource 	= 2,
	Defense 	= 3,
	Military 	= 4,
}
