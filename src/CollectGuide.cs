using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导收集资源：指向可收集的资源建筑，点中即收集；尚不可收集时选中后指向菜单的收集按钮。
/// Guides to collecting gas or minerals: points at a building of the resource that has something
/// to collect (a tap on it collects), or at one of them and then its collect button. The
/// mission's building type is used when it names one; otherwise gas comes from the gas plant
/// (b1002) and minerals from the main base (b1001).
/// </summary>
public class CollectGuide : UiMissionGuide
{
	private string buildingType;
	private ResourceBuilding target;
	private bool targetCouldCollect;

	public CollectGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
		: base(missionId, parent, isDaily, step)
	{
	}

	protected override void Init()
	{
		base.Init();
		buildingType = GetBuildingTypeOfMission();
		if (string.IsNullOrEmpty(buildingType))
		{
			buildingType = Type == MissionType.CollectGas ? "b1002" : "b1001";
		}
		Execute();
	}

	public override void Execute()
	{
		List<BuildingBase> buildings = CityBuildingCtrl.GetBuildingsByType(buildingType);
		target = null;
		foreach (BuildingBase building in buildings)
		{
			ResourceBuilding res = building as ResourceBuilding;
			if (res == null)
			{
				continue;
			}
			if (target == null || (res.CanCollect && !target.CanCollect) || IsSelected(res))
			{
				target = res;
			}
		}
		if (target == null)
		{
			GuideToCreate();
			return;
		}
		targetCouldCollect = target.CanCollect;
		if (!IsSelected(target))
		{
			PointAtBuilding(target);
			return;
		}
		if (!target.CanCollect)
		{
			TinyTip.Instance().SetTip("资源生产中...");
			Stop();
			return;
		}
		PointAtUiPath(string.Format(PATH_BUILDING_MENU_BUTTON, "btn06"));
	}

	/// <summary>
	/// A tap on a building that could collect has collected already.
	/// </summary>
	public override void OnBuildingSelected(Transform transform)
	{
		if (target != null && transform == target.transform && targetCouldCollect && !target.CanCollect)
		{
			Finish();
			return;
		}
		base.OnBuildingSelected(transform);
	}

	protected override void OnWaitedClick(Transform transform)
	{
		if (target != null && IsSelected(target) && targetCouldCollect && !target.CanCollect)
		{
			Finish();
			return;
		}
		ExecuteLater();
	}
}
