/*
 * Guides a mission that needs a number of functional buildings of one type. Init reads the type
 * and amount from challenge or mission data. Execute then finishes the guide if the count is met,
 * leads the player to finish an upgrading building of that type, or else hands off to a child
 * CreateBuildingGuide. Selection, upgrade and UI-click callbacks re-enter Execute or move the
 * guide to the next button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 建筑数量已达标则完成；
/// 否则找到正在升级的建筑并引导完成升级，没有则引导建造建筑
/// </summary>
public class FinishNBuildingGuide : BaseMissionGuide
{
    private string buildingType = string.Empty;
    private int amount;
    private State state;
    private BuildingBase missionBuilding;

    public FinishNBuildingGuide(string missionId, BaseMissionGuide parent, bool isDaily, int step)
        : base(missionId, parent, isDaily, step)
    {

    }

    protected override void Init()
    {
        base.Init();

        buildingType = IsDaily ? ChallengeTaskInfo.GetBuildingType(MissionId) : MissionInfo.GetBuildingType(MissionId);
        amount = IsDaily ? ChallengeTaskInfo.GetBuildAmount(MissionId) : MissionInfo.GetBuildAmount(MissionId);
        Execute();
    }

    public override void Execute()
    {
        if (CityBuildingCtrl.Instance.GetFunctionalBuildingByType(buildingType).Count >= amount)
        {
            Finish();
            return;
        }
        state = CityBuildingCtrl.Instance.GetUpgradingBuildingsByType(buildingType).Count >= 1 ? State.Upgrade : State.Build;
        if (state == State.Upgrade)
        {
            ExecuteUpgrade();
        }
        else
        {
            ExecuteCreate();
        }
    }

    private void ExecuteUpgrade()
    {
        UtilLog.LogNormal("ExecuteUpgrade");

        // If the selected building is one of the upgrading ones, the guide goes straight to the
        // finish-immediately button. Otherwise it points at the first upgrading building so the
        // player selects it.
        List<BuildingBase> buildings = CityBuildingCtrl.Instance.GetUpgradingBuildingsByType(buildingType);
        foreach (var building in buildings)
        {
            if (building != CityBuildingCtrl.Instance.SelectedBuilding)
            {
                continue;
            }
            else
            {
                missionBuilding = building;
                GuideUtil.PutGuideOnUi(BuildingMenu.FinishImmediatelyButton);
                WaitingTransformToBeClicked = BuildingMenu.FinishImmediatelyButton;
                return;
            }
        }
        // The list is non-empty here, because Execute takes this path only when at least one
        // building is upgrading.
        missionBuilding = buildings[0];
        GuideUtil.PutGuideOnBuilding(missionBuilding.Hud3D.position, false);
        WaitingTransformToBeClicked = missionBuilding.transform;
    }

    private void ExecuteCreate()
    {
        UtilLog.LogNormal("ExecuteCreate");
        BaseMissionGuide guide = new CreateBuildingGuide(MissionId, this, IsDaily, StartStep);
        guide.Start();
    }

    public override void OnBuildingSelected(Transform transform)
    {
        // Selecting another building stops the guide. Selecting the target re-runs Execute, which
        // now finds it selected and moves to the finish-immediately button.
        if (missionBuilding.transform != transform)
        {
            Stop();
            return;
        }
        Execute();
    }

    public override void OnBuildingDoneUpgrade(Transform transform)
    {
        // After the upgrade, Execute recounts, so the guide may finish or pick the next building.
        if (missionBuilding.transform == transform)
        {
            Execute();
        }
    }

    public override void OnUiButtonClicked(Transform transform)
    {
        if (!IsUiClickValid(transform))
        {
            return;
        }
        if (WaitingTransformToBeClicked == BuildingMenu.FinishImmediatelyButton)
        {
            // After the finish-immediately click, the next target is the confirm button under the
            // alert dialog path.
            FindWaitingTransformToBeClicked("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure");
        }
    }

    /// <summary>
    /// The parameter is an object so the method can be rescheduled through TimeManager. A forced
    /// guide retries after 10 frames until the button exists; any other guide stops.
    /// </summary>
    private void FindWaitingTransformToBeClicked(System.Object param)
    {
        WaitingTransformToBeClicked = null;
        string path = param.ToString();
        WaitingTransformToBeClicked = UIManager.GetUITransformForAnyRoot(path);
        if (!WaitingTransformToBeClicked)
        {
            if (BaseMissionGuide.IsForceGuide())
            {
                TimeManager.RunAfterFrame(10, FindWaitingTransformToBeClicked, param);
            }
            else
            {
                Stop();
            }
            return;
        }

        GuideUtil.PutGuideOnUi(WaitingTransformToBeClicked);
    }

    private enum State : byte
    {
        Invalid = 0,

        Build,
        Upgrade,
    }
}
