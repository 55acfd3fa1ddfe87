/*
 * Transform and object helpers. GetFullPath builds "/root/…/name" by walking parents up to the
 * root. SetLayerRecursive sets the layer depth-first over the whole subtree. ActiveObject toggles
 * a GameObject or a Behaviour and ignores any other object type.
 */
using UnityEngine;

public static class UtilUnity
{
	public static string GetFullPath(this Transform tr)
	{
		string path = string.Empty;
		for (Transform parent = tr; parent != null; parent=parent.parent)
		{
			path = "/" + parent.name + path;
		}
		
		return (path);
	}
	
	public static void SetLayerRecursive(this Transform tr, int layer)
	{
		if (tr == null)
		{
			return;
		}
		
		tr.gameObject.layer = layer;
		
		foreach (Transform child in tr)
		{
			SetLayerRecursive(child, layer);
		}
	}
	
	public static void ActiveObject(Object obj, bool act)
	{
		if (obj == null)
		{
			return;
		}
		
		if (obj is GameObject)
		{
			GameObject go = (GameObject) obj;
			go.SetActive(act);
		}
		else if (obj is Behaviour)
		{
			Behaviour b = (Behaviour) obj;
			b.enabled = act;
		}
	}
	
	public static Transform FindChild(Transform parent, string childName)
	{
		// Includes inactive objects and the parent itself, and returns the first name match in
		// GetComponentsInChildren order.
		Transform[] temp = parent.GetComponentsInChildren<Transform>(true);
		
		for(int i=0; i<temp.Length; i++)
		{
			if(temp[i].name == childName)
			{
				return temp[i];
			}
		}
		return null;
	}
}
