/*
 * Lets a drag pan the space view while this component is enabled, registering both drag handlers
 * under key 5500 on enable and removing them on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SpaceGesture : MonoBehaviour {

    void OnEnable()
    {
        FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 5500, OnGestureDrag);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 5500, OnGestureDragEnd);
    }

    void OnDisable()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 5500);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 5500);
    }

    bool OnGestureDrag(System.Object param)
    {
        // While the help panel is open, the drag is declined with false and the view stays put.
        if (SpaceHelp.HaveOpen())
            return false;

        SpaceStarInfo.Close();
        List<System.Object> list = (List<System.Object>)param;
        // The drag delta is item 2 of the gesture list. The false flag marks a drag still in
        // progress; the end handler passes true.
        Vector2 delta = (Vector2)(list[2]);
        SpacePanel.OnMoveView(delta, false);
        return true;
    }

    bool OnGestureDragEnd(System.Object param)
    {
        if (SpaceHelp.HaveOpen())
            return false;

        SpaceStarInfo.Close();
        List<System.Object> list = (List<System.Object>)param;
        Vector2 delta = (Vector2)(list[2]);
        SpacePanel.OnMoveView(delta, true);
        return true;
    }
}
