/*
 * Drives up to four hint entries on the main scene: a mission or achievement line, a research
 * prompt, a weapon prompt and an arena prompt. Awake caches the child widgets, and Start registers
 * their clicks and refreshes each entry once. After that, the static Update* methods and the
 * public On*Updated methods each recompute one entry from game controllers and show or hide it.
 * The Is*Showing flags are the shared layout state: showing or hiding one entry re-tweens the
 * entries below it into 55-unit slots, so a flag must be set before the layout helpers read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class MainSceneAccesories : MonoBehaviour {
    #region field
    /// <summary>
    /// Static, so a count that UpdateArenaCount receives while no instance exists is still used
    /// when Start calls OnArenaUpdated.
    /// </summary>
    private static int arenaRemainCount;
    /// <summary>
    /// Layout flag, true while the research entry is meant to be visible; ShowArena and ShowWeapon
    /// count the flags of the entries above them to pick their slot.
    /// </summary>
    public bool IsResearchShowing;
    /// <summary>
    /// The item found by GetResearchAccesory on the last OnResearchUpdated; OnResearchClick focuses
    /// the research screen on its ArmyId.
    /// </summary>
    public ArmyResearchItem ShowingItem;
    /// <summary>
    /// Empty while a main mission is shown; otherwise holds what TaskCtrl.GetFinishedAchievement
    /// returned in InitAchievement, and whether it is empty picks the label text.
    /// </summary>
    public string CurrentFinishAchievement = string.Empty;
    /// <summary>
    /// The current main mission, or null in achievement mode; OnMissionClick branches on it.
    /// </summary>
    public TaskEntity CurrentTaskEntity;
    public bool IsArenaShowing;

    public bool IsWeaponShowing;
    /// <summary>  主线任务</summary>
    public Transform MissionTransform;

    public UILabel MissionLabel;
    /// <summary>  研究成果</summary>
    public Transform ResearchTransform;

    public UILabel ResearchLabel;

    public UISprite ResearchSprite;
    /// <summary>  武器系统</summary>
    public Transform WeaponTransform;

    public UILabel WeaponLabel;
    public UISprite WeaponSprite;
    /// <summary>  竞技场挑战</summary>
    public Transform ArenaTransform;

    public UILabel ArenaLabel;
    public UISprite ArenaSprite;



    #endregion

    #region Unity event
    private static MainSceneAccesories instance = null;
    public static MainSceneAccesories Instance
    {
        get
        {
            return instance;
        }
    }
    #region Unity event
    /// <summary>
    /// Runs before Start, so the transforms are found before RegisterUiEvents and the first
    /// refreshes use them.
    /// </summary>
    private void Awake()
    {
        instance = this;
        this.InitUiElements();
    }

    /// <summary>
    /// Research is refreshed before weapon and arena, so those two already see IsResearchShowing
    /// when they compute their slots.
    /// </summary>
    private void Start()
    {
        this.RegisterUiEvents();
        this.OnMissionUpdated();
        OnResearchUpdated();
        this.OnWeaponUpdated();
        this.OnArenaUpdated();
        
    }
    #endregion
    #endregion
    /// <summary>
    /// Needs children named Mission, Research, Weapon and Arena, each with a Label child and,
    /// except Mission, a Bg child; if one is missing, Find returns null and the next call on it
    /// throws.
    /// </summary>
    private void InitUiElements()
    {
        this.MissionTransform = transform.Find("Mission");
        this.MissionLabel = this.MissionTransform.Find("Label").GetComponent<UILabel>();

        this.ResearchTransform = transform.Find("Research");
        this.ResearchLabel = this.ResearchTransform.Find("Label").GetComponent<UILabel>();
        this.ResearchSprite = this.ResearchTransform.Find("Bg").GetComponent<UISprite>();

        this.WeaponTransform = transform.Find("Weapon");
        this.WeaponLabel = this.WeaponTransform.Find("Label").GetComponent<UILabel>();
        this.WeaponSprite = this.WeaponTransform.Find("Bg").GetComponent<UISprite>();

        this.ArenaTransform = transform.Find("Arena");
        this.ArenaLabel = this.ArenaTransform.Find("Label").GetComponent<UILabel>();
        this.ArenaSprite = this.ArenaTransform.Find("Bg").GetComponent<UISprite>();
    }

    /// <summary>
    /// Clicks are keyed by each entry's full hierarchy path, so renaming or moving an entry in the
    /// scene changes its key.
    /// </summary>
    private void RegisterUiEvents()
    {
        // mission
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(this.MissionTransform), this.OnMissionClick, null, -1);
        // research
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(ResearchTransform), this.OnResearchClick, null, -1);
        // weapon
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(WeaponTransform), this.OnWeaponClick, null, -1);
        // arena
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(ArenaTransform), this.OnArenaClick, null, -1);
    }
    #region Ui event
    /// <summary>
    /// Runs the same branches as a click on the mission entry, with no click argument.
    /// </summary>
    public void NewbieShowMission()
    {
        this.OnMissionClick(null);
    }
    /// <summary>  点击任务按钮处理 </summary>
    private void OnMissionClick(object args)
    {
        // There are three outcomes. A finished mission collects its reward through MissionCtrl,
        // and an unfinished one opens the screen its type needs plus a guide. With no current
        // mission (achievement mode), the task window opens and its achievement button handler
        // runs.
        if (this.CurrentTaskEntity != null)
        {
            if (this.CurrentTaskEntity.State == TaskEntity.MissionState.Finished)
            {
                MissionCtrl.Instance.PickReward(this.CurrentTaskEntity.MissionId);
            }
            else
            {
                this.OpenMainTaskUi();
            }
        }
        else
        {
            TaskCtrl.Open();
            TaskCtrl.OnAchieveBtnClicked(null);
        }
        
    }

    private void OpenMainTaskUi()
    {
        // Each case opens a screen and starts the mission's guide with a step argument; the
        // deferred delegates capture this, so they read CurrentTaskEntity when they run one frame
        // later, not when they were scheduled.
        BaseMissionGuide.MissionType missionType = MissionInfo.GetMissionType(CurrentTaskEntity.MissionId);
        switch (missionType)
        {
            case BaseMissionGuide.MissionType.FinishNBuilding:
                this.OpenFinishNBuildingUi();
                break;
            case BaseMissionGuide.MissionType.Train:
                this.OpenTrainSoldierUi();
                break;
            case BaseMissionGuide.MissionType.FinishNFuben:
                MainInfo.OnFightBtnClicked(null);
                break;
            case BaseMissionGuide.MissionType.Research:
                this.OpenResearUi();
                break;
            case BaseMissionGuide.MissionType.UpgradeBuilding:
                this.OpenUpgradeUi();
                break;
            default:
                // Types without a dedicated screen only start the guide, with -1 as the step
                // argument, one frame later.
                TimeManager.RunAfterFrame(1, delegate(object o)
                {
                    BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, -1);
                }, null);
                break;
        }
    }

    private void OpenUpgradeUi()
    {
        string buildingType = MissionInfo.GetBuildingType(CurrentTaskEntity.MissionId);
        // If the city has no building of the mission's type, nothing opens and no guide starts.
        BuildingBase buildingBase = CityBuildingCtrl.Instance.GetTopLevelBuildingByType(buildingType);
        if (buildingBase == null)
        {
            return;
        }

        CityBuildingCtrl.SetSelectedBuidlingLogic(buildingBase);
        // A building that is already upgrading skips the info panel and starts the guide with 4;
        // otherwise the info panel opens and the guide starts with 3.
        if (buildingBase.State == BuildingState.Upgrading)
        {
            TimeManager.RunAfterFrame(1, delegate(object o)
            {
                BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, 4);
            }, null);
        }
        else
        {
            BuildingInfoCtrl.Show();
            TimeManager.RunAfterFrame(1, delegate(object o)
            {
                BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, 3);
            }, null);
        }
    }

    private void OpenResearUi()
    {
        string armytype = MissionInfo.GetSoldierType(CurrentTaskEntity.MissionId);
        ArmyResearchCtrl.Show();
        ArmyResearchItem currentProcessItem = ArmyResearchCtrl.Instance.CurrentProcessingItem;
        // The research screen opens either way; the guide gets 5 when the research in progress is
        // the mission's soldier type, and 4 otherwise.
        if (currentProcessItem != null && currentProcessItem.ArmyId == armytype)
        {
            TimeManager.RunAfterFrame(1, delegate(object o)
            {
                BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, 5);
            }, null);
        }
        else
        {
            TimeManager.RunAfterFrame(1, delegate(object o)
            {
                BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, 4);
            }, null);
        }
    }

    private void OpenTrainSoldierUi()
    {
        string soldierType = MissionInfo.GetSoldierType(CurrentTaskEntity.MissionId);
        string buildType = SoldierBuildInfo.GetBuildType(soldierType);
        // Only the first matching building is selected; with none, the method returns before
        // opening the training screen or starting a guide.
        List<BuildingBase> functionalBuildingByType = CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildType);
        if (functionalBuildingByType.Count == 0)
        {
            return;
        }
        CityBuildingCtrl.SetSelectedBuidlingLogic(functionalBuildingByType[0]);
        TrainArmyCtrl.Open();
        TimeManager.RunAfterFrame(1, delegate(object o)
        {
            BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, 3);
        }, null);
    }

    private void OpenFinishNBuildingUi()
    {
        string buildingType = MissionInfo.GetBuildingType(CurrentTaskEntity.MissionId);
        int shopType = BuildShopInfo.GetGoodTypeKey(BuildGoodInfo.GetBuildGoodId(buildingType));
        // Keys 1, 2 and 3 call BuildingShop.Open, the army shop and the defence shop; any other
        // key opens no shop, but the guide below still starts, and it starts at once rather than
        // one frame later.
        switch (shopType)
        {
            case 1:
                BuildingShop.Open();
                break;
            case 2:
                BuildingShop.OpenArmyBuildingShop();
                break;
            case 3:
                BuildingShop.OpenDefendBuildingShop();
                break;
        }
        BaseMissionGuide.StartGuide(CurrentTaskEntity.MissionId, 3);
    }

    /// <summary>  点击竞技场挑战按钮处理 </summary>
    private void OnArenaClick(object args)
    {
        Arena.ArenaRankingGoToArenaCallBack(null);
    }
    /// <summary>  点击武器系统按钮处理 </summary>
    private void OnWeaponClick(object args)
    {
        WeaponSystem.Open();
        // The sheet follows GetWeaponAccesory's priority: an unused blueprint sends the player to
        // the Research sheet, and anything else to the Arm sheet.
        WeaponSystem.ShowSheet(WeaponSystem.GetWeaponData().HaveNonUsedPicture() ? UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/Research") : UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/Arm"));
    }

    /// <summary>  点击研究成果按钮处理 </summary>
    private void OnResearchClick(object args)
    {
        MainInfo.Close();
        ArmyResearchCtrl.Show();
        // Uses ShowingItem as set by the last OnResearchUpdated.
        ArmyResearchCtrl.Instance.FocusOnItem(ShowingItem.ArmyId);
    }
    #endregion

    /// <summary>
    /// Offers research only once all main missions are finished and nothing is being researched. It
    /// then returns the first enumerated item that is Locked or UnLocked, or null when none
    /// qualifies or a controller is missing.
    /// </summary>
    private ArmyResearchItem GetResearchAccesory()
    {
        if (MissionCtrl.Instance == null)
        {
            return null;
        }
        if (!MissionCtrl.Instance.AreMissionsAllFinished())
        {
            return null;
        }
        if (ArmyResearchCtrl.Instance == null)
        {
            return null;
        }
        if (ArmyResearchCtrl.Instance.CurrentProcessingItem != null)
        {
            return null;
        }
        foreach (ArmyResearchItem item in ArmyResearchCtrl.Instance.ArmyResearchItems.Values)
        {
            if (item.State == SoldierState.UnLocked || item.State == SoldierState.Locked)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// True only when a top-level "b1001" building exists at Level 3 or more and the stored arena
    /// count is positive; a level 3 building with a count of 0 still hides the entry.
    /// </summary>
    private bool GetArenaAccesory()
    {
        if (CityBuildingCtrl.Instance == null)
        {
            return false;
        }
        if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001") == null)
        {
            return false;
        }
        if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001").Level < 3)
        {
            return false;
        }

        return arenaRemainCount > 0;
    }

    /// <summary>
    /// Unused blueprints win over unequipped weapons; an empty result tells OnWeaponUpdated to hide
    /// the entry.
    /// </summary>
    private string GetWeaponAccesory()
    {
        if (WeaponSystem.GetWeaponData().HaveNonUsedPicture())
        {
            return "[u]有武器图纸可研发[/u]";
        }
        if (WeaponSystem.GetWeaponData().GetLibWeaponCount() > 0)
        {
            return "[u]有武器未装备[/u]";
        }
        return string.Empty;
    }
    public void OnMissionUpdated()
    {
        // While main missions remain, the label shows the current task: Tips "X", progress 2 and
        // target 5 give "X 2/5". A Finished task instead shows its Tips underlined with the
        // completed marker and no count.
        if (MissionCtrl.Instance != null && !MissionCtrl.Instance.AreMissionsAllFinished())
        {
            this.CurrentFinishAchievement = string.Empty;
            CurrentTaskEntity = MissionCtrl.Instance.GetCurrentTask();
            // A null task, or one with no Name, falls back to achievement mode, as do a missing
            // MissionCtrl and all missions being finished.
            if (CurrentTaskEntity == null || string.IsNullOrEmpty(CurrentTaskEntity.Name))
            {
                this.InitAchievement();
                return;
            }
            string labelStr = string.Format("{0} {1}/{2}", this.CurrentTaskEntity.Tips, this.CurrentTaskEntity.CurrentProgress, this.CurrentTaskEntity.TargetAmount);
            if (this.CurrentTaskEntity.State == TaskEntity.MissionState.Finished)
            {
                labelStr = string.Format("[u]{0}[/u] {1}", this.CurrentTaskEntity.Tips, "已完成");
            }
            this.MissionLabel.text = labelStr;
        }
        else
        {
            this.InitAchievement();
        }
    }

    /// <summary>
    /// Clears CurrentTaskEntity so that a later click takes the achievement branch of
    /// OnMissionClick.
    /// </summary>
    private void InitAchievement()
    {
        CurrentTaskEntity = null;
        this.CurrentFinishAchievement = TaskCtrl.GetFinishedAchievement();
        string labelStr = string.IsNullOrEmpty(this.CurrentFinishAchievement) ? "[u]您有未完成的任务[/u]" : "[u]点此领取任务奖励[/u]";
        this.MissionLabel.text = labelStr;
    }

    public void OnResearchUpdated()
    {
        if (instance == null)
        {
            return;
        }
        // A null result hides the entry only if it was showing, so repeated empty refreshes do no
        // layout work.
        ShowingItem = GetResearchAccesory();
        if (ShowingItem == null)
        {
            if (IsResearchShowing)
            {
                HideResearch();
            }
            return;
        }
        // The name comes from the level-1 id of the item's army type; Locked items read as
        // unlockable, and the rest as researchable.
        string armyName = ArmyNatureInfo.GetName(UtilString.GetIdFromTypeLevel(ShowingItem.ArmyId, 1));
        string labelStr = string.Format("[00F6FF][u]{0}[/u][-] {1}", armyName, ShowingItem.State == SoldierState.Locked ? "可解锁" : "可研究");
        this.ResearchLabel.text = labelStr;
        ShowResearch();
    }

    /// <summary>
    /// After the flag is cleared, ShowArena (which also re-lays the weapon entry) or ShowWeapon
    /// moves the remaining entries up one slot.
    /// </summary>
    private void HideResearch()
    {
        ResearchTransform.gameObject.SetActive(false);
        IsResearchShowing = false;
        if (IsArenaShowing)
        {
            ShowArena();
        }
        else if (IsWeaponShowing)
        {
            ShowWeapon();
        }
    }
    /// <summary>
    /// The flag is set first so that ShowArena and ShowWeapon count the research slot and tween
    /// down. Research itself is activated after 0.5 seconds, the tween duration, and only if
    /// IsResearchShowing is still true then; with neither arena nor weapon visible, it appears at
    /// once.
    /// </summary>
    private void ShowResearch()
    {
        IsResearchShowing = true;
        if (IsArenaShowing)
        {
            ShowArena();
            TimeManager.RunAfterTime(0.5f, delegate(object o)
            {
                if (ResearchTransform)
                {
                    ResearchTransform.gameObject.SetActive(IsResearchShowing);
                }
            }, null);
        }
        else if (IsWeaponShowing)
        {
            ShowWeapon();
            TimeManager.RunAfterTime(0.5f, delegate(object o)
            {
                if (ResearchTransform)
                {
                    ResearchTransform.gameObject.SetActive(IsResearchShowing);
                }
            }, null);
        }
        else
        {
            ResearchTransform.gameObject.SetActive(true);
        }

    }

    public void OnArenaUpdated()
    {
        if (instance == null)
        {
            return;
        }
        if (GetArenaAccesory())
        {
            // For example, a count of 2 shows "(2)" in the label's coloured, underlined part.
            this.ArenaLabel.text = string.Format("可挑战竞技场 [00F6FF][u]({0})[/u][-]", arenaRemainCount);
            ShowArena();
        }
        else
        {
            HideArena();
        }
    }
    /// <summary>
    /// The weapon entry moves up 55 from its current position only when both arena and weapon were
    /// visible; IsArenaShowing is checked before it is cleared.
    /// </summary>
    private void HideArena()
    {
        ArenaTransform.gameObject.SetActive(false);
        if (IsArenaShowing && IsWeaponShowing)
        {
            TweenPosition.Begin(WeaponTransform.gameObject, 0.5f, new Vector3(0f, WeaponTransform.localPosition.y + 55f, 0f));
        }
        IsArenaShowing = false;

    }
    /// <summary>
    /// posDelta is 1, or 2 when research is showing, so with research visible the arena tweens to y
    /// = -110; the weapon entry is then re-laid so it stays below the arena.
    /// </summary>
    private void ShowArena()
    {
        int posDelta = 1;
        if (this.IsResearchShowing)
        {
            posDelta++;
        }
        ArenaTransform.gameObject.SetActive(true);

        TweenPosition.Begin(ArenaTransform.gameObject, 0.5f, new Vector3(0f, posDelta * -55f, 0f));
        IsArenaShowing = true;
        if (IsWeaponShowing)
        {
            ShowWeapon();
        }
    }

    public void OnWeaponUpdated()
    {
        if (instance == null)
        {
            return;
        }
        string info = GetWeaponAccesory();
        if (string.IsNullOrEmpty(info))
        {
            if (IsWeaponShowing)
            {
                HideWeapon();
            }
            return;
        }
        WeaponLabel.text = info;
        ShowWeapon();
    }
    /// <summary>
    /// posDelta starts at 1 and adds one for each visible entry above, so with research and arena
    /// both visible it is 3, and the weapon entry tweens to y = -165 over 0.5 seconds.
    /// </summary>
    private void ShowWeapon()
    {
        int posDelta = 1;
        if (this.IsResearchShowing)
        {
            posDelta++;
        }
        if (this.IsArenaShowing)
        {
            posDelta++;
        }
        WeaponTransform.gameObject.SetActive(true);
        TweenPosition.Begin(WeaponTransform.gameObject, 0.5f, new Vector3(0f, posDelta * -55f, 0f));
        IsWeaponShowing = true;
    }

    /// <summary>
    /// Hiding the weapon entry moves nothing else, since no entry is laid out below it.
    /// </summary>
    private void HideWeapon()
    {
        IsWeaponShowing = false;
        WeaponTransform.gameObject.SetActive(false);
    }

    #region static func
    public static void UpdateWeapon()
    {
        if (Instance == null)
        {
            return;
        }
        Instance.OnWeaponUpdated();
    }

    /// <summary>
    /// Expects a List&lt;object&gt; whose first element converts to int; any other type throws
    /// InvalidCastException, and an empty list throws ArgumentOutOfRangeException.
    /// </summary>
    public static void UpdateArenaCount(object rpcdata)
    {
        List<object> listPara = (List<object>)rpcdata;
        UpdateArenaCount(Convert.ToInt32(listPara[0]));
    }

    /// <summary>
    /// Stores the count even when no instance exists, so the next Start picks it up.
    /// </summary>
    public static void UpdateArenaCount(int count)
    {
        arenaRemainCount = count;
        if (Instance != null)
        {
            Instance.OnArenaUpdated();
        }
    }
    #endregion

    /// <summary>
    /// Clears the static reference so that the static Update* calls do nothing after the object is
    /// destroyed.
    /// </summary>
    private void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Does nothing while no instance exists.
    /// </summary>
    public static void UpdateMission()
    {
        if (Instance != null)
        {
            Instance.OnMissionUpdated();
        }
    }
}
