/*
 * Turns touch gestures during a fight into commands. While enabled, it registers tap, long-press,
 * finger-up and drag handlers with FingerManager under the key 3000. A tap on a building or
 * soldier orders the selected soldiers to attack it, and a tap elsewhere moves them. With no
 * living soldier selected, a tap deploys the soldier type chosen in the fight UI. A long press
 * starts a coroutine that keeps deploying under the finger; drag moves update that finger's
 * position through longPressFingers, and finger-up ends it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NewbieGuide;

public class FightGesture : MonoBehaviour
{
    /// <summary>
    /// Maps a finger index to the latest screen position of that finger during a long press. While
    /// a key is present, AfterFingerLongPress keeps running for that finger.
    /// </summary>
    Dictionary<int, Vector2> longPressFingers = new Dictionary<int, Vector2>();


    public void OnEnable()
    {
        FingerManager.RegisterEvent (FingerManager.GestureType.Tap, 3000, OnTap);
        FingerManager.RegisterEvent (FingerManager.GestureType.LongPress, 3000, OnLongPress);
        FingerManager.RegisterEvent(FingerManager.GestureType.FingerUp, 3000, OnFingerUp);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, 3000, OnDragBegin);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 3000, OnDragMove);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 3000, OnDragEnd);
    }

    /// <summary>
    /// Unregisters with the same gesture types and key used in OnEnable.
    /// </summary>
    public void OnDisable()
    {
        FingerManager.UnregisterEvent (FingerManager.GestureType.Tap, 3000);
        FingerManager.UnregisterEvent (FingerManager.GestureType.LongPress, 3000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.FingerUp, 3000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 3000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 3000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 3000);
    }

    /// <summary>
    /// True when at least one entry is non-null with hp above zero; null or empty lists give false.
    /// </summary>
    bool HasSelectedSoldier(List<Soldier> soldierList)
    {
        if (soldierList == null || soldierList.Count <= 0) {
            return false;
        }
        foreach(Soldier s in soldierList) {
           if(s != null && s.Hp > 0) {
            return true;
           }
        }
        return false;
    }

    /// <summary>
    /// param is a list whose item 0 is the finger index and item 1 the screen position. The screen
    /// point is projected to the ground, and its x and z form the map position. Priority: a
    /// building at the tapped cell, then a tapped soldier, then a move. Only with no living
    /// selected soldier does the tap deploy.
    /// </summary>
    public bool OnTap(object param)
    {
        FightCtrl fc = FightCtrl.instance;
        if (fc == null)
            return false;

        if (UIManager.IsUITouched())
        {
            return false;
        }

        List<object> paramList = (List<object>)param;
        Vector2 pos = (Vector2)paramList[1];
        int finger = (int)paramList[0];

        Vector3 eyePos = MainCamera.Instance.GetEyesightPos (pos);
        Vector2 v2EyePos = new Vector2 (eyePos.x, eyePos.z);

        // Flooring picks the grid cell: a ground point of (12.7, 3.2) checks the building at cell
        // (12, 3).
        int x = UtilMath.FloorToInt(v2EyePos.x);
        int y = UtilMath.FloorToInt(v2EyePos.y);

        FightBuilding fightBuilding = FBManager.Instance().GetBuildingByCoor(x, y);

        Soldier ownSoldier = null;
        ownSoldier = SelectArmy.GetTappedSoldier(pos);

        List<Soldier> selectedSoldiers = SelectArmy.GetSelectedSoldiers();
        bool hasSelectedSoldiers = HasSelectedSoldier(selectedSoldiers);
        int noTargetCount = 0;
        // noTargetCount counts living selected soldiers that fail TargetLimitCheckOut. It only
        // chooses a tip: a failing soldier still gets the order unless it already targets this
        // building. The count is compared with the whole list, so with 4 selected, 4 failures show
        // the full tip and 1 to 3 show the partial one.
        if (fightBuilding != null && hasSelectedSoldiers)
        {
            BuildingUtil.PlaySelectEffect(fightBuilding.transform);
            noTargetCount = 0;
            foreach (Soldier soldier in selectedSoldiers)
            {
                if (soldier == null || soldier.Hp <= 0) {
                    continue;
                }
                if(!soldier.TargetLimitCheckOut(fightBuilding)) {
                    noTargetCount++;
                }                
                // Soldiers already aimed at this target keep their current order.
                if ((UnityEngine.Object) soldier.target == fightBuilding)
                    continue;
                
                soldier.GiveAttackBuildOrder(fightBuilding, true);
            }
            if(noTargetCount >= selectedSoldiers.Count && noTargetCount > 0){
                ShowFightTips("所选单位不可以攻击目标");
            }
            if(noTargetCount > 0 && noTargetCount < selectedSoldiers.Count) {
                ShowFightTips("部分所选单位不可以攻击目标");
            }

            FightGuide.OnTargeted();
            TapEffect.ShowTapEffect(pos, Color.red);
            return true;
        }
        else if (ownSoldier != null && hasSelectedSoldiers)
        {
            // Same counting and tips as the building branch, but with a chase order toward the
            // tapped soldier.
            noTargetCount = 0;
            foreach (Soldier soldier in selectedSoldiers)
            {
                if (soldier == null || soldier.Hp <= 0) {
                    continue;
                }
                if(!soldier.TargetLimitCheckOut(ownSoldier))
                {
                    noTargetCount ++;
                }

                if ((UnityEngine.Object) soldier.target == ownSoldier)
                    continue;
                
                soldier.GiveChaseAttackSoldierOrder(ownSoldier, true);
            }
            if(noTargetCount >= selectedSoldiers.Count && noTargetCount > 0){
                ShowFightTips("所选单位不可以攻击目标");
            }
            if(noTargetCount > 0 && noTargetCount < selectedSoldiers.Count) {
                ShowFightTips("部分所选单位不可以攻击目标");
            }
            FightGuide.OnTargeted();
            TapEffect.ShowTapEffect(pos, Color.red);
            return true;
        }
        else if (hasSelectedSoldiers)
        {
            //don't have target and selected own soldier, move there
            TapEffect.ShowTapEffect(pos, Color.white);
            // Each living selected soldier has its target cleared before getting the move order.
            // moveSoldier ends as the last such soldier; hasSelectedSoldiers guarantees one
            // exists, so the order audio always gets a soldier here.
            if (Map.CanSoldierMoveThere(pos))
            {
                Soldier moveSoldier = null;
                foreach(Soldier soldier in selectedSoldiers) {
                    if (soldier == null || soldier.Hp <= 0) {
                        continue;
                    }
                    soldier.OnTargetChanged(null);
                    soldier.GiveMoveOrder(v2EyePos, true);
                    moveSoldier = soldier;
                }
                AudioManager.PlayArmyOrderAudio (moveSoldier);
                return true;
            }
            else
            {
                // The tap is still reported as handled when the spot is blocked.
                HintMsg.ShowMsg("[FF0000]士兵不能移动到该位置![-]");
                return true;
            }
        }
        // With no soldier type chosen, the tap returns true without deploying.
        string selectedSoldier = FightCommonUI.Instance().GetSelectedSoldier();

        if (string.IsNullOrEmpty(selectedSoldier))
            return true;

        fc.DeploySoldier(selectedSoldier, v2EyePos);
        return true;
    }

    void ShowFightTips(string s)
    {
        ShowFightTips(s, Color.red, 3);
    }

    void ShowFightTips(string s, Color c, float duration)
    {
        FightTips.Instance().ShowTipsOnce(s, c, duration);
    }

    /// <summary>
    /// Deploys at most once every 0.3 s of real time while the finger stays in longPressFingers.
    /// lastDeployTime starts at 0, so the first deploy happens on the first pass once the game has
    /// run 0.3 s. Each pass reads the latest finger position, so dragging spreads the deployments.
    /// With no type selected, a frame is skipped without resetting the timer.
    /// </summary>
    protected IEnumerator AfterFingerLongPress(int fingerIndex)
    {
        float lastDeployTime = 0;
        float now = 0;
        while (true)
        {
            if (FightCtrl.instance == null)
                yield break;

            if (!longPressFingers.ContainsKey(fingerIndex))
                yield break;

            now = Time.realtimeSinceStartup;
            if (now - lastDeployTime >= 0.3f)
            {
                Vector2 fingerPos = longPressFingers[fingerIndex];
                string soldierType = FightCommonUI.Instance().GetSelectedSoldier();
                if (string.IsNullOrEmpty(soldierType))
                {
                    yield return null;
                    continue;
                }

                Vector3 posV3 = MainCamera.Instance.GetEyesightPos(fingerPos);
                Vector2 posV2 = new Vector2(posV3.x, posV3.z);

                FightCtrl.instance.DeploySoldier(soldierType, posV2);
                lastDeployTime = now;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Removing the key ends the deploy coroutine on its next pass; the handler always returns
    /// false.
    /// </summary>
    public bool OnFingerUp(object param)
    {
        FightCtrl fc = FightCtrl.instance;
        if (fc == null)
            return false;

        List<object> paramList = (List<object>)param;
        Vector2 pos = (Vector2)paramList[1];
        int finger = (int)paramList[0];

        longPressFingers.Remove(finger);
        return false;
    }

    public bool OnDragBegin(object param)
    {
        FightCtrl fc = FightCtrl.instance;

        if (fc == null)
            return false;
        return false;
    }

    /// <summary>
    /// Only fingers in a long press are tracked: their new position is stored and true returned.
    /// Other drags return false.
    /// </summary>
    public bool OnDragMove(object param)
    {
        List<object> paramList = (List<object>)param;
        FightCtrl fc = FightCtrl.instance;

        if (fc == null)
            return false;
        int index = (int)paramList[0];
        Vector2 pos = (Vector2)paramList[1];
        if (longPressFingers.ContainsKey(index))
        {
            longPressFingers[index] = pos;
            return true;
        }

        return false;
    }

    public bool OnDragEnd(object param)
    {
        FightCtrl fc = FightCtrl.instance;

        if (fc == null)
            return false;
        return false;
    }

    /// <summary>
    /// Records the finger's position and starts the repeating deploy. It returns false with no
    /// fight or when the UI was touched.
    /// </summary>
    public bool OnLongPress(object param)
    {
        FightCtrl fc = FightCtrl.instance;
        if (fc == null)
            return false;

        if (UIManager.IsUITouched())
        {
            return false;
        }

        List<object> paramList = (List<object>)param;
        Vector2 pos = (Vector2)paramList[1];
        int finger = (int)paramList[0];

        longPressFingers[finger] = pos;

        StartCoroutine(AfterFingerLongPress(finger));

        return true;
    }
}
