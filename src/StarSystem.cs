/*
 * Drives the star map panel through static state. A universe-info request comes back to S2CSSInfo,
 * which either refuses with a dialog or opens the panel. It then converts the player's server
 * position into a Seacher offset and asks the server for the players in the visible area. Active
 * finds or creates the panel once and caches it in starSysTr, and setShowType then switches
 * between the city node and the map according to showType. Positions pass through three forms:
 * server units, client units scaled by MapScale, and a Seacher offset negated from the map centre,
 * clamped so that a 1136 by 640 view stays inside the 50000-unit square map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarSystem : MonoBehaviour
{
	public enum StarsShowType
	{
		Citys,
		Stars,
		None
	}

	public static Transform starSysTr;

	public static Transform mapSeacher;

	/// <summary>
	/// The chosen view mode; button handlers set it and setShowType applies it, so it persists
	/// across panel opens.
	/// </summary>
	public static StarSystem.StarsShowType showType = StarSystem.StarsShowType.Stars;

	/// <summary>
	/// Local position for the Seacher node, already negated from the map centre by GetClientMapPos,
	/// so it is not a plain map coordinate.
	/// </summary>
	public static Vector2 myClientPos = Vector2.zero;

	public static Vector2 MapSize = new Vector2(50000f, 50000f);

	/// <summary>
	/// Fixed view size used for every clamp and area query, whatever the device's real screen is.
	/// </summary>
	public static Vector2 IOS5sScreenSize = new Vector2(1136f, 640f);

	/// <summary>
	/// Client units per server unit; SeachArea divides by a literal 10 when it converts back.
	/// </summary>
	public static int MapScale = 10;

	public static void Open()
	{
		TcpRpc.ReqUniverseInfo();
	}

	private static bool IsCanOpen()
	{
		// Level 3 and above passes; level 2 and below is refused.
		int num = ExpInfo.GetLevelByExp(UserData.Instance.Exp);
		if (num <= 2)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reuses the cached panel when present; otherwise looks it up, creates it through
	/// UIManager.GetOrCreateUI if absent, resets its scale and caches the Seacher node. setShowType
	/// runs on both paths, so the city node or the map always matches showType after a toggle.
	/// </summary>
	public static void Active(bool active)
	{
		if (StarSystem.starSysTr != null)
		{
			StarSystem.starSysTr.gameObject.SetActive(active);
			StarSystem.setShowType();
		}
		else
		{
			StarSystem.starSysTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem");
			if (StarSystem.starSysTr == null)
			{
				string childName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/StarSystem");
				StarSystem.starSysTr = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/StarSystem"), childName, StarSystem.GetStarSystemPrefabPath(childName));
			}
			if (StarSystem.starSysTr != null)
			{
				StarSystem.starSysTr.localScale = new Vector3(1f, 1f, 1f);
				StarSystem.starSysTr.gameObject.SetActive(active);
				StarSystem.mapSeacher = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher");
				StarSystem.setShowType();
			}
			else
			{
				UtilLog.LogError("can't find BattleResultPanel");
			}
		}
	}

	/// <summary>
	/// Expects a list of a flag and the server x and y. Active must run before setSeacherPos, which
	/// needs the Seacher node to exist; with any flag other than 1 the position entries are never
	/// read.
	/// </summary>
	public static void S2CSSInfo(object args)
	{
		List<object> list = (List<object>)args;
		int num = Convert.ToInt32(list[0]);
		if (num == 1)
		{
			StarSystem.Active(true);
		}
		else
		{
			AlertDialog.ShowDialog(null, null, "提示", "等级不足", new string[]
			{
				"确定"
			}, AlertDialog.Style.Error);
			return;
		}
		int num2 = Convert.ToInt32(list[1]);
		int num3 = Convert.ToInt32(list[2]);
		// Server (100, 200) becomes client (1000, 2000), which lies inside the clamp and gives an
		// offset of (24000, 23000).
		StarSystem.myClientPos = StarSystem.GetClientMapPos(new Vector2((float)num2, (float)num3));
		StarSystem.setSeacherPos();
	}

	/// <summary>
	/// Turns the clamped view centre back into a rectangle in server units. The cast applies before
	/// the integer division, so centre (1000, 2000) gives (432/10, 1680/10, 1568/10, 2320/10) =
	/// (43, 168, 156, 232).
	/// </summary>
	public static void SeachArea()
	{
		Vector2 nowScreenCenterPos = StarSystem.getNowScreenCenterPos();
		int num = (int)(nowScreenCenterPos.x - StarSystem.IOS5sScreenSize.x / 2f) / 10;
		int num2 = (int)(nowScreenCenterPos.y - StarSystem.IOS5sScreenSize.y / 2f) / 10;
		int num3 = (int)(nowScreenCenterPos.x + StarSystem.IOS5sScreenSize.x / 2f) / 10;
		int num4 = (int)(nowScreenCenterPos.y + StarSystem.IOS5sScreenSize.y / 2f) / 10;
		TcpRpc.ExploreUniverse(num, num2, num3, num4);
	}

	/// <summary>
	/// Instantiates at the given path, using the prefab path built from the path's child name.
	/// </summary>
	public static GameObject LoadStarSSPrefab(string path)
	{
		string childName = UtilString.GetChildName(path);
		Transform transform = UIManager.InstantiateGirdItem(path, StarSystem.GetStarSystemPrefabPath(childName));
		return transform.gameObject;
	}

	public static string GetStarSystemPrefabPath(string panelName)
	{
		return string.Format("UI/Panels/StarSystem/{0}", panelName);
	}

	public static void OnCloseBtOnClick(UIEventSender sender)
	{
		StarSystem.Active(false);
	}

	public static void OnStarsBtOnClick(UIEventSender sender)
	{
		UtilLog.LogNormal("打开宇宙界面");
		StarSystem.showType = StarSystem.StarsShowType.Stars;
		StarSystem.setShowType();
	}

	public static void OnStarsBackBtOnClick(UIEventSender sender)
	{
		StarSystem.Close();
	}

	/// <summary>
	/// Only shows the not-purchased dialog; the other city handlers also switch the view to Citys
	/// first.
	/// </summary>
	public static void OnCity1Click(UIEventSender sender)
	{
		UtilLog.LogNormal("城市1");
		AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[]
		{
			"确定"
		}, AlertDialog.Style.Error);
	}

	public static void OnCity2Click(UIEventSender sender)
	{
		UtilLog.LogNormal("城市1");
		StarSystem.showType = StarSystem.StarsShowType.Citys;
		StarSystem.setShowType();
		AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[]
		{
			"确定"
		}, AlertDialog.Style.Error);
	}

	public static void OnCity3Click(UIEventSender sender)
	{
		UtilLog.LogNormal("城市1");
		StarSystem.showType = StarSystem.StarsShowType.Citys;
		StarSystem.setShowType();
		AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[]
		{
			"确定"
		}, AlertDialog.Style.Error);
	}

	public static void OnCity4Click(UIEventSender sender)
	{
		UtilLog.LogNormal("城市1");
		StarSystem.showType = StarSystem.StarsShowType.Citys;
		StarSystem.setShowType();
		AlertDialog.ShowDialog(null, null, "提示", "暂时没有购买！", new string[]
		{
			"确定"
		}, AlertDialog.Style.Error);
	}

	public static void OnSeachClick(UIEventSender sender)
	{
		UtilLog.LogNormal("OnSeachClick");
	}

	public static void Close()
	{
		StarSystem.Active(false);
	}

	/// <summary>
	/// Unity's overloaded equality treats the destroyed panel as null, so a later Active looks it
	/// up or creates it again.
	/// </summary>
	public static void Clear()
	{
		if (StarSystem.starSysTr)
		{
			UnityEngine.Object.Destroy(StarSystem.starSysTr.gameObject);
		}
		StarUserInfo.Clear();
	}

	/// <summary>
	/// Citys shows the city node and closes the map, Stars hides the city node and opens the map,
	/// and None hides both. The panel must already be loaded, because the city node lookup is used
	/// without a null check.
	/// </summary>
	public static void setShowType()
	{
		if (StarSystem.showType == StarSystem.StarsShowType.Citys)
		{
			StarSystem.GetCitysNode().gameObject.SetActive(true);
			StarSystemMap.Close();
		}
		else if (StarSystem.showType == StarSystem.StarsShowType.Stars)
		{
			StarSystem.GetCitysNode().gameObject.SetActive(false);
			StarSystemMap.Open();
		}
		else
		{
			StarSystem.GetCitysNode().gameObject.SetActive(false);
			StarSystemMap.Close();
		}
	}

	public static Transform GetCitysNode()
	{
		Transform uITransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys");
		return uITransform;
	}

	public static Transform GetSeacherNode()
	{
		Transform uITransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher");
		return uITransform;
	}

	public static void setSeacherPos()
	{
		Transform seacherNode = StarSystem.GetSeacherNode();
		if (seacherNode)
		{
			seacherNode.localPosition = new Vector3(StarSystem.myClientPos.x, StarSystem.myClientPos.y, 0f);
			StarSystem.SeachArea();
		}
	}

	/// <summary>
	/// Reverses the negation in GetClientMapPos: offset (24000, 23000) gives centre (1000, 2000),
	/// which is then clamped again. The Seacher node must exist.
	/// </summary>
	public static Vector2 getNowScreenCenterPos()
	{
		Vector3 localPosition = StarSystem.GetSeacherNode().localPosition;
		Vector2 vector = new Vector2(localPosition.x, localPosition.y);
		vector = StarSystem.MapSize / 2f - vector;
		return StarSystem.AjustNowScreenPos(vector);
	}

	/// <summary>
	/// Clamps a centre so that half the fixed view fits on each side: x into [568, 49432] and y
	/// into [320, 49680].
	/// </summary>
	public static Vector2 AjustNowScreenPos(Vector2 nowPos)
	{
		float num = nowPos.x;
		float num2 = nowPos.y;
		if (num < StarSystem.IOS5sScreenSize.x / 2f)
		{
			num = StarSystem.IOS5sScreenSize.x / 2f;
		}
		if (num > StarSystem.MapSize.x - StarSystem.IOS5sScreenSize.x / 2f)
		{
			num = StarSystem.MapSize.x - StarSystem.IOS5sScreenSize.x / 2f;
		}
		if (num2 < StarSystem.IOS5sScreenSize.y / 2f)
		{
			num2 = StarSystem.IOS5sScreenSize.y / 2f;
		}
		if (num2 > StarSystem.MapSize.y - StarSystem.IOS5sScreenSize.y / 2f)
		{
			num2 = StarSystem.MapSize.y - StarSystem.IOS5sScreenSize.y / 2f;
		}
		return new Vector2(num, num2);
	}

	/// <summary>
	/// Scales, clamps, then negates from the map centre: server (10, 10) scales to (100, 100),
	/// clamps to (568, 320) and returns (24432, 24680).
	/// </summary>
	public static Vector2 GetClientMapPos(Vector2 serverPos)
	{
		Vector2 vector = serverPos * (float)StarSystem.MapScale;
		vector = StarSystem.AjustNowScreenPos(vector);
		vector = StarSystem.MapSize / 2f - vector;
		return vector;
	}

	/// <summary>
	/// Only scales, with no clamp or negation, because markers are placed inside the Seacher node,
	/// which already carries the offset.
	/// </summary>
	public static Vector2 GetClientItemPos(Vector2 serverPos)
	{
		return serverPos * (float)StarSystem.MapScale;
	}
}
