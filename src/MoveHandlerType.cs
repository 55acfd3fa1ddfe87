/*
 * Integer-backed enum of six move handler kinds, with None as the zero default.
 */
using UnityEngine;

public enum MoveHandlerType : int
{
	None 	 	= 0,
	Vehicle		= 1,
	Human		= 2,
	FastVehicle	= 3,
	FastHuman	= 4,
	AirPlane	= 5,
}
