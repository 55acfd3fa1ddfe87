using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导训练任务要求数量的兵：选中产出该兵种的建筑 → 菜单训练按钮 → 训练面板中该兵种；
/// 已有和排队中的数量达到要求即结束，没有该建筑时先引导建造。
/// Guides to training the mission's number of a unit: select the building that trains it
/// (SoldierBuildInfo's bldType), press its train button, then the unit in the train panel until
/// the units owned and queued reach the number.
/// </summary>
public class TrainNSoldierGuide : UiMissionGuide
{
	private string soldierType;
	private int amount;
	private string buildingType;

	public TrainNSoldierGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
		: base(missionId, parent, isDaily, step)
	{
	}

	protected override void Init()
	{
		base.Init();
		soldierType = MissionInfo.GetSoldierType(MissionId);
		amount = MissionInfo.GetSoldierRequireAmount(MissionId);
		buildingType = SoldierBuildInfo.GetBuildType(soldierType);
		Execute();
	}

	static string GetTrainButtonId(string buildingType)
	{
		switch (buildingType)
		{
			case "b1012":
				return "btn22";
			case "b1013":
				return "btn21";
			default:
				return "btn05";
		}
	}

	/// <summary>
	/// Units of the type standing in the base plus those queued in every building.
	/// </summary>
	int GetOwnedAndQueued()
	{
		int count = 0;
		Dictionary<string, int> amounts = SoldierUtil.GetSoldierTypeAmountMap();
		if (amounts.ContainsKey(soldierType))
		{
			count += amounts[soldierType];
		}
		foreach (BuildingBase building in CityBuildingCtrl.GetBuildingsByType(buildingType))
		{
			MilitaryBuilding military = building as MilitaryBuilding;
			if (military != null)
			{
				count += military.GetTrainingSoldierAmount(soldierType);
			}
		}
		return count;
	}

	public override void Execute()
	{
		if (GetOwnedAndQueued() >= amount)
		{
			Finish();
			return;
		}
		if (TrainArmyCtrl.IsOpened())
		{
			Transform item = TrainArmyCtrl.GetTrBySoldierType(soldierType);
			if (item == null)
			{
				Stop();
				return;
			}
			PointAtUi(item);
			return;
		}
		if (!PointAtMenuButtonOf(buildingType, GetTrainButtonId(buildingType)))
		{
			new CreateBuildingGuide(MissionId, this, IsDaily, StartStep, buildingType).Start();
		}
	}

	/// <summary>
	/// Each press of the unit queues one; the guide keeps pointing until enough are queued.
	/// </summary>
	public override void OnNewSoldierAddToQueue(SoldierInfo item)
	{
		if (item.sType == soldierType && GetOwnedAndQueued() >= amount)
		{
			Finish();
		}
	}

	public override void OnNewSoldierTrained()
	{
		if (GetOwnedAndQueued() >= amount)
		{
			Finish();
		}
	}
}
