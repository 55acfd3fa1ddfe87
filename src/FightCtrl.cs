/*
 * Runs the life of one fight scene around a single static FightCtrl instance. A Start* method
 * creates the instance through InitInstance, builds and initializes a FightLogic subclass and
 * hands it to Init. Unity's Start then runs _StartFight, which tears down the city soldiers and
 * spawns fight buildings and defenders from the logic's data over several frames. FixedUpdate
 * drives each tick through the logic and every soldier. Exits go through _ExitFight (back to the
 * main scene), ExitFightSync (the same teardown in one call) or _JustExitFight, which the Into*
 * coroutines wait on before requesting the next fight from the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zips=ICSharpCode.SharpZipLib.Zip;

using NewbieGuide;

public class FightConsts
{
    public const string FIGHT_TYPE = "fight_type";
    public const string FUBEN_ID = "fuben_id";
    public const string BATTLE_ID = "battle_id";
    public const string BUILDINGS = "buildings";
    public const string ATTACKER_SOLDIERS = "attacker_soldier";
    public const string DEFENDER_SOLDIERS = "defender_soldier";
}

public class FightCtrl : MonoBehaviour
{
    public enum FightType
    {
        TeachFight,
        EvpFight,
        Other,
    }

    /// <summary>
    /// Static, so it outlives each fight; ExitFight resets it to Other.
    /// </summary>
    public static FightType fightType = FightType.Other;
    /// <summary>
    /// The one live controller, or null outside a fight. InFightScene and IsFighting both just test
    /// it, and every Start* method returns early while it is set.
    /// </summary>
    public static FightCtrl instance;

    /// <summary>
    /// Counts FixedUpdate ticks while a logic is attached. It is incremented before the pause and
    /// end-stage checks in SCUpdate, so it keeps advancing while the fight is paused.
    /// </summary>
    public int Frame
    {
        get;
        set;
    }

    float lastFrameRealtime;

    /// <summary>
    /// Callback for a confirm prompt: only a positive answer sends the invite; paras is ignored.
    /// </summary>
    public static void InviteFightCb(bool isSure, object paras)
    {
        if(isSure == false)
            return;

        FightRpc.SendInviteFight();
    }

    /// <summary>
    /// A null or empty id, or an empty army, stops the request before any RPC; only the second case
    /// shows a tip.
    /// </summary>
    public static void ChallengeInviteFight(string opponentId)
    {
        if (opponentId == null || opponentId.Length == 0)
            return;

        if (SoldierUtil.soldierMap.Count == 0)
        {
            TinyTip.Instance().SetTip("没有士兵,不能挑战约战!");
            return;
        }
        UtilLog.LogDebug("ChallengeInviteFight~~~~~~~~~~"+opponentId);
        TcpRpc.ChallengeInviteFight(opponentId);

    }

    /// <summary>
    /// The soldier check comes before the instance check, so with no soldiers the tip shows even
    /// during a fight. fl.Init runs here, before Unity calls Start on the new component, so
    /// SoldierUtil.soldierMap still holds the city soldiers that _StartFight later destroys.
    /// </summary>
    public static void StartExercise()
    {
        if (SoldierUtil.soldierMap.Count == 0)
        {
            TinyTip.Instance().SetTip("没有士兵,不能进行演练!");
            return;
        }
        if (instance != null)
            return;
        FightCtrl fc = InitInstance();
        ExerciseLogic fl = new ExerciseLogic();
        fl.Init(null, null);
        fc.Init(fl);
    }

    /// <summary>
    /// Set at the end of _ExitFight: true unless the newbie guide is running.
    /// </summary>
    public static bool IsExitingFight = false;

    /// <summary>
    /// Requires a live instance, since it calls through instance with no null check.
    /// </summary>
    public static void StaticRestartTeachFight(int teachFightId)
    {
        UtilLog.LogDebug("StaticRestartTeachFight~~~~~~~~~~~~~~~~~~~~~~~~");
        instance.RestartTeachFight(teachFightId);
    }

    public static void StartTeachFight(int teachFightId)
    {
        if (instance != null)
            return;
        FightCtrl fc = InitInstance();
        TeachFightLogic fl = new TeachFightLogic();
        fl.teachFightId = teachFightId;
        fl.Init(null, null);
        fc.Init(fl);
    }

    /// <summary>
    /// Soldiers holding an order other than PositionDefense keep it. Those with no order or a
    /// PositionDefense order are stopped, stripped of order and action, and set to stand.
    /// </summary>
    public void OnAutoAIOn()
    {
        foreach(KeyValuePair<int, Soldier> kv in SoldierUtil.attackSoldierMap ) {
            Soldier soldier = kv.Value;
            if(soldier == null) {
                continue;
            }
            if(soldier.order != null && soldier.order.orderType != OrderType.PositionDefense) {
                continue;
            }
            soldier.order = null;
            soldier.moveHandler.Stop();
            soldier.action = null;
            soldier.PlayStandAni();
        }
    }

    /// <summary>
    /// Unlike OnAutoAIOn, every non-null attacking soldier is stopped and cleared, whatever its
    /// order.
    /// </summary>
    public void OnAutoAIOff()
    {
        foreach(KeyValuePair<int, Soldier> kv in SoldierUtil.attackSoldierMap ) {
            Soldier soldier = kv.Value;
            if(soldier == null) {
                continue;
            }
            soldier.order = null;
            soldier.moveHandler.Stop();
            soldier.action = null;                            
            soldier.PlayStandAni();
        }
    }

    /// <summary>
    /// The label is the first string while auto is off and the second while it is on. After the
    /// label is set, the matching On/Off handler resets soldier orders.
    /// </summary>
    public void ReverseAutoAI()
    {
        isAutoAI = !isAutoAI;
        string autoMsg = "自动战斗";
        if(isAutoAI) {
            autoMsg = "取消自动";
        }
        UtilLog.LogNormal(string.Format("SetAutoUI msg:{0},isAutoUI:{1}", autoMsg, isAutoAI));
        FightCommonUI.Instance().SetAutoUI(autoMsg);

        if(isAutoAI) {
            OnAutoAIOn();
        } else {
            OnAutoAIOff();
        }
    }

    public static void StartNewbieFight(object atkData, object defData)
    {
        if (instance != null)
            return;
        FightCtrl fc = InitInstance();
        NewbieFight fl = new NewbieFight();
        fl.Init(atkData, defData);
        fc.Init(fl);
    }

    public static void StartNewbieEvp(object atkData, object defData)
    {
        if (instance != null)
            return;
        FightCtrl fc = InitInstance();
        NewbieEvpLogic fl = new NewbieEvpLogic();
        fl.Init(atkData, defData);
        fc.Init(fl);
    }

    /// <summary>
    /// Does nothing outside a fight or when no FightGesture is attached.
    /// </summary>
    public static void RemoveFightGusture()
    {
        if(!instance) {
            return;
        }
        if(instance.gameObject.GetComponent<FightGesture>()) {
            GameObject.Destroy(instance.gameObject.GetComponent<FightGesture>());
        }
    }

    /// <summary>
    /// Forwards to the logic only while a fight exists; fightLogic itself is not null-checked.
    /// </summary>
    public static void UpdateHelpSoldiers(object rpcData)
    {
        if (instance != null)
            instance.fightLogic.UpdateHelpSoldierInfo(rpcData);
    }

    public static bool InFightScene()
    {
        return instance != null;
    }

    /// <summary>
    /// Returns null, not the existing controller, when one already exists, so callers test instance
    /// first. The result of Main.AddModule is cast to FightCtrl and stored as instance before it is
    /// returned.
    /// </summary>
    public static FightCtrl InitInstance()
    {
        if(instance) {
            return null;
        }
        FightCtrl fc = (FightCtrl) Main.AddModule(typeof(FightCtrl), "FightCtrl");
        instance = fc;
        return fc;
    }

    /// <summary>
    /// Both static hp hooks drop the event when there is no fight or no logic. This covers the
    /// teardown after fightLogic has been cleared.
    /// </summary>
    public static void OnSoldierHpChange(Soldier soldier, int oldHp)
    {
        if (instance == null || instance.fightLogic == null)
            return;      
        instance.fightLogic.OnSoldierHpChange(soldier, oldHp);
    }

    public static void OnBuildHpChange(FightBuilding fightBuilding, int oldHp)
    {
        if (instance == null || instance.fightLogic == null)
            return;      
        instance.fightLogic.OnBuildHpChange(fightBuilding, oldHp);
    }

    FightGesture fightGesture;
    
    public FightLogic fightLogic;

    public bool isAutoAI = false;

    /// <summary>
    /// Any FightGesture left on the object is destroyed before a fresh one is added, so only one
    /// set of gesture handlers is live. The fight build-up then starts as a coroutine.
    /// </summary>
    public void Start()
    {
        StaticShowLoading.EndMainSceneAnimation();
        FightGesture fg = instance.gameObject.GetComponent<FightGesture>();
        if (fg) Destroy(fg);
        fightGesture = instance.gameObject.AddComponent<FightGesture>();
        StartCoroutine(_StartFight());
    }

    /// <summary>
    /// Sets the scene type now; _StartFight sets it again once loading ends.
    /// </summary>
    public void Init(FightLogic fightLogic)
    {
        this.fightLogic = fightLogic;
        Main.SetSceneType(SceneType.Fight);
    }

    /// <summary>
    /// Ignored with no logic. The support toggle in the fight UI chooses between a normal deploy
    /// and a help-soldier deploy.
    /// </summary>
    public void DeploySoldier(string type, Vector2 pos)
    {
        if (fightLogic == null)
        {
            return;
        }

        FarmerCrystal.RunningBack();

        if (!FightCommonUI.Instance().IsSupportSelected())
        {
            fightLogic.DeploySoldier(type, pos);
        }
        else
        {
            fightLogic.DeployHelpSoldier(type, pos);
        }
    }

    /// <summary>
    /// A loading screen is shown exactly when a logic exists.
    /// </summary>
    public static bool CanShowLoading(FightLogic fl)
    {
        if (fl == null) return false;
        return true;
    }

    public static void OnOperateSoldier(Soldier soldier, Order order)
    {
    }


    /// <summary>
    /// In a Unity coroutine, yielding a plain value such as 1 or 0 waits one frame, which spreads
    /// the build-up across frames. The order matters: the city soldiers are destroyed and
    /// SoldierUtil reset before defenders are spawned, and InitUI runs only after all buildings and
    /// defenders exist.
    /// </summary>
    IEnumerator _StartFight()
    {
        if (CanShowLoading(fightLogic))
        {
            Loading.BeginShow(Loading.LoadingType.FightProgress);
        }

        if (CityBuildingCtrl.BuildingArea != null)
        {
            CityBuildingCtrl.BuildingArea.ShowRed();
            CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(1, 1, 1, 1);
        }

        yield return 1;

        Main.ClearSceneMain(true);

        yield return 0;

        // These are the city-scene soldiers; the SoldierUtil.Init call that follows gives the
        // fight an empty soldier map.
        foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
            int id = kv.Key;
            Soldier soldier = kv.Value;
            if (soldier != null)
            {
                Destroy(soldier.gameObject);
            }
        }

        SoldierUtil.Init();

        yield return 0;

        // One building per frame, each registered for replay. Type b1001 also starts
        // FarmerCrystal's fight farmer with it.
        foreach(DefenseBuildingData defBldData in fightLogic.defBldDataList)
        {
            Int2 coor = defBldData.coor;
            FightBuilding fb = FBManager.Instance().NewFightBuilding (defBldData.id, defBldData.type, defBldData.level, coor.x, coor.y);
            JustShowBEffect(fb);
            if(fb.BldType == "b1001") {
                FarmerCrystal.StartFightFarmer(fb);
            }
            fightLogic.AddFbForReplay(fb);

            yield return 0;
        }

        // One defender per frame, each outlined in red and registered for replay.
        foreach (DefenseSoldierData defSoldierData in fightLogic.defSoldierDataList)
        {
            Soldier s = SoldierUtil.NewDefenseSoldier(defSoldierData.id, defSoldierData.type, defSoldierData.level,
                                                      defSoldierData.hp, defSoldierData.worldPos, defSoldierData.aiState);
            s.ShowSelection (true, UnityEngine.Color.red);
            fightLogic.AddSoldierForReplay(s);
            if(NewbieGuideCtrl.IsRunningGuide()) {//引导中的将领不允许切换战斗指令
                s.ShowCommandStateIcon(false);
            }
            yield return 0;
        }

        fightLogic.InitUI();
        yield return 0;

        // Selection and the radar are set up after the UI, with the radar sized by the logic. Only
        // then does the logic start the fight.
        SelectArmy.Init();
        FightRadar.InitInstance (fightLogic.GetRadarSize());

        fightLogic.StartFight();

        if (CanShowLoading(fightLogic))
        {
            Loading.EndShow();
        }

        Main.SetSceneType(SceneType.Fight);

        fightLogic.PlayFightSceneBg();
    }

    /// <summary>
    /// Full exit. The logic is dropped first, then soldiers and buildings are destroyed in separate
    /// frames and the radar and building manager cleared. The controller object is destroyed,
    /// shared fight assets are released, and the main scene and login data are rebuilt.
    /// </summary>
    IEnumerator _ExitFight()
    {
        if (CanShowLoading(fightLogic))
        {
            Loading.BeginShow(Loading.LoadingType.FightProgress);
        }

        FightDialog.Clear();
        if (fightLogic != null)
        {
            fightLogic.ClearUI();
        }
        // Once this is null, FixedUpdate returns early and the static hp hooks ignore events for
        // the rest of the teardown.
        fightLogic = null;

        yield return null;


        foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
            int id = kv.Key;
            Soldier soldier = kv.Value;
            if (soldier != null)
            {
                Destroy(soldier.gameObject);
            }
        }
        SoldierUtil.Init(); // will clear soldierMap

        yield return null;

        foreach (KeyValuePair<int, FightBuilding> kv in FBManager.Instance().fightBuildingMap)
        {
            int id = kv.Key;
            FightBuilding fightBuilding = kv.Value;
            if (fightBuilding != null)
            {
                Destroy(fightBuilding.gameObject);
            }
        }
        yield return null;

        FightRadar.Clear();
        FBManager.Clear(); // will clear fightBuildingMap

        // instance is cleared right after its object is destroyed, so a Start* method can create a
        // new controller.
        Destroy(instance.gameObject);
        instance = null;

        FightCommonUI.Clear(); // will clear FightUI UIRoot
        EffectManager.CleanFightEffects();
        BulletManager.CleanFightBullets();
        AudioManager.CleanFightAudio();

        // Runs after the effect, bullet and audio caches are cleaned, so their assets can be
        // unloaded.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        IsExitingFight = !NewbieGuideCtrl.IsRunningGuide(); 
        Main.InitSceneMain();
        Login.InitLoginGameData();
    }

    /// <summary>
    /// Same teardown as _ExitFight, but with no frame yields and no loading screen. It leaves the
    /// scene, IsExitingFight and fightType as they are.
    /// </summary>
    public void ExitFightSync()
    {
        FightDialog.Clear();
        if (fightLogic != null)
        {
            fightLogic.ClearUI();
        }
        fightLogic = null;


        foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
            int id = kv.Key;
            Soldier soldier = kv.Value;
            if (soldier != null)
            {
                Destroy(soldier.gameObject);
            }
        }
        SoldierUtil.Init(); // will clear soldierMap

        foreach (KeyValuePair<int, FightBuilding> kv in FBManager.Instance().fightBuildingMap)
        {
            int id = kv.Key;
            FightBuilding fightBuilding = kv.Value;
            if (fightBuilding != null)
            {
                Destroy(fightBuilding.gameObject);
            }
        }

        FightRadar.Clear();
        FBManager.Clear(); // will clear fightBuildingMap

        Destroy(instance.gameObject);
        instance = null;

        FightCommonUI.Clear(); // will clear FightUI UIRoot
        EffectManager.CleanFightEffects();
        BulletManager.CleanFightBullets();
        AudioManager.CleanFightAudio();

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// Lighter exit used before switching to another fight. It skips the FightDialog clear, the
    /// cleaning of fight effects, bullets, audio and UI root, and the return to the main scene. It
    /// ends by clearing instance, which the waiting callers poll.
    /// </summary>
    IEnumerator _JustExitFight()
    {
        if (CanShowLoading(fightLogic))
        {
            Loading.BeginShow(Loading.LoadingType.FightProgress);
        }

        if (fightLogic != null)
        {
            fightLogic.ClearUI();
        }
        fightLogic = null;

        yield return null;


        foreach (KeyValuePair<int, Soldier> kv in SoldierUtil.soldierMap)
        {
            int id = kv.Key;
            Soldier soldier = kv.Value;
            if (soldier != null)
            {
                Destroy(soldier.gameObject);
            }
        }
        SoldierUtil.Init(); // will clear soldierMap

        yield return null;

        foreach (KeyValuePair<int, FightBuilding> kv in FBManager.Instance().fightBuildingMap)
        {
            int id = kv.Key;
            FightBuilding fightBuilding = kv.Value;
            if (fightBuilding != null)
            {
                Destroy(fightBuilding.gameObject);
            }
        }
        yield return null;

        FightRadar.Clear();
        FBManager.Clear(); // will clear fightBuildingMap

        Destroy(instance.gameObject);
        instance = null;
    }


    /// <summary>
    /// The teardown runs as a coroutine and this returns at once, so fightType is reset before the
    /// teardown finishes.
    /// </summary>
    public void ExitFight()
    {
        StartCoroutine(_ExitFight());
        FightGuide.StopGuide();

        fightType = FightType.Other;
    }


    public static void StaticExitFight()
    {
        if (instance == null)
            return;
        instance.ExitFight();
    }

    /// <summary>
    /// The callback is stored on Main before exiting. With no fight, StaticExitFight does nothing
    /// but the callback stays set.
    /// </summary>
    public static void StaticExitFightAndRun(Main.RunAfterInitDelegate cb)
    {
        Main.onRunAfterInit = cb;

        StaticExitFight();
    }

    /// <summary>
    /// Starts the lighter exit as a separate coroutine and yields a frame at a time while instance
    /// is non-null. The next PvP request comes after that loop.
    /// </summary>
    public IEnumerator IntoPvpFightNext()
    {
        StartCoroutine(_JustExitFight());
        FightGuide.StopGuide();
        while (instance != null)
        {
            yield return 1;
        }

        TcpRpc.ReqStartPVPNext(false);
    }

    /// <summary>
    /// Same wait as the Into* coroutines, but a new teach fight is then started locally rather than
    /// requested from the server.
    /// </summary>
    IEnumerator _RestartTeachFight(int teachFightId)
    {
        StartCoroutine(_JustExitFight());
		while (instance != null)
        {
            yield return 1;
        }

        StartTeachFight(teachFightId);
    }

    public void RestartTeachFight(int teachFightId)
    {
        UtilLog.LogDebug("RestartTeachFight~~~~~~~~");
        StartCoroutine(_RestartTeachFight(teachFightId));
    }

    public IEnumerator IntoEvpFight(int evpid)
    {
        StartCoroutine(_JustExitFight());
        FightGuide.StopGuide();

        while (instance != null)
        {
            yield return 1;
        }

        TcpRpc.ReqStartEVP(evpid);
    }

    public IEnumerator IntoPveFight(int level)
    {
        StartCoroutine(_JustExitFight());
        FightGuide.StopGuide();
        while (instance != null)
        {
            yield return 1;
        }

        TcpRpc.ReqStartPVE(level);
    }

    /// <summary>
    /// Assumes a logic is attached; rpcData is handed to it as is.
    /// </summary>
    public void EndFight(object rpcData)
    {
        fightLogic.EndFight(rpcData);
    }

    /// <summary>
    /// With a fight running, the old one is torn down first; otherwise the request goes out at
    /// once. IntoEvp and IntoPve follow the same pattern.
    /// </summary>
    public static void IntoPvpNext()
    {
        if (instance != null)
        {
            instance.StartCoroutine(instance.IntoPvpFightNext());
        }
        else
        {
            TcpRpc.ReqStartPVPNext(false);
        }        
    }

    public static void IntoEvp(int evpid)
    {
        if (instance != null)
        {
            instance.StartCoroutine(instance.IntoEvpFight(evpid));
        }
        else
        {
            TcpRpc.ReqStartEVP(evpid);
        }        
    }

    public static void IntoPve(int level)
    {
        if (instance != null)
        {
            instance.StartCoroutine(instance.IntoPveFight(level));
        }
        else
        {
            TcpRpc.ReqStartPVE(level);
        }        
    }

    public static bool IsFighting()
    {
        return instance != null;
    }

    public void StartFight()
    {

    }

    public void IncrCurrFrameOrderCount()
    {

    }

    public bool CanRequestNewOrder()
    {
        return true;
    }

    public void FixedUpdate()
    {
        if (fightLogic == null)
            return;

        SCUpdate();
    }

    /// <summary>
    /// Order per tick: bump Frame, run the logic's heartbeat, then stop if the fight has ended or
    /// is paused; otherwise every soldier in SoldierUtil.soldierList updates. The heartbeat still
    /// runs while the fight is paused or ended.
    /// </summary>
    void SCUpdate()
    {
        Frame++;

        fightLogic.HeartBeatTemplate();

        if (fightLogic.stage == FightStage.end)
            return;

        if (fightLogic.IsPaused())
            return;

        foreach (Soldier soldier in SoldierUtil.soldierList)
        {
            soldier.SCUpdate();
        }
    }    

    /// <summary>
    /// For types b1004, b1005 and b1006, deactivates every transform whose name ends in a or c.
    /// GetComponentsInChildren also returns the building's own transform, so the root can be
    /// switched off too.
    /// </summary>
    static void JustShowBEffect(FightBuilding fb) {
        if(fb.BldType == "b1004" || fb.BldType == "b1005" || fb.BldType == "b1006") {
            Transform[] trans = fb.transform.GetComponentsInChildren<Transform> ();
            for (int i = 0; i < trans.Length; i ++) {
                if (trans[i].name.EndsWith("a") || trans[i].name.EndsWith("c")) {
                    trans[i].gameObject.SetActive(false);
                }
            }
        }
    }

}
