/*
 * Acts as the application's root object. Awake records the singleton and sets orientation and
 * frame rate, and Start initializes SDKs and then attaches resident and startup modules as child
 * GameObjects. Modules are added and removed as children of this object through AddModule and
 * DelModules, so other code finds them by GameObject name. The static sceneType tracks whether the
 * main city or a fight is shown: InitSceneMain rebuilds city modules, and InitSceneFight tears the
 * city UI down without freeing data. Quit, pause and back-key events are forwarded to platform,
 * notification and network code.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NewbieGuide;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Callback type for onRunAfterInit; takes no arguments and returns nothing.
    /// </summary>
    public delegate void RunAfterInitDelegate();

    /// <summary>
    /// Set in Awake and null until then, which makes AddModule return null and makes InitSceneMain
    /// log an error and return.
    /// </summary>
    private static Main mInstance = null;
    public static Main Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Static, so it outlives scene changes; it holds the enum's default value until InitSceneMain,
    /// InitSceneFight or SetSceneType writes it.
    /// </summary>
    private static SceneType sceneType;

    void Awake()
    {
        // Assigned first so that Instance, used just below, and AddModule in Start already see
        // this object.
        mInstance = this;

        SetOrientation();

        Application.targetFrameRate = 30;

        // The UC callback component goes onto the root object itself rather than a module child,
        // so ClearAllModule and DelModules do not remove it.
        if (Config.chanelId == ConfigDef.ChanelId.UC)
        {
            Instance.gameObject.AddComponent<UCCallbackMessage>();
        }
    }

    /// <summary>
    /// Only the two landscape orientations are allowed, and rotation between them stays automatic.
    /// </summary>
    private void SetOrientation()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    /// <summary>
    /// Each module becomes a child GameObject named by the second argument, and DelModules looks
    /// modules up by these exact names, spaces included.
    /// </summary>
    void InitResidentModule()
    {
        AddModule(typeof(TestFight), "TestFight");
        AddModule(typeof(Net), "Net");
        AddModule(typeof(AssetManager), "AssetManager");
        AddModule(typeof(TimeManager), "TimeManager");
        AddModule(typeof(UIManager), "UIManager");
        AddModule(typeof(AudioManager), "AudioManager");
        AddModule(typeof(EffectManager), "EffectManager");
        AddModule(typeof(Loading), "Loading");
        AddModule(typeof(MoveArmy), "MoveArmy");
        AddModule(typeof(ResourceTopupEffect), "Resource Topup Effect");
        AddModule(typeof(ReplayManager), "Replay Manager");
        AddModule(typeof(DataManager), "DataManager");
    }

    /// <summary>
    /// Runs only for the UC channel: the SDK orientation is set before initSDK, and every setting
    /// comes from UCConfig.
    /// </summary>
    void InitUCSDK()
    {
        if (Config.chanelId == ConfigDef.ChanelId.UC)
        {
            UCGameSdk.setOrientation(1);

            UCGameSdk.initSDK(
                    UCConfig.debugMode,
                    UCConfig.logLevel,
                    UCConfig.cpid,
                    UCConfig.gameid,
                    UCConfig.serverid,
                    UCConfig.servername,
                    UCConfig.enablePayHistory,
                    UCConfig.enableLogout
            );
        }
    }

    void InitSDK()
    {
        // The platform SDK is skipped when IsTongrenLogin is true; the UC check inside InitUCSDK
        // does not depend on this.
        if (!Login.IsTongrenLogin())
            IOSInterface.InitSDK();
        InitUCSDK();
    }

    /// <summary>
    /// Destroys every child GameObject, which removes each module added through AddModule; Unity
    /// performs the destruction at the end of the frame.
    /// </summary>
    void ClearAllModule()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Called after InitResidentModule, so when these components' Awake runs, the resident modules
    /// are already attached.
    /// </summary>
    void StartLogic()
    {
        AddModule(typeof(CheckVersion), "CheckVersion");
        AddModule(typeof(StaticShowLoading), "StaticShowLoading");
    }

    void Start()
    {
        InitSDK();//必须在调用SDK方法之前执行，不能在生命周期的其他地方执行
        InitResidentModule();
        StartLogic();
    }

    /// <summary>
    /// Set when the quit dialog opens and cleared one frame after it is answered.
    /// </summary>
    public static bool IsQuitDialogOpening = false;
    /// <summary>
    /// Invoked at the end of a complete InitSceneMain and then reset to null; ClearUserData also
    /// drops it.
    /// </summary>
    public static RunAfterInitDelegate onRunAfterInit = null;

    void Update()
    {
        // The Escape key, which Unity also raises for the Android back button, goes to the
        // third-party platform's exit handling.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ThirdPlatformLogin.UnityCallSDKExit();
        }
    }

    public static void OpenQuitDialog()
    {
        IsQuitDialogOpening = true;
        string msgText = "退出游戏?";
        string[] buttonText = new string[] { "确定", "取消" };
        // OnQuitDialog receives the button result; no extra argument object is passed.
        AlertDialog.ShowDialog(new AlertDialog.Control(OnQuitDialog), null, "退出游戏", msgText, buttonText,
            AlertDialog.Style.BeAttack 
            );
    }

    public static void DoQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Quits only on confirmation; on either answer the flag is reset a frame later, so code
    /// checking it in the current frame still sees the dialog as open.
    /// </summary>
    static void OnQuitDialog(bool ok, object args)
    {
        if (true == ok)
        {
            DoQuit();
        }

        TimeManager.RunAfterFrame(1, ResetQuitDialog, null);
    }

    static void ResetQuitDialog(object param)
    {
        IsQuitDialogOpening = false;
    }

    /// <summary>
    /// Local notifications are registered before SDK logout and network teardown, and player
    /// preferences are saved last.
    /// </summary>
    void OnApplicationQuit()
    {
        SCLocalNotification.RegisterAllLocal();
        Login.SDKLogOut();
        Net.Clear();
        ClientStore.SavePlayerPrefs();
    }

    /// <summary>
    /// Pausing (true) and resuming (false) are both forwarded to the notification code.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        SCLocalNotification.OnLogout(pause);
    }

    public void OnSdkLogOut()
    {
        Login.BackToLoginPanel();
    }

    /// <summary>
    /// Creates a child named goName under the root and adds the component; returns null before
    /// Awake. For example, AddModule(typeof(UserData), "UserData") makes a child that
    /// DelModules(new[] { "UserData" }) can later find.
    /// </summary>
    public static MonoBehaviour AddModule(Type type, string goName)
    {
        if (null == mInstance)
            return null;

        GameObject go = new GameObject(goName);
        go.transform.parent = mInstance.transform;
        MonoBehaviour mod = (MonoBehaviour)go.AddComponent(type);
        return mod;
    }

    /// <summary>
    /// Generic form with the same parenting and null behavior, returning the component already
    /// typed.
    /// </summary>
    public static T AddModule<T>(string goName) where T : MonoBehaviour
    {
        if (null == mInstance)
            return null;
        GameObject go = new GameObject(goName);
        go.transform.parent = mInstance.transform;
        T mod = go.AddComponent<T>();

        return mod;
    }

    /// <summary>
    /// Destroys the module's whole GameObject, not just the component; returns false only for a
    /// null reference.
    /// </summary>
    public static bool DelModule(MonoBehaviour mod)
    {
        if (null == mod)
            return false;

        Destroy(mod.gameObject);
        return true;
    }

    public static void DelModules(string[] moduleNames)
    {
        foreach (string name in moduleNames)
        {
            // Names are looked up as child GameObjects of the root object, as created by AddModule.
            // The whole child GameObject is destroyed.
            Transform child = Main.mInstance.transform.Find(name);
            if (null == child)
                continue;

            Destroy(child.gameObject);
        }
    }

	/// <summary>
	/// Names not found among the root's children are skipped by DelModules.
	/// </summary>
	public static void ClearScene()
	{
        DelModules(new string[] { "CityBuildingCtrl", "UserData" });
  	}

    /// <summary>
    /// With isDelete false, as from InitSceneFight, UI and controllers are reset; with true, as
    /// from ReturnToLogin, the flag reaches controllers that accept it and the final block also
    /// unloads unused assets, forces garbage collection and clears login-bound systems.
    /// </summary>
    public static void ClearSceneMain(bool isDelete)
    {
        StaticShowLoading.EndMainSceneAnimation();
        CityBuildingCtrl.ResetBuildingsParent();
        MassPointCtrl.ShowAllSoldier();
        FarmerCrystal.ShowAllFarmers();
        FightCtrl.IsExitingFight = false;

        // Singleton controllers may not exist, for example if the main scene was never built, so
        // each is checked before Clear.
        if (CityBuildingCtrl.Instance != null)
		    CityBuildingCtrl.Instance.Clear(isDelete);
		if (UserData.Instance != null)
			UserData.Instance.Clear(isDelete);
		if (ArmyResearchCtrl.Instance != null)
			ArmyResearchCtrl.Instance.Clear(isDelete);
        if (BuildingInfoCtrl.Instance != null)
		    BuildingInfoCtrl.Instance.Clear(isDelete);
		if(MissionCtrl.Instance != null)
			MissionCtrl.Instance.Clear(isDelete);
        if (CityGuide.Instance != null)
            CityGuide.Instance.Clear();
        if (AllianceVanguardMgr.Instance != null)
            AllianceVanguardMgr.Instance.Clear();

        SevenDaysEvent.Clear();

        AllianceCtrl.Clear();
        BuildingShop.Clear();
        TrainArmyCtrl.Clear();
        MainInfo.Clear();
        TaskCtrl.Clear();
        CashShop.Clear();
        SoldierInfoCtrl.Clear();
        Ranking.Clear();
        TroopReview.Clear();
        Settings.Close();
        Notice.Close();
        Strategy.Clear();
        StrengthGuide.Clear();
        MonthCard.Clear( isDelete );
        FirstCharge.Clear();
        MainTask.Clear();
        DiscountSale.Clear();
        ChargeRewards.Clear();
        FightChoose.Clear();
        FightCommonUI.Clear();
        Rank.Clear(false);
        ArenaCtrl.Clear();
        CompletedImmediately.Clear();
        TrainSoldierTip.Clear(false);
        Chat.Instance().Active(false);
        PvpFightChoose._Clear();
        AccountInformation.Clear();
        MassPointCtrl.Clear();
        Email.Clear();
        NewMessageCount.Clear();
        FightDialog.Clear();
        EvpCtrl.Clear();
        MainInfo.Close();
        SelectArmy.Clear();
        MoveArmy.Clear();
        StarSystem.Clear();
        ArmyMenu.Clear();
        EvpArmyMenu.Clear();
        LoginActivity.Clear();
        AudioManager.Clear();
        ArenaResult.Clear();
        ExtraTip.Clear();
        StarcraftFundCtrl.Clear();

        if (isDelete)
        {
            Resources.UnloadUnusedAssets();
            GC.Collect();

            PveBattleResult.Clear();
            PvpBattleResult.Clear();
            EduBattleResult.Clear();

            ServerList.Clear();
            FarmerCrystal.DelAllFarmer();
            BattleReportInfo.Clear();
            WeaponSystem.Clear();
            GoldenCompass.Clear();

            LoginSignedReward.Clear();
            LoginReward.Clear();

            VipCtrl.Clear();

            SpaceSystem.Clear();

            SoldierUtil.Init();

            SundriesManager.Clear();
            SundriesUI.Clear();

            BuildingSpeedUp.Clear();
        }
    }

    /// <summary>
    /// Switches the scene roots, shows a loading stage, creates missing city modules or
    /// reinitializes the existing CityBuildingCtrl, sets sceneType to MainCity, then runs the
    /// pending callback.
    /// </summary>
    public static void InitSceneMain()
    {
		if (mInstance == null)
		{
         UtilLog.LogError("main module not inited");
			return;
		}

        // Unity's implicit bool test is false for destroyed objects as well as null references.
        if ( StaticShowLoading.MainScene )
            StaticShowLoading.MainScene.SetActive( true );
        if ( StaticShowLoading.PveScene )
            StaticShowLoading.PveScene.SetActive( false );

        AudioManager.Init();

		Loading.ShowStage("正在初始化建筑...", 47f, 60);
		CityBuildingCtrl.GetCurrentBuildingAmount();
		UserData.GetTotalBuildingAmount();

        // Each module is created only when its singleton is missing, so calling this again after a
        // fight adds no duplicate children.
        if (!EvpLimit.Instance)
            AddModule(typeof(EvpLimit), "Evp Limit");
		if (!UserData.Instance)
			AddModule(typeof(UserData), "UserData");
        if (!CityBuildingCtrl.Instance)
		    AddModule(typeof(CityBuildingCtrl), "CityBuildingCtrl");
		else
			CityBuildingCtrl.Instance.Init();
		if (!MissionCtrl.Instance)
			AddModule(typeof(MissionCtrl), "MissionCtrl");

        // The seven-day event is not added while the newbie guide runs; a later call after the
        // guide can still add it.
        if (!SevenDaysEvent.Instance && !NewbieGuideCtrl.IsRunningGuide())
            AddModule(typeof(SevenDaysEvent), "Seven Days Event");

        if (!CityGuide.Instance)
            AddModule(typeof(CityGuide), "City Guide");

        if (!AllianceVanguardMgr.Instance)
            AddModule(typeof(AllianceVanguardMgr), "Alliance Vanguard Mgr");

        MainInfo.Open();
        sceneType = SceneType.MainCity;
        AudioManager.PlayMainSceneBg();

        if (!FightChooseCtrl.HasInitFubenData())
            FightChooseCtrl.GetPVEFubenData();

        FightRpc.ReqLeftHelpSoldierTimes();

        MassPointCtrl.ClearAndInit();

        // Without a building area the remaining setup, including onRunAfterInit, is skipped, and
        // the callback stays pending for the next call.
        if (!CityBuildingCtrl.BuildingArea)
            return;

        CityBuildingCtrl.BuildingArea.ShowBlue();
        CityBuildingCtrl.BuildingArea.renderer.material.color = new Color(1, 1, 1, 0.8f);

        SelectArmy.Init();
        MoveArmy.Init();
        ArmyMenu.Clear();
        FightCtrl.StaticExitFight();
        EvpCtrl.Init();
        PvpFightChoose.Init();
        SpaceSystem.Init();
        SundriesManager.Init();

        // The callback runs before the field is cleared, so any callback it assigns here is
        // discarded by the next line.
        if (onRunAfterInit != null)
            onRunAfterInit();

        onRunAfterInit = null;
    }

    public static void InitSceneFight()
    {
        // Passing false keeps loaded data and assets for the return to the main city.
        ClearSceneMain(false);
		sceneType = SceneType.Fight;

		AudioManager.PlayFightSceneBg("");
    }

    /// <summary>
    /// Clears per-account data and drops any pending onRunAfterInit callback.
    /// </summary>
    public static void ClearUserData()
    {
        Chat.Clear();
        FightChooseCtrl.ClearPVEFubenData();
        EvpCtrl.ClearUserData();
        VisitCtrl.ClearUserData();
        PvpFightChoose.Clear();
        SundriesManager.Clear();
        onRunAfterInit = null;
    }

    public static void ReturnToLogin()
    {
        ClearSceneMain(true);
    }

    public static  SceneType GetSceneType()
	{
		return sceneType;
	}

	public static void  SetSceneType(SceneType st)
	{
		sceneType = st;
	}

    /// <summary>
    /// The payload's ToString text is shown as a brief tip.
    /// </summary>
    public static void S2CMessage(object json)
    {
        string tip = json.ToString();
        TinyTip.Instance().SetTip(tip);
    }
		
	public static void S2CAlertMessage(object json)
	{
        // Expects a list whose first element is a string; another payload shape or an empty list
        // throws here.
        List<object> ioList = (List<object>)json;     
        string tip = (String)ioList[0];

        // Null or empty messages are only logged; otherwise a dialog with a single button shows
        // the text.
        if (String.IsNullOrEmpty(tip))
        {
            UtilLog.LogNormal("server show bad tiny tips");
        }
        else
        {
            UtilLog.LogDebug("S2CAlertMessage=" + tip);
            AlertDialog.ShowDialog(null, null, "提示", tip, new string[] { "确定" }, AlertDialog.Style.Welcome);
        }
    }

    /// <summary>
    /// True after InitSceneFight or SetSceneType with Fight, until the scene type is changed again.
    /// </summary>
    public static bool IsInFightScene()
    {
        return sceneType == SceneType.Fight;
    }
}
