/*
 * Handles resource buildings: producers that yield resources on a collect interval, and warehouses
 * that show how full they are. Each frame CustomUpdate hides collection while upgrading and shows
 * the full marker for non-producers. For producers it sets canCollect once the interval has passed
 * and picks the icon background by whether all matching warehouses are full. Collect checks
 * readiness and warehouse space, sends the request, plays effects and resets the timer locally.
 * IsFixUpgradeRequirement collects before an upgrade and sets a flag so ContinueUpgradeRequest can
 * resume it.
 */
using UnityEngine;
using System.Collections.Generic;
using static CommonMacro;

/// <summary>
/// 能量容器类。
/// </summary>
public class ResourceBuilding : BuildingBase
{
	/// <summary>
	/// Set by CustomUpdate when the interval has passed and cleared by Collect or upgrading; gates
	/// collection and the upgrade path.
	/// </summary>
	private bool canCollect = false;
	
	private static Dictionary<CapacityType, string> capacitySprite = new Dictionary<CapacityType, string>{
		{ CapacityType.Mineral, "jingkuang" }, 
		{ CapacityType.Gas, "qikuang" }, 
		{ CapacityType.Population, string.Empty },
	};
	
	/// <summary>
	/// Children whose names end in a, b or c, filled by Init; UpdateCapacityState lights one of
	/// them as a fill gauge.
	/// </summary>
	private List<GameObject> capacityIndicators;
	
	/// <summary>
	/// Set when an upgrade was deferred to collect first; ContinueUpgradeRequest consumes it.
	/// </summary>
	private bool isWaitingCollectFeedback = false;
	
	/// <summary>
	/// Written only by UpdateCapacityState and read by the static warehouse checks.
	/// </summary>
	private bool isFull = false;
	
	/// <summary>
	/// Amount produced per interval, set in Init for producers.
	/// </summary>
	private int producity = 0;
	
	private string mineralColor = "00D6FF";
	
	private string gasColor = "00FF00";
	
	/// <summary>
	/// 是否人口类资源（人口容量）。
	/// </summary>
	public bool IsPopulationResource
	{
		get { return CapacityType == global::CapacityType.Population; }
	}
	
	/// <summary>
	/// 是否晶体或合金或暗物质。
	/// </summary>
	public bool IsGasOrMineralOrDarkMatter
	{
		get { return (CapacityType == global::CapacityType.Gas || 
						CapacityType == global::CapacityType.Mineral || 
						CapacityType == global::CapacityType.DarkMatter); 
		}
	}
	
	/// <summary>
	/// 是否是资源采集建筑种类。
	/// </summary>
	public bool IsResourceCollectBuilding
	{
		get
		{
			// A positive CollectInterval, read in InitStaticProperties, marks a producer.
			return this.CollectInterval > 0;
		}
	}
	
	public bool CanCollect
	{
		get
		{
			return canCollect;
		}
	}
	
	/// <summary>
	/// 是否已满（上限值）。
	/// </summary>
	public bool IsFull
	{
		get { return isFull; }
	}
	
	/// <summary>
	/// 资源建筑的生产量。
	/// </summary>
	public int Producity
	{
		get { return producity; }
	}
	
	//每帧更新
	protected override void CustomUpdate()
	{
		base.CustomUpdate();//update倒计时的更新

		// 正在升级中
		if (State == BuildingState.Upgrading) {
			// While upgrading, readiness is cleared and icons hidden; afterwards the time check
			// below sets it again.
			ResourceCollectionIcon.gameObject.SetActive(false);
			FullIndicator.gameObject.SetActive(false);
			canCollect = false;
			BuildingMenu.UpdateCancollectStatus(this);
			return;
		}
		
		// 非资源收集建筑
		if (!this.IsResourceCollectBuilding)
		{
			// 刷新上限
			if(FullIndicator)
				FullIndicator.gameObject.SetActive(IsFull);
			return;
		}
		
		//可以从建筑_x身上收获资源了
		if(canCollect == false)
		{
			// Example: last collect at 1000 with interval 600 waits at 1599 and becomes
			// collectable at 1600.
			int collectTime = TimeManager.GetServerTime() - LastCollectTime;
			if(collectTime < CollectInterval)
			{
				//time not enough
				return;
			}
			//可以收集资源！
			canCollect = true;
			BuildingMenu.UpdateCancollectStatus(this);
			if(ResourceCollectionIcon)
			{
				ResourceCollectionIcon.gameObject.SetActive(true);//让时钟出来
			}
		}//end of 资源时间到
		
		// Updated every frame while ready, so the background follows warehouse fullness as it
		// changes.
		if(this.CapacityType == global::CapacityType.Mineral)
		{
			if(ResourceCollectionIcon)
				ResourceCollectionIcon.Find("res_mineral").transform.Find("Bg").GetComponent<UISprite>().spriteName = IsMineralFull(false) ? "sj2" : "sj1";
		}
		else if(this.CapacityType == global::CapacityType.Gas)
		{
			if(ResourceCollectionIcon)
				ResourceCollectionIcon.Find("res_gas").transform.Find("Bg").GetComponent<UISprite>().spriteName = IsGasFull(false) ? "trq2" : "trq1";
		}
	}
	
	/// <summary>
	/// 收集的资源。
	/// </summary>
	/// <param name='isShowDialog'>
	/// 是否显示资源状态提示框。
	/// </param>
	public void Collect(bool isShowDialog)
	{
		if(canCollect == false)
		{
			TinyTip.Instance().SetTip("资源生产中...");
			return;
		}
		//取得资源名，看容量是否已满
		switch(this.CapacityType)
		{
		case global::CapacityType.Mineral:
			// A full warehouse set aborts collection, with a tip when asked; other capacity types
			// skip the check.
			if (IsMineralFull(isShowDialog))
				return;
				break;
		case global::CapacityType.Gas:
			if (IsGasFull(isShowDialog))
				return;
				break;
		case global::CapacityType.DarkMatter:
			if (IsDarkMatterFull(isShowDialog))
				return;
				break;
		}

		List<object> req = new List<object>();
		req.Add(this.Uid);
		// Request 1008 carries only this building's uid; local state below changes at once without
		// waiting for a reply.
		TcpRpc.Call(1008, req);
		ResourceCollectionIcon.gameObject.SetActive(false);
		// Must run before LastCollectTime is reset, since the amount shown comes from the time
		// since the last collect.
		ShowCollectEffect();
		// 立即本地生效。
		LastCollectTime = TimeManager.GetServerTime();
		canCollect = false;
		BuildingMenu.UpdateCancollectStatus(this);
	}
	
	private void ShowCollectEffect()
	{
		//计算可生产资源数量
		int offlineTime = TimeManager.GetServerTime() - LastCollectTime;
		// Example: 1300 seconds with interval 600 gives 2 intervals, at 50 each 100, capped at
		// Capacity; a count of zero is raised to 1. Any non-mineral type shows as gas.
		int intervalCount = offlineTime / this.CollectInterval;
		if (intervalCount == 0) intervalCount = 1;
		int totalCount = intervalCount * this.producity > this.Capacity ? this.Capacity : intervalCount * this.producity;
		ResourceTopupEffect.Show(totalCount,
			this.CapacityType == global::CapacityType.Mineral ? 
				ResourceType.Mineral : ResourceType.Gas, 
			CountDown.position);
		
		MainInfo.ShowFlyEffectToUI(this.CapacityType, base.transform.position);
	}
	
	/// <summary>
	/// 更新容量状态。
	/// </summary>
	public void UpdateCapacityState()
	{
		
		//其他好像不用提示
		if (State == BuildingState.Upgrading) return;
		
		// Producers and population buildings keep isFull unchanged; only warehouses update it.
		if (IsResourceCollectBuilding || IsPopulationResource) return;
		
		isFull = Resources[this.CapacityType] >= Capacity;
		
		if (!IsGasOrMineralOrDarkMatter) return;
		
		// 动态地改变显示状态
		float capacityPercent = Resources[this.CapacityType] / (Capacity * 1.0f);
		float singlePercent = 1.0f / capacityIndicators.Count;
		
		bool goNext = false;
		
		capacityPercent = Mathf.Clamp01(capacityPercent);
		// Lights the first indicator whose band covers the fill and turns the rest off, e.g. three
		// indicators at 50% light index 1 since 0.5 <= 0.667; at 0% all are off.
		for (int i = 0; i < capacityIndicators.Count; ++i)
		{
			// 0%
			if (System.Math.Abs(capacityPercent) < float.Epsilon)
			{
				capacityIndicators[i].SetActive(false);
			}
			else if (capacityPercent <= singlePercent * (i + 1) && !goNext)
			{
				capacityIndicators[i].SetActive(true);
				goNext = true;
			}
			else
			{
				capacityIndicators[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 继续晶体矿、气矿建筑升级的请求。
	/// </summary>
	public void ContinueUpgradeRequest()
	{
		// Acts only after a deferred upgrade and clears the flag so TryUpgrade runs once per
		// deferral.
		if (!isWaitingCollectFeedback) return;
		isWaitingCollectFeedback = false;
		TryUpgrade();
	}
	
	/// <summary>
	/// With resources ready and room in the warehouses, collects first and reports the requirement
	/// as unmet; otherwise the base check decides.
	/// </summary>
	protected override bool IsFixUpgradeRequirement() {
		
		// 未生产资源
		if (!canCollect)
			return base.IsFixUpgradeRequirement();
		
		// 检测容量
		switch(this.CapacityType)
		{
		case CapacityType.Mineral:
			if (IsMineralFull(false))
				return base.IsFixUpgradeRequirement();
				break;
		case CapacityType.Gas:
			if (IsGasFull(false))
				return base.IsFixUpgradeRequirement();
				break;
		case CapacityType.DarkMatter:
			if (IsDarkMatterFull(false))
				return base.IsFixUpgradeRequirement();
				break;
		}
		
		Collect(false);
		isWaitingCollectFeedback = true;
		return false;
	}
	
	/// <summary>
	/// <see cref="BuildingBase.Init()"/>
	/// </summary>
	public override void Init()
	{
		base.Init();

		// Population buildings get no collection icon, gauge or production.
		if (IsPopulationResource) return;

		if(ResourceCollectionIcon)
		{
			ResourceCollectionIcon.Find("res_mineral").gameObject.SetActive(this.CapacityType == CapacityType.Mineral);
			ResourceCollectionIcon.Find("res_gas").gameObject.SetActive(this.CapacityType == CapacityType.Gas);
			// Forwards clicks on the icon to this object, where OnClick collects with a tip.
			ResourceCollectionIcon.GetComponent<UIForwardEvents>().target = this.gameObject;
		}

		if (!IsGasOrMineralOrDarkMatter) return;
		
		capacityIndicators = new List<GameObject>();
		foreach (Transform t in GetComponentsInChildren<Transform>())
		{
			// Nested children count too, so renaming any child to end in a, b or c changes the
			// gauge.
			if (t.name.EndsWith("a") || t.name.EndsWith("b") || t.name.EndsWith("c"))
			{
				capacityIndicators.Add(t.gameObject);
			}
		}
		
		if (!IsResourceCollectBuilding) return;
		
		// Mineral producers use GetCashProducity; all other producers use GetMineProducity.
		producity = this.CapacityType == CapacityType.Mineral ? 
			BuildingInfo.GetCashProducity(Id) : BuildingInfo.GetMineProducity(Id);//采集量
	}
	
	/// <summary>
	/// <see cref="BuildingBase.InitStaticProperties()"/>
	/// </summary>
	public override void InitStaticProperties()
	{
		base.InitStaticProperties();
		CollectInterval = BuildingInfo.GetInterval(Id);//采集间隔
	}
	
	public static bool IsMineralFull(bool isShowDialog)
	{
		if (!CityBuildingCtrl.Instance) return false;
		// Without CityBuildingCtrl or a crystal warehouse, crystal never counts as full; otherwise
		// it is full only when every warehouse reports IsFull.
		if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(BuildingConsts.MINERAL_WAREHOUSE)) return false;
		List<BuildingBase> mws =
			CityBuildingCtrl.Instance.TypedBuildings[BuildingConsts.MINERAL_WAREHOUSE];
		// The foreach casts each entry to ResourceBuilding, so these warehouses must be of this
		// class.
		foreach(ResourceBuilding mw in mws) {
			if(!mw.IsFull)
				return false;
		}
		
		if (isShowDialog) TinyTip.Instance().SetTip("晶体仓库已满!");
		return true;
	}

	/// <summary>
	/// Same rule as IsMineralFull, applied to gas warehouses.
	/// </summary>
	public static bool IsGasFull(bool isShowDialog)
	{
		if (!CityBuildingCtrl.Instance) return false;
		if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(BuildingConsts.GAS_WAREHOUSE)) return false;
		List<BuildingBase> gws =
			CityBuildingCtrl.Instance.TypedBuildings[BuildingConsts.GAS_WAREHOUSE];
		foreach(ResourceBuilding gw in gws) {
			if(!gw.IsFull)
				return false;
		}
		if (isShowDialog) TinyTip.Instance().SetTip("天然气仓库已满!");
		return true;
	}
	
	public static bool IsDarkMatterFull(bool isShowDialog)
	{
		if (!CityBuildingCtrl.Instance) return false;
		if (!CityBuildingCtrl.Instance.TypedBuildings.ContainsKey(BuildingConsts.DARK_MATTER_WAREHOUSE)) return false;
		List<BuildingBase> dws =
			CityBuildingCtrl.Instance.TypedBuildings[BuildingConsts.DARK_MATTER_WAREHOUSE];
		foreach(ResourceBuilding dw in dws) {
			if(!dw.IsFull)
				return false;
		}
		if (isShowDialog) TinyTip.Instance().SetTip("暗物质仓库已满!");
		return true;
	}

	/// <summary>
	/// Reached by click events, including those forwarded from the collection icon.
	/// </summary>
	void OnClick()
	{
		Collect(true);
	}

}
