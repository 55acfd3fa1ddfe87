/*
 * Packs a grid x and y into one int key, with x above bit 16 and y in the low 16 bits; for
 * example, (3, 5) gives 196613. Only y values from 0 to 65535 unpack back unchanged.
 */
using UnityEngine;

public class UtilMap 
{
	public static int MakeGridKey(int x, int y)
	{
		return (x << 16) + y;
	}
	
	public static int GetGridKeyX(int key)
	{
		return (key >> 16); 
	}
	
	public static int GetGridKeyY(int key)
	{
		return (key & 0xffff);
	}
}
