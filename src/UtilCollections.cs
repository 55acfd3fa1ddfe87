/*
 * Provides collection helpers that return default values instead of throwing on a null or empty
 * input or a missing key.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public static class UtilCollections
{
	public static TValue GetValueOrDefault<TKey, TValue>(
		this Dictionary<TKey, TValue> dict, TKey key)
	{
		if (dict == null)
		{
			return default(TValue);
		}
		
		TValue value;
		
		var found = dict.TryGetValue(key, out value);
		if (!found)
		{
			value = default(TValue);
		}
		
		return value;
	}

	public static T RandomChoice<T>(List<T> lst)
	{
		if (lst == null)
		{
			return default(T);
		}
		if (lst.Count == 0)
		{
			return default(T);
		}
		
		var totalCount = lst.Count;
		// Unity's integer Random.Range excludes the upper bound, so the index stays within
		// 0..Count-1.
		var randIdx = UnityEngine.Random.Range(0, totalCount);
		return lst[randIdx];
	}
}
