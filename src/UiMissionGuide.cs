using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps shared by the mission guides that lead through the base's UI: point the arrow at a
/// control or a building and wait for it to be clicked (WaitingTransformToBeClicked), find a
/// control that a panel is about to show by polling every few frames, and bring up the menu of a
/// building of a type. A control that does not show up after MAX_FIND_TRIES stops the guide.
/// </summary>
public abstract class UiMissionGuide : BaseMissionGuide
{
	protected const string PATH_BUILDING_MENU_BUTTON = UIBuilding.PATH_BUILDING_MENU + "/" + UIBuilding.NAME_BUILDING_MENU_CONTAINER + "/{0}/Main";
	protected const string PATH_ALERT_SURE = "/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure";
	const int FIND_INTERVAL_FRAMES = 10;
	const int MAX_FIND_TRIES = 30;

	int findTries;
	string findingPath;

	protected UiMissionGuide(string missionId, BaseMissionGuide parent, bool isDaily, int startStep)
		: base(missionId, parent, isDaily, startStep)
	{
	}

	protected bool IsRunning
	{
		get { return Instance == this; }
	}

	protected string GetBuildingTypeOfMission()
	{
		return IsDaily ? ChallengeTaskInfo.GetBuildingType(MissionId) : MissionInfo.GetBuildingType(MissionId);
	}

	protected void PointAtUi(Transform target)
	{
		findingPath = null;
		WaitingTransformToBeClicked = target;
		GuideUtil.Clear();
		GuideUtil.PutGuideOnUi(target);
	}

	/// <summary>
	/// Points at the active control under path, waiting for it to show when a panel opens later.
	/// </summary>
	protected void PointAtUiPath(string path)
	{
		findingPath = path;
		findTries = 0;
		WaitingTransformToBeClicked = null;
		FindUi(path);
	}

	void FindUi(object param)
	{
		string path = (string)param;
		if (!IsRunning || findingPath != path)
		{
			return;
		}
		Transform target = UIManager.GetUITransformForAnyRoot(path);
		if (target != null && target.gameObject.activeInHierarchy)
		{
			PointAtUi(target);
			return;
		}
		findTries++;
		if (findTries >= MAX_FIND_TRIES)
		{
			UtilLog.LogWarning("guide target not found:" + path);
			Stop();
			return;
		}
		TimeManager.RunAfterFrame(FIND_INTERVAL_FRAMES, FindUi, path);
	}

	protected void PointAtBuilding(BuildingBase building)
	{
		findingPath = null;
		GuideUtil.Clear();
		Vector3 pos = building.Hud3D != null ? building.Hud3D.position : building.transform.position;
		GuideUtil.PutGuideOnBuilding(pos, false);
		WaitingTransformToBeClicked = building.transform;
	}

	/// <summary>
	/// Runs Execute a few frames later, after the click's own handler has opened what it opens.
	/// </summary>
	protected void ExecuteLater()
	{
		WaitingTransformToBeClicked = null;
		GuideUtil.Clear();
		TimeManager.RunAfterFrame(2, ExecuteIfRunning, null);
	}

	void ExecuteIfRunning(object args)
	{
		if (IsRunning)
		{
			Execute();
		}
	}

	protected static bool IsSelected(BuildingBase building)
	{
		return CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding == building;
	}

	/// <summary>
	/// The building of the type to act on: the selected one if it has the type, else the one of
	/// the highest level; null when the base has none.
	/// </summary>
	protected static BuildingBase FindBuilding(string buildingType)
	{
		if (CityBuildingCtrl.Instance == null)
		{
			return null;
		}
		BuildingBase selected = CityBuildingCtrl.Instance.SelectedBuilding;
		if (selected != null && selected.Type == buildingType && !selected.IsUnconfirmed)
		{
			return selected;
		}
		return CityBuildingCtrl.Instance.GetTopLevelBuildingByType(buildingType);
	}

	/// <summary>
	/// Points at the building until it is selected, then at the menu button; false when the base
	/// has no building of the type.
	/// </summary>
	protected bool PointAtMenuButtonOf(string buildingType, string buttonId)
	{
		BuildingBase building = FindBuilding(buildingType);
		if (building == null)
		{
			return false;
		}
		if (!IsSelected(building))
		{
			PointAtBuilding(building);
			return true;
		}
		PointAtUiPath(string.Format(PATH_BUILDING_MENU_BUTTON, buttonId));
		return true;
	}

	/// <summary>
	/// A building to build first is handed to CreateBuildingGuide, which restarts this guide when
	/// the building is there.
	/// </summary>
	protected void GuideToCreate()
	{
		new CreateBuildingGuide(MissionId, this, IsDaily, StartStep).Start();
	}

	/// <summary>
	/// Selecting the building pointed at moves on; selecting another one ends the guide.
	/// </summary>
	public override void OnBuildingSelected(Transform transform)
	{
		if (WaitingTransformToBeClicked == null)
		{
			return;
		}
		if (WaitingTransformToBeClicked != transform)
		{
			Stop();
			return;
		}
		ExecuteLater();
	}

	public override void OnUiButtonClicked(Transform transform)
	{
		if (!IsUiClickValid(transform))
		{
			return;
		}
		OnWaitedClick(transform);
	}

	/// <summary>
	/// The awaited control was clicked.
	/// </summary>
	protected virtual void OnWaitedClick(Transform transform)
	{
		ExecuteLater();
	}
}
