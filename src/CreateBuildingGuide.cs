using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导建造一个建筑：主界面建造按钮 → 商店分页 → 商品 → 确认放置；服务器建好该类建筑后结束，
/// 由上一层引导接着执行。
/// Guides to building one building of the mission's type (or of the type given): the main create
/// button, the shop tab of the good, the buy button of the good's row, then the confirm button of
/// the placed building; it finishes when the server reports a new building of the type.
/// </summary>
public class CreateBuildingGuide : UiMissionGuide
{
	private string buildingType;
	private string goodId;
	/// <summary>
	/// Set once the placed building is confirmed; only the server's new building moves on then.
	/// </summary>
	private bool isWaitingCreated;
	private int placeTries;
	const int MAX_PLACE_TRIES = 10;

	public CreateBuildingGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step, string buildingType = null)
		: base(missionId, parent, isDaily, step)
	{
		this.buildingType = buildingType;
	}

	protected override void Init()
	{
		base.Init();
		if (string.IsNullOrEmpty(buildingType))
		{
			buildingType = GetBuildingTypeOfMission();
		}
		goodId = FindGoodId(buildingType);
		isWaitingCreated = false;
		if (goodId == null)
		{
			UtilLog.LogWarning("no shop good builds " + buildingType);
			Stop();
			return;
		}
		Execute();
	}

	static string FindGoodId(string buildingType)
	{
		foreach (object key in BuildShopData.GetData().Keys)
		{
			if (BuildShopInfo.GetBuildType((string)key) == buildingType)
			{
				return (string)key;
			}
		}
		return null;
	}

	public override void Execute()
	{
		if (isWaitingCreated)
		{
			return;
		}
		BuildingBase unconfirmed = CityBuildingCtrl.GetSelectedBuilding();
		if (unconfirmed != null && unconfirmed.IsUnconfirmed && unconfirmed.Type == buildingType)
		{
			PointAtUi(BuildingHud.BuildingCreateBtn);
			return;
		}
		Transform shop = UIManager.GetUITransform(UIBuildingShop.PATH_BUILDING_SHOP_PANEL);
		if (shop == null || !shop.gameObject.activeInHierarchy)
		{
			PointAtUiPath(UIMainInfo.PATH_MAIN_CREATE_BTN);
			return;
		}
		Transform item = BuildingShop.GetItemTransformByGoodId(goodId);
		if (item != null && item.gameObject.activeInHierarchy)
		{
			PointAtUi(item.Find("GetBtn"));
			return;
		}
		switch (BuildShopInfo.GetGoodTypeKey(goodId))
		{
			case BuildingShop.ARMY_TYPE_KEY:
				PointAtUiPath(UIBuildingShop.PATH_BUILDING_ARMY_BTN);
				break;
			case BuildingShop.DEFEND_TYPE_KEY:
				PointAtUiPath(UIBuildingShop.PATH_BUILDING_DEFEND_BTN);
				break;
			default:
				PointAtUiPath(UIBuildingShop.PATH_BUILDING_RES_BTN);
				break;
		}
	}

	protected override void OnWaitedClick(Transform transform)
	{
		// The shop places the building a frame or more after the buy click.
		if (transform.name == "GetBtn")
		{
			placeTries = 0;
			WaitingTransformToBeClicked = null;
			GuideUtil.Clear();
			TimeManager.RunAfterFrame(2, WaitPlaced, null);
			return;
		}
		if (transform == BuildingHud.BuildingCreateBtn)
		{
			// A refused confirm (occupied ground, full queue) leaves the building unconfirmed, so
			// the guide points at confirm again.
			isWaitingCreated = true;
			TimeManager.RunAfterFrame(2, CheckConfirmed, null);
			WaitingTransformToBeClicked = null;
			GuideUtil.Clear();
			return;
		}
		ExecuteLater();
	}

	void WaitPlaced(object args)
	{
		if (!IsRunning)
		{
			return;
		}
		BuildingBase placed = CityBuildingCtrl.GetSelectedBuilding();
		if ((placed == null || !placed.IsUnconfirmed) && ++placeTries < MAX_PLACE_TRIES)
		{
			TimeManager.RunAfterFrame(2, WaitPlaced, null);
			return;
		}
		Execute();
	}

	void CheckConfirmed(object args)
	{
		if (!IsRunning)
		{
			return;
		}
		BuildingBase unconfirmed = CityBuildingCtrl.GetSelectedBuilding();
		if (unconfirmed != null && unconfirmed.IsUnconfirmed)
		{
			isWaitingCreated = false;
			Execute();
		}
	}

	public override void OnNewBuildingCreated(string buildType)
	{
		if (buildType == buildingType)
		{
			Finish();
		}
	}
}
