/*
 * Static entry points that turn server RPC payloads into fights. Each Start method unpacks a
 * positional List<object>, builds the matching FightLogic subclass and calls its Init, then
 * creates the single FightCtrl with InitInstance and hands it the logic. Every Start method
 * returns at once if FightCtrl.instance already exists, so only one fight runs at a time. EndFight
 * and ExitFight forward to the live controller and do nothing when there is none. The remaining
 * methods send small requests through TcpRpc.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FightRpc
{
 

	public static void StartPVP (object rpcData)
	{
		UtilLog.LogNormal ("StartPVP~~~~~~~");
		if (FightCtrl.instance != null) {
			return;
		}
		
		// Payload positions: [1] own army, [2] enemy army, [3] battle id, [4] and [5] attacking
		// and defending fight power. Index 0 is not read on this path.
		List<object> pvpList = (List<object> )rpcData;
		object selfArmy = pvpList [1];
		object enemyArmy = pvpList [2];
		string battleId = (string)pvpList [3];
		// Convert.ToInt32 accepts whatever numeric boxed type arrives, so a boxed long 1200 and a
		// boxed int 1200 both give 1200.
		int l = Convert.ToInt32(pvpList [4]);
		int r = Convert.ToInt32(pvpList [5]);
		
		PVPFightLogic logic = new PVPFightLogic ();
		logic.Init (selfArmy, enemyArmy );
		
		logic.battleId = battleId;
		
		FightCtrl fc = FightCtrl.InitInstance ();
		fc.Init (logic);
		
		// The fight powers are set only after FightCtrl.Init has returned, so that call sees the
		// values these fields held before.
		logic.attackFightPower = l;
		logic.defFightPower = r;
	}
	
	public static void StartChallengeFight (object rpcData)
	{
		UtilLog.LogNormal ("StartChallenge~~~~~~~");
		if (FightCtrl.instance != null) {
			return;
		}
		
		List<object> challengeList = (List<object> )rpcData;
		string army_id = (string)challengeList [0];
		object selfArmy = challengeList [1];
		object enemyArmy = challengeList [2];
		string sk = (string)challengeList [3];
		
		ChallengeLogic logic = new ChallengeLogic ();
		logic.Init (selfArmy, enemyArmy);
		logic.battleId = sk;	//server id of the fight
		
		FightCtrl fc = FightCtrl.InitInstance ();
		fc.Init (logic);
	}
	
	public static void StartPVE (object rpcData)
	{
		UtilLog.LogNormal ("StartPVE~~~~~~~~~~~~");
		if (FightCtrl.instance != null) {
			return;
		}
		
		List<object> pveList = (List<object>)rpcData;
		// Numbers arrive boxed as long, so the value is unboxed as long and then narrowed.
		// Unboxing straight to int would throw InvalidCastException.
		int fubenId = (int) (long)pveList[0];
		object selfArmy = pveList [1];
		object enemyBuilding = pveList [2];
		
		PVEFightLogic logic = new PVEFightLogic ();
		// fubenId is assigned before Init, so it is already on the logic while Init runs.
		logic.fubenId = fubenId;
		logic.Init (selfArmy, enemyBuilding);
		
		FightCtrl fc = FightCtrl.InitInstance ();
		fc.Init (logic);
		
		// A destroyed or unassigned scene root tests false, so toggling is skipped for it. The
		// main scene is hidden and the PVE scene shown.
		if (StaticShowLoading.MainScene) {
			StaticShowLoading.MainScene.SetActive (false);
		}
		
		if (StaticShowLoading.PveScene) {
			StaticShowLoading.PveScene.SetActive (true);
		}
	}
	
	public static void StartArena(object rpcData)
	{
		UtilLog.LogNormal("StartArena~~~~~~~~~~~~");
        if (FightCtrl.instance != null)
            return;

        List<object> arenaList = (List<object>)rpcData;
        string enemy_id = (string)arenaList[0];
        object selfArmy = arenaList[1];
        object enemyServerHolder = arenaList[2];
        string battleId = (string)arenaList[3];
        int aff = Convert.ToInt32(arenaList[4]);
        int dff = Convert.ToInt32(arenaList[5]);
		
		ArenaFightLogic logic = new ArenaFightLogic();
		logic.Init(selfArmy, enemyServerHolder);
        logic.battleId = battleId;
		
		FightCtrl fc = FightCtrl.InitInstance();
		fc.Init(logic);
		ArenaCtrl.Clear();
        logic.attackFightPower = aff;
        logic.defFightPower = dff;
	}

    public static void StartEvp(object rpcData)
    {
        UtilLog.LogNormal("StartEvp~~~~~~~~~~~~");
        if (FightCtrl.instance != null)
            return;

        // Payload positions: [0] numeric evp id, [1] enemy data dictionary, [2] own army. Init
        // here receives the enemy data first, the reverse of the other modes.
        List<object> enemyEvpList = (List<object>)rpcData;
        int evpId = (int)(long)enemyEvpList[0];
        object chooseEnemyEvpList = enemyEvpList[1];
        Dictionary<string, object> evpL = (Dictionary<string, object>)chooseEnemyEvpList;
        // Fixed header values are written into the enemy dictionary in place, boxed as long like
        // the other numeric fields. For example, evpId 3 gives the name "EVP3".
        evpL["level"] = 1L;
        evpL["name"] = "EVP" + evpId;
        evpL["mine"] = 1L;
        evpL["maxMine"] = 1L;
        evpL["cash"] = 1L;
        evpL["maxCash"] = 1L;
        evpL["dark"] = 0L;
        evpL["maxDark"] = 0L;
        evpL["mainBuildLevel"] = 0L;
        evpL["population"] = 9999L;
        object selfArmy = enemyEvpList[2];

        EvpFightLogic logic = new EvpFightLogic();
        logic.evpId = evpId;
        logic.Init(evpL, selfArmy);
        FightCtrl fc = FightCtrl.InitInstance();
        fc.Init(logic);
    }
	

	public static void UpdateUIHelpSoldierTimes (object rpcData)
	{
		UtilLog.LogNormal ("UpdateUIHelpSoldierTimes~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		// The count arrives boxed as long, so 2L is unboxed and narrowed to 2.
		int times = (int) (long)rpcData;
		FightChooseCtrl.SetLeftYuanBingTimes (times);
	}
	
	public static void ReqLeftHelpSoldierTimes ()
	{
		UtilLog.LogNormal ("ReqLeftHelpSoldierTimes~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		TcpRpc.Call (2040, string.Empty);
	}
	
	public static void EndFight (object rpcData)
	{
		if (FightCtrl.instance == null) {
			return;
		}
		FightCtrl.instance.EndFight (rpcData); 
	}
	
	public static void ExitFight ()
	{
		UtilLog.LogNormal ("FightRpc ExitFight~~~~~~~~~~~~~~~~");
        FightCtrl fc = FightCtrl.instance;
        if (fc == null) {
			return;
		}
		fc.ExitFight ();
	}

    public static void StartKuanzhanFight(object rpcData)
    {
        if (FightCtrl.instance != null)
            return;

        List<object> enemyEvpList = (List<object>)rpcData;
        int star = Convert.ToInt32(enemyEvpList[0]);
        SpaceDataManager spaceDataManager = SpaceDataManager.GetInstance();
        SpaceDataManager.Star uiStar = spaceDataManager.GetStar(star);
        // A star id with no entry in SpaceDataManager is logged as an exception and starts no
        // fight.
        if (SpaceDataManager.Star.IsNull(uiStar))
        {
            UtilLog.LogException("no star when star kuanzhan:" + star);
            return;
        }

        // An owner id of zero or less takes the PVE path against buildings, with fubenId fixed at
        // 0. A positive owner id takes the PVP path with the StartPVP layout: [3] battle id, [4]
        // and [5] fight powers, set here before FightCtrl.Init.
        if (uiStar.ownerID <= 0)
        {
            object selfArmy = enemyEvpList[1];
            object enemyBuilding = enemyEvpList[2];
            int fubenId = 0;
            KuangzhanPVE logic = new KuangzhanPVE();
            logic.fubenId = fubenId;
            logic.Init(selfArmy, enemyBuilding);

            FightCtrl fc = FightCtrl.InitInstance();
            fc.Init(logic);
        }
        else
        {
            object selfArmy = enemyEvpList[1];
            object enemyServerHolder = enemyEvpList[2];
            string battleId = (string)enemyEvpList[3];
            int aff = Convert.ToInt32(enemyEvpList[4]);
            int dff = Convert.ToInt32(enemyEvpList[5]);
            KuanzhanPVP logic = new KuanzhanPVP();
            logic.Init(selfArmy, enemyServerHolder);
            logic.battleId = battleId;
            logic.attackFightPower = aff;
            logic.defFightPower = dff;

            FightCtrl fc = FightCtrl.InitInstance();
            fc.Init(logic);
        }
    }

    public static void ReqEndFight()
    {
        TcpRpc.ReqEndFight();
    }

    public static void SendInviteFight()
    {
        TcpRpc.Call(1061, string.Empty);
    }
    public static void SyncClientTime()
    {
        // Nothing is sent while the newbie guide runs. Otherwise the current server time from
        // TimeManager goes back through TcpRpc.
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }
        UtilLog.LogDebug("SyncClientTime:" + TimeManager.GetServerTime());
        TcpRpc.SyncClientTime(TimeManager.GetServerTime());
	}
}
