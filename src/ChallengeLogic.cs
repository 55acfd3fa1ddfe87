/*
 * Ends a challenge fight on its own terms. EndFight skips the base EndFight, freezes the field by
 * idling soldiers and removing bullets, and opens the PvP result screen from the server reply.
 * InitUI adds the combined countdown and the camera intro on top of the base UI.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ChallengeLogic: PVPFightLogic
{
    public ChallengeLogic() : base() { }

    public override void InitUI()
    {
        base.InitUI();
        FightCommonUI fcui = FightCommonUI.Instance();
        // Starts the display at the preparation limit plus the fight limit, both inherited from
        // PVPFightLogic.
        ModifyCountDownSeconds(maxPrepareTime + maxPvpFightTime, true);

        MainCamera.Instance.PlayCameraInitEffect();
    }


    public override void EndFight(object rpcData)
    {
        //仅停止录像
        ReplayManager.StopRecord();

        stage = FightStage.end;

        FightUtil.MakeAllSoldierIdle();
        FightUtil.DestroyAllBullets();
        //解析报文
        List<object> ret = (List<object>)rpcData;

        stage = FightStage.end;

        int resultLoot = 0;
        int advancedCnt = 0;

        // ret[0] is the deployment map, ret[1] is a win flag where any nonzero value is a win, and
        // ret[2] is the destroy percent. Loot, stars and time are passed as zero.
        bool battleWin = (long) ret[1] == 0 ? false : true;

        int starTotal = 0;
        int destroyPercent = (int)(long)ret[2];

        float speedTime = 0.0f;

        Dictionary<string, object> dict = (Dictionary<string, object>)ret[0];

        ArrayList deploysArray_List = DeployMap2ArrayList(dict);

        PvpBattleResult.BattleResultBean resultBean = new PvpBattleResult.BattleResultBean(battleWin, destroyPercent, resultLoot, advancedCnt, starTotal, starTotal, speedTime, deploysArray_List, 0);

        PvpBattleResult.ShowResult(resultBean);

        PvpBattleResult.ClickReturnCallBack = FightCtrl.StaticExitFight;
        PvpBattleResult.ClickHomeAndRunCallBack = FightCtrl.StaticExitFightAndRun;
        FightCommonUI.Instance().SetVisible(false);

        AudioManager.Clear();
    }
}
