/*
 * Integer-backed enum of two dialog sides, with Left as the zero default.
 */
using UnityEngine;

public enum DialogSide : int
{
	Left	= 0,
	Right	= 1,
}
