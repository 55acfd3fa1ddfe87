/*
 * Handles a building drag-move callback by casting a ray from the main camera through the pointer
 * and logging where it hits BuildArea.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingGesture : MonoBehaviour {
    float moveSpeed = 1.0f;

    public BuildingBase Building {
        get;set;
    }

    public bool OnDragMove(object param) {
        UtilLog.LogWarning("OnDragMove" + Building.gameObject.name);
        // The parameter must be a list holding the screen position at index 1.
        List<object> paraList = (List<object>)param;
        Vector2 curPosition = (Vector2)paraList[1];
        Ray ray1 = Camera.main.ScreenPointToRay(curPosition);
        RaycastHit[] hits;
        hits = Physics.RaycastAll(ray1);
        foreach (RaycastHit hit in hits) {
            if (hit.transform.gameObject.name == "BuildArea") {
                UtilLog.LogWarning(hit.point);
            }
        }
        return true;
    }
}
