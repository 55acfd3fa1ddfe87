/// <summary>
/// 任务的实体类(类对象作为一个整体拿)
/// </summary>
public class TaskEntity
{
	/// <summary>
	/// Set only in the constructor. MissionId exposes it read-only.
	/// </summary>
	private string missionId = string.Empty;

	/// <summary>
	/// Byte-backed with values 0, 1 and 2. DailyTaskItem shows the guide button for Unfinish and
	/// the pick button for Finished.
	/// </summary>
	public enum MissionState : byte
	{
		Unfinish,
			Finished,
			RewardPicked,
	}

	public string MissionId
	{
		get
		{
			return this.missionId;
		}
	}

	public string Chapter{ get; set; }
	public string Name{ get; set; }
	public string Desc{ get; set; }
	public int Mineral{ get; set; }
	public int Gas{ get; set; }
	public int Gold{ get; set; }
	public int Exp{ get; set; }
	public int VipExp{ get; set; }
	public string RewardSoldierType{ get; set; }
	public int RewardSoldierLevel{ get; set; }
	public int RewardSoldierAmount{ get; set; }
	public MissionState State{ get; set; }
	public int CurrentProgress{ get; set; }
	public int TargetAmount{ get; set; }
	public string Tips{ get; set; }

	/// <summary>
	/// Every display and reward field comes from a MissionInfo lookup by id. CurrentProgress and
	/// TargetAmount are not set here, so they stay 0 until assigned.
	/// </summary>
	public TaskEntity(string missionId, MissionState state)
	{
		this.missionId = missionId;

		Chapter = MissionInfo.GetChapter (missionId);
		Name = MissionInfo.GetName (missionId);
		Desc = MissionInfo.GetDesc (missionId);
		Mineral = MissionInfo.GetMineral (missionId);
		Gas = MissionInfo.GetGas (missionId);
		Gold = MissionInfo.GetGold (missionId);
		Exp = MissionInfo.GetExp (missionId);
		VipExp = MissionInfo.GetVipExp (missionId);
		RewardSoldierType = MissionInfo.GetRewardsSoldierType (missionId);
		RewardSoldierLevel = MissionInfo.GetRewardsSoldierLevel (missionId);
		RewardSoldierAmount = MissionInfo.GetRewardsSoldierAmount (missionId);
		Tips = MissionInfo.GetTips (missionId);
		State = state;
	}
}
