/*
 * Turns parallel asset and dependency lists into a lookup of each asset's dependencies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ABDatabase : ScriptableObject 
{
	public List<string> assetList = new List<string>();
	public List<string> dependList = new List<string>();

	public Dictionary<string, string[]> GetRefTable()
	{
		int count = assetList.Count;
		Dictionary<string, string[]> ret = new Dictionary<string, string[]>();		
		for (int i = 0; i < count; i++)
		{
			string asset = assetList[i];			
			// Same index i: dependList must be no shorter than assetList.
			string depends = dependList[i];
			if (string.IsNullOrEmpty(depends))
            {                
                ret[asset] = new string[0];
			}
            else 
            {			
				// Newline-separated, so "a\nb" yields two names; a repeated asset keeps the last
				// entry.
				ret[asset] = depends.Split('\n');
			}
		}
		return ret;
	}
}
