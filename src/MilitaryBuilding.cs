/*
 * Keeps a barracks' training queue of soldier type and amount entries and shows its countdown.
 * InitTrainData rebuilds the queue from server data, adds the queued population to TrainArmyCtrl
 * and starts a half-second schedule running UpdateTimeCount. That callback measures from
 * trainStartTime to show the first entry's remaining time and progress, and asks TrainArmyCtrl to
 * refresh once it has passed. AddNewTrainInfo and MinusSoldierInfo change amounts locally and
 * notify BaseMissionGuide when it exists.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 练兵的建筑。
/// </summary>
public class MilitaryBuilding : BuildingBase {
	/// <summary>
	/// 开始练兵时间。
	/// </summary>
	public int trainStartTime;
	
	public  List<SoldierInfo> trainList = new List<SoldierInfo>();
	
	/// <summary>
	/// Id of the repeating schedule; -1 means none has been started yet.
	/// </summary>
	private int scheId = -1;

    public SoldierInfo GetAtIndexInTrainList(int idx)
    {
        if (idx >= trainList.Count)
        {
            UtilLog.LogError("index is outof range!!!");
            return null;
        }
        else
        {
            return trainList[idx];
        }
    }
	
	protected override void CustomUpdate() {
		base.CustomUpdate();
		if(HudTips == null){
			return;
		}
		// Tips show only when idle: no queued entries and not upgrading.
		HudTips.gameObject.SetActive(IsInTraining() == false &&
			                        State != BuildingState.Upgrading);
	}
	
	public void InitTrainData(object trainData) {
		// BUG描述：切换场景后，中断中的造兵队列不会清空
		if ( trainList.Count > 0 ) trainList.Clear();
		// Expects train_list as a list of [type name, amount] pairs and train_start_tm; both
		// numbers arrive as boxed longs, so they are unboxed to long before narrowing to int.
		Dictionary<string, object> dt = (Dictionary<string,object>)trainData;
		List<object> lt = (List<object>)dt["train_list"];
		foreach(object o in lt) {
			List<object> data = (List<object>)o;
			string soldierTypeName = (string)data[0];
			int soldierAmount = (int)(long)data[1];
			
			//将这些从服务器请求到的数据跟新到本地
			string soldierType = UtilString.GetIdFromTypeLevel(soldierTypeName, 1);
			// Population uses the level-1 id of each type, e.g. 5 soldiers of a type costing 2 add
			// 10.
			TrainArmyCtrl.AddCostPopulation(soldierAmount * ArmyNatureInfo.GetPopulation(soldierType));
			trainList.Add(new SoldierInfo(soldierTypeName, soldierAmount));
		}
		trainStartTime = (int)(long)dt["train_start_tm"];
		// Removing the earlier schedule keeps repeated calls from stacking several timers.
		if ( scheId != -1 ) {
			TimeManager.RemoveSchedule(scheId);
		}
		scheId = TimeManager.RunTimeEvery(0.5f, UpdateTimeCount, null);
	}
	
	public int GetTrainStartTime()
	{
		return trainStartTime;
	}
	//练兵总耗时
	public int GetTrainCostTime() 	{
		int totalTime = 0;
		foreach(SoldierInfo item in trainList)
		{
			string soldierTypeName = item.sType;
			int soldierLevel = UserData.Instance.GetSoldierLevel(soldierTypeName);
			int soldierAmount = item.sMount;
			string soldierType = UtilString.GetIdFromTypeLevel(soldierTypeName, soldierLevel);
			// Uses each type's current level, e.g. 3 soldiers at 20 seconds plus 2 at 30 gives
			// 120.
			totalTime += soldierAmount * ArmyNatureInfo.GetTrainTime(soldierType);
		}
		return totalTime;
	}
	//当前造兵耗时
	public int GetFirstCostTime() {
		if(trainList.Count > 0){
			string soldierTypeName = trainList[0].sType;
			int soldierLevel = UserData.Instance.GetSoldierLevel(soldierTypeName);
			string soldierType = UtilString.GetIdFromTypeLevel(soldierTypeName, soldierLevel);
			// Time for one soldier of the first entry, not for that entry's whole amount.
			return ArmyNatureInfo.GetTrainTime(soldierType);
		}
		return 0;
	}
	//判断该兵营是否队列已满
	public bool isTrainListFull()
	{
		return trainList.Count >= TrainArmyCtrl.MAX_TRAINITEM_NUM;
	}
	
	public void AddNewTrainInfo(SoldierInfo item)
	{
		// Only an empty queue restarts timing from now; otherwise the running start time is kept.
		if( trainList.Count <= 0 )
		{
			trainStartTime = TimeManager.GetServerTime();
		}
		
		// A matching type adds to that entry instead of appending a new one.
		foreach(SoldierInfo info in trainList)
		{
			if(item.sType == info.sType)
			{
				info.sMount += item.sMount;
				//新兵入列 引导流程处理
				if (BaseMissionGuide.Instance != null)
				{
					BaseMissionGuide.Instance.OnNewSoldierAddToQueue(item);
				}
				return;
			}
		}
		trainList.Add(item);
		//新兵入列 引导流程处理
		if (BaseMissionGuide.Instance != null)
		{
			BaseMissionGuide.Instance.OnNewSoldierAddToQueue(item);
		}
		
	}
	
	public void MinusSoldierInfo(SoldierInfo item)
	{
		foreach(SoldierInfo info in trainList)
		{
			if(item.sType == info.sType)
			{
				// An entry already at zero is left as is and ends the search; entries are not
				// removed here, so IsInTraining stays true.
				if(info.sMount == 0) return;
				info.sMount -= item.sMount;
				//新兵退出队列 引导流程处理
				if (BaseMissionGuide.Instance != null)
				{
					BaseMissionGuide.Instance.OnNewSoldierDeleteFromQueue(item);
				}
			}
		}
	}
	
	public int GetTrainingSoldierAmount(string soldierType)
	{
		foreach(SoldierInfo info in trainList)
		{
			if(soldierType == info.sType)
			{
				return info.sMount;
			}
		}
		
		return 0;
	}
	
	void UpdateTimeCount(object args) {
		if(State == BuildingState.Upgrading) {
			return;
		}
	
		if(CountDown == null) {
			return;
		}
		UILabel label = CountDown.Find ("Label").GetComponent<UILabel>();
		UIProgressBar bar = CountDown.Find("ProgressBar").GetComponent<UIProgressBar>();
		int costTime = GetTrainCostTime();
		if(costTime >= 0){
			//有造兵请求，显示bubble
			int remainTime = trainStartTime + costTime - TimeManager.GetServerTime() + 1;
			CountDown.gameObject.SetActive(remainTime > 0);
			
			int firstCostTime = GetFirstCostTime();
			// Measured from the queue start using one soldier's time, so it turns negative once
			// the first soldier is due.
			int firstRemainTime =trainStartTime + firstCostTime - TimeManager.GetServerTime() + 1;
			label.text  = UtilMath.FormatCdTime(firstRemainTime);
			// Example: a first cost of 20 with 5 seconds left gives 1 - 0.25 = 0.75; once past due
			// the bar reads full.
			bar.value   = 1 - (firstRemainTime >= 0 ? (firstRemainTime / (firstCostTime * 1.0f)) : 0);
			// Runs on every half-second tick for as long as this condition holds.
			if(firstRemainTime < 0 && firstCostTime > 0){
				TrainArmyCtrl.RefreshArmyTrainInfo();
			}
		}
	}


	public override void Select () {
		base.Select ();
		MassPointCtrl.ShowMassPointOfBuilding (this);
	}
	
	public override void Deselect () {
		base.Deselect ();
		MassPointCtrl.HideMassPoint ();
	}
	
	/// <summary>
	/// 建筑是否处于练兵状态。
	/// </summary>
	/// <returns>
	/// <c>true</c> 正在练兵；否则为 <c>false</c>。
	/// </returns>
	public bool IsInTraining() {
		return trainList.Count > 0;
	}

}
