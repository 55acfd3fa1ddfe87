using UnityEngine;

/// <summary>
/// 引导研究任务指定的兵种：选中研究所 → 菜单研究按钮 → 研究面板中该兵种的研究按钮；
/// 兵种已达到要求等级或开始研究即结束，没有研究所时先引导建造。
/// Guides to researching the mission's unit: select the research building (b1014 unless the
/// mission names another), press research in its menu, then the unit's research button in the
/// research panel. It ends when the research begins or the unit already has the mission's level.
/// </summary>
public class ResearchMissionGuide : UiMissionGuide
{
	const string PATH_RESEARCH_BUTTON = "/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/{0}/ActionButton/ResearchBtn";
	const string RESEARCH_BUILDING = "b1014";

	private string soldierType;
	private int requireLevel;
	private string buildingType;

	public ResearchMissionGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
		: base(missionId, parent, isDaily, step)
	{
	}

	protected override void Init()
	{
		base.Init();
		soldierType = MissionInfo.GetSoldierType(MissionId);
		requireLevel = MissionInfo.GetResearchRequireLevel(MissionId);
		buildingType = GetBuildingTypeOfMission();
		if (string.IsNullOrEmpty(buildingType))
		{
			buildingType = RESEARCH_BUILDING;
		}
		Execute();
	}

	public override void Execute()
	{
		if (UserData.Instance.GetSoldierLevel(soldierType) >= requireLevel)
		{
			Finish();
			return;
		}
		if (ArmyResearchCtrl.IsOpened())
		{
			ArmyResearchCtrl.Instance.FocusOnItem(soldierType);
			PointAtUiPath(string.Format(PATH_RESEARCH_BUTTON, soldierType));
			return;
		}
		if (!PointAtMenuButtonOf(buildingType, "btn08"))
		{
			GuideToCreate();
		}
	}

	public override void OnBeginResearch(ArmyResearchItem item)
	{
		if (item != null && item.ArmyId == soldierType)
		{
			Finish();
		}
	}

	public override void OnDoneResearch(ArmyResearchItem armyResearchItem)
	{
		ExecuteLater();
	}
}
