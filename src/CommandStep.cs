/*
 * Byte-backed enum of command steps, with Finished set apart at 99 from the 0–5 run.
 */
using UnityEngine;

public enum CommandStep : byte
{
	Start          	= 0,
	Move          	= 1,
	Attack 			= 2,
	Explode     	= 3,
	Heal			= 4,
	MoveInBuild		= 5,
	Finished		= 99,
}
