/*
 * A PVE fight variant that plays no scene background. When the server ends the fight, it reads the
 * result list and builds a PvpBattleResult bean for the PVP result screen. It then wires that
 * screen's return and home buttons to FightCtrl's exit handlers, hides the common fight UI and
 * clears audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class KuangzhanPVE : PVEFightLogic
{
    public override void PlayFightSceneBg()
    {
    }
    public override void EndFight(object rpcData)
    {
        stage = FightStage.end;
        FightUtil.MakeAllSoldierIdle();
        FightUtil.DestroyAllBullets();

        List<object> rpcList = (List<object>)rpcData;
        stage = FightStage.end;

        Dictionary<string, object> attackServerDeployInfo = (Dictionary<string, object>)rpcList[0];
        // Payload positions: [0] attacker deploy info, [1] success when equal to 1, [2] and [3]
        // attack points before and after, [4] goal, [5] percentage boxed as long. Defence points
        // are fixed at 0.
        bool attackSuccess = Convert.ToInt32(rpcList[1]) == 1;
        int attackPointsBefore = Convert.ToInt32(rpcList[2]);
        int attackPointsAfter = Convert.ToInt32(rpcList[3]);
        int defPointsBefore = 0;
        int getGoal = Convert.ToInt32(rpcList[4]);
        int percentage = (int)(long)rpcList[5];

        float extraKfs = 0;

        System.Collections.ArrayList armyDataCol = DeployMap2ArrayList(attackServerDeployInfo);

        // The bean takes its arguments by position, so their order decides which result field each
        // value fills.
        PvpBattleResult.BattleResultBean resultBean = new PvpBattleResult.BattleResultBean(
                attackSuccess,
                percentage,
                attackPointsBefore,
                getGoal,
                attackPointsAfter,
                defPointsBefore,
                extraKfs,
                armyDataCol,
                0
                );


        PvpBattleResult.ShowResult(resultBean);
        PvpBattleResult.ClickReturnCallBack = new PvpBattleResult.OnClickReturnCallBack(FightCtrl.StaticExitFight);
        PvpBattleResult.ClickHomeAndRunCallBack = new PvpBattleResult.OnClickHomeAndRunCallBack(FightCtrl.StaticExitFightAndRun);
        FightCommonUI.Instance().SetVisible(false);

		AudioManager.Clear();
    }
}
