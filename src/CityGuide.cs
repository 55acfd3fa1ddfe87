using UnityEngine;

/// <summary>
/// Hints in the home base outside the mission guides: a newly bought building set down on
/// occupied ground gets the move-building hint until the player starts dragging it. Added as a
/// module by Main.InitSceneMain.
/// </summary>
public class CityGuide : MonoBehaviour
{
	const float CHECK_INTERVAL = 0.5f;

	static CityGuide instance = null;
	public static CityGuide Instance
	{
		get { return instance; }
	}

	/// <summary>
	/// The building the move hint points at, or null while no hint shows.
	/// </summary>
	BuildingBase hintedBuilding;
	/// <summary>
	/// The building that was already moved once; it gets no hint again.
	/// </summary>
	BuildingBase movedBuilding;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		InvokeRepeating("CheckMoveHint", CHECK_INTERVAL, CHECK_INTERVAL);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// The hint shows only while no mission guide runs, for an unconfirmed building that can't be
	/// placed where it stands.
	/// </summary>
	void CheckMoveHint()
	{
		BuildingBase building = CityBuildingCtrl.GetSelectedBuilding();
		bool needHint = building != null && building.IsUnconfirmed && !building.CanReach && !building.IsDragging
			&& building != movedBuilding && BaseMissionGuide.Instance == null;
		if (needHint && hintedBuilding != building)
		{
			hintedBuilding = building;
			GuideUtil.PutGuideOnBuilding(building.transform.position, true);
		}
		else if (!needHint && hintedBuilding != null)
		{
			HideHint();
		}
	}

	void HideHint()
	{
		hintedBuilding = null;
		GuideUtil.Hide3D();
	}

	public void OnBuildingMoveBegin()
	{
		movedBuilding = CityBuildingCtrl.GetSelectedBuilding();
		if (hintedBuilding != null)
		{
			HideHint();
		}
	}

	public void Clear()
	{
		if (hintedBuilding != null)
		{
			HideHint();
		}
		CancelInvoke("CheckMoveHint");
		Main.DelModule(this);
		instance = null;
	}
}
