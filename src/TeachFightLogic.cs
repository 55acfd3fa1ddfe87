/*
 * Runs a scripted teaching battle on top of FightLogic. Init builds the defence from fixed tables:
 * buildings come from the "p_line_01" layout in TeachPLineData, and soldiers come from
 * TeachFightSoldierData for teachFightId. Attack-side rows from the same soldier list are held
 * back until StartFight spawns them. The fight uses DumbSync and creates a TeachFightGuide, which
 * receives every HeartBeat and keeps IsPaused true while its dialogs are open. Placed and killed
 * defence soldiers are counted per type so that EndFight can open EduBattleResult with per-type
 * results and a win or loss.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TeachFightLogic : FightLogic
{
    public int teachFightId;

    const int ATTACK = 1;
    const int DEFENSE = 2;
    private string cityDataId;
    private TeachFightGuide fightGuide;
    /// <summary>
    /// Counts killed defence soldiers per type; it is filled by OnSoldierDead and read in EndFight.
    /// </summary>
    private Dictionary<string, int> deadDefenseSoldierMap = new Dictionary<string, int>();
    /// <summary>
    /// Counts placed defence soldiers per type; each key becomes one row of the result screen.
    /// </summary>
    private Dictionary<string, int> defenseSoldierInfo = new Dictionary<string, int>();
    private Dictionary<string, int> defenseBuildingInfo = new Dictionary<string, int>();
    private Dictionary<string, int> deadDefenseBuildingMap = new Dictionary<string, int>();
    private List<object[]> attackSoldierDataList = new List<object[]>();

    public override void InitAttack(object attackData)
    {
       
    }

    /// <summary>
    /// Each layout row holds a building id and a two-element coordinate. Buildings get sequential
    /// logic ids bld_1, bld_2 and so on in row order, and each building's type is counted once.
    /// </summary>
    private void InitDefenseBuilding()
    {
        var info = TeachPLineData.GetData();
        var pline = (object[])info[cityDataId];
        int bldIdx = 1;
        foreach (var item in pline)
        { 
            var dic = (Dictionary<object, object>)item;
            string bldId = (string)dic["building_id"];
            var cdn = (object[])dic["coordinate"];
            var buildCoordinate = new Int2(Convert.ToInt32(cdn[0]), Convert.ToInt32(cdn[1]));
            string buildingLogicId = string.Format("bld_{0}", bldIdx);
            string bldType = UtilString.GetTypeFromId(bldId);
            int bldLevel = UtilString.GetLevelFromId(bldId);
            bldIdx++;
            if (defenseBuildingInfo.ContainsKey(bldType))
            {
                defenseBuildingInfo[bldType]++;
            }
            else
            {
                defenseBuildingInfo[bldType] = 1;
            }
            AddDefenseBuilding(buildingLogicId, bldType, bldLevel, buildCoordinate);
        }
    }

    private void InitDefenseSoldier()
    {
        // Each row is read as [dataId, fightType, x, y]. Rows with fightType 1 go to
        // attackSoldierDataList for StartFight, and every other value is placed now as a defence
        // soldier.
        var soldierList = (object[])TeachFightSoldierData.GetValueByKey(teachFightId, "soldierList");
        int index = 1;
        foreach (var item in soldierList)
        {
            var soldierData = (object[])item;
            int fightType = Convert.ToInt32(soldierData[1]);
            if (fightType == ATTACK)
            {
                attackSoldierDataList.Add(soldierData);
            }
            else
            {
                string dataId = (string)soldierData[0];

                string type = UtilString.GetTypeFromId(dataId);
                int level = UtilString.GetLevelFromId(dataId);
                int coordinateX = Convert.ToInt32(soldierData[2]);
                int coordinateY = Convert.ToInt32(soldierData[3]);
                Vector2 coordinate = new Vector2(coordinateX, coordinateY);
                // The ds_ index advances only for defence rows, so defence ids stay contiguous
                // even when attack rows are mixed in.
                string logicId = string.Format("ds_{0}", index);
                index++;
                int hp = ArmyNatureInfo.GetHp(dataId);
                if (defenseSoldierInfo.ContainsKey(type))
                {
                    defenseSoldierInfo[type]++;
                }
                else
                {
                    defenseSoldierInfo[type] = 1;
                }
                AddDefenseSoldier(logicId, type, level, hp, coordinate, 0);
            }
        }
    }

    public override void InitDefense(object dataObj)
    {
        InitDefenseBuilding();
        InitDefenseSoldier();
    }

    /// <summary>
    /// Order matters: the defence setup reads cityDataId, which is set first. The guide is built
    /// last, so its static instance matches this fight.
    /// </summary>
    public override void Init(object attackData, object defenseData)
    {
        cityDataId = string.Format("p_line_01");
        InitAttack(attackData);
        InitDefense(defenseData);
        InitFightSync();
        fightGuide = TeachFightGuide.NewFightGuide(teachFightId);
    }

    public override void InitUI()
    {
        base.InitUI();
        var commonUi = FightCommonUI.Instance();
        commonUi.SetResourceVisible(false);
        commonUi.SetHasResourceVisible(false);
        commonUi.SetHeaderVisible(false);
        commonUi.SetTimeVisible(false);
        commonUi.HideAllDeploySoldierUI();
        commonUi.HideYuanBingBtn();
        MainCamera.Instance.PlayCameraInitEffect();
    }

    public override void InitFightSync()
    {
        fightSync = new DumbSync();
    }

    public void ExitFight(object args)
    {
        FightCtrl.StaticExitFight();

        EduBattleResult.Clear();
        // The fight is exited at once, and the education widget opens half a second later through
        // TimeManager.
        TimeManager.RunAfterTime(0.5f, WaitOpenEduWidget, null);
    }

    public void Restart(object args)
    {
        EduBattleResult.Clear();
        FightCtrl.StaticRestartTeachFight(teachFightId);
    }

    public override void EndFight(object rpcData)
    {
        base.EndFight(null);
        stage = FightStage.end;
        // The score is turned into a whole percent, and 50 or more counts as a win. For example, a
        // score of 30 out of 60 gives 50, which wins, while 29 gives 48, which loses.
        int percent = (int)(score * 100f / totalScore);
        bool success = percent >= 50;
        List<EduBattleResultBean> result = new List<EduBattleResultBean>();
        // One result row is made per placed defence type. TryGetValue leaves died at 0 for a type
        // that had no losses.
        foreach (var item in defenseSoldierInfo)
        {
            var type = item.Key;
            var total = item.Value;
            int died = 0;
            deadDefenseSoldierMap.TryGetValue(type, out died);
            EduBattleResultBean bean = new EduBattleResultBean(type, died, total);
            result.Add(bean);
        }
        EduBattleResult.Open(ExitFight, Restart, success, result);
    }

    public override void ReqEndFight()
    {
        EndFight(null);
    }

    /// <summary>
    /// The return-home button ends the fight locally through ReqEndFight. The other flags toggle
    /// auto AI, clear the soldier selection or select every attack soldier.
    /// </summary>
    protected override void UIBtnClickCb(FightCommonUI.ButtonFlag flag)
    {
        if (flag == FightCommonUI.ButtonFlag.reutrnhome)
        {
            ReqEndFight();
            return;
        }
        else if (flag == FightCommonUI.ButtonFlag.autoai)
        {
            FightCtrl.instance.ReverseAutoAI();
        }
        else if (flag == FightCommonUI.ButtonFlag.soldierbtnclick)
        {
            SelectArmy.UnselectAllSoldiers();
        }
        else if (flag == FightCommonUI.ButtonFlag.selectall)
        {
            SelectArmy.SelectAllAttackSoldier();
        }
    }

    /// <summary>
    /// Only the guide is ticked here; base.HeartBeat is not called.
    /// </summary>
    public override void HeartBeat()
    {
        fightGuide.HeartBeat();
    }

    /// <summary>
    /// The fight stays paused while any guide dialog is still open.
    /// </summary>
    public override bool IsPaused()
    {
        var flag = !fightGuide.IsDialogFinish();
        return  flag;
    }

    /// <summary>
    /// Starts the guide's clock, then spawns every held-back attack row with sequential as_ ids,
    /// adding one to attackSoldierAmount for each.
    /// </summary>
    public override void StartFight()
    {
        base.StartFight();
        fightGuide.StartFight();

        //预创建玩家部队
        int index = 1;
        foreach (var item in attackSoldierDataList)
        {
            var soldierData = (object[])item;
            string dataId = (string)soldierData[0];

            string type = UtilString.GetTypeFromId(dataId);
            int level = UtilString.GetLevelFromId(dataId);
            int coordinateX = Convert.ToInt32(soldierData[2]);
            int coordinateY = Convert.ToInt32(soldierData[3]);
            Vector2 coordinate = new Vector2(coordinateX, coordinateY);
            string logicId = string.Format("as_{0}", index);
            index++;
            int hp = ArmyNatureInfo.GetHp(dataId);
            Soldier soldier = SoldierUtil.NewAttackSoldier(logicId, type, level, hp, coordinate);
            attackSoldierAmount++;
        }
    }

    protected override void OnBuildingDestroy(FightBuilding fightBuilding)
    {
        UtilLog.LogDebug("OnBuildingDestroy~~~~~~~~~~~~~~~~~~~~~");
        base.OnBuildingDestroy(fightBuilding);
        TeachFightGuide.OnBuildDestroy (fightBuilding);

    }

    /// <summary>
    /// The guide is notified of every death. Only defence-side deaths are counted by type, for the
    /// result screen.
    /// </summary>
    protected override void OnSoldierDead(Soldier soldier)
    {
        base.OnSoldierDead(soldier);
        TeachFightGuide.OnSoldierDead(soldier);
        if (soldier.side == Side.defenseSide)
        {
            if (deadDefenseSoldierMap.ContainsKey(soldier.Type))
            {
                deadDefenseSoldierMap[soldier.Type]++;
            }
            else
            {
                deadDefenseSoldierMap[soldier.Type] = 1;
            }
        }
    }

    private static void WaitOpenEduWidget(object args)
    {
        StrengthGuide.OpenEdu();
    }
}
