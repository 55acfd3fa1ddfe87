/*
 * Ends a fight of this PVP mode. It stops replay recording, marks the stage as ended and unpacks
 * the server result into a bean for the PVP result screen. It then binds that screen's buttons to
 * FightCtrl's exit handlers, hides the common fight UI and clears audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KuanzhanPVP : PVPFightLogic
{
    public override void EndFight(object rpcData)
    {
        ReplayManager.StopRecord();
        stage = FightStage.end;
        FightUtil.MakeAllSoldierIdle();
        FightUtil.DestroyAllBullets();

        List<object> rpcList = (List<object>)rpcData;
        stage = FightStage.end;

        Dictionary<string, object> attackServerDeployInfo = (Dictionary<string, object>)rpcList[0];
        // Each numeric entry is unboxed as long and then narrowed, so a value boxed as int would
        // throw. Any non-zero value at [1] counts as success.
        bool attackSuccess = (int)(long)rpcList[1] != 0;
        int attackPointsBefore = (int)(long)rpcList[2];
        int attackPointsAfter = (int)(long)rpcList[3];
        int defPointsBefore = (int)(long)rpcList[4];
        // Defence points after the fight are not read from the payload and stay 0.
        int defPointsAfter = 0;
        int getGoal = (int)(long)rpcList[5];
        // The percentage is read from index 11 only when the list has at least 12 entries; a
        // 6-entry list gives 0.
        int percentage = rpcList.Count > 11 ? (int)(long)rpcList[11] : 0;
        float extraKfs = 0;

        System.Collections.ArrayList armyDataCol = DeployMap2ArrayList(attackServerDeployInfo);

        PvpBattleResult.BattleResultBean resultBean = new PvpBattleResult.BattleResultBean(
                attackSuccess,
                getGoal,
                attackPointsBefore,
                defPointsBefore,
                attackPointsAfter,
                defPointsAfter,
                extraKfs,
                armyDataCol,
                percentage
                );

        PvpBattleResult.ShowResult(resultBean);
        PvpBattleResult.ClickReturnCallBack = new PvpBattleResult.OnClickReturnCallBack(FightCtrl.StaticExitFight);
        PvpBattleResult.ClickHomeAndRunCallBack = new PvpBattleResult.OnClickHomeAndRunCallBack(FightCtrl.StaticExitFightAndRun);
        FightCommonUI.Instance().SetVisible(false);
		AudioManager.Clear();
    }
}
