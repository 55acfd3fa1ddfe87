/*
 * Runs one battle between an attacking and a defending side. Init first unpacks the server's
 * attack and defense dictionaries into deploy queues, defense data lists, building score totals
 * and resource-building HP, and then creates fightSync. During the fight, DeploySoldier and
 * DeployHelpSoldier pop queued units and hand them to OnDeploySoldier, which updates population,
 * UI, sync events and replay registration. The HP callbacks record sync events, update the
 * robbed-resource display, the completion percentage and the stars, and can end the fight. Init
 * must run before InitUI, HeartBeatTemplate, the HP callbacks or ReqEndFight, because they read
 * deployManager contents or dereference fightSync.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using UnityEngine;
using ProtoBuf;


/// <summary>
/// Most members are virtual so that single steps can be replaced; StartFight, HeartBeat, AddRobCash
/// and AddRobMine do nothing in this class.
/// </summary>
public class FightLogic
{
	/// <summary>
	/// Filled by AddDefenseBuilding during InitDefense; this class only appends to it.
	/// </summary>
	public List<DefenseBuildingData> defBldDataList = new List<DefenseBuildingData> ();
	/// <summary>
	/// Filled by AddDefenseSoldier; positions are already divided by 10 from the server's integer
	/// coordinates.
	/// </summary>
	public List<DefenseSoldierData> defSoldierDataList = new List<DefenseSoldierData> ();
	/// <summary>
	/// Holds the attacker's per-type queues, the help-soldier queues and the per-round population
	/// counters that the deploy checks read.
	/// </summary>
	public SoldierDeployManager deployManager = new SoldierDeployManager ();
	protected GuardArea guardArea;
	public FightSync fightSync ;
		
	//这两个做资源展示用
	protected RobManager cashRobManager = new RobManager(0 ,new List<string>(){"b1001","b1004","b2001"});
	/// <summary>
	/// Both managers start at zero; every defense building's HP is added to both, and InitResource
	/// later gives each the defender's stock, so GetRobAmount can scale the loot by damage dealt.
	/// </summary>
	protected RobManager mineRobManager = new RobManager(0 ,new List<string>(){"b1002","b1005","b2002"});
	public bool hasDeployAny = false;

	//计算评分用
	protected int totalScore;
	/// <summary>
	/// Only ever raised, by RefreshStar.
	/// </summary>
	protected int star;
	/// <summary>
	/// Attack-side soldiers currently alive: incremented on deploy and decremented on death; the
	/// fight ends when this and the queues are both empty.
	/// </summary>
	protected int attackSoldierAmount;
	/// <summary>
	/// Accumulated score of destroyed buildings, compared with totalScore.
	/// </summary>
	protected int score = 0;
	
	/// <summary>
	/// IsFighting treats both invalid and end as not fighting; EndFight sets end.
	/// </summary>
	public FightStage stage = FightStage.invalid;
	protected float jy = 0;
	
	/// <summary>
	/// Real-time stamp of the last deploy, read by CanSelectArmy.
	/// </summary>
	protected float lastDeployTime = 0;
	
	//进攻方数据
	protected int initAttCash;
	protected int attCash;
	protected int maxAttCash;
	protected int initAttMine;
	protected int attMine;
	protected int maxAttMine;
	protected string attName ;
	/// <summary>
	/// Copied into deployManager.MaxPopulation at the end of InitAttack.
	/// </summary>
	protected int population;
	protected int attackLevel = 1;
	
	//------援兵相关数据-------
	protected int leftUnPayHelpTimes;
	protected int helpNeedJunfei;
	protected int leftHelpTimes;
	
	//防守方数据
	protected int initDefCash;
	protected int defCash;
	protected int maxDefCash;
	protected int initDefMine;
	protected int defMine;
	protected int maxDefMine;
	protected string defName ;
	protected int mainBuildLevel;
	protected int radarBuildLevel;
	protected int radarSize = 50;// 雷达范围
	protected bool paused = false;
	/// <summary>
	/// Keeps 1 when the defense data has no "level" key.
	/// </summary>
	protected int defenseLevel=1; //战力等级
	public  string battleId =String.Empty;
	
	/// <summary>
	/// Updated by KeyState only when it is called with both arguments null.
	/// </summary>
	protected float lastKeyTime = 0f;
	
	
	/// <summary>
	/// Keyed by the replay id assigned in AddSoldierForReplay; AllBuildings uses the same id
	/// sequence.
	/// </summary>
	public Dictionary<int, Soldier> AllSoldiers = new Dictionary<int, Soldier>();
	public Dictionary<int, FightBuilding> AllBuildings = new Dictionary<int, FightBuilding>();
	
	public int attackFightPower = 0;
	public int defFightPower = 0;

	/// <summary>
	/// Static, so the counter is shared by every FightLogic instance and soldiers and buildings
	/// draw from one rising sequence; nothing here resets it.
	/// </summary>
	protected static int replayId = 0;

	public FightLogic()
	{
	}
	
	public void AddDeploySoldier(string id, string type, int level, int hp)
	{
		deployManager.AddSoldier(id, type, level, hp);
	}

	public virtual Order NewOrder(Soldier soldier)
	{
		//到这个方法表示这个Soldier将被要求销毁,Order返回null
		return null;
	}

	/// <summary>
	/// Blocks selection for half a second of real time after a deploy, e.g. deployed at 10.0 s, a
	/// call at 10.3 s gets false and one at 10.5 s gets true; realtimeSinceStartup ignores
	/// Time.timeScale.
	/// </summary>
	public virtual bool CanSelectArmy(){
		if(Time.realtimeSinceStartup - lastDeployTime < 0.5f){
			return false;
		}
		return true;
	}

	/// <summary>
	/// Picks one of three UI states: help soldiers on hand show the selection list and hide the
	/// request button; none on hand and no requests left hide everything; none on hand with
	/// requests left show the button with either the free count or the price.
	/// </summary>
	protected virtual void ShowHelpInfo()
	{
		FightCommonUI ui = FightCommonUI.Instance();
		Dictionary<string,int> helpTypeDict= deployManager.GetHelpTypeAmountDict();
		if (helpTypeDict.Count > 0) {
			ui.SetSupportSoldierSelectList (helpTypeDict);
			ui.HideYuanBingBtn ();
			ui.HideLeftSupportSoldierInfo ();
			ui.HidePaySupportSoldierInfo ();
		}
		else {
			ui.HideSupportSoldier ();
			ui.ShowYuanBingBtn ();
			if (leftHelpTimes <= 0) {
				ui.HideLeftSupportSoldierInfo ();
				ui.HidePaySupportSoldierInfo ();
				ui.HideYuanBingBtn ();
			} else {
				if (leftUnPayHelpTimes > 0) {
					ui.ShowLeftSupportSoldierInfo (leftUnPayHelpTimes);
					ui.HidePaySupportSoldierInfo ();
				} else {
					ui.ShowPaySupportSoldierInfo (helpNeedJunfei);
					ui.HideLeftSupportSoldierInfo ();
				}
			}
		}
	}

	/// <summary>
	/// Expects a list of [soldier list, price, free requests, total requests]; the numbers arrive
	/// boxed as long, so they are unboxed as long before narrowing, and any other shape throws an
	/// InvalidCastException. Each soldier is queued as a help soldier before the UI is refreshed.
	/// </summary>
	public virtual void UpdateHelpSoldierInfo(object dataObj)
	{
		List<object> list = (List<object>)dataObj;
		List<object> soldierList = (List<object>)list [0];
		helpNeedJunfei = (int)(long)list [1];
		leftUnPayHelpTimes = (int)(long)list [2];
		leftHelpTimes = (int)(long)list [3];

		UtilLog.LogNormal ("UpdateSoldierInfo:" + leftUnPayHelpTimes + " :" + helpNeedJunfei + " count: " + soldierList.Count);

		foreach (object soldierEntry in soldierList) {
			Dictionary<string,object> soldierInfo = (Dictionary<string,object>)soldierEntry;
			string id = (string) soldierInfo ["id"];
			string type = (string)soldierInfo ["type"];
			int hp = (int)(long)soldierInfo ["hp"];
			int level = (int)(long)soldierInfo ["level"];
			AddHelpSoldier (id, type, level, hp);
		}
		ShowHelpInfo ();
	}

	public virtual void BuyHelpSoldier()
	{
		TcpRpc.BuyHelpSoldier ();
	}

	/// <summary>
	/// Checks in order: unused help soldiers block a new request, no free requests open the pay
	/// dialog, otherwise the request goes straight to the server.
	/// </summary>
	public virtual void ReqHelpSoldier()
	{
		//先检查是否已有了yuanbing 有的时候不能再要
		if (!deployManager.HasNoMoreHelpSoldier ()) {
			HintMsg.ShowMsg ("当前援兵未用完");
			return;
		}

		// Confirming the dialog comes back through UIBtnClickCb as supportsoldier_certain, which
		// hides it and calls BuyHelpSoldier.
		if (leftUnPayHelpTimes <= 0) {
			FightCommonUI.Instance().ShowAskForWhetherPayJunFei(helpNeedJunfei);
			return ;
		}

		TcpRpc.ReqHelpSoldier ();
	}
	
	public void AddHelpSoldier(string id, string type, int level, int hp)
	{
		deployManager.AddHelpSoldier (id, type, level, hp);
	}

	public void AddDefenseSoldier(string id, string type, int level, int hp, Vector2 coorPos, int aiState=1)
	{
		DefenseSoldierData data = new DefenseSoldierData (id, type, level, hp, coorPos, aiState);
		defSoldierDataList.Add (data);
	}
	
	/// <summary>
	/// Besides storing the data, adds the building's score to totalScore and its table HP to both
	/// rob managers; for types b1001 and b1011 the level of the last one added is kept.
	/// </summary>
	public virtual void AddDefenseBuilding(string id, string type, int level, Int2 coor)
	{
		DefenseBuildingData data = new DefenseBuildingData (id, type, level, coor);
		defBldDataList.Add (data);
		totalScore += GetBuildingScore (type, level);
		string idStr = UtilString.GetIdFromTypeLevel(type, level); 
		int hp = FightBuildingDataInfo.GetInt(idStr, "HP");
		cashRobManager.AddHp(hp, type);
		mineRobManager.AddHp(hp, type);
		if(type.Equals("b1001")){
			mainBuildLevel = level;
		}
		if(type.Equals("b1011")){
			radarBuildLevel = level;
		}
	}
	
	/// <summary>
	/// radarBuildLevel stays 0 unless a b1011 building was added, and the table is then queried
	/// with level 0.
	/// </summary>
	public virtual int GetRadarSize(){
		int result = Convert.ToInt32(RadarSizeData.GetValueByKey(radarBuildLevel, "size"));
		return result;
	}

	public virtual void InitFightSync()
	{
		fightSync = new FightSync ();
	}

	/// <summary>
	/// Rejects two zones with different hints: the inner square (0..50 on both axes) and anything
	/// beyond the outer box. For example (25, 25) hits the first check, (90, 10) the second, and
	/// (60, 10) is accepted.
	/// </summary>
	protected virtual bool CheckCanDeploy(string type, Vector2 pos)
	{
		//每种情况下提示信息不一样
		if((pos.x>=0&&pos.x<=50)&&(pos.y>=0&&pos.y<=50)){
			HintMsg.ShowMsg("[FF0000]只允许在红线区域外投放战斗单位[-]");
			return false;
		}
		if(pos.x > 85 || pos.x < -35 || pos.y > 85 || pos.y <= -35)
		{
			HintMsg.ShowMsg("[FF0000]士兵不能投放到该位置![-]");
			return false;
		}
		return true;
	}

	//获得部队数量不为0的兵种，且名额最小
	public virtual string GetNoneZeroSoldierType()
	{
		// Returns the non-empty queue with the smallest population per unit, or an empty string
		// when none are left. Because the test is <=, a tie goes to whichever type the dictionary
		// enumerates later.
		int min = 9999;
		string result = string.Empty;
		if (deployManager.typeQueueMap.Count > 0) {
			foreach (KeyValuePair<string, DeploySoldierQueue> item in deployManager.typeQueueMap) {
				string type = item.Key;
				DeploySoldierQueue soldierQueue = item.Value;
				if (soldierQueue.Count() == 0) {
					continue;
				}
				if (soldierQueue.population <= min) {
					result = type;
					min = soldierQueue.population;
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Gets the type of the none zero soldier below population.
	/// </summary>
	/// <returns>
	/// The none zero soldier below population.
	/// </returns>
	public virtual string GetNoneZeroSoldierTypeBelowPop()
	{
		// As GetNoneZeroSoldierType, but skips types that no longer fit this round, e.g. with 4
		// population left a type costing 5 is skipped and one costing 2 can be chosen.
		int roundPop = deployManager.GetCurRoundLeftPop ();
		int min = 9999;
		string result = string.Empty;
		if (deployManager.typeQueueMap.Count > 0) {
			foreach (KeyValuePair<string, DeploySoldierQueue> item in deployManager.typeQueueMap) {
				string type = item.Key;
				DeploySoldierQueue soldierQueue = item.Value;
				if (soldierQueue.Count() == 0) {
					continue;
				}
				if(soldierQueue.population > roundPop){
					continue;
				}
				if (soldierQueue.population <= min) {
					result = type;
					min = soldierQueue.population;
				}
			}
		}
		
		return result;
	}

	//获得部队数量不为0的支援兵种，且名额最小
	public virtual string GetNoneZeroHelpSoldierType()
	{
		// Same selection over the help queues, with a larger starting minimum.
		int min = 99999;
		string result = string.Empty;
		
		if (deployManager.helpTypeQueueMap.Count > 0) {
			foreach (KeyValuePair<string, DeploySoldierQueue> item in deployManager.helpTypeQueueMap) {
				string type = item.Key;
				DeploySoldierQueue soldierQueue = item.Value;
				if (soldierQueue.Count() == 0) {
					continue;
				}
				if (soldierQueue.population <= min) {
					result = type;
					min = soldierQueue.population;
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// 重设选中的士兵信息，当部队耗尽时选择其他兵种
	/// </summary>
	public virtual void ResetSoldierSelected(){
		//优先显示自己的士兵，然后显示援兵
		string type= GetNoneZeroSoldierType();
		// Own soldiers win over help soldiers; if both are exhausted the selection is left
		// unchanged.
		if(type.Length > 0){
			UtilLog.LogDebug("ResetSoldierSelected~~~~~~~GetSoldier"+type);
			FightCommonUI.Instance().setSelectedSoldier(type);
			return ;
		}

		type = GetNoneZeroHelpSoldierType ();
		if (type.Length > 0) {
			UtilLog.LogDebug("ResetSoldierSelected~~~~~~~GetHelpSoldier"+type);
			FightCommonUI.Instance().setHelpSelectedSoldier(type);
			return ;
		}

	}

	/// <summary>
	/// 重设选中的支援士兵信息，当部队耗尽时选择其他兵种
	/// </summary>
	public virtual void ResetHelpSoldierSelected(){
			// 优先选择支援部队
		string type= GetNoneZeroHelpSoldierType();
		if(type.Length > 0){
			UtilLog.LogDebug("ResetHelpSoldierSelected~~~~~~~GetHelp"+type);
			FightCommonUI.Instance().setHelpSelectedSoldier(type);
			return ;
		}
		
		type = GetNoneZeroSoldierType ();
		if (type.Length > 0) {
			UtilLog.LogDebug("ResetHelpSoldierSelected~~~~~~~GetNoneHelp"+type);
			FightCommonUI.Instance().setSelectedSoldier(type);
			return ;
		}
		
	}

	/// <summary>
	/// Order of checks: position, remaining round population, queued amount; only then is a soldier
	/// popped, spawned and handed to OnDeploySoldier and the guide.
	/// </summary>
	public virtual void DeploySoldier(string type, Vector2 pos)
	{
		if (!CheckCanDeploy (type, pos)) {
			return;
		}

		// Population per unit always comes from the level-1 entry of the type, whatever the level
		// of the queued soldier.
		int onePopulation = ArmyNatureInfo.GetInt(UtilString.GetIdFromTypeLevel(type,1),"population") ;// 士兵数据表
		  
		//判断是否能投放 1.判断是本回合否已到最大投放值，2.判断剩余兵力是否够
		// 获取兵力不足的返回字符串，弹出相应的文字提示
		if(deployManager.GetCurRoundLeftPop()<onePopulation){
			if(deployManager.currRoundReachedMax){
				HintMsg.ShowMsg("[FF0000]当前回合不能继续投兵[-]");
			}else{
				HintMsg.ShowMsg("[FF0000]当前可用人口不足，不能继续投兵，请选择其他兵种！[-]");
			}
			return ;
		}

		// Read before PopSoldier, so amount still counts the soldier about to be deployed and 1
		// means it is the last.
		int amount = deployManager.GetAmountByType (type);
		if (amount == 0) {
			HintMsg.ShowMsg("[FF0000]该兵种不足[-]");
			return ;
		}
		DeploySoldierData soldierData = deployManager.PopSoldier (type);
		if (amount == 1) {
			ResetSoldierSelected();
		}
		AudioManager.PlayOnce("m141");
		Soldier soldier = SoldierUtil.NewAttackSoldier (soldierData.id, soldierData.type, soldierData.level, soldierData.hp, pos);
		OnDeploySoldier (soldier);

		FightGuide.OnSoldierDeployed (soldier);

		//如果剩下的兵力不足以投放一个兵，则自动选择，直到没有士兵为止
		if(deployManager.GetCurRoundLeftPop()< onePopulation ||
		   ((amount -=1 )==0) ){  
			ResetSoldierSelected();
			string nextSoldierType = GetNoneZeroSoldierTypeBelowPop();  
			if(nextSoldierType==string.Empty){
				FightGuide.OnNoSoldierForDeploy(soldier);
			}
		}
	}

	/// <summary>
	/// Help soldiers skip the population checks, and OnDeploySoldier is told not to charge their
	/// population to the round.
	/// </summary>
	public virtual void DeployHelpSoldier(string type, Vector2 pos)
	{
		if (!CheckCanDeploy (type, pos)) {
			return;
		}
		int amount = deployManager.GetHelpAmountByType (type);
		UtilLog.LogNormal (string.Format ("DeployHelpSoldier type:{0},amount:{1}", type, amount));
		if (amount == 0) {
			HintMsg.ShowMsg("[FF0000]该支援兵种不足[-]");
			return ;
		}
		DeploySoldierData soldierData = deployManager.PopHelpSoldier (type);
		if (amount == 1) {
			ResetHelpSoldierSelected();
		}
		AudioManager.PlayOnce("m141");
		Soldier soldier = SoldierUtil.NewAttackSoldier (soldierData.id, soldierData.type, soldierData.level, soldierData.hp, pos);
		soldier.isHelpSoldier =true;
		// The ring child object is enabled only if the soldier's prefab has it.
		if (soldier.transform.Find("UI_yuanbing_01_(ring041)") != null) {
			soldier.transform.Find ("UI_yuanbing_01_(ring041)").gameObject.SetActive (true);
		}
		OnDeploySoldier (soldier,true);

		//到这里，已部署了一个士兵 作新手指引相关功能
		FightGuide.OnSoldierDeployed (soldier);
	}
	
	public virtual void StartFight()
	{
		
	}

	/// <summary>
	/// One-shot per instance through firstReqEndFight; pending events are flushed before the end
	/// request so the server receives the final state.
	/// </summary>
	public virtual void ReqEndFight()
	{
		if (!firstReqEndFight)
			return;
		firstReqEndFight = false;
		fightSync.SyncAllEvent ();
		FightRpc.ReqEndFight ();
		UtilLog.LogWarning ("Why here");
	}

	/// <summary>
	/// Sets the end stage so IsFighting turns false, then stops soldiers and clears bullets.
	/// </summary>
	public virtual void EndFight(object rpcData){
		stage = FightStage.end;
		FightUtil.MakeAllSoldierIdle();
		FightUtil.DestroyAllBullets();
	}

	public virtual bool IsFighting()
	{
		return (stage != FightStage.invalid && stage != FightStage.end);
	}

	public virtual void AddRobCash(int cash)
	{
		
	}
	
	public virtual void AddRobMine(int mine)
	{
		
	}

	
	/// <summary>
	/// Requires the keys soldierList, cash, maxCash, mine, maxMine, name, population and level (a
	/// missing one throws KeyNotFoundException), while buff is optional. Numbers are boxed longs.
	/// Effects, bullets and audio are preloaded for each queued soldier's type.
	/// </summary>
	public virtual void InitAttack(object dataObj)
	{
		Dictionary<string,object> attackDict = (Dictionary<string,object>)dataObj;

		object buff=null;
		attackDict.TryGetValue("buff",out buff);
		if(buff!=null){
			BuffManager.Instance().HandleAttackSideBuff(buff);
		}
		
		List<object> soldierDataList = (List<object>)attackDict["soldierList"];
		foreach (object soldierEntry in soldierDataList) {
			Dictionary<string,object> soldierInfo = (Dictionary<string,object>)soldierEntry;
			string id = (string) soldierInfo ["id"];
			string type = (string)soldierInfo ["type"];
			int hp = (int)(long)soldierInfo ["hp"];
			int level = (int)(long)soldierInfo ["level"];
			AddDeploySoldier (id, type, level, hp);
			//初始化特效和子弹
			EffectManager.InitFightEffectsForSoldier(type);
			BulletManager.InitFightBullets(ArmyNatureInfo.GetString(UtilString.GetIdFromTypeLevel(type,level),"Bullet"));
			AudioManager.InitFightAudioForSoldier(type);
		}
		
		initAttCash = attCash = (int)(long)attackDict["cash"];
		maxAttCash = (int)(long)attackDict["maxCash"];
		initAttMine = attMine = (int)(long)attackDict["mine"];
		maxAttMine = (int)(long)attackDict["maxMine"];
		attName = (string)attackDict["name"];
		population = (int)(long)attackDict["population"];
		attackLevel = (int)(long)attackDict["level"];

		// Sets the cap that round population is measured against.
		deployManager.MaxPopulation =  population;
	}

	protected virtual int GetDefaultAIState(){
		return 1;
	}

	/// <summary>
	/// Soldier positions are divided by 10, e.g. [125, 40] becomes (12.5, 4.0), while building
	/// positions are used as integer grid coordinates. state and level are optional; every other
	/// key is required.
	/// </summary>
	public virtual void InitDefense(object dataObj)
	{
		Dictionary<string,object> defenseDict = (Dictionary<string,object>)dataObj;

		List<object> soldierDataList = (List<object>)defenseDict["soldierList"];
		object buff=null;
		defenseDict.TryGetValue("buff",out buff);
		if(buff!=null){
			BuffManager.Instance().HandleDefenseSideBuff(buff);
		}
		foreach (object soldierEntry in soldierDataList) {
			Dictionary<string,object> soldierInfo = (Dictionary<string,object>)soldierEntry;
			string id = (string) soldierInfo ["id"];
			string type = (string)soldierInfo ["type"];
			int hp = (int)(long)soldierInfo ["hp"];
			int level = (int)(long)soldierInfo ["level"];
			
			List<object> pos = (List<object>)soldierInfo["pos"];

			//服务器增加表示状态的key
			int aiState = GetDefaultAIState();
			if(soldierInfo.ContainsKey("state")){
				aiState = (int)(long)soldierInfo ["state"];
				UtilLog.LogNormal("Contains state key:"+aiState);
			}


			int ti = (int)(long)pos[0];
			int tj = (int)(long)pos[1];
			AddDefenseSoldier (id, type, level, hp, new Vector2(ti/10.0f, tj/10.0f), aiState);
			//初始化特效和子弹
			EffectManager.InitFightEffectsForSoldier(type);
			BulletManager.InitFightBullets(ArmyNatureInfo.GetString(UtilString.GetIdFromTypeLevel(type,level),"Bullet"));
			AudioManager.InitFightAudioForSoldier(type);
		}

		List<object> buildingList = (List<object>)defenseDict["buildingList"];
		foreach (object buildingEntry in buildingList) {
			Dictionary<string,object> buildingInfo = (Dictionary<string,object>)buildingEntry;
			string id = (string) buildingInfo ["id"];
			string type = (string)buildingInfo ["type"];
			int level = (int)(long)buildingInfo ["level"];
			List<object> pos = (List<object>)buildingInfo["pos"];
			int i = (int)(long)pos[0];
			int j = (int)(long)pos[1];
			Int2 coor = new Int2(i, j);
			AddDefenseBuilding (id, type, level, coor);
			//初始化特效和子弹
			EffectManager.InitFightEffectsForBuilding(type);
			BulletManager.InitFightBullets(FightBuildingDataInfo.GetBullet(UtilString.GetIdFromTypeLevel(type,level)));
			AudioManager.InitFightAudioForBuilding(type);
		}

		initDefCash = defCash = (int)(long)defenseDict["cash"];
		// Called after all buildings are added, so the rob manager already holds their total HP.
		cashRobManager.InitResource(defCash);
		maxDefCash = (int)(long)defenseDict["maxCash"];
		initDefMine = defMine = (int)(long)defenseDict["mine"];
		mineRobManager.InitResource(defMine);
		maxDefMine = (int)(long)defenseDict["maxMine"];
		if (defenseDict.ContainsKey ("level")) {
			defenseLevel = (int)(long)defenseDict["level"];
		}
		defName = (string)defenseDict["name"];
	}
	public void InitBuff(){
		BuffManager.InitInstance ();
	}

	/// <summary>
	/// The buff instance is created first because InitAttack and InitDefense pass buffs to it;
	/// fightSync is created last and is needed by every later sync call.
	/// </summary>
	public virtual void Init(object attackData,object defenseData)
	{
		InitBuff ();
		InitAttack (attackData);
		InitDefense (defenseData);
		InitFightSync ();
	}

	/// <summary>
	/// Reads the queue counts from deployManager, so it belongs after Init; it also registers
	/// UIBtnClickCb for the fight buttons.
	/// </summary>
	public virtual void InitUI()
	{
		FightCommonUI ui = FightCommonUI.Instance ();
		ui.SetVisible (true);
		ui.SetReturnText ("退出战斗");
		
		Dictionary<string,int> type2AmountDict = deployManager.GetTypeAmountDict();
		ui.InitSoldierSelectList (type2AmountDict);
		
		ui.onBtnClick = UIBtnClickCb;
		ui.SetAttackInfo (attackLevel, attName);
		ui.SetDefendInfo (defenseLevel, defName);
		ui.SetCanGetRes (defCash, defMine);
		ui.SetHaveRes (attCash, maxAttCash, attMine, maxAttMine);
		ui.SetPopulation (0, deployManager.MaxRoundPopulation);
		ui.SetStar (0);
		ui.SetCompleted (0);
		ui.SetPopulationVisible(true);
		FightCommonUI.Instance ().SetStatusBar ("可发起一波进攻", false);
		FightCommonUI.Instance ().SetNextActive (false, string.Empty, 0, true);
	}

	public virtual void ClearUI()
	{
		FightCommonUI ui = FightCommonUI.Instance ();
		if (ui != null) {
			ui.SetVisible (false);
		}
	}
	
	/// <summary>
	/// Flushes events and syncs time when more than one second of real time has passed since
	/// fightSync.LastSyncTime, then always runs HeartBeat.
	/// </summary>
	public virtual void HeartBeatTemplate()
	{
		float now = Time.realtimeSinceStartup;
		if (now - fightSync.LastSyncTime > 1) {
			fightSync.SyncAllEvent ();
			FightRpc.SyncClientTime ();
		}
		HeartBeat ();
	}

	/// <summary>
	/// Every HP change is recorded, but death fires only on a change from non-zero to zero, so
	/// repeated zero updates do not kill twice.
	/// </summary>
	public virtual void OnSoldierHpChange(Soldier soldier, int oldHp)
	{
		fightSync.AddSoldierHpChangeEvent (soldier.ServerId, soldier.Hp);
		if(oldHp!=0 && soldier.hp==0)
		{
			OnSoldierDead(soldier);
		}
	}
	
	/// <summary>
	/// Only positive damage updates the resource display. The attacker is shown init + robbed,
	/// capped at max, and the defender init - robbed, e.g. attacker 900 of max 1000 with 250 robbed
	/// shows 1000 and a defender with 2000 shows 1750. The sync event records the raw difference.
	/// </summary>
	public virtual void OnBuildHpChange(FightBuilding fb, int oldHp)
	{
		int delta = oldHp - fb.hp;
		if(delta > 0) {
			FightCommonUI ui = FightCommonUI.Instance ();
			if(cashRobManager.IsValidType(fb.BldType)) {
				cashRobManager.SubHp(delta,fb.BldType);
				int realSubCash = cashRobManager.GetRobAmount();
				int rAttCash = initAttCash + realSubCash;
				if(rAttCash > maxAttCash) {
					rAttCash = maxAttCash;
				}
				int rDefCash = initDefCash - realSubCash;
				ui.SetResourceJingNum(rDefCash);
				ui.SetHaveResourceJingNum(rAttCash,maxAttCash);
				UtilLog.LogDebug(string.Format("UISetResourceJingNum {0},{1},{2}", rDefCash , rAttCash, maxAttCash));
				if(cashRobManager.IsShow()) {
					ResourceTopupEffect.ShowMineral(new Vector3(fb.transform.position.x,fb.transform.position.y + 8,fb.transform.position.z));
					cashRobManager.Show();
				}
			}
			if(mineRobManager.IsValidType(fb.BldType)) {
				mineRobManager.SubHp(delta,fb.BldType);
				int realSubMine = mineRobManager.GetRobAmount();
				int rAttMine = initAttMine + realSubMine;
				if(rAttMine > maxAttMine) {
					rAttMine = maxAttMine;
				}
				int rDefMine = initDefMine - realSubMine;
				ui.SetResourceGasNum(rDefMine);
				ui.SetHaveResourceGasNum(rAttMine,maxAttMine);
				UtilLog.LogDebug(string.Format("UISetResourceGas {0},{1},{2}", rDefMine ,rAttMine , maxAttMine));
				if(mineRobManager.IsShow()) {
					ResourceTopupEffect.ShowGas(new Vector3(fb.transform.position.x,fb.transform.position.y + 8,fb.transform.position.z));
					mineRobManager.Show();
				}
			}
		}
		
		fightSync.AddSubBuildHpEvent(fb.ServerId, (oldHp - fb.hp));
		
		if(fb.hp <= 0)
		{
			OnBuildingDestroy(fb);
		}
	}
	
	
	public virtual void HeartBeat()
	{
	}
	
	public virtual void PlayFightSceneBg()
	{
		
		AudioManager.PlayFightSceneBg("");
	}

	/// <summary>
	/// Marks the building dead for replay, removes its footprint from pathfinding and adds its
	/// score. Completion is truncated, e.g. 45 of 120 gives 37; three stars need 100 % and end the
	/// fight.
	/// </summary>
	protected virtual void OnBuildingDestroy(FightBuilding fightBuilding)
	{
		UtilLog.LogDebug("OnBuildingDestroy~~~~~~~~"+fightBuilding.BldType);
		fightBuilding.ReplayState = ReplayState.Dead;
		KeyState(fightBuilding, null);

		SimplePathFinder.Instance().DeleteBuilding(fightBuilding.WorldCoor, fightBuilding.Size);

		score += GetBuildingScore (fightBuilding);
		int completed = (int)(score * 100.0f / totalScore);
		FightCommonUI.Instance ().SetCompleted (completed);
		if (completed >= 50) {
			FightCommonUI.Instance ().SetReturnText ("退出战斗");
		}

		RefreshStar ();

		//全摧毁
		if (star == 3) {
			ReqEndFight();
		}
	}

	
	/// <summary>
	/// The fight ends once nothing is queued and no attacker is alive; that path returns before the
	/// refund. Otherwise an own (non-help) attacker's population is returned to the round and the
	/// cap flag is cleared, so more can be deployed.
	/// </summary>
	protected virtual void OnSoldierDead(Soldier soldier)
	{
		soldier.ReplayState = ReplayState.Dead;
		KeyState(null, soldier);

		if (soldier.side == Side.defenseSide){
			FightGuide.OnEnemyDead(soldier);
		}

		if (soldier.side == Side.attackSide)
		{
			attackSoldierAmount--;
		}

		if (deployManager.HasNoMoreSoldier () && attackSoldierAmount <= 0) {
			ReqEndFight();
			return;
		}

		int soldierPop = soldier.population;
		if (soldier.side == Side.attackSide && !soldier.isHelpSoldier) {
			deployManager.leftRoundDeployedPopulation -= soldierPop;
			deployManager.currRoundReachedMax = false;
			FightCommonUI.Instance().SetPopulation(deployManager.leftRoundDeployedPopulation,deployManager.MaxRoundPopulation);
		}
	}

	/// <summary>
	/// Both overloads use size × level, e.g. size 3 at level 4 gives 12, so destroying every
	/// building can bring score up to totalScore.
	/// </summary>
	protected virtual int GetBuildingScore(FightBuilding fb)
	{
		return fb.Size * fb.Level;
	}

	protected virtual int GetBuildingScore(string type, int level)
	{
		string id = UtilString.GetIdFromTypeLevel (type, level);
		int size = BuildingInfo.GetSize (id);
		return size * level;
	}

	/// <summary>
	/// For the return-home flag, the guide gets the first chance to consume the click before the
	/// fight is ended.
	/// </summary>
	protected virtual void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
	{
		UtilLog.LogNormal("UIBtnClickCb:~~~~~~~"+flag);
		if (flag == FightCommonUI.ButtonFlag.reutrnhome) {
			if (FightGuide.OnSkipGuide ())
				return; 
			ReqEndFight();
		} else if(flag == FightCommonUI.ButtonFlag.autoai) {
			FightCtrl.instance.ReverseAutoAI();
		} else if (flag == FightCommonUI.ButtonFlag.supportsoldier){
			ReqHelpSoldier();
		} else if (flag == FightCommonUI.ButtonFlag.supportsoldier_certain){
			FightCommonUI.Instance().HideAskForWhetherPayJunFei();
			BuyHelpSoldier();
		} else if (flag == FightCommonUI.ButtonFlag.supportsoldier_cancel){
			FightCommonUI.Instance().HideAskForWhetherPayJunFei();
		} else if(flag == FightCommonUI.ButtonFlag.soldierbtnclick) {
			SelectArmy.UnselectAllSoldiers();
		} else if(flag == FightCommonUI.ButtonFlag.selectall) {
			SelectArmy.SelectAllAttackSoldier();
		}
	}

	/// <summary>
	/// Thresholds at 50, 75 and 100 percent, e.g. 74 gives 1 star and 75 gives 2.
	/// </summary>
	protected virtual int CalStar(int percent)
	{
		if (percent >= 100) {
			return 3;
		} else if (percent >= 75) {
			return 2;
		} else if (percent >= 50) {
			return 1;
		} else {
			return 0;
		}
	}
	
	/// <summary>
	/// Stars never go down; the UI is touched only when the count rises.
	/// </summary>
	protected virtual void RefreshStar()
	{
		int percent = (int)(100.0f * score / totalScore);
		int newStar = CalStar(percent);
		if (newStar > star) {
			star = newStar;
			FightCommonUI.Instance ().SetStar (star);
		}
	}

	/// <summary>
	/// Runs its body once per instance: switches the return text and hides the command icons on all
	/// defense soldiers.
	/// </summary>
	protected virtual void CheckFirstDeploy()
	{
		if (!hasDeployAny) {
			hasDeployAny = true;
			OnFirstDeploy ();

			//第一次出部队的时候 命令图标有或没有的
			foreach (Soldier tmpSoldier in SoldierUtil.defenseSoldierMap.Values) {
				tmpSoldier.ShowCommandStateIcon (false);
			}
		}
	}

	protected virtual void OnFirstDeploy()
	{
		FightCommonUI.Instance ().SetReturnText ("投降");
	}
	
	/// <summary>
	/// Stamps the deploy time, plays a spawn effect scaled by SoldierSize, counts attackers and
	/// charges population only for own soldiers, then records the deploy event, the first-deploy
	/// hook and the replay registration with a key frame.
	/// </summary>
	protected virtual void OnDeploySoldier(Soldier soldier, bool isHelp = false)
	{
		lastDeployTime = Time.realtimeSinceStartup;
		object  soldierSize = ArmyNatureData.GetValueByKey (soldier.StrId, "SoldierSize");
		// A present SoldierSize must be a boxed float, otherwise the cast throws.
		float soldierScale = soldierSize == null ? 1.0f : (float)soldierSize;
		EffectManager.PlayParticle ("e050", null, soldier.transform.position + new Vector3 (0, 0.1f, 0), Quaternion.identity, soldierScale, false);

		if (soldier.side == Side.attackSide) {
			//每投放一个士兵才增加攻击方士兵数量
			attackSoldierAmount++;
		}

		// Population is still 0 here only for the first deploy of a round, because
		// AddRoundPopulation runs below.
		if (deployManager.roundDeployedPopulation == 0)
			FightCommonUI.Instance().SetStatusBar("可部署兵力未满",false);
		if (!isHelp) {
			deployManager.AddRoundPopulation (soldier.population);
			FightCommonUI.Instance ().MinusSoldier (soldier.Type);

		} else {
			//The support soldier doesn't change the population or round population
			FightCommonUI.Instance ().MinusSupportSoldier (soldier.Type);
		}
		FightCommonUI.Instance().SetPopulation(deployManager.leftRoundDeployedPopulation,deployManager.MaxRoundPopulation);

		Vector2 pos = soldier.GetV2Pos ();
		fightSync.AddDeployEvent (soldier.ServerId);
		if(deployManager.currRoundReachedMax)
			FightCommonUI.Instance().SetStatusBar("可部署兵力已满",true);
		
		CheckFirstDeploy ();

		AddSoldierForReplay (soldier);
		KeyState (null, soldier);
	}

	protected virtual void OnDestroyAllBuilding()
	{
		ReqEndFight ();
	}
	
	bool firstReqEndFight = true;
	
	/// <summary>
	/// Does nothing unless a replay is recording.
	/// </summary>
	public void KeyState(FightBuilding statChangedBuilding, Soldier actionChangedSoldier)
	{
		if(!ReplayManager.IsStarted) {
			return;
		}
		if(statChangedBuilding==null && actionChangedSoldier==null) {
			lastKeyTime = Time.realtimeSinceStartup;
		}
		ReplayManager.AddKeyFrame (statChangedBuilding, actionChangedSoldier);
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key; the post-increment gives each registered object a
	/// fresh id.
	/// </summary>
	public void AddSoldierForReplay(Soldier soldier)
	{
		soldier.ReplayId = replayId;
		AllSoldiers.Add(replayId, soldier);
		replayId++;
	}
	
	public void AddFbForReplay(FightBuilding fb)
	{
		fb.ReplayId = replayId;
		AllBuildings.Add(replayId, fb);
		replayId++;
	}

	/// <summary>
	/// Turns a type-to-count map into hashtables of icon, level and count; the icon comes from the
	/// level-1 entry, the level is always 1, and counts must be boxed longs.
	/// </summary>
	protected ArrayList DeployMap2ArrayList(Dictionary<string, object> deployMap)
	{
		ArrayList infos = new ArrayList ();
		foreach (KeyValuePair<string, object> entry in deployMap) {
			string icon = ArmyNatureInfo.GetIcon(UtilString.GetIdFromTypeLevel(entry.Key,1));
			int count = (int)(long)entry.Value;
			int level = 1;
			Hashtable hash = new Hashtable();
			hash.Add("icon", icon);
			hash.Add("level", level);
			hash.Add("count", count);
			infos.Add(hash);
		}
		return infos;
	}
	
	public virtual bool IsPaused()
	{
		return paused;
	}
	
	/// <summary>
	/// Only stores the flag; IsPaused reports it.
	/// </summary>
	public virtual void SetPause(bool pause)
	{	
		this.paused = pause;
	}
}
