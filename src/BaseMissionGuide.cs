/*
 * Drives mission walkthroughs. The static StartGuide and StartDailyGuide read a mission's type,
 * hide the main controls and the newbie frame, and start the matching guide subclass. A running
 * guide registers itself as the static Instance in Init and reacts to UI clicks through
 * OnUiButtonClicked. On Finish it stops itself and then restarts its Parent, so a nested guide
 * hands control back to the outer one. ShouldClickResponse and ShouldDragResponse block input
 * while ForceGuide is on and the top "b1001" building is at level 1 or below, letting through only
 * the awaited click and a few dialog buttons.
 */
using System;
using UnityEngine;
using NewbieGuide;

public class BaseMissionGuide
{
    #region static part

    /// <summary>
    /// When false, ShouldClickResponse and ShouldDragResponse let every input through and
    /// IsForceGuide returns false.
    /// </summary>
    public static bool ForceGuide = false;
    /// <summary>
    /// Highlight on the main-scene Mission button; ShowNewbieGuideFrame creates it once and
    /// afterwards only toggles it active.
    /// </summary>
    private static Transform newbieFrame = null;
    /// <summary>
    /// MainTask sets this to its guide button; while no guide runs, ShouldClickResponse accepts
    /// this button as well as Btn7.
    /// </summary>
    public static Transform GuideMeBtn = null;

    #endregion

    #region static function part

    /// <summary>
    /// Set by Init and nulled by Stop; ShouldClickResponse and ShowNewbieGuideFrame read null as
    /// "no guide running".
    /// </summary>
    public static BaseMissionGuide Instance { get; protected set; }

    public enum MissionType : byte
    {
        Invalid,
        FinishNBuilding,   //建筑物过程相关，有建筑物出现
        UpgradeBuilding,//目标建筑升级
        OpenUi,         //目标界面弹出
        FinishNFuben,    //战场通关
        CollectGas,
        Train,
        ChangeName,
        CollectMineral,
        Clear,
        JoinLeague,
        PvpNTimes,
        ParticipateArenaN,
        RobResources,
        TrainSoldier,
        TrainTruck,
        TrainAirforce,
        Research,
    };

    /// <summary>
    /// The type comes from MissionInfo and guides get isDaily false. Types with no case here, such
    /// as Invalid, Clear or PvpNTimes, start nothing, but the main controls and the newbie frame
    /// are still hidden.
    /// </summary>
    public static void StartGuide(string missionId, int startStep = -1)
    {
        MissionType type = MissionInfo.GetMissionType(missionId);
        MainInfo.HideMainCtrl();
        HideNewbieGuideFrame();

        switch (type)
        {
            case MissionType.FinishNBuilding:
                new FinishNBuildingGuide(missionId, null, false, startStep).Start();
                break;
            case MissionType.UpgradeBuilding:
                new UpgradeBuildingGuide(missionId, null, false, startStep).Start();
                break;
            case MissionType.OpenUi:
            case MissionType.ChangeName:
            case MissionType.JoinLeague:
                new BuildUiGuide(missionId, null, false, startStep).Start();
                break;
            case MissionType.FinishNFuben:
                new FightFubenGuide(missionId, null, false, startStep).Start();
                break;
            case MissionType.CollectGas:
            case MissionType.CollectMineral:
                new CollectGuide(missionId, null, false, startStep).Start();
                break;
            case MissionType.Train:
                new TrainNSoldierGuide(missionId, null, false, startStep).Start();
                break;
            case MissionType.Research:
                new ResearchMissionGuide(missionId, null, false, startStep).Start();
                break;
        }
    }

    /// <summary>
    /// The type comes from ChallengeTaskInfo and guides get isDaily true. More types fall back to
    /// BuildUiGuide here. Research has no case, so a daily research mission only hides the main
    /// controls and the frame.
    /// </summary>
    public static void StartDailyGuide(string missionId, int startStep = -1)
    {
        MissionType type = ChallengeTaskInfo.GetMissionType(missionId);
        MainInfo.HideMainCtrl();
        HideNewbieGuideFrame();
        switch (type)
        {
            case MissionType.FinishNBuilding:
                new FinishNBuildingGuide(missionId, null, true, startStep).Start();
                break;
            case MissionType.UpgradeBuilding:
                new UpgradeBuildingGuide(missionId, null, true, startStep).Start();
                break;
            case MissionType.OpenUi:
            case MissionType.ChangeName:
            case MissionType.JoinLeague:
            case MissionType.PvpNTimes:
            case MissionType.ParticipateArenaN:
            case MissionType.RobResources:
            case MissionType.TrainSoldier:
            case MissionType.TrainTruck:
            case MissionType.TrainAirforce:
                new BuildUiGuide(missionId, null, true, startStep).Start();
                break;
            case MissionType.FinishNFuben:
                new FightFubenGuide(missionId, null, true, startStep).Start();
                break;
            case MissionType.CollectGas:
            case MissionType.CollectMineral:
                new CollectGuide(missionId, null, true, startStep).Start();
                break;
            case MissionType.Train:
                new TrainNSoldierGuide(missionId, null, true, startStep).Start();
                break;
        }
    }

    #endregion

    #region instance part

    protected string MissionId = string.Empty;
    protected MissionType Type;
    /// <summary>
    /// Step to resume from; both entry points pass -1 by default.
    /// </summary>
    protected int StartStep = -1;
    /// <summary>
    /// Outer guide restarted by Finish. It is null for guides made by the static entry points, and
    /// that null is what makes Stop clear the building selection.
    /// </summary>
    protected BaseMissionGuide Parent;
    protected bool IsDaily;
    /// <summary>
    /// The one transform whose click advances this guide; while it is null, IsUiClickValid and
    /// ShouldClickResponse reject guide clicks.
    /// </summary>
    public Transform WaitingTransformToBeClicked = null;

    public BaseMissionGuide(string missionId, BaseMissionGuide parent, bool isDaily, int startStep)
    {
        MissionId = missionId;
        Parent = parent;
        IsDaily = isDaily;
        // Picks the same type source the entry point used, so a subclass sees the type that
        // selected it.
        Type = isDaily ? ChallengeTaskInfo.GetMissionType(missionId) : MissionInfo.GetMissionType(missionId);
        StartStep = startStep;
    }

    /// <summary>
    /// Overrides should call this base, since it makes the guide the active Instance.
    /// </summary>
    protected virtual void Init()
    {
        Instance = this;
    }

    public virtual void Start()
    {
        // Hides the newbie frame before Init so it does not sit alongside the guide's own
        // highlight.
        BaseMissionGuide.HideNewbieGuideFrame();
        Init();
    }

    public virtual void Execute()
    {
    }

    public virtual void Finish()
    {
        // Stop must run before Parent.Start. Stop nulls Instance, so in the other order the parent
        // would register itself and then be cleared.
        Stop();

        //执行上一层当前步
        if (Parent != null)
        {
            Parent.Start();
        }
    }

    /// <summary>
    /// Ends the guide without resuming a parent; both Finish and a stray click in IsUiClickValid
    /// lead here.
    /// </summary>
    public virtual void Stop()
    {
        UtilLog.LogWarning("Guide Stop");

        Instance = null;
        GuideUtil.Clear();

        // The frame returns only in the early stage. ShowNewbieGuideFrame also needs Instance to
        // be null, which the line above guarantees.
        if (IsHomeLevelLessThanTwo())
        {
            ShowNewbieGuideFrame();
        }

        // Only the outermost guide drops the building selection, so a finishing nested guide
        // leaves a selection its parent may still use.
        if (Parent == null)
        {
            if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null)
            {
                BuildingMenu.Hide();
                CityBuildingCtrl.Instance.SelectedBuilding.Deselect();
                CityBuildingCtrl.Instance.SelectedBuilding = null;
            }
        }
    }

    /// <summary>
    /// Subclasses put their step logic in Execute; a click reaches it only after IsUiClickValid
    /// accepts it.
    /// </summary>
    public virtual void OnUiButtonClicked(Transform transform)
    {
        if (!IsUiClickValid(transform))
        {
            return;
        }


        Execute();
    }

    /// <summary>
    /// Order matters. Clicks on the quit-dialog buttons and the extra-tip confirms are ignored
    /// without stopping the guide. With nothing awaited, every click is ignored, and an unawaited
    /// confirm-button click is dropped. Any other click off the awaited transform stops the whole
    /// guide; for example, while a building button is awaited, tapping any other button ends the
    /// guide.
    /// </summary>
    protected bool IsUiClickValid(Transform transform)
    {

        if (Main.IsQuitDialogOpening && transform != null && AlertDialog.CancelButton && transform == AlertDialog.CancelButton)
        {
            return false;
        }
        
        if (Main.IsQuitDialogOpening && transform != null && AlertDialog.ConfirmButton && transform == AlertDialog.ConfirmButton)
        {
            return false;
        }

        if (ExtraTip.VipConfirm != null && transform == ExtraTip.VipConfirm)
        {
            return false;
        }

        if (ExtraTip.RankConfirm != null && transform == ExtraTip.RankConfirm)
        {
            return false;
        }

        if (ExtraTip.HomeConfirm != null && transform == ExtraTip.HomeConfirm)
        {
            return false;
        }
        if (WaitingTransformToBeClicked==null)
        {
            return false;
        }

        // If this passes and transform is the confirm button, that button must also be the awaited
        // one, so the check below accepts it.
        if (transform == AlertDialog.ConfirmButton && WaitingTransformToBeClicked != AlertDialog.ConfirmButton)
        {
                return false;
        }
            
        if (transform != WaitingTransformToBeClicked && transform != AlertDialog.ConfirmButton)
        {
            Stop();
            return false;
        }

        return true;
    }

    public virtual void OnBuildingSelected(Transform transform)
    {
    }

    public virtual void OnNewBuildingCreated(string buildType)
    {
    }

    public virtual void OnBuildingBeginUpgrade(Transform transform)
    {
    }

    public virtual void OnBuildingDoneUpgrade(Transform transform)
    {
    }

    public virtual void OnNewSoldierAddToQueue(SoldierInfo item)
    {
    }

    public virtual void OnNewSoldierTrained()
    {
    }

    public virtual void OnNewSoldierDeleteFromQueue(SoldierInfo item)
    {
    }

    public virtual void OnBeginResearch(ArmyResearchItem item)
    {
    }

    public virtual void OnLessPopulation(string item)
    {
    }

    //强制引导过程中点击有效性判断
    public static bool ShouldClickResponse(Transform trans)
    {
        // Everything passes outside the early stage or during a fight, and the notice close button
        // is accepted whenever it is reached.
        if (!ForceGuide)
        {
            return true;
        }

        if (Main.IsQuitDialogOpening && trans != null && AlertDialog.CancelButton && trans == AlertDialog.CancelButton)
        {
            return true;
        }
        if (!IsHomeLevelLessThanTwo())
        {
            return true;
        }

        if (FightCtrl.instance != null)
        {
            return true;
        }


        if (trans != null && trans == UIManager.GetUITransformForAnyRoot("/NoticeUIRoot/Camera/Stretch/StretchPanel/NoticePanel/CloseBtn"))
        {
            return true;
        }
        
        // With no guide running, the confirm button is accepted, and otherwise only Btn7 and
        // GuideMeBtn. If GuideMeBtn is unset and Btn7 is inactive, every click passes.
        if (Instance == null)
        {
            if (AlertDialog.ConfirmButton&&trans != null && trans == AlertDialog.ConfirmButton)
            {
                return true;
            }

            if (GuideMeBtn == null)
            {
                if (!UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7").gameObject.activeInHierarchy)
                {
                    return true;
                }
                if (trans != UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7"))
                {
                    return false;
                }
            }
            else if (trans != UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Horizontal/Btn7") && trans != GuideMeBtn)
            {
                return false;
            }

            return true;
        }

        // The confirm button passes while any transform is awaited; IsUiClickValid then decides
        // whether that click counts.
        if (Instance.WaitingTransformToBeClicked != null && trans != null && trans == AlertDialog.ConfirmButton)
        {
            return true;
        }

        if (Instance.WaitingTransformToBeClicked == null)
        {
            return false;
        }

        //原则:其他都必须屏蔽,除非是显式设置的点击响应
        if (trans == Instance.WaitingTransformToBeClicked)
        {
            return true;
        }

        return false;
    }

    //强制引导过程中触摸有效判断
    public static bool ShouldDragResponse()
    {
        // Drags pass only outside forced guidance: ForceGuide off, the top "b1001" above level 1,
        // or a fight running.
        if (!ForceGuide)
        {
            return true;
        }

        if (!IsHomeLevelLessThanTwo())
        {
            return true;
        }

        if (FightCtrl.instance != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A missing controller or building counts as false, which switches the guidance gates off. For
    /// example, level 1 gives true and level 2 gives false.
    /// </summary>
    public static bool IsHomeLevelLessThanTwo()
    {
        if (CityBuildingCtrl.Instance == null)
        {
            return false;
        }
        if(CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001") == null)
        {
            return false;
        }
        if (CityBuildingCtrl.Instance.GetTopLevelBuildingByType("b1001").Level > 1)
        {
            return false;
        }
        return true;
    }

    public static bool IsForceGuide()
    {
        if (!ForceGuide)
        {
            return false;
        }
        if (!IsHomeLevelLessThanTwo())
        {
            return false;
        }

        return true;
    }

    public static void ShowNewbieGuideFrame()
    {
        // Each guard returns early: another newbie guide is running, the early stage is over, a
        // mission guide is active, or MainTask's frame is showing.
        if (NewbieGuide.NewbieGuideCtrl.IsRunningGuide())
        {
            return;
        }
        if (!IsHomeLevelLessThanTwo())
        {
            return;
        }
        if (Instance != null)
        {
            return;
        }

        if (MainTask.guideFrame != null && MainTask.guideFrame.gameObject.activeInHierarchy)
        {
            return;
        }
        Transform uiTransform = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainSceneAccesories/Mission");
        if (uiTransform == null)
        {
            return;
        }

        // Created at most once, and only while the Mission button is visible; if the button is
        // hidden, the frame stays absent until a later call.
        if (newbieFrame == null && uiTransform.gameObject.activeInHierarchy)
        {
            newbieFrame = GuideUtil.PutGuideOnUiSelfManage(uiTransform);
        }

        if (newbieFrame != null)
        {
            newbieFrame.gameObject.SetActive(true);
        }
        if (TaskCtrl.guideFrame != null)
        {
            TaskCtrl.guideFrame.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Leaves newbieFrame set, so ShowNewbieGuideFrame reuses the same object.
    /// </summary>
    public static void HideNewbieGuideFrame()
    {
        if (newbieFrame != null)
        {
            newbieFrame.gameObject.SetActive(false);
        }
        if (TaskCtrl.guideFrame != null)
        {
            TaskCtrl.guideFrame.gameObject.SetActive(false);
        }
    }

    public virtual void OnDoneResearch(ArmyResearchItem armyResearchItem)
    {
    }

    #endregion
}
