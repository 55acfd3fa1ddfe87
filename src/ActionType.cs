/*
 * Integer-backed enum of five action kinds, with Null as the zero default.
 */
using UnityEngine;

public enum ActionType : int
{
	Null = 0,
	MoveTo = 1, 
	AttackBuild = 2,
	AttackSoldier = 3,
    ChaseSoldier = 4,
}
