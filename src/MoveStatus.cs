/*
 * Integer-backed enum of movement states, with INVALID at -1 below the zero INACTIVE state.
 */
using UnityEngine;

public enum MoveStatus : int
{
	INVALID 	= -1,
	INACTIVE 	= 0,
	WAITFORPATH	= 1,
	NAVIGATE	= 2,
	POINT2POINT	= 3,
	SHUFFLE		= 4,
	STOPPED		= 5,
}
