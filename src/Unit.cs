/*
 * Defines Unit, a class with an empty constructor and a private no-op SCUpdate.
 */
using UnityEngine;

public class Unit
{
	public Unit()
	{

	}


	void SCUpdate()
	{
	}
}
