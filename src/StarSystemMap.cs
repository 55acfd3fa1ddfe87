/*
 * Shows other players as markers under the star map's Seacher node. S2CMapArea receives an area
 * listing, builds an ItemBean with a client position for each player and creates a marker through
 * loadItem. userDict and userObj are both keyed by uid and updated together. Active caches the map
 * transform once found, and does nothing if the transform is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarSystemMap : MonoBehaviour
{
	public class ItemBean
	{
		public int uid;

		public string name;

		public Vector2 pos;
	}

	public static Transform starSysMap;

	public static Dictionary<int, StarSystemMap.ItemBean> userDict = new Dictionary<int, StarSystemMap.ItemBean>();

	public static Dictionary<int, GameObject> userObj = new Dictionary<int, GameObject>();

	public static void Open()
	{
		StarSystemMap.Active(true);
	}

	public static void Active(bool active)
	{
		if (StarSystemMap.starSysMap != null)
		{
			StarSystemMap.starSysMap.gameObject.SetActive(active);
			return;
		}
		StarSystemMap.starSysMap = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map");
		if (StarSystemMap.starSysMap != null)
		{
			StarSystemMap.starSysMap.gameObject.SetActive(active);
		}
	}

	private static string GetStarSystemPrefabPath(string panelName)
	{
		return string.Format("UI/Panels/StarSystem/{0}", panelName);
	}

	public static void Close()
	{
		StarSystemMap.Active(false);
	}

	/// <summary>
	/// Expects the second list entry to hold rows of [uid, name, x, y]; an empty row list returns
	/// early and leaves the current markers in place.
	/// </summary>
	public static void S2CMapArea(object json)
	{
		List<object> list = (List<object>)json;
		List<object> list2 = (List<object>)list[0];
		List<object> list3 = (List<object>)list[1];
		if (list3.Count == 0)
		{
			return;
		}
		// ClearArea only empties when more than 20 markers exist, so smaller listings add to the
		// markers already shown.
		StarSystemMap.ClearArea();
		int count = list3.Count;
		for (int i = 0; i < count; i++)
		{
			List<object> list4 = (List<object>)list3[i];
			int num = Convert.ToInt32(list4[0]);
			string text = list4[1].ToString();
			int num2 = Convert.ToInt32(list4[2]);
			int num3 = Convert.ToInt32(list4[3]);
			StarSystemMap.ItemBean itemBean = new StarSystemMap.ItemBean();
			itemBean.uid = num;
			itemBean.name = text;
			itemBean.pos = StarSystem.GetClientItemPos(new Vector2((float)num2, (float)num3));
			// A uid that is already shown has its marker destroyed and replaced, which keeps both
			// dictionaries free of duplicate keys for Add.
			if (StarSystemMap.userDict.ContainsKey(num))
			{
				StarSystemMap.userDict.Remove(num);
				UnityEngine.Object.Destroy(StarSystemMap.userObj[num]);
				StarSystemMap.userObj.Remove(num);
			}
			StarSystemMap.userDict.Add(num, itemBean);
			StarSystemMap.userObj.Add(num, StarSystemMap.loadItem(itemBean));
		}
	}

	public static void ClearArea()
	{
		if (StarSystemMap.userObj.Count > 20)
		{
			foreach (int current in StarSystemMap.userObj.Keys)
			{
				UnityEngine.Object.Destroy(StarSystemMap.userObj[current]);
			}
			StarSystemMap.userDict.Clear();
			StarSystemMap.userObj.Clear();
		}
	}

	/// <summary>
	/// The marker prefab must carry a StarSystemItem component. It is created at the Seacher path,
	/// so its local position is measured from the Seacher offset; unclamped, the two add up to
	/// MapSize/2 for the player's own position.
	/// </summary>
	public static GameObject loadItem(StarSystemMap.ItemBean itemBean)
	{
		string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher/StarSystemItem");
		Transform transform = UIManager.InstantiateGirdItem("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher/StarSystemItem", StarSystem.GetStarSystemPrefabPath(childName));
		StarSystemItem component = transform.GetComponent<StarSystemItem>();
		component.setValue(itemBean);
		return transform.gameObject;
	}
}
