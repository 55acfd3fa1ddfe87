/*
 * Integer-backed enum of side choices, with None as the zero default.
 */
using UnityEngine;

public enum AvoidanceDirection : int
{
	None = 0,
	Left = 1, 
	Right = 2,
}
