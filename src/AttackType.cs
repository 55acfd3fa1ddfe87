/*
 * Integer-backed enum of two attack kinds numbered from one, so zero matches neither.
 */
using UnityEngine;

public enum AttackType : int
{
	attackNear	= 1,
	attackFar	= 2,
}
