/*
 * Runs PVP battles: a 30 s preparation countdown followed by a 180 s fight, both driven by
 * HeartBeat each tick. The first deploy ends preparation early. Dark matter taken from "b1006"
 * buildings is tracked by a RobManager as building HP drops, and the HUD shows the defender's
 * remaining amount. RefleshNext stores data that drives the next-opponent button in InitUI and
 * UIBtnClickCb, and EndFight unpacks the server result list into the PVP result screen.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PVPFightLogic : FightLogic
{
	//准备时间
	protected int maxPrepareTime;

	/// <summary>
	/// Fight length in seconds, counted from endPrepareTime.
	/// </summary>
	protected int maxPvpFightTime;
	
	//准备结束时间，也就是战斗开始时间
	protected float endPrepareTime;
	
	//初始暗物质
	protected int initAttDark;
	
	//攻击方当前暗物质
	protected int attDark;
	
	//初始暗物质
	protected int initDefDark;

	//当前暗物质
	protected int defDark;
	
	/// <summary>
	/// Tracks only building types it accepts through IsValidType, here "b1006".
	/// </summary>
	protected RobManager darkRobManager;
	
	/// <summary>
	/// Set by RefleshNext. Shape: [[dict with cash, mine, dark, gold, exception flag], …].
	/// </summary>
	object refleshnextdata;
	
	public PVPFightLogic ()
	{
		maxPrepareTime = 30;
		maxPvpFightTime = 180;
		darkRobManager = new RobManager(0, new List<string>{"b1006"});
	}
	
	/// <summary>
	/// Reached from HeartBeat or OnFirstDeploy, each only while the stage is preparing, so it runs
	/// once per preparation. It records endPrepareTime as the base of the fight countdown and
	/// starts replay recording.
	/// </summary>
	protected void OnPrepareEnd()
	{
		stage = FightStage.started;
		
		endPrepareTime = Time.realtimeSinceStartup;
		
		ReplayManager.StartRecord();
		
		//设置下一个对手按钮为初始状态
		FightCommonUI.Instance().SetNextActive(false, string.Empty , 0, true);
	}

	public override void OnBuildHpChange(FightBuilding fb, int oldHp)
	{
		base.OnBuildHpChange(fb, oldHp);
		
		// Damage from this change: a drop from 500 to 380 HP gives 120.
		int curHp = oldHp - fb.hp;
		
		FightCommonUI commonUI = FightCommonUI.Instance();
		if (darkRobManager.IsValidType(fb.BldType))
		{
			darkRobManager.SubHp(curHp, fb.BldType);
			
			int robAmount = darkRobManager.GetRobAmount();
			
			// The HUD shows the defender's starting dark matter minus what has been robbed so far.
			int curDark = initDefDark - robAmount;
			
			commonUI.SetResourceDarkNum(curDark);
			
			if (this.darkRobManager.IsShow())
			{
				ResourceTopupEffect.ShowDark(new Vector3(fb.transform.position.x,
					fb.transform.position.y + 8.0f, fb.transform.position.z));
				
				this.darkRobManager.Show();
			}
		}
	}
	
	public override void InitAttack (object dataObj)
	{
		base.InitAttack (dataObj);
		
		Dictionary<string,object> dataTable = (Dictionary<string,object>)dataObj;
		// Both the starting and current values come from the "dark" entry, boxed as long.
		attDark = initAttDark = (int)(long)dataTable["dark"];
	}
	
	public override void InitDefense (object dataObj)
	{
		base.InitDefense (dataObj);
		
		Dictionary<string,object> dataTable = (Dictionary<string,object>)dataObj;
		initDefDark = defDark = (int)(long)dataTable["dark"];
		
		// Gives the rob manager the total it computes robbed amounts against.
		this.darkRobManager.InitResource(defDark);
	}
		
	protected void ModifyCountDownSeconds(int leftTime, bool preparing)
	{	
		FightCommonUI commonUI = FightCommonUI.Instance();
		commonUI.RefreshLeftTime(leftTime, preparing);
	}
	
	/// <summary>
	/// Besides storing the building and adding its score, it registers the building's table HP with
	/// all three rob managers under its type.
	/// </summary>
	public override void AddDefenseBuilding(string id, string type, int level, Int2 coor)
	{
		DefenseBuildingData buildingData = new DefenseBuildingData(id, type, level, coor);
		
		defBldDataList.Add(buildingData);
		
		totalScore += GetBuildingScore(type, level);
		
		//添加robManager的相应对象
        string id1 = UtilString.GetIdFromTypeLevel(type, level);
        int hp1 = FightBuildingDataInfo.GetInt(id1, "HP");
        cashRobManager.AddHp(hp1, type);
        mineRobManager.AddHp(hp1, type);
        darkRobManager.AddHp(hp1, type);


        if (type.Equals ("b1001")) //保存主基地等级
        {
            mainBuildLevel = level;
        }
        
        if (type.Equals ("b1011")) //保存雷达站等级
        {
            radarBuildLevel = level;
        }

        
	}
	
	/// <summary>
	/// Syncs pending events; a deploy during preparation ends it immediately.
	/// </summary>
	protected override void OnFirstDeploy()
	{
		this.fightSync.SyncAllEvent();
		if (this.stage == FightStage.preparing)
			this.OnPrepareEnd();	
	}

	/// <summary>
	/// Recording stops before base.EndFight. Indices used: [0] deploy dictionary, [1] cash, [2]
	/// mine, [3] dark, [4] win flag, [5] exp, [6] main-building bar, [10] rate, [11] hp.
	/// </summary>
	public override void EndFight (object rpcData)
	{
		ReplayManager.StopRecord();
		
		base.EndFight (rpcData);
		
		List<object> data = (List<object>)rpcData;
		stage = FightStage.end;
		int cash = (int)(long)data[1];
		int mine = (int)(long)data[2];
		int dark = (int)(long)data[3];
		bool isWin = (int)(long)data[4] == 0 ? false : true;
		int exp = (int)(long)data[5];
		int hp = (int)(long)data[11];
		
		int destroyMainBldBar = (int)(long)data[6];
		// A rate of 0.75 becomes 75 before it is passed as float.
		decimal totalRate = Convert.ToDecimal(data[10]) * 100;
		
		Dictionary<string,object> deployDict = (Dictionary<string,object>)data[0];		
		ArrayList deployArrList = DeployMap2ArrayList(deployDict);
		
		
		
		PvpBattleResult.BattleResultBean param = new PvpBattleResult.BattleResultBean(
					isWin, destroyMainBldBar, cash, dark, mine, exp, 
					(float)totalRate,
					deployArrList, hp);
		PvpBattleResult.ShowResult(param);
		PvpBattleResult.ClickReturnCallBack = FightCtrl.StaticExitFight;
		PvpBattleResult.ClickHomeAndRunCallBack = FightCtrl.StaticExitFightAndRun;
		
		FightCommonUI.Instance().SetVisible(false);
		
		//Clear Audio
		AudioManager.Clear();
	}
	
	public override void InitUI ()
	{	
		base.InitUI();
		FightCommonUI fightCommonUI = FightCommonUI.Instance();
		
		// The first display shows 210 s with the preparing flag.
		ModifyCountDownSeconds (maxPrepareTime + maxPvpFightTime, true);
		ShowHelpInfo ();
		
		fightCommonUI.SetResourceDarkNum(defDark);
		Transform fightPowerLabel = UtilUnity.FindChild (FightCommonUI.myui.transform, "FightPowerLabel");
		fightPowerLabel.gameObject.SetActive (true);
		UILabel tmpLabel = UtilUnity.FindChild (fightPowerLabel, "atkFightPower").GetComponent<UILabel>();
		tmpLabel.text = string.Format ("战斗力:{0}", attackFightPower);
		UILabel defFightLabel =  UtilUnity.FindChild (fightPowerLabel, "defFightPower").GetComponent<UILabel>();
		defFightLabel.text = string.Format("战斗力:{0}", defFightPower);
		//战斗开始时，设置下一个对手按钮状态               
        if (this.refleshnextdata != null)
        {
            List<object> refleshnext = (List<object>)this.refleshnextdata;
            List<object> list = (List<object>)refleshnext[0];
			Dictionary<string,object> dict = (Dictionary<string,object>)list[0];
			
			int cash = Convert.ToInt32(dict["cash"]);
			int mine = Convert.ToInt32(dict["mine"]);
			int dark = Convert.ToInt32(dict["dark"]);
			int gold = Convert.ToInt32(dict["gold"]);
			int exception = Convert.ToInt32(list[1]);
			
			fightCommonUI = FightCommonUI.Instance();
			if (cash > 0)
			{
				FightCommonUI.Instance().SetNextActive(true, "jingkuang", cash, exception == 1);
			}
			else if (mine > 0)
			{
				FightCommonUI.Instance().SetNextActive(true, "qikuang", mine, exception == 1);
			}
			else if (dark > 0)
			{
				FightCommonUI.Instance().SetNextActive(true, "anwuzhi", dark, exception == 1);
			}
			else if (gold > 0)
			{
				FightCommonUI.Instance().SetNextActive(true, "gold", gold, exception == 1);
			}
        }
	}
	
	/// <summary>
	/// Expects RefleshNext to have supplied data. Exception flag 1 moves to the next opponent;
	/// otherwise it reports the first short resource, and gold opens a dialog leading to the shop.
	/// </summary>
	protected override void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
	{
		base.UIBtnClickCb(flag);
		if (flag == FightCommonUI.ButtonFlag.next)
		{
			List<object> refleshnext = (List<object>)this.refleshnextdata;
            List<object> list = (List<object>)refleshnext[0];
			Dictionary<string,object> dict = (Dictionary<string,object>)list[0];
			
			int cash = Convert.ToInt32(dict["cash"]);
			int mine = Convert.ToInt32(dict["mine"]);
			int dark = Convert.ToInt32(dict["dark"]);
			int gold = Convert.ToInt32(dict["gold"]);
			int exception = Convert.ToInt32(list[1]);
			
			if (exception == 1)
			{
				FightCtrl.IntoPvpNext ();
			}
			else if (cash > 0)
			{
				HintMsg.ShowMsg("水晶不足" + cash.ToString());
			}
			else if (mine > 0)
			{
				HintMsg.ShowMsg("天然气不足" + mine.ToString());
			}
			else if (dark > 0)
			{
				HintMsg.ShowMsg("暗物质不足" + dark.ToString());
			}
			else if (gold > 0)
			{
                AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!",
				                       string.Empty, new string[] {"去充值", "取消"},AlertDialog.Style.Welcome);
			}
		}
	}

    /// <summary>
    /// Dialog callback; cancelling does nothing.
    /// </summary>
    private static void GoToCashShop(bool isSure, object args)
    {
        if (!isSure)
        {
            return;
        }

        AudioManager.PlaySecondLevelBtnAudio();

        VipCtrl.Open();
    }

   
	
	public void RefleshNext (object rpcData)
	{
		this.refleshnextdata = rpcData;
	}
	
	public override void Init (object attackData, object defenseData)
	{
		base.Init (attackData, defenseData);
	}
	
	public override void StartFight ()
	{
		// HeartBeat measures the preparation countdown from the time stored here.
		jy = Time.realtimeSinceStartup;
		
		stage = FightStage.preparing;
		
		MainCamera.Instance.PlayCameraInitEffect();
	}
	
	
	
	/// <summary>
	/// If jy is 100 and now is 112.4, 12 s have passed and 18 s are shown. Once 30 s pass,
	/// OnPrepareEnd switches to started in the same tick, so the fight branch runs at once. With
	/// endPrepareTime 130, reaching 310 gives 0 left, which requests the end and shows 0.
	/// </summary>
	public override void HeartBeat ()
	{	
		if ( stage == FightStage.invalid)
		{
			return;
		}
		
		float realTime = Time.realtimeSinceStartup;
		
	//准备阶段倒计时结束，开始战斗
		if ( stage == FightStage.preparing 
			&& realTime - jy >= maxPrepareTime)
		{
			OnPrepareEnd();
		}
		
		int realSeconds;	
		int leftSeconds;
		//当前阶段还在准备
		if ( stage == FightStage.preparing )
		{
			realSeconds = Mathf.RoundToInt(realTime - jy);	
			leftSeconds = maxPrepareTime - realSeconds;
			ModifyCountDownSeconds (leftSeconds, true);
		}
			
		//当前阶段正在战斗
		if ( stage == FightStage.started )
		{
			realSeconds = Mathf.RoundToInt(realTime - endPrepareTime);	
			leftSeconds = maxPvpFightTime - realSeconds;
			if (leftSeconds <= 0)
			{
				ReqEndFight ();
				leftSeconds = 0;
			}
			ModifyCountDownSeconds (leftSeconds, false);
		}
	}
}

/// <summary>
/// Adds no members to FightUi.
/// </summary>
public class PvpUi : FightUi
{
	public PvpUi ()
	{	
		
	}
}
