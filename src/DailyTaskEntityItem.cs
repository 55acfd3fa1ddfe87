/*
 * Builds one daily task entry from a mission id and a state. Its name, description, rewards and
 * star count come from ChallengeTaskInfo lookups by that id.
 */
using System;
using UnityEngine;
public class DailyTaskEntityItem
{
	private string missionId = string.Empty;
	public string MissionId
	{
		get
		{
			return missionId;
		}
		set
		{
			missionId = value;
		}
	}
	public string Name{ get; set; }
	public string Desc{ get; set; }
	public int Mineral{ get; set; }
	public int Gas{ get; set; }
	public int Gold{ get; set; }
	public int Exp{ get; set; }
	public int Star{ get; set; }
	public int CurrentAmount{ get; set; }
	public int TotalAmount{ get; set; }
	public TaskEntity.MissionState State{ get; set; }

	public DailyTaskEntityItem(string id, TaskEntity.MissionState state)
	{
		missionId = id;
		Name = ChallengeTaskInfo.GetName (missionId);
		Desc = ChallengeTaskInfo.GetDesc (missionId);
		Mineral = ChallengeTaskInfo.GetMineral (missionId);
		Gas = ChallengeTaskInfo.GetGas (missionId);
		Gold = ChallengeTaskInfo.GetGold (missionId);
		Exp = ChallengeTaskInfo.GetExp (missionId);
		Star = ChallengeTaskInfo.GetStar (missionId);
		//这还是假数据
		CurrentAmount = UnityEngine.Random.Range (0, Mathf.FloorToInt (100 * 100));
		TotalAmount = UnityEngine.Random.Range (Mathf.FloorToInt (100 * 100), Mathf.FloorToInt (200*100));
		State = state;
	}
}
