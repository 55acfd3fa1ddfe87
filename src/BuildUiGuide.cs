using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导按顺序点击任务配置的界面路径（uiList）；路径在建筑菜单里时先引导选中该类建筑，
/// 没有该建筑则先引导建造。
/// Guides through the mission's uiList, clicking each control in turn; for a control of the
/// building menu the mission's building is selected first (built first when missing). A daily
/// task has no uiList, so its type picks the control: the fight button for fights and raids, the
/// arena hint, the player info for a new name, the alliance button of the alliance building, or
/// the produce button of the building that makes the unit.
/// </summary>
public class BuildUiGuide : UiMissionGuide
{
	private List<string> uiList;
	private string buildingType;
	private int index;

	public BuildUiGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
		: base(missionId, parent, isDaily, step)
	{
	}

	protected override void Init()
	{
		base.Init();
		index = StartStep > 0 ? StartStep : 0;
		buildingType = GetBuildingTypeOfMission();
		uiList = IsDaily ? null : MissionInfo.GetUiList(MissionId);
		if (uiList == null)
		{
			uiList = GetDailyUiList();
		}
		if (uiList.Count == 0)
		{
			Stop();
			return;
		}
		Execute();
	}

	List<string> GetDailyUiList()
	{
		List<string> list = new List<string>();
		switch (Type)
		{
			case MissionType.PvpNTimes:
			case MissionType.RobResources:
				list.Add(UIMainInfo.PATH_MAIN_FIGHT_BTN);
				break;
			case MissionType.ParticipateArenaN:
				list.Add(UIMainInfo.PATH_MAIN_INFO_PANEL + "/MainSceneAccesories/Arena");
				break;
			case MissionType.ChangeName:
				list.Add(UIMainInfo.PATH_MAIN_PLAYER_INFO_BTN);
				break;
			case MissionType.JoinLeague:
				buildingType = "b1020";
				list.Add(string.Format(PATH_BUILDING_MENU_BUTTON, "btn11"));
				break;
			case MissionType.TrainSoldier:
				buildingType = "b1007";
				list.Add(string.Format(PATH_BUILDING_MENU_BUTTON, "btn05"));
				break;
			case MissionType.TrainTruck:
				buildingType = "b1013";
				list.Add(string.Format(PATH_BUILDING_MENU_BUTTON, "btn21"));
				break;
			case MissionType.TrainAirforce:
				buildingType = "b1012";
				list.Add(string.Format(PATH_BUILDING_MENU_BUTTON, "btn22"));
				break;
		}
		return list;
	}

	public override void Execute()
	{
		if (index >= uiList.Count)
		{
			Finish();
			return;
		}
		string path = uiList[index];
		if (path.StartsWith(UIBuilding.PATH_BUILDING_MENU + "/") && !string.IsNullOrEmpty(buildingType))
		{
			BuildingBase building = FindBuilding(buildingType);
			if (building == null)
			{
				GuideToCreate();
				return;
			}
			if (!IsSelected(building))
			{
				PointAtBuilding(building);
				return;
			}
		}
		PointAtUiPath(path);
	}

	protected override void OnWaitedClick(Transform transform)
	{
		if (WaitingTransformToBeClicked != null && UtilUnity.GetFullPath(WaitingTransformToBeClicked) == uiList[index])
		{
			index++;
		}
		ExecuteLater();
	}
}
