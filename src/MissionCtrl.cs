using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the player's main-line missions and daily missions as the server pushes them. A mission
/// arrives as id to [state, current progress, target amount] (state: 0 open, 1 finished, 2 reward
/// picked); the server deletes a mission once its reward is picked and pushes the next one. The
/// current mission (a finished one first, else the lowest open id) feeds the main task panel and
/// the mission hint of the main scene.
/// </summary>
public class MissionCtrl : MonoBehaviour
{
	static MissionCtrl instance = null;
	public static MissionCtrl Instance
	{
		get { return instance; }
	}

	Dictionary<string, TaskEntity> missions = new Dictionary<string, TaskEntity>();
	bool isMissionInited = false;
	DailyTaskEntity dailyTasks = null;

	/// <summary>
	/// The main-line missions by id, as last pushed.
	/// </summary>
	public Dictionary<string, TaskEntity> Missions
	{
		get { return missions; }
	}

	public DailyTaskEntity DailyTasks
	{
		get { return dailyTasks; }
	}

	void Awake()
	{
		instance = this;
		TcpRpc.Call(RpcDispatch.RPC_SERVER_GET_ACTIVE_MISSION, null);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Only a delete request drops the module; the missions stay for a return from a fight.
	/// </summary>
	public void Clear(bool isDelete)
	{
		if (!isDelete)
		{
			return;
		}
		missions.Clear();
		dailyTasks = null;
		isMissionInited = false;
		Main.DelModule(this);
		instance = null;
	}

	#region main line

	/// <summary>
	/// True once the server has answered and no main-line mission is left.
	/// </summary>
	public bool AreMissionsAllFinished()
	{
		return isMissionInited && missions.Count == 0;
	}

	/// <summary>
	/// A finished mission waiting for its reward comes first, then the open one with the lowest id.
	/// </summary>
	public TaskEntity GetCurrentTask()
	{
		List<string> ids = new List<string>(missions.Keys);
		ids.Sort(string.CompareOrdinal);
		foreach (string id in ids)
		{
			if (missions[id].State == TaskEntity.MissionState.Finished)
			{
				return missions[id];
			}
		}
		foreach (string id in ids)
		{
			if (missions[id].State == TaskEntity.MissionState.Unfinish)
			{
				return missions[id];
			}
		}
		return null;
	}

	public void StartGuide(string missionId)
	{
		BaseMissionGuide.StartGuide(missionId);
	}

	public void PickReward(string missionId)
	{
		TaskEntity task;
		if (!missions.TryGetValue(missionId, out task) || task.State != TaskEntity.MissionState.Finished)
		{
			return;
		}
		List<object> args = new List<object>() { missionId };
		TcpRpc.Call(RpcDispatch.RPC_SERVER_PICK_MISSION_REWARD, args);
	}

	static TaskEntity NewTask(string missionId, object value)
	{
		List<object> info = (List<object>)value;
		TaskEntity task = new TaskEntity(missionId, (TaskEntity.MissionState)Convert.ToByte(info[0]));
		task.CurrentProgress = info.Count > 1 ? Convert.ToInt32(info[1]) : 0;
		task.TargetAmount = info.Count > 2 ? Convert.ToInt32(info[2]) : 0;
		return task;
	}

	/// <summary>
	/// The full list: [{id: [state, cur, total], ...}].
	/// </summary>
	public static void S2CInitMission(object json)
	{
		if (instance == null)
		{
			return;
		}
		Dictionary<string, object> data = (Dictionary<string, object>)((List<object>)json)[0];
		instance.missions.Clear();
		foreach (KeyValuePair<string, object> kv in data)
		{
			instance.missions[kv.Key] = NewTask(kv.Key, kv.Value);
		}
		instance.isMissionInited = true;
		instance.OnMissionsChanged();
	}

	/// <summary>
	/// Changed or new missions: [{id: [state, cur, total], ...}].
	/// </summary>
	public static void S2CUpdateMission(object json)
	{
		if (instance == null)
		{
			return;
		}
		Dictionary<string, object> data = (Dictionary<string, object>)((List<object>)json)[0];
		foreach (KeyValuePair<string, object> kv in data)
		{
			instance.missions[kv.Key] = NewTask(kv.Key, kv.Value);
		}
		instance.isMissionInited = true;
		instance.OnMissionsChanged();
	}

	/// <summary>
	/// Ids of missions whose reward was picked: [id, ...].
	/// </summary>
	public static void S2CDeleteMission(object json)
	{
		if (instance == null)
		{
			return;
		}
		foreach (object id in (List<object>)json)
		{
			instance.missions.Remove(id.ToString());
		}
		instance.OnMissionsChanged();
	}

	void OnMissionsChanged()
	{
		MainTask.SetMisionData(GetCurrentTask());
		MainSceneAccesories.UpdateMission();
	}

	#endregion

	#region daily

	static DailyTaskEntityItem NewDailyTask(string missionId, object value)
	{
		List<object> info = (List<object>)value;
		DailyTaskEntityItem item = new DailyTaskEntityItem(missionId, (TaskEntity.MissionState)Convert.ToByte(info[0]));
		if (info.Count > 2)
		{
			item.CurrentAmount = Convert.ToInt32(info[1]);
			item.TotalAmount = Convert.ToInt32(info[2]);
		}
		return item;
	}

	/// <summary>
	/// The day's list: [{"finished": n, "refresh_time": t, "refreshed": 0|1, "missions": {id: [state,
	/// cur, total]}}].
	/// </summary>
	public static void S2CUpdateDailyMission(object json)
	{
		if (instance == null)
		{
			return;
		}
		Dictionary<string, object> data = (Dictionary<string, object>)((List<object>)json)[0];
		DailyTaskEntity entity = new DailyTaskEntity();
		entity.Finished = Convert.ToInt32(data["finished"]);
		entity.RefreshTime = Convert.ToInt32(data["refresh_time"]);
		entity.IsManuallyRefreshed = data.ContainsKey("refreshed") && Convert.ToInt32(data["refreshed"]) != 0;
		entity.Tasks = new List<DailyTaskEntityItem>();
		foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)data["missions"])
		{
			entity.Tasks.Add(NewDailyTask(kv.Key, kv.Value));
		}
		instance.dailyTasks = entity;
		if (DailyTask.Instance != null)
		{
			DailyTask.Instance.OnTaskRefresh(entity);
		}
	}

	/// <summary>
	/// One changed daily mission: [id, [state, cur, total]].
	/// </summary>
	public static void S2CUpdateOneDailyMission(object json)
	{
		if (instance == null)
		{
			return;
		}
		List<object> data = (List<object>)json;
		DailyTaskEntityItem item = NewDailyTask(data[0].ToString(), data[1]);
		if (instance.dailyTasks != null)
		{
			instance.dailyTasks.Tasks.RemoveAll(t => t.MissionId == item.MissionId);
			instance.dailyTasks.Tasks.Add(item);
		}
		if (DailyTask.Instance != null)
		{
			DailyTask.Instance.OnTaskItemUpdate(item);
		}
	}

	/// <summary>
	/// Daily missions whose reward was picked: [id, ...]; each counts towards the day's finished.
	/// </summary>
	public static void S2CDeleteDailyMission(object json)
	{
		if (instance == null)
		{
			return;
		}
		foreach (object id in (List<object>)json)
		{
			string missionId = id.ToString();
			if (instance.dailyTasks != null)
			{
				instance.dailyTasks.Tasks.RemoveAll(t => t.MissionId == missionId);
			}
			if (DailyTask.Instance != null)
			{
				DailyTask.Instance.OnTaskFinished();
			}
			else if (instance.dailyTasks != null)
			{
				instance.dailyTasks.Finished++;
			}
		}
	}

	#endregion
}
