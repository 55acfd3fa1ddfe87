/*
 * Buffers fight events as small positional lists and sends them to the server in batches. Each Add
 * method appends [event code, serverId, values...] to a private list. SyncAllEvent passes the
 * whole list to TcpRpc.SyncFightEvent, records the sync time and starts a new list. Codes 1 to 3
 * carry one value; codes 101 and 102 carry hp, ground attack, air attack and attack interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightSync
{
    /// <summary>
    /// Set from realtimeSinceStartup when the object is built and kept for subclasses.
    /// </summary>
    protected float _startTime;

    public float LastSyncTime { get; set; }

    private List<object> eventList = new List<object>();

    public FightSync()
    {
		LastSyncTime = 0;
		_startTime = Time.realtimeSinceStartup;
	}

    private static readonly int DEPLOY_EVENT = 1;
	private static readonly int SOLDIER_HP_CHANGE_EVENT = 2;
	private static readonly int SUB_BUILD_HP_EVENT = 3;
    
	private static readonly int SOLDIER_INFO_EVENT = 101;
	private static readonly int BUILD_INFO_EVENT = 102;

    public virtual void SyncAllEvent()
    {
        LastSyncTime = Time.realtimeSinceStartup;
        TcpRpc.SyncFightEvent(eventList);
        // A new list is allocated instead of calling Clear, so the list just handed to TcpRpc is
        // not emptied afterwards.
        eventList = new List<object>();
    }

    public virtual void AddDeployEvent(string serverId)
    {
        List<object> e = new List<object>();
        e.Add(DEPLOY_EVENT);
        e.Add(serverId);
        eventList.Add(e);
    }

	public virtual void AddSoldierHpChangeEvent(string serverId,int newHp) {
		List<object> e = new List<object>();
		e.Add(SOLDIER_HP_CHANGE_EVENT);
		e.Add(serverId);
		e.Add(newHp);
		eventList.Add(e);
	}

    public virtual void AddSubBuildHpEvent(string serverId, int subbedHp)
    {
		List<object> e = new List<object>();
		e.Add(SUB_BUILD_HP_EVENT);
		e.Add(serverId);
		e.Add(subbedHp);
		eventList.Add(e);
    }

    public virtual void AddSoldierInfoEvent(string serverId, int hp, int groundAttack, int airAttack, float attackInterval)
    {
		List<object> e = new List<object>();
		e.Add(SOLDIER_INFO_EVENT);
		e.Add(serverId);
		e.Add(hp);
		e.Add(groundAttack);
		e.Add(airAttack);
		e.Add(attackInterval);
		eventList.Add(e);
    }

    public virtual void AddBuildingInfoEvent(string serverId, int hp, int groundAttack, int airAttack, float attackInterval)
    {
		List<object> e = new List<object>();
		e.Add(BUILD_INFO_EVENT);
		e.Add(serverId);
		e.Add(hp);
		e.Add(groundAttack);
		e.Add(airAttack);
		e.Add(attackInterval);
		eventList.Add(e);
    }
	
}
