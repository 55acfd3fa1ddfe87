/*
 * Runs a defense stage chosen by evpId. Init loads the stage's strategy and creates one deploy
 * point per distinct position. StartFight opens a 30-second preparation that ends on timeout or on
 * the play button. IntoEvpFighting then adds EvpArmy and starts each point's scheduled waves. The
 * end is requested once destroyed buildings reach 50 percent of the score or all attackers are
 * spent. EndFight waits 2 seconds before cleaning up and showing the win or fail window.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvpFightLogic : FightLogic
{
    float endPrepareTime;
    int maxPrepareTime = 30;

    int maxPvpFightTime = 180;
    public int evpId;
    /// <summary>
    /// Strategy rows from EvpStrategyInfo. Each row holds a start time, an amount, a soldier id, a
    /// level and a four-number position, read by CreateDelplySoldierPoint and IntoEvpFighting.
    /// </summary>
    object[] fightData;

    /// <summary>
    /// Every spawned deploy point, so that ClearUI and _EndFight can destroy them all.
    /// </summary>
    List<GameObject> deploysoldierpointlist = new List<GameObject>();

    protected void OnPrepareEnd()
    {
        stage = FightStage.started;
        endPrepareTime = Time.realtimeSinceStartup;

        IntoEvpFighting();
    }

    protected void ModifyCountDownSeconds(int leftTime)
    {
        EvpFightUI.ModifyEvpWaitWndLeftTime(leftTime);
    }

    public override void EndFight(object rpcData)
    {
        base.EndFight(rpcData);
        // Cleanup and the result window run 2 seconds after the reply arrives, with the same
        // rpcData passed through.
        TimeManager.RunAfterTime(2.0f, _EndFight, rpcData);
    }

    public void _EndFight(object rpcData)
    {
        DestroyAllDeploySoldierPoint();
        EvpCtrl.Clear();
        AlertDialog.Close();

        // EvpArmy is only added in IntoEvpFighting, so it is removed here only if present; a fight
        // ended from the wait window may never have added it.
        if (FightCtrl.instance.gameObject.GetComponent<EvpArmy>())
            GameObject.Destroy(FightCtrl.instance.gameObject.GetComponent<EvpArmy>());


        //解析报文
        List<object> ret = (List<object>)rpcData;

        stage = FightStage.end;

        // ret[0] is 0 for a loss and any other value for a win.
        int battleWin = (int)(long)ret[0];
        int time = (int)(long)ret[1];

        if (battleWin == 0)
        {
            //加载战斗失败面板
            EvpFightUI.InitEvpEndFailWnd(OnFightLostHomeBtn, OnFightLostRestartBtn, evpId);
        }
        else
        {
            //加载战斗胜利面板
            EvpFightUI.InitEvpEndWinWndById(OnFightWinCertainBtn, OnFightLostHomeBtn, OnFightWinCertainBtn,evpId);
        }
    }

    public override void InitUI()
    {
        // Does not call base.InitUI. The wait window's two buttons either leave the stage or start
        // it at once.
        EvpFightUI.InitEvpWaitWndById(EvpWaitWndGoHomeCallback, EvpWaitWndPlayCallback, evpId);
        FightCtrl.RemoveFightGusture();
    }

    public override void Init(object attackData, object defenseData)
    {
        FightCtrl.fightType = FightCtrl.FightType.EvpFight;
        base.Init(attackData, defenseData);

        // The strategy has to be loaded here because CreateDelplySoldierPoint reads fightData.
        fightData = EvpStrategyInfo.GetStrategy(evpId);
        CreateDelplySoldierPoint();
    }

    public override void StartFight()
    {
        jy = Time.realtimeSinceStartup;
        stage = FightStage.preparing;
        // Auto AI is switched on for the whole stage, and the defenders' selection rings and
        // command icons are hidden.
        FightCtrl.instance.isAutoAI = true;

        SelectArmy.Clear();

        foreach (Soldier defender in SoldierUtil.defenseSoldierMap.Values)
        {
            defender.ShowSelection(false, Color.red);
            defender.ShowCommandStateIcon(false);
        }

        MainCamera.Instance.PlayCameraInitEffect();
    }

    public override void HeartBeat()
    {
        if (stage == FightStage.invalid)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        // Only the preparing countdown lives here; once the fight has started, no time limit is
        // checked.
        if (stage == FightStage.preparing && now - jy >= maxPrepareTime)
        {
            OnPrepareEnd();
        }


        if (stage == FightStage.preparing)
        {
            // At 12.6 s elapsed the window shows 30 - 13 = 17 seconds.
            int leftTime = Mathf.RoundToInt((now - jy));
            int leftPrepareTime = maxPrepareTime - leftTime;
            ModifyCountDownSeconds(leftPrepareTime);
        }
    }

    private void EvpWaitWndGoHomeCallback(object args)
    {
        EvpCtrl.Clear();
        ReqEndFight();
        FightCtrl.StaticExitFight();
    }

    private void EvpWaitWndPlayCallback(object args)
    {
        // Pressing play ends preparation early through the same OnPrepareEnd path as the timeout.
        EvpFightUI.DestroyEvpWaitWnd();
        OnPrepareEnd();
    }

    private void CreateDeploySoldierPoint(Vector4 pos)
    {
        UnityEngine.Object asset = AssetManager.GetAsset("Building/DeploySoldierPoint.prefab");
        GameObject go = GameObject.Instantiate(asset) as GameObject;
        go.GetComponent<DeploySoldierPoint>().SetPostion(pos);
        deploysoldierpointlist.Add(go);
    }

    private void DestroyAllDeploySoldierPoint()
    {
        foreach (GameObject dp in deploysoldierpointlist)
        {
            GameObject.Destroy(dp);
        }

        deploysoldierpointlist.Clear();
    }

    //部署
    public override void DeploySoldier(string type, Vector2 pos)
    {
        // With none of that type left, the deploy is refused before any sound is played or any
        // soldier is popped.
        int amount = deployManager.GetAmountByType(type);
        if (amount == 0)
        {
            UtilLog.LogDebug("该兵种不足");
            return;
        }

        AudioManager.PlayOnce("m141");
        
        DeploySoldierData dsd = deployManager.PopSoldier(type);
        Soldier s = SoldierUtil.NewAttackSoldier(dsd.id, dsd.type, dsd.level, dsd.hp, pos);
        s.ShowSelection(true, Color.red);
        OnDeploySoldier(s, false);
    }

    protected override void OnFirstDeploy()
    {
        UtilLog.LogNormal("OnFirstDeploy~~~~~~~");
        fightSync.SyncAllEvent();
    }

    //deploy new soldier to battle
    protected override void OnDeploySoldier(Soldier soldier, bool isHelp = false)
    {
        EffectManager.Play("e050", null, soldier.transform.position + new Vector3(0,0.1f,0), Quaternion.identity, Vector3.one, false);
        // attackSoldierAmount counts attack-side soldiers on the field; OnSoldierDead decrements
        // it.
        if (soldier.side == CampType.attack) attackSoldierAmount++;
        fightSync.AddDeployEvent(soldier.ServerId);
        CheckFirstDeploy();
    }

    public override void OnBuildHpChange(FightBuilding fb, int oldHp)
    {
        // The loss sent is old minus new hp; for example, going from 500 to 320 sends 180.
        // Reaching exactly 0 counts as destruction.
        int deltaHp = oldHp - fb.hp;
        fightSync.AddSubBuildHpEvent(fb.ServerId, oldHp - fb.hp);

        if (fb.hp == 0)
        {
            OnBuildingDestroy(fb);
        }
    }

    protected override void OnBuildingDestroy(FightBuilding fightBuilding)
    {
		fightBuilding.ReplayState = ReplayState.Dead;
		KeyState(fightBuilding, null);
        // Frees the building's cells for path finding.
        SimplePathFinder.Instance().DeleteBuilding(fightBuilding.WorldCoor, fightBuilding.Size);

        score += GetBuildingScore(fightBuilding);

        // The percent is score times 100 over totalScore, truncated. For example, a score of 45
        // out of 80 gives 56, which passes 50 and requests the end after restarting the percent
        // animation.
        int destroyPercent = (int)((score) * 100 / totalScore);
        EvpFightUI.ChangeEvpingDestroy(destroyPercent);

        if (destroyPercent >= 50)
        {
            GameObject obj = GameObject.Find("UIRoot/Camera/Stretch/StretchPanel/EvpFighting/completed/precent");
            if (obj)
            {
                obj.animation.Stop();
                obj.animation.Play();
            }
            ReqEndFight();
        }
    }

    protected override void OnSoldierDead(Soldier soldier)
    {
        soldier.ReplayState = ReplayState.Dead;
		KeyState (null, soldier);
        if (soldier.side == CampType.attack) attackSoldierAmount--;

        // The end is requested only when the deploy pool is empty and no attacking soldier
        // remains. In that case EvpArmy is not told of this death.
        if (deployManager.HasNoMoreSoldier() && attackSoldierAmount <= 0)
        {
            ReqEndFight();
            return;
        }
        EvpArmy.OnSoldierDead(soldier);
    }

    public override void ClearUI()
    {
        DestroyAllDeploySoldierPoint();
    }

    private void IntoEvpFighting()
    {
        FightCtrl.instance.gameObject.AddComponent<EvpArmy>();

        stage = FightStage.started;

        EvpFightUI.DestroyEvpWaitWnd();

        EvpFightUI.InitEvpingWnd(OnIngBackHomeBtn, OnIngRepairHomeBtn, OnSelectAllBtn, OnUnSelectBtn);
        
        int length = fightData.Length;
        // Rows that share a position drive the same point, which receives one StartDeploy per row.
        for (int i = 0; i < length; ++i)
        {
            object[] strategy = fightData[i] as object[];
            float time = (float)System.Convert.ToDouble(strategy[0]);
            float amount = (float)System.Convert.ToDouble(strategy[1]);
            string soldierId = strategy[2] as string;
            int level = System.Convert.ToInt32(strategy[3]);
            Vector2 uiPos;
            object[] posObj = strategy[4] as object[];
            Vector4 pos = new Vector4((float)System.Convert.ToDouble(posObj[0]), (float)System.Convert.ToDouble(posObj[1]), (float)System.Convert.ToDouble(posObj[2]), (float)System.Convert.ToDouble(posObj[3]));
            UtilLog.LogDebug("get" + pos.ToString());
            // Finds the point created for this row's position; the soldier id is turned into a
            // type by UtilString.GetTypeFromId.
            GetHasDeploySoldierPoint(pos).GetComponent<DeploySoldierPoint>().StartDeploy(time, amount, level, UtilString.GetTypeFromId(soldierId));
        }
    }

    private void CreateDelplySoldierPoint()
    {
        int length = fightData.Length;
        for (int i = 0; i < length; ++i)
        {
            object[] strategy = fightData[i] as object[];
            object[] posObj = strategy[4] as object[];
            Vector4 pos = new Vector4((float)System.Convert.ToDouble(posObj[0]), (float)System.Convert.ToDouble(posObj[1]), (float)System.Convert.ToDouble(posObj[2]), (float)System.Convert.ToDouble(posObj[3]));

            // Positions that already have a point are skipped, so duplicate positions yield a
            // single point.
            if (GetHasDeploySoldierPoint(pos) != null) continue;
            
            UtilLog.LogDebug("create" + pos.ToString());
            CreateDeploySoldierPoint(pos);
        }
    }

    private GameObject GetHasDeploySoldierPoint(Vector4 pos)
    {
        int length = deploysoldierpointlist.Count;
        for (int i = 0; i < length; ++i)
        {
            // A linear search using exact Vector4.Equals; it returns null when no point reports
            // the same four values.
            if (deploysoldierpointlist[i].GetComponent<DeploySoldierPoint>().GetPostion().Equals(pos))
            {
                return deploysoldierpointlist[i];
            }
        }
        return null;
    }

    private void OnIngBackHomeBtn(object args)
    {
        AlertDialog.ShowDialog(OnBackHomeBtn, args, "提示", "指挥官是否决定暂停本关防守？", new string[] { "确定", "取消" }, AlertDialog.Style.BeAttack);
    }

    private void OnIngRepairHomeBtn(object args)
    {
        // The repair price is (buy_fix_cnt + 1) * 100, so after two purchases it shows 300.
        AlertDialog.ShowDialog(OnReapirHomeBtn, args, "提示", string.Format("指挥官是否需要使用[00FF00]{0}[-]军费,超时空修复基地？",(EvpCtrl.buy_fix_cnt+1)*100.0f), new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
    }

    private void OnSelectAllBtn(object args)
    {
        EvpArmy.SelectAllDefendSoldier();
    }

    private void OnUnSelectBtn(object args)
    {
        EvpArmy.UnselectAllSoldiers();
    }

    private void OnBackHomeBtn(bool isSure, object args)
    {
        if (isSure)
        {
            // Pending fight events are sent before the shutdown request and the exit.
            fightSync.SyncAllEvent();
            EvpCtrl.Clear();
            TcpRpc.ReqEvpShutdown();
            FightCtrl.StaticExitFight();
        }
    }

    private void OnReturnHomeBtn(bool isSure, object args)
    {
        if (isSure)
        {
            EvpCtrl.Clear();
            FightCtrl.StaticExitFight();
        }
    }

    private void OnReapirHomeBtn(bool isSure, object args)
    {
        if (isSure)
        {
            TcpRpc.BuyEvpReset();
        }
    }

    private void OnFightLostHomeBtn(object args)
    {
        EvpCtrl.Clear();
        FightCtrl.StaticExitFight();
    }

    private void OnFightLostRestartBtn(object args)
    {
        EvpFightUI.DestroyEvpEndFailWnd();
        // Restarting re-enters the same stage.
        FightCtrl.IntoEvp(evpId);
    }

    private void OnFightWinCertainBtn(object args)
    {
        // An evpId at or beyond EvpBaseInfo.GetCount() has no next stage. With a count of 10,
        // evpId 9 enters stage 10, while evpId 10 shows the all-cleared dialog, whose confirm
        // exits through OnReturnHomeBtn.
        if (evpId >= EvpBaseInfo.GetCount())
        {
            AlertDialog.ShowDialog(OnReturnHomeBtn, args, "提示", "指挥官所有关卡已通关!", new string[] { "确定" }, AlertDialog.Style.UnEnough);
        }
        else
        {
            FightCtrl.IntoEvp(evpId + 1);
        }
    }

    /// <summary>
    /// Takes a list whose first entry is "success" on success, and does nothing outside a fight. On
    /// success it counts one more repair, which raises the next price, and restores every building
    /// to MaxHp only when the current logic is an EvpFightLogic. On any other answer it offers the
    /// recharge dialog.
    /// </summary>
    public static void EvpReset(object args)
    {
        if (FightCtrl.instance == null) return;
        if (FightCtrl.instance.fightLogic == null) return;
        List<object> obj = (List<object>)args;

        if ((string)obj[0] == "success")
        {
            EvpCtrl.buy_fix_cnt++;
            if (FightCtrl.instance.fightLogic is EvpFightLogic)
            {
                foreach (FightBuilding fb in FightCtrl.instance.fightLogic.AllBuildings.Values)
                {
                    fb.hp = fb.MaxHp;
                }
            }
        }
        else
        {
            AlertDialog.ShowDialog(GoToCashShop, null, "军费不足!", string.Empty, new string[] { "去充值", "取消" }, AlertDialog.Style.Welcome);
            return;
        }
    }

    static void GoToCashShop(bool isSure, object args)
    {
        // A declined dialog does nothing; otherwise the button sound plays and VipCtrl opens.
        if (!isSure) return;

        AudioManager.PlaySecondLevelBtnAudio();
        VipCtrl.Open();
    }
}
