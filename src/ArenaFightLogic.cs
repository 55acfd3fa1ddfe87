/*
 * Runs an arena fight as a two-phase timer. StartFight enters preparing, which ends after 30
 * seconds or at the first deployment. The fight phase then counts down 180 seconds before
 * requesting the end. HeartBeat drives both countdowns from real time and pushes the seconds left
 * to FightCommonUI. EndFight reads the server result, opens ArenaResult and stops the replay
 * recording that OnPrepareEnd started.
 */
using UnityEngine;
using System.Collections.Generic;


public class ArenaFightLogic : FightLogic
{
    float endPrepareTime;
    int maxPrepareTime = 30;

    int maxPvpFightTime = 180;

    protected void OnPrepareEnd()
    {
        stage = FightStage.started;
        // HeartBeat measures the 180-second fight limit from this moment, not from StartFight.
        endPrepareTime = Time.realtimeSinceStartup;

        ReplayManager.StartRecord();
    }

    protected void ModifyCountDownSeconds(int leftTime, bool preparing)
    {
        FightCommonUI fcui = FightCommonUI.Instance();
        fcui.RefreshLeftTime(leftTime, preparing);
    }

    protected override void OnFirstDeploy()
    {
        UtilLog.LogNormal("OnFirstDeploy~~~~~~~");
        fightSync.SyncAllEvent();
        // A deployment during preparation cuts it short, so the fight clock starts at the first
        // deployment.
        if (stage == FightStage.preparing)
        {
            OnPrepareEnd();
        }
    }

    public override void EndFight(object rpcData)
    {
        base.EndFight(rpcData);
        // The result list holds seven entries, and its numbers arrive boxed as long, hence the
        // double casts. A win flag of 1 means victory; any other value means defeat.
        List<object> ret = (List<object>)rpcData;
        stage = FightStage.end;
        int win = (int)(long)ret[0];
        int destroyPercent = (int)(long)ret[1];
        int myLevel = (int)(long)ret[2];
        string myName = (string)ret[3];
        int targetLevel = (int)(long)ret[4];
        string targetName = (string)ret[5];
        int rankIncr = (int)(long)ret[6];
        bool isWin = (win == 1) ? true : false;
        ArenaResult.Open(isWin, myLevel, targetLevel, myName, targetName, rankIncr, destroyPercent);
        // Assigned right after Open. The panel shows its return button only after a 1.5 second
        // delay, and clicking that button calls this.
        ArenaResult.onBtnClick = FightCtrl.StaticExitFightAndRun;

        FightCommonUI.Instance().SetVisible(false);

        ReplayManager.StopRecord();
    }

    public override void InitUI()
    {
        base.InitUI();
        FightCommonUI fcui = FightCommonUI.Instance();
        // Before the first tick, the display shows the whole 210 seconds (30 + 180).
        ModifyCountDownSeconds(maxPrepareTime + maxPvpFightTime, true);

        fcui.SetResourceVisible(false);
        fcui.SetHasResourceVisible(false);

        fcui.HideYuanBingBtn();

        //给战力赋值
        Transform powerWrapper = UtilUnity.FindChild(FightCommonUI.myui.transform, "FightPowerLabel");
        powerWrapper.gameObject.SetActive(true);
        UILabel atklabel = UtilUnity.FindChild(powerWrapper, "atkFightPower").GetComponent<UILabel>();
        atklabel.text = string.Format("战斗力:{0}",attackFightPower);
        UILabel deflabel = UtilUnity.FindChild(powerWrapper, "defFightPower").GetComponent<UILabel>();
        deflabel.text = string.Format("战斗力:{0}" , defFightPower);
    }

    public override void Init(object attackData, object defenseData)
    {
        base.Init(attackData, defenseData);
    }

    public override void StartFight()
    {
        // jy marks the start of preparation; HeartBeat subtracts it from the current real time.
        jy = Time.realtimeSinceStartup;
        stage = FightStage.preparing;

        MainCamera.Instance.PlayCameraInitEffect();
    }

    /// <summary>
    /// 视觉上的心跳，倒计时
    /// </summary>
    // 函数大约在每秒调用60次
    public override void HeartBeat()
    {
        if (stage == FightStage.invalid)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        if (stage == FightStage.preparing && now - jy >= maxPrepareTime)
        {
            OnPrepareEnd();
        }

        if (stage == FightStage.preparing)
        {
            // Elapsed seconds are rounded, so at 12.6 s elapsed the display reads 30 - 13 = 17.
            int leftTime = Mathf.RoundToInt((now - jy));
            int leftPrepareTime = maxPrepareTime - leftTime;
            ModifyCountDownSeconds(leftPrepareTime, true);
        }

        if (stage == FightStage.started)
        {
            int leftTime = Mathf.RoundToInt((now - endPrepareTime));
            int leftFightTime = maxPvpFightTime - leftTime;
            // Once the fight limit is reached, ReqEndFight is called and the display is held at 0
            // instead of going negative.
            if (leftFightTime <= 0)
            {
                ReqEndFight();
                leftFightTime = 0;
            }
            ModifyCountDownSeconds(leftFightTime, false);
        }
    }

    protected virtual void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
    {
        // Dispatches the common fight buttons; a flag not listed here is ignored.
        if (flag == FightCommonUI.ButtonFlag.reutrnhome)
        {
            ReqEndFight();
        }
        else if (flag == FightCommonUI.ButtonFlag.autoai)
        {
            FightCtrl.instance.ReverseAutoAI();
        }
        else if (flag == FightCommonUI.ButtonFlag.soldierbtnclick)
        {
            SelectArmy.UnselectAllSoldiers();
        }
    }
}
