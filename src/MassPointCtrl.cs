using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Mass points: where the soldiers trained by each military building (barracks, air factory, tank
/// workshop) gather. The server keeps positions as integers scaled by ten (12.5 on the ground is
/// 125), so Pos2ScaledInt2 and ScaledInt2ToPos convert between the two. The soldiers standing in
/// the base are kept by server id in soldierTable. A point is moved by selecting its building,
/// pressing the mass point button and tapping the ground or dragging the marker; confirm sends it,
/// cancel puts it back.
/// </summary>
public class MassPointCtrl
{
	/// <summary>
	/// Server positions are world positions times this.
	/// </summary>
	public const int POS_SCALE = 10;
	/// <summary>
	/// Height of soldiers and markers on the ground.
	/// </summary>
	const float GROUND_Y = 0.2f;
	/// <summary>
	/// Runs before the soldier (1000) and building (6000) taps, so a tap while setting a point only
	/// moves the point.
	/// </summary>
	const int TAP_ORDER = 500;
	/// <summary>
	/// A drag that starts this near the marker (on the ground) moves it.
	/// </summary>
	const float DRAG_RADIUS = 1.5f;
	const string MARKER_PREFAB = "Building/Widget/MassPoint.prefab";
	const string ALPHA_MARKER_PREFAB = "Building/Widget/MassPointAlpha.prefab";

	public static Dictionary<string, Soldier> soldierTable = new Dictionary<string, Soldier>();
	/// <summary>
	/// Where the server last put each soldier of soldierTable, scaled by ten.
	/// </summary>
	static Dictionary<string, Int2> serverPositions = new Dictionary<string, Int2>();

	/// <summary>
	/// Mass point of each military building by building uid, in world coordinates.
	/// </summary>
	static Dictionary<string, Vector3> massPoints = new Dictionary<string, Vector3>();
	static Transform marker;
	static List<Transform> alphaMarkers = new List<Transform>();
	static MilitaryBuilding settingBuilding;
	static Vector3 settingOrigin;
	static bool draggingMarker;

	public static Int2 Pos2ScaledInt2(Vector3 pos)
	{
		return new Int2(Mathf.RoundToInt(pos.x * POS_SCALE), Mathf.RoundToInt(pos.z * POS_SCALE));
	}

	public static Vector3 ScaledInt2ToPos(Int2 scaled)
	{
		return new Vector3(scaled.x / (float)POS_SCALE, GROUND_Y, scaled.y / (float)POS_SCALE);
	}

	/// <summary>
	/// A building the server has given no point yet gathers its soldiers one cell in front of it.
	/// </summary>
	static Vector3 GetMassPoint(BuildingBase building)
	{
		Vector3 pos;
		if (massPoints.TryGetValue(building.Uid, out pos))
		{
			return pos;
		}
		return new Vector3(building.Coordinate.x + building.Size / 2f, GROUND_Y, building.Coordinate.y - 1f);
	}

	/// <summary>
	/// soldierZone maps a building uid to its point as [x, y] scaled by ten.
	/// </summary>
	public static void UpdateMassPoints(Dictionary<string, object> soldierZone)
	{
		if (soldierZone == null)
		{
			return;
		}
		foreach (KeyValuePair<string, object> kv in soldierZone)
		{
			List<object> pos = (List<object>)kv.Value;
			massPoints[kv.Key] = ScaledInt2ToPos(new Int2(Convert.ToInt32(pos[0]), Convert.ToInt32(pos[1])));
		}
		if (settingBuilding == null && marker != null && marker.gameObject.activeSelf && CityBuildingCtrl.Instance != null)
		{
			MilitaryBuilding selected = CityBuildingCtrl.Instance.SelectedBuilding as MilitaryBuilding;
			if (selected != null)
			{
				marker.position = GetMassPoint(selected);
			}
		}
	}

	/// <summary>
	/// soldierFightInfo lists the soldiers standing in the base by server id, each as a map of
	/// type, level, hp, state and pos ([x, y] scaled by ten). Soldiers back from a fight are
	/// spawned at their position, known ones get their hp, and soldiers no longer listed (gone to
	/// fight or dead) are removed. Only the home base shows them: in a fight or a visited base the
	/// soldiers in view are not the home's.
	/// </summary>
	public static void CheckUpdateSoldier(Dictionary<string, object> soldierFightInfo)
	{
		if (soldierFightInfo == null || Main.GetSceneType() != SceneType.MainCity)
		{
			return;
		}
		List<string> gone = new List<string>();
		foreach (KeyValuePair<string, Soldier> kv in soldierTable)
		{
			if (!soldierFightInfo.ContainsKey(kv.Key))
			{
				gone.Add(kv.Key);
			}
		}
		foreach (string uid in gone)
		{
			Soldier soldier = soldierTable[uid];
			soldierTable.Remove(uid);
			serverPositions.Remove(uid);
			if (soldier != null)
			{
				SoldierUtil.DestroySoldier(soldier);
			}
		}

		foreach (KeyValuePair<string, object> kv in soldierFightInfo)
		{
			Dictionary<string, object> info = (Dictionary<string, object>)kv.Value;
			int hp = Convert.ToInt32(info["hp"]);
			List<object> pos = (List<object>)info["pos"];
			Int2 serverPos = new Int2(Convert.ToInt32(pos[0]), Convert.ToInt32(pos[1]));
			Vector3 worldPos = ScaledInt2ToPos(serverPos);
			Soldier soldier;
			if (soldierTable.TryGetValue(kv.Key, out soldier) && soldier != null)
			{
				soldier.hp = hp;
				soldier.RefreshHpBar();
				// A soldier whose place the server moved (its building's mass point was set, or the
				// player sent it away) walks there: outside a fight no order drives the soldier, only
				// its move handler.
				Int2 lastPos;
				if (serverPositions.TryGetValue(kv.Key, out lastPos) && !lastPos.Equals(serverPos))
				{
					soldier.moveHandler.MoveTo(new Vector2(worldPos.x, worldPos.z));
				}
			}
			else
			{
				soldier = SpawnSoldier(kv.Key, (string)info["type"], Convert.ToInt32(info["level"]), worldPos);
				soldier.hp = hp;
				soldier.RefreshHpBar();
			}
			serverPositions[kv.Key] = serverPos;
			if (info.ContainsKey("state"))
			{
				soldier.SetCommandState((SoldierCommandState)Convert.ToInt32(info["state"]));
			}
		}
	}

	/// <summary>
	/// A soldier of the player's side, standing at pos; it is hidden while the base is coming back
	/// from a fight until ShowAllSoldier.
	/// </summary>
	public static Soldier SpawnSoldier(string uid, string type, int level, Vector3 pos)
	{
		int hp = ArmyNatureInfo.GetSoldierHp(UtilString.GetIdFromTypeLevel(type, level));
		Soldier soldier = SoldierUtil.NewAttackSoldier(uid, type, level, hp, new Vector2(pos.x, pos.z));
		soldier.ShowCommandStateIcon(true);
		soldierTable[uid] = soldier;
		if (FightCtrl.IsExitingFight)
		{
			soldier.gameObject.SetActive(false);
		}
		return soldier;
	}

	public static void ShowAllSoldier()
	{
		foreach (Soldier soldier in soldierTable.Values)
		{
			if (soldier != null)
			{
				soldier.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Sends the soldiers' new positions: server id to [x, y] scaled by ten.
	/// </summary>
	public static void C2SSetSoldierPos(Dictionary<string, object> posMap)
	{
		List<object> args = new List<object>();
		args.Add(posMap);
		TcpRpc.Call(RpcDispatch.RPC_SERVER_SET_SOLDIER_POS, args);
	}

	#region marker of the selected building

	public static void ShowMassPointOfBuilding(MilitaryBuilding building)
	{
		if (marker == null)
		{
			marker = NewMarker(MARKER_PREFAB, "MassPoint");
			if (marker == null)
			{
				return;
			}
		}
		marker.position = GetMassPoint(building);
		marker.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the marker; a setting still running is cancelled.
	/// </summary>
	public static void HideMassPoint()
	{
		if (settingBuilding != null)
		{
			StopSetting(true);
		}
		if (marker != null)
		{
			marker.gameObject.SetActive(false);
		}
	}

	static Transform NewMarker(string prefabPath, string name)
	{
		GameObject prefab = AssetManager.GetAsset(prefabPath) as GameObject;
		if (prefab == null || CityBuildingCtrl.Instance == null)
		{
			return null;
		}
		GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
		go.name = name;
		go.transform.parent = CityBuildingCtrl.Instance.transform;
		return go.transform;
	}

	#endregion

	#region setting a point

	public static bool IsSettingMassPoint()
	{
		return settingBuilding != null;
	}

	/// <summary>
	/// Starts moving the point of the building: taps on the ground move the marker until
	/// StopSetting.
	/// </summary>
	public static void StartSetting(MilitaryBuilding building)
	{
		if (settingBuilding != null)
		{
			StopSetting(true);
		}
		settingBuilding = building;
		settingOrigin = GetMassPoint(building);
		ShowMassPointOfBuilding(building);
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, TAP_ORDER, OnSettingTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, TAP_ORDER, OnMarkerDragBegin);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, TAP_ORDER, OnMarkerDragMove);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, TAP_ORDER, OnMarkerDragEnd);
	}

	/// <summary>
	/// Ends a setting: cancelled puts the point back, otherwise the new point is kept and sent as
	/// [building uid, x, y] scaled by ten.
	/// </summary>
	public static void StopSetting(bool cancel)
	{
		if (settingBuilding == null)
		{
			return;
		}
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, TAP_ORDER);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, TAP_ORDER);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, TAP_ORDER);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, TAP_ORDER);
		draggingMarker = false;
		MilitaryBuilding building = settingBuilding;
		settingBuilding = null;
		if (cancel)
		{
			if (marker != null)
			{
				marker.position = settingOrigin;
			}
			return;
		}
		Vector3 pos = marker != null ? marker.position : settingOrigin;
		massPoints[building.Uid] = pos;
		Int2 scaled = Pos2ScaledInt2(pos);
		List<object> args = new List<object>() { building.Uid, scaled.x, scaled.y };
		TcpRpc.Call(RpcDispatch.RPC_SERVER_SET_MASS_POINT, args);
	}

	/// <summary>
	/// Moves the marker to the tapped ground, kept inside the map; taps on the UI pass through.
	/// </summary>
	static bool OnSettingTap(object param)
	{
		if (settingBuilding == null || UIManager.IsUITouched())
		{
			return false;
		}
		MoveMarkerTo(param);
		return true;
	}

	/// <summary>
	/// The marker goes to the ground under the finger, kept inside the map.
	/// </summary>
	static void MoveMarkerTo(object param)
	{
		List<object> paramList = param as List<object>;
		Vector2 fingerPos = (Vector2)paramList[1];
		Vector3 pos = MainCamera.Instance.GetEyesightPos(fingerPos);
		pos = new Vector3(Mathf.Clamp(pos.x, 0f, Map.Size), GROUND_Y, Mathf.Clamp(pos.z, 0f, Map.Size));
		if (marker != null)
		{
			marker.position = pos;
		}
	}

	/// <summary>
	/// A drag that starts on the marker carries it; any other drag is left to the camera.
	/// </summary>
	static bool OnMarkerDragBegin(object param)
	{
		if (settingBuilding == null || marker == null || UIManager.IsUITouched())
		{
			return false;
		}
		List<object> paramList = param as List<object>;
		Vector3 pos = MainCamera.Instance.GetEyesightPos((Vector2)paramList[1]);
		Vector3 markerPos = marker.position;
		draggingMarker = new Vector2(pos.x - markerPos.x, pos.z - markerPos.z).magnitude <= DRAG_RADIUS;
		return draggingMarker;
	}

	static bool OnMarkerDragMove(object param)
	{
		if (!draggingMarker)
		{
			return false;
		}
		MoveMarkerTo(param);
		return true;
	}

	static bool OnMarkerDragEnd(object param)
	{
		if (!draggingMarker)
		{
			return false;
		}
		draggingMarker = false;
		MoveMarkerTo(param);
		return true;
	}

	#endregion

	#region points shown while a building moves

	/// <summary>
	/// While a building is placed or moved, the points of the given factories show faded so it is
	/// not set down on them.
	/// </summary>
	public static void CreateMassPointOfAlphaBuilding(List<string> uids)
	{
		DestroyMassPointOfAlphaBuilding();
		if (CityBuildingCtrl.Instance == null)
		{
			return;
		}
		foreach (string uid in uids)
		{
			BuildingBase building = CityBuildingCtrl.Instance.GetBuildingByKey(uid);
			if (building == null)
			{
				continue;
			}
			Transform alphaMarker = NewMarker(ALPHA_MARKER_PREFAB, "MassPointAlpha");
			if (alphaMarker == null)
			{
				return;
			}
			alphaMarker.position = GetMassPoint(building);
			alphaMarkers.Add(alphaMarker);
		}
	}

	public static void DestroyMassPointOfAlphaBuilding()
	{
		foreach (Transform alphaMarker in alphaMarkers)
		{
			if (alphaMarker != null)
			{
				UnityEngine.Object.Destroy(alphaMarker.gameObject);
			}
		}
		alphaMarkers.Clear();
	}

	#endregion

	/// <summary>
	/// Drops the points, markers and the soldiers of the table: the scene that shows them is left
	/// (a fight or a visit clears the soldier registry before it builds its own units).
	/// </summary>
	public static void Clear()
	{
		if (settingBuilding != null)
		{
			StopSetting(true);
		}
		DestroyMassPointOfAlphaBuilding();
		if (marker != null)
		{
			UnityEngine.Object.Destroy(marker.gameObject);
			marker = null;
		}
		foreach (Soldier soldier in soldierTable.Values)
		{
			if (soldier != null)
			{
				SoldierUtil.DestroySoldier(soldier);
			}
		}
		soldierTable.Clear();
		serverPositions.Clear();
		massPoints.Clear();
	}

	/// <summary>
	/// Fresh state for a newly built home base; the points and soldiers come with the next train
	/// info from the server.
	/// </summary>
	public static void ClearAndInit()
	{
		Clear();
		TrainArmyCtrl.RefreshArmyTrainInfo();
	}
}
