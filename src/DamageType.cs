/*
 * Flags enum whose bit values combine; for example, Area | Falloff gives 6.
 */
using System;

[Flags]
public enum DamageType : byte
{
	Single         	= 1,
    Area          	= 2,
    Falloff 		= 4,
}
