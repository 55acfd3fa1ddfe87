/*
 * Integer-backed enum of seven buff effects numbered one to seven; zero has no name.
 */
using UnityEngine;

public enum BuffEffectType : int
{ 
	ATTACK_RANGE = 1,
	ATTACK = 2,
	DEFENSE = 3,
	HP = 4,
	ATTACK_SPEED = 5,
	MOVE_SPEED = 6,
	AOE = 7
}
