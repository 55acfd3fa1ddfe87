/*
 * Plain value structs for sundry items and rank rewards, plus soldier animation and command state
 * enums.
 */
using System.Collections.Generic;

/// <summary>
/// Copies of this struct share one cost_Res dictionary, because only the reference is copied.
/// </summary>
public struct SundryInfo
{
    public int state;  //0空闲中 1 无主状态  2 有主杂物
    public string sid;  //杂物唯一id
    public string type;  //类型
    public Dictionary<string, int> cost_Res;  //掉落资源
    public int maxTime;  //最长持续时间
    public UnityEngine.Vector3 position;
}

public struct RankRewardStatus
{
    public int RankLevel;
    public bool CanPicked;
    public float RobBuff;
    public string RewardDesc;
}

public enum SoldierAnimationState : byte
{
    Idle = 0,
    Run,
    Atk1, 
    Atk2,
}

public enum SoldierCommandState : int
{
    WaitCommand = 0,
    Defense,
    Attack
}
