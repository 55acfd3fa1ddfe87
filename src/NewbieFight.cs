/*
 * Runs a scripted tutorial battle on top of FightLogic. The attack side comes from a
 * soldier-id-to-count table, and the defense side comes from TableNewbieFight rows that mix
 * buildings, soldiers and decoration objects. StartFight gives each defense soldier random
 * movement, then highlights them one at a time on a timer. OnSoldierDead counts deaths per soldier
 * type on each side, so guide code can poll whether kill targets have been met and reset the
 * counts between steps. Init stores the live instance statically so ForceEndFight can reach it,
 * and ReqEndFight undoes what StartFight registered.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NewbieFight : FightLogic
{
	public NewbieFight()
	{	
	}
	
/// <summary>
/// Unit kind codes read from column 1 of each row returned by GetAllFightUnits; they select the
/// branch in InitDefense.
/// </summary>
public const int FIGHT_UNIT_BUILDING = 1;
public const int FIGHT_UNIT_SOLDIER = 2;
public const int FIGHT_UNIT_RESOURCE = 3;

	/// <summary>
	/// When false, NewOrder returns null, so no soldier receives an automatic chase order.
	/// </summary>
	public bool CanAutoFight {get;set;}
	
	private bool haveStarted = false;
	
	private static float startTime = -1;
	
	/// <summary>
	/// Maps a soldier id to a count. InitAttack expands each entry into that many deploy soldiers,
	/// so "s001_01" with 20 yields 20 soldiers of that type and level.
	/// </summary>
	static public Dictionary<string, int> attackSoldierTable = new Dictionary<string, int>(){
		{"s001_01", 20},
		{"s018_01", 10},
		{"s101_01", 10},
		{"s102_01", 10},
		{"s019_05", 10},
		{"s003_05", 10},
		{"s011_05", 10},
		{"s400_01", 10},
		{"s012_01", 10},
		{"s003_01", 10},
		{"s015_01", 10},
		{"s007_01", 10},
		{"s006_01", 10},
		{"s016_01", 10},
	};
	
	/// <summary>
	/// Same id-to-count shape as attackSoldierTable.
	/// </summary>
	static public Dictionary<string, int> zergSoldierTable = new Dictionary<string, int>(){
		{"s118_01", 20},
		{"s102_01", 20},
		{"s101_01", 20},
	};
	
	/// <summary>
	/// Attack-side deaths per soldier type, incremented by OnSoldierDead, compared in CheckDieTable
	/// and emptied by ClearAttDieTable.
	/// </summary>
	private Dictionary<string, int> attackDieTable = new Dictionary<string, int>();
	
	/// <summary>
	/// Defense-side counterpart of attackDieTable.
	/// </summary>
	private Dictionary<string, int> defenseDieTable = new Dictionary<string, int>();
	
	private bool isPaused = false;
	
	// 静态实例
	private static NewbieFight mInstance;
	
	public override void Init (object attData, object defData)
	{
		// Every Init overwrites the static instance, including the one called from
		// ReBuildFightBattle, so ForceEndFight and Instance see the latest fight.
		mInstance = this;
		
		base.Init(attData, defData);
	}
	
	/// <summary>
	/// Decoration objects instantiated from resource rows. The list is static so the static
	/// ClearScene can reach it without an instance.
	/// </summary>
	static List<GameObject> resources = new List<GameObject>();
	
	public void test(object args)
	{
	}

	
	/// <summary>
	/// Destroys decorations, fight buildings, towers and soldiers, then reruns Init with the new
	/// data and restarts FightCtrl. Each map is cleared only after its game objects are destroyed,
	/// because the loops need the map entries to find them.
	/// </summary>
	public void ReBuildFightBattle(object atkData, object defTable){
		
		foreach(GameObject go in resources){

			GameObject.Destroy(go);
		}
		
		foreach (KeyValuePair<int, FightBuilding> kv in FBManager.Instance().fightBuildingMap)
        {
			GameObject.Destroy(kv.Value.gameObject);
        }
		FBManager.Instance().fightBuildingMap.Clear();
		
		FBManager.Instance().towerMap.Clear();
		
		
		foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
			// Entries whose soldier is null, or already destroyed under Unity's null comparison,
			// are skipped.
			if(kv.Value != null) GameObject.Destroy(kv.Value.gameObject);
        }
		SoldierUtil.Init();
		
		// Cleared so that the Init below refills these lists instead of adding to the previous
		// battle's entries.
		defSoldierDataList.Clear();
		defBldDataList.Clear();
		
		UtilLog.LogWarning("NewBieFight Reset Battle = " +defTable.ToString());
		Init(atkData, defTable);
		FightCtrl.instance.Start();
		
	}
	
	/// <summary>
	/// attackData must be a Dictionary&lt;string,int&gt; such as attackSoldierTable. A null returns
	/// early; any other type makes the cast throw. Ids are numbered across all entries in
	/// enumeration order: {"s001_01":20,"s018_01":10} gives attSoldier_1 to attSoldier_20, then
	/// attSoldier_21 to attSoldier_30.
	/// </summary>
	public override void InitAttack (object attackData)
	{
		var table = (Dictionary<string, int>)attackData;
		if(table == null) return;
		
		int num =1;
		string id;
		
		foreach(var item in table){
			var armyType = item.Key;
			var armyNum = item.Value;
			for(int i=0; i<armyNum; ++i){
				
				id = "attSoldier_"+num;
				num++;
				// HP is looked up with the full id, while type and level are split out of the same
				// id for the deploy record.
				int hp = ArmyNatureInfo.GetSoldierHp(armyType);
				string type = UtilString.GetTypeFromId(armyType);
				int level = UtilString.GetLevelFromId(armyType);
				AddDeploySoldier(id, type, level, hp);
				
			}
		}
		
	}


	
	/// <summary>
	/// The string form of defenseData keys the table. Each row holds [0] a grid "x_z", [1] the kind
	/// as a long, [2] a unit id, and, for resources, [3] an animation name and [4] to [6] position,
	/// rotation and scale lists.
	/// </summary>
	public override void InitDefense (object defenseData)
	{
		string id = defenseData.ToString();
		List<object> resTable = (List<object>)DataManager.GetTable<TableNewbieFight>().GetAllFightUnits(id);
		
		int numSoldier = 1;
		int numBld = 1;
		
		foreach(var res in resTable){
			
			List<object> data = (List<object>)res;
			
			string grid = (string)data[0];
			// "12_30" gives gridx 12 and gridz 30. This runs for every kind of row, so resource
			// rows also need a valid pair.
			string[] grids = grid.Split('_');
			int gridx = Convert.ToInt32(grids[0]);
			int gridz = Convert.ToInt32(grids[1]);
			
			// The boxed value is a long, so it is unboxed as long first; unboxing straight to int
			// would throw.
			long typeindex = (long)data[1];
			int type = (int)typeindex;
			
			string unitid = (string)data[2];
			
			if(type == FIGHT_UNIT_BUILDING){
			
				string id1 = unitid;
				string t1 = UtilString.GetTypeFromId(id1);
				int lvl1 = UtilString.GetLevelFromId(id1);
				string resid1 = "defBuilding_"+numBld;
				numBld ++;
				AddDefenseBuilding(resid1, t1, lvl1, new Int2(gridx, gridz));
				
			}else if(type == FIGHT_UNIT_SOLDIER){
				
				string id1 = unitid;
				string t1 = UtilString.GetTypeFromId(id1);
				int lvl1 = UtilString.GetLevelFromId(id1);
				
				// Buildings and soldiers have separate counters, so the ids run defBuilding_1,
				// defBuilding_2… and defSoldier_1… independently.
				string resid1 = "defSoldier_"+numSoldier;
				numSoldier ++;
				int hp1 = ArmyNatureInfo.GetSoldierHp(id1);
				
				AddDefenseSoldier(resid1, t1, lvl1, hp1, new Vector2(gridx, gridz), 1);				
				
			}else if(type == FIGHT_UNIT_RESOURCE){
				
				// For resource rows, the unit id is the asset name passed to AssetManager.
				string resAsset = unitid;
				
				List<object> pos = (List<object>)data[4];
				List<object> rot = (List<object>)data[5];
				List<object> scale = (List<object>)data[6];
				
				float x = (float)Convert.ToDouble(pos[0]);
				float y = (float)Convert.ToDouble(pos[1]);
				float z = (float)Convert.ToDouble(pos[2]);
				float rx = (float)Convert.ToDouble(rot[0]);
				float ry = (float)Convert.ToDouble(rot[1]);
				float rz = (float)Convert.ToDouble(rot[2]);
				float sx = (float)Convert.ToDouble(scale[0]);
				float sy = (float)Convert.ToDouble(scale[1]);
				float sz = (float)Convert.ToDouble(scale[2]);
				
				var go = (GameObject)AssetManager.GetAsset(resAsset);
				// A missing asset is logged and only that row is skipped; the rest still load.
				if(go == null){
					
					UtilLog.LogError("no newbie guide resouce:" + resAsset);
					
					continue;
				}
				var goInst = (GameObject)GameObject.Instantiate(go);
				
				// The instance has no parent, so its local position equals its world position.
				goInst.transform.localPosition = new Vector3(x,y,z);
				goInst.transform.eulerAngles = new Vector3(rx,ry,rz);
				goInst.transform.localScale = new Vector3(sx, sy, sz);
				
				var animName = (string)data[3];
				// Plays only when a name is given and the object carries a legacy Animation
				// component.
				if(!string.IsNullOrEmpty(animName) && goInst.animation != null)
					goInst.animation.Play(animName);
				
				resources.Add(goInst);
			}
			
		}
		
	}
	
	public static void ClearScene(){
		foreach(GameObject go in resources){

			GameObject.Destroy(go);
		}
		
	}

	/// <summary>
	/// Destroys decorations, exits the fight, notifies the guide controller, then drops the four
	/// gesture handlers that StartFight registered under id 1.
	/// </summary>
	public override void ReqEndFight ()
	{
		foreach(GameObject go in resources){

			GameObject.Destroy(go);
		}	

		FightCtrl.StaticExitFight();
		
		NewbieGuide.NewbieGuideCtrl.OnEndNewbieFight();
		
		FingerManager.UnregisterEvent(FingerManager.GestureType.Tap,1);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin,1);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove,1);
		FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd,1);
	}
	

	public override void InitUI ()
	{
	}
	
	/// <summary>
	/// Marks the fight started, starts the defense soldiers, and registers tap and drag handlers
	/// that only return true.
	/// </summary>
	public override void StartFight ()
	{
		base.StartFight();
		haveStarted = true;
		startTime = Time.realtimeSinceStartup;

		StartDefenseAction();
		
		FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1, OnTap);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, 1, OnDrag);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 1, OnDrag);
		FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 1, OnDrag);
		
	}
	
	public bool OnTap(object args){
		
		return true;
	}
	
	public bool OnDrag(object args){
		
		return true;
	}
	
	/// <summary>
	/// Defense soldiers are collected in soldier-map order, each gets NGRandomMove and the Attack
	/// state, and the first highlight is scheduled 0.1 s later at index 0.
	/// </summary>
	private void StartDefenseAction(){
		
		Dictionary<int, Soldier> soldierMap = SoldierUtil.GetSoldierMap();
		List<Soldier> defSoldierList = new List<Soldier>();
		
		foreach(Soldier soldier in soldierMap.Values){
			

			if(soldier.side == Side.defenseSide){
				defSoldierList.Add(soldier);
				
				soldier.gameObject.AddComponent<NewbieGuide.NGRandomMove>();
				soldier.SetCommandState(SoldierCommandState.Attack);
				
			}
			
		}
		
		List<object> param = new List<object>{defSoldierList, 0};
		
		TimeManager.RunAfterTime(0.1f, ShowOneSelection, param);
	}
	
	/// <summary>
	/// param is [List&lt;Soldier&gt;, index]. The call highlights one soldier, starts its move, and
	/// reschedules itself 2 s later with index + 1. With three defenders, highlights occur at 0.1,
	/// 2.1 and 4.1 s, and the call at 6.1 s returns. A null soldier returns before rescheduling,
	/// which ends the chain.
	/// </summary>
	static void ShowOneSelection(object param){
		
		var list2 = (List<object>)param;
		var defSoldierList = (List<Soldier>)list2[0];
		var index = (int)list2[1];
		
		if(index >= defSoldierList.Count){
			
			return;
		}
					
		var soldier = (Soldier)defSoldierList[index];
		if(soldier == null){
			return;
		}
		soldier.ShowSelection(true, Color.red);
		
		var ngMove = soldier.gameObject.GetComponent<NewbieGuide.NGRandomMove>();
		if(ngMove != null){
			ngMove.NewMove(soldier);
		}
		
		index++;

		// A new list is built for each step rather than reusing the previous one.
		List<object> param1 = new List<object>{defSoldierList, index};
		
		TimeManager.RunAfterTime(2.0f, ShowOneSelection, param1);
	}
	
	/// <summary>
	/// Has the object-argument callback shape; it only logs when no instance has been initialised.
	/// </summary>
	public static void ForceEndFight(object args)
	{
		if(mInstance == null)
		{
			UtilLog.LogWarning("null instance");
			return;
		}
		
		mInstance.ReqEndFight();
	}
	
	public bool HaveStarted()
	{
		return this.haveStarted;
	}
	
	/// <summary>
	/// Left empty, so the base deploy path does nothing here; tutorial deployment goes through
	/// DeployNewbieSoldier.
	/// </summary>
	public override void DeploySoldier (string type, Vector2 pos)
	{
	
	}
	
	/// <summary>
	/// Pops a queued deploy record of this type (queued by InitAttack), spawns it as an attack
	/// soldier at soldierPos, runs OnDeploySoldier, then applies the requested command state. A
	/// soldier of that type must still be queued.
	/// </summary>
	public void DeployNewbieSoldier (string type, Vector2 soldierPos, SoldierCommandState state)
	{
		DeploySoldierData ds = deployManager.PopSoldier(type);
		Soldier s = SoldierUtil.NewAttackSoldier(ds.id, ds.type, ds.level, ds.hp, soldierPos);
		OnDeploySoldier(s, false);
		s.SetCommandState(state);
	}
	
	/// <summary>
	/// Passes false for isHelp to the base whatever the caller gave, and reports one deploy of this
	/// type to NGDeployActive.
	/// </summary>
	protected override void OnDeploySoldier(Soldier soldier, bool isHelp = false)
	{
		base.OnDeploySoldier(soldier, false);
		NewbieGuide.NGDeployActive.AddDeploy(soldier.Type, 1);
	}
	
	
	protected override void OnSoldierDead(Soldier soldier)
	{
		if(soldier.side == Side.defenseSide){
			int dieNum = 0;
			//determin how many the soldier having been killed
			this.defenseDieTable.TryGetValue(soldier.Type, out dieNum);
			dieNum ++;
			this.defenseDieTable[soldier.Type] = dieNum;
		}else{
			int dieNum = 0;
			//determin how many the soldier having been killed
			this.attackDieTable.TryGetValue(soldier.Type, out dieNum);
			dieNum ++;
			this.attackDieTable[soldier.Type] = dieNum;			
		}
	}
	
	public override void InitFightSync ()
	{
		fightSync = new DumbSync();
	}
	
	public static NewbieFight Instance
	{
		set
		{
			mInstance = value;
		}
		
		get
		{
			return mInstance;
		}
		
	}
	
	/// <summary>
	/// Returns true when every type in checkTab has at least its listed number of deaths in dieTab.
	/// A null or empty checkTab returns true, and extra types in dieTab are ignored. With checkTab
	/// {"s101_01":2} and one recorded death, it returns false; after a second death it returns
	/// true.
	/// </summary>
	private bool CheckDieTable(Dictionary<string, int> checkTab, Dictionary<string, int> dieTab){
		
		if (checkTab == null) return true;
		
		foreach(var kv in checkTab){		
			string key = kv.Key;
			int num = kv.Value;
			int checkNum = 0;
			dieTab.TryGetValue(key, out checkNum);
			
			if(checkNum < num) return false;
			
		}
		
		return true;
	}
	
	public bool HaveReachedDefDieTable(Dictionary<string, int> checkTab){
		
		return this.CheckDieTable(checkTab, defenseDieTable);
	}
	
	public bool HaveReachedAttDieTable(Dictionary<string, int> checkTab){
		
		return this.CheckDieTable(checkTab, attackDieTable);
	}
	
	/// <summary>
	/// True once any defense death has been recorded since the last ClearDefDieTable.
	/// </summary>
	public bool HaveDefDead(){
		if(defenseDieTable == null)
			return false;

		if(defenseDieTable.Count <= 0)
			return false;

return true;
		
	} 
	
	public bool HaveAttDead(){
		if(attackDieTable == null)
		return false;
		
		if(attackDieTable.Count <= 0)
		return false;
		
		return true;
	}
	
	
	/// <summary>
	/// Lets the next kill target count from zero.
	/// </summary>
	public void ClearDefDieTable(){
		
		defenseDieTable.Clear();
	}
	
	public void ClearAttDieTable(){
		
		attackDieTable.Clear();	
	}
	
	/// <summary>
	/// Picks a random soldier from the opposite side and returns a chase-attack order with target
	/// range 50. Returns null when auto fight is off or no enemy exists.
	/// </summary>
	public override Order NewOrder(Soldier soldier){
		if(!this.CanAutoFight) 
			return null;
		
		List<Soldier> enemys = null;
		if(soldier.side == Side.defenseSide){
			enemys = SoldierUtil.GetSoldiersBySide(Side.attackSide);
		}else{
			enemys = SoldierUtil.GetSoldiersBySide(Side.defenseSide);
		}
		
		
		if(enemys == null || enemys.Count <= 0) return null;
		
		var target = UtilCollections.RandomChoice(enemys);
		var ordr = new ChaseAttackSoldierOrder(soldier, target, true);
		ordr.SetTargetRange(50);
		return ordr;
	}
	
}
