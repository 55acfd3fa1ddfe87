/*
 * Byte-backed enum of nine command kinds, with Invalid as the zero default for an unset value.
 */
using UnityEngine;

public enum CommandType : byte
{
	Invalid         = 0,
	GoAttackBuillding = 1,
	GoExplode 		= 2,
	HealAllies		= 3,
	GoAttackEnemies = 4,
	Stay			= 5,
	AttackSoldier 	= 6,
    Move            = 7,
    Backoff         = 8,
}
