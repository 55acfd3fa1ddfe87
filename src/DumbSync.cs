/*
 * A FightSync whose overrides all have empty bodies, so deploy, HP and info events are never
 * queued or sent. Here SyncAllEvent also leaves LastSyncTime unchanged.
 */
using UnityEngine;

public class DumbSync : FightSync {

	public override void SyncAllEvent ()
	{
	}
	
	public override void AddDeployEvent (string serverId)
	{
	}

	public override void AddSubBuildHpEvent (string serverId, int subbedHp)
	{
	}
	
	public override void AddSoldierHpChangeEvent (string serverId, int newHp)
	{
	}
	
	public override void AddSoldierInfoEvent (string serverId, int hp, int groundAttack, int airAttack, float attackInterval)
	{
	}
	
	public override void AddBuildingInfoEvent (string serverId, int hp, int groundAattack, int airAttack, float attackInterval)
	{
	}
}
