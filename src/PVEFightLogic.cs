/*
 * Runs PVE stage battles on top of FightLogic. Init moves the stage to started, and StartFight
 * runs a dialog plot when this stage is fought for the first time. Clicks step curPlot through the
 * Plottable dialog ids until the last one or one with no dialog, then restore the common UI and
 * start the fight guide. EndFight unpacks the server result list into the PVE result screen and
 * wires its buttons. PveUi adds nothing to FightUi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 	PVEFightLogic:PVE的战斗逻辑，包括时间设置，剧情，触屏摄像机漫游效果，英雄分布等等；
/// </summary>
public class PVEFightLogic : FightLogic
{
	/// <summary>
	/// Stage id; it selects the boss music in PlayFightSceneBg and the dialog table in PrePlot.
	/// </summary>
	public int fubenId;
	/// <summary>
	/// True only while a plot dialog is on screen; OnPlotJumpBtn ignores clicks otherwise.
	/// </summary>
	private bool isPlot;
	/// <summary>
	/// Index into Plottable, starting at 0 and advanced by OnPlotClicked.
	/// </summary>
	private int curPlot;
	private int countPlot;
	private object[] Plottable;
	public PVEFightLogic ()
	{
		
	}
	
	public bool CanShowHeaderBtn()
    {
        return true;
    }
	
	/// <summary>
	/// Hides the timer, shows help, and enables the return button.
	/// </summary>
	public override void InitUI ()
	{
		base.InitUI ();
		FightCommonUI fightCommonUI = FightCommonUI.Instance ();
		fightCommonUI.SetTimeVisible (false);
		ShowHelpInfo ();
		FightCommonUI.ActiveReturnBtn (CanShowHeaderBtn ());
		
	}
	
	
	/*
	 * PVE结束战斗
	 * 
	 */
	public override void EndFight (object rpcData)
	{
		base.EndFight (rpcData);
		
		// Indices used: [0] deploy dictionary, [1] cash, [2] mine, [3] win flag, [5] exp, [6]
		// gold, [7] skill points, [8] skill score. Numbers arrive boxed as long, so they are
		// unboxed as long, then narrowed.
		List<object> data = (List<object>)rpcData;
		stage = FightStage.end;
		int cash = (int)(long)data [1];//剩余资源 降序 
		int mine = (int)(long)data [2];
		// Any nonzero value counts as a win.
		bool isWin = (int)(long)data [3] == 0 ? false : true;
		int exp = (int)(long)data [5];
		int gold = (int)(long)data [6];
		int skillPoint = (int)(long)data [7];
		int skillScore = (int)(long)data [8];
		Dictionary<string,object> deployDict = (Dictionary<string,object>)data [0];
		ArrayList deployArrList = DeployMap2ArrayList (deployDict);
		PveBattleResult.BattleResultBean gfk = new PveBattleResult.BattleResultBean (isWin,
			exp, cash, mine, gold, skillPoint, skillScore, deployArrList);
		
		PveBattleResult.ShowResult (gfk);
		
		PveBattleResult.ClickReturnCallBack = FightCtrl.StaticExitFight;
		PveBattleResult.ClickHomeAndRunCallBack = FightCtrl.StaticExitFightAndRun;
		PveBattleResult.ClickFightCallBack = FightCtrl.IntoPve;
		
		FightCommonUI.Instance ().SetVisible (false);
		//Clear Audio
		AudioManager.Clear ();
	}
	
	protected override int GetDefaultAIState ()
	{
		return 2;
	}
	
	public override void Init (object attackData, object defenseData)
	{
		base.Init (attackData, defenseData);
		
		stage = FightStage.started;
	}

    public override void PlayFightSceneBg()
    {
        // Stage ids divisible by 5 (5, 10, 15…) play "m187"; fubenId 12 falls to the empty-string
        // default.
        if (fubenId % 5 == 0)//是boss关,播放战斗音乐
        {
            AudioManager.PlayFightSceneBg("m187");
        }
        else
        {
            //默认播放背景音乐
            AudioManager.PlayFightSceneBg(string.Empty);
        }
    }

	/// <summary>
	/// Apart from the invalid-stage check, there is no per-tick work in PVE.
	/// </summary>
	public override void HeartBeat ()
	{	
		if (stage == FightStage.invalid) {
			return;
		}
	}
	
	public override int GetRadarSize() {
		return 50;
	}
	
	/// <summary>
	/// The camera effect is checked after PrePlot, which may itself call FightGuide.StartGuide.
	/// </summary>
	public override void StartFight()
	{
		base.StartFight();
		
		PrePlot();
		
		// 不是新手区 漫游效果
		if ( !FightGuide.IsGuideStarted )
			MainCamera.Instance.PlayCameraInitEffect();
	}
	//没有剧情的关卡直接开战
    public void PrePlot()
    {
        // 如果不是首次打副本，跳过剧情
        if (!FightChooseCtrl.FirstFight(this.fubenId))
        {
            this.isPlot = false;
			FightGuide.StartGuide();
            return;
        }
        // Shows the dialog at curPlot only if the table exists and that id has dialog data;
        // otherwise the guide starts at once.
        this.Plottable = FBDialogTableInfo.GetDialog(this.fubenId);
		if ( this.Plottable != null && FBDialogInfo.HasFBDialog((string)Plottable[this.curPlot]) )
        {
		    this.countPlot = this.Plottable.Length;
            FightDialog.InitFBWnd(this.OnPlotJumpBtn, OnPlotClicked, (string)Plottable[this.curPlot]);
            this.isPlot = true;
            FightCommonUI commonUI = FightCommonUI.Instance();
            // Hides the common fight UI while dialog runs; a jump or the final click shows it
            // again.
            commonUI.JustSetActive(false);
        }
        else
        {
            this.isPlot = false;
            FightGuide.StartGuide();
        }
    }
	
	//跳过剧情
    private void OnPlotJumpBtn(object args)
    {
        if (!this.isPlot)
        {
            return;
        }
		
        FightDialog.Clear();
		
        FightCommonUI commonUi = FightCommonUI.Instance();
        commonUi.JustSetActive(true);
        this.isPlot = false;
		
		FightGuide.StartGuide();
    }

    //剧情点击直至最后一幕，结束剧情
    private void OnPlotClicked()
    {
        // With countPlot 3, the first two clicks show entries 1 and 2, and the third click reaches
        // 3 and ends the plot. Reaching an entry without dialog ends it early.
        this.curPlot++;
        // 如果点击了最后一幕，或者下一幕没有剧情表，则结束剧情
        if (this.curPlot == this.countPlot || (this.curPlot != this.countPlot && !FBDialogInfo.HasFBDialog((string)Plottable[this.curPlot])))
        {
            FightDialog.Clear();
            FightCommonUI commonUi = FightCommonUI.Instance();
            commonUi.JustSetActive(true);
            this.isPlot = false;
			FightGuide.StartGuide();
        }
        else
        {
            FightDialog.InitFBWnd(this.OnPlotJumpBtn, OnPlotClicked, (string)Plottable[this.curPlot]);
        }
    }
}

/// <summary>
/// Adds no members to FightUi.
/// </summary>
public class PveUi : FightUi
{
	public PveUi ()
	{	
		
	}
}
