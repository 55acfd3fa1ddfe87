using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导目标建筑升级到任务要求的等级：选中建筑 → 菜单升级 → 详情面板升级按钮；
/// 正在升级时引导立即完成；没有该建筑时先引导建造。
/// Guides a building of the mission's type up to the mission's level (a daily task: one level
/// above the highest it has when the guide starts): select it, press upgrade in its menu, then the
/// upgrade button of the info panel. A building already upgrading is guided to finish now, and a
/// missing one is built first.
/// </summary>
public class UpgradeBuildingGuide : UiMissionGuide
{
	private string buildingType;
	private int targetLevel;

	public UpgradeBuildingGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
		: base(missionId, parent, isDaily, step)
	{
	}

	protected override void Init()
	{
		base.Init();
		buildingType = GetBuildingTypeOfMission();
		if (IsDaily)
		{
			BuildingBase top = CityBuildingCtrl.Instance.GetTopLevelBuildingByType(buildingType);
			targetLevel = (top != null ? top.Level : 0) + 1;
		}
		else
		{
			targetLevel = MissionInfo.GetBuildRequireLevel(MissionId);
		}
		Execute();
	}

	public override void Execute()
	{
		// Short resources ask whether to pay gold instead.
		if (AlertDialog.ConfirmButton != null && AlertDialog.ConfirmButton.gameObject.activeInHierarchy)
		{
			PointAtUi(AlertDialog.ConfirmButton);
			return;
		}
		BuildingBase top = CityBuildingCtrl.Instance.GetTopLevelBuildingByType(buildingType);
		if (top == null)
		{
			GuideToCreate();
			return;
		}
		if (top.Level >= targetLevel && top.State != BuildingState.Upgrading)
		{
			Finish();
			return;
		}
		List<BuildingBase> upgrading = CityBuildingCtrl.Instance.GetUpgradingBuildingsByType(buildingType);
		if (upgrading.Count > 0)
		{
			BuildingBase building = upgrading[0];
			foreach (BuildingBase b in upgrading)
			{
				if (IsSelected(b))
				{
					building = b;
				}
			}
			if (!IsSelected(building))
			{
				PointAtBuilding(building);
				return;
			}
			PointAtUi(BuildingMenu.FinishImmediatelyButton);
			return;
		}
		if (!IsSelected(top))
		{
			PointAtBuilding(top);
			return;
		}
		if (BuildingInfoCtrl.Instance != null && BuildingInfoCtrl.Instance.gameObject.activeInHierarchy)
		{
			PointAtUi(BuildingInfoCtrl.Instance.UpgradeButton);
			return;
		}
		PointAtUiPath(string.Format(PATH_BUILDING_MENU_BUTTON, "btn01"));
	}

	protected override void OnWaitedClick(Transform transform)
	{
		// Finish now asks for a confirm first.
		if (transform == BuildingMenu.FinishImmediatelyButton)
		{
			PointAtUiPath(PATH_ALERT_SURE);
			return;
		}
		ExecuteLater();
	}

	public override void OnBuildingBeginUpgrade(Transform transform)
	{
		ExecuteLater();
	}

	public override void OnBuildingDoneUpgrade(Transform transform)
	{
		ExecuteLater();
	}
}
