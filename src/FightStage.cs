/*
 * Byte-backed enum of fight stages, with invalid as the zero default.
 */
using UnityEngine;

public enum FightStage : byte
{
	invalid 	= 0,
	preparing   = 1,
	started   	= 2,
	end		 	= 3,
}
