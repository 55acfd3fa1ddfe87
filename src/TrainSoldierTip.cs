/*
 * Places a 3D indicator above every building of type "b1007", "b1012" and "b1013", then turns a
 * tap on one of those buildings into a UI guide on the matching BuildingMenu button.
 * CreateSoldierGuide builds the indicators and records them in a static list. CheckSoldierGuide,
 * given a building, destroys them all once one of them is parented to it, sets isUiGuiding and
 * hands over to GuideUtil. OnUiButtonClicked then hides the 2D guide and resets the flag. All
 * state is static, so every instance of the component and every caller share the same list and
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainSoldierTip : MonoBehaviour
{

    /// <summary>
    /// Indicator transforms currently tracked. CreateSoldierGuide is the only place that adds to
    /// this list, and Clear is the only place that empties it.
    /// </summary>
    private static List<Transform> TrainSoldierTipList = new List<Transform>();
    /// <summary>
    /// Set only by CheckSoldierGuide after it hands off to a UI guide. OnUiButtonClicked reads it
    /// so that clicks outside that hand-off leave the 2D guide alone.
    /// </summary>
    private static bool isUiGuiding = false;

    /// <summary>
    /// True while at least one indicator is tracked. Once Clear runs, with either argument, this
    /// returns false.
    /// </summary>
    public static bool GetSoldierTip()

    {

        if (TrainSoldierTipList.Count == 0)

        {

            return false;

        }
        return true;

    }

    public static void CheckSoldierGuide(BuildingBase building)
    {
        bool IsClickChange = false;
        // Only direct children count. Indicators are parented straight to the building transform,
        // so comparing tip.parent finds them without searching deeper. With an empty list the flag
        // stays false and nothing else happens.
        foreach (Transform tip in TrainSoldierTipList)
        {
            if (tip.parent == building.transform)
            {
                IsClickChange = true;
            }
        }
        if (IsClickChange)
        {
            // Every indicator is destroyed, not just the one on this building, so the 3D stage
            // ends before the UI guide is shown.
            Clear(true);
            isUiGuiding = true;
            // building.Type picks the button. A type other than the three listed still sets
            // isUiGuiding but places no guide.
            switch (building.Type)
            {
                case "b1007":
                    GuideUtil.PutGuideOnUi(BuildingMenu.TrainButton);
                    break;
                case "b1012":
                    GuideUtil.PutGuideOnUi(BuildingMenu.AirTrainButton);
                    break;
                case "b1013":
                    GuideUtil.PutGuideOnUi(BuildingMenu.WarTrainButton);
                    break;
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// With destroy true the indicator objects are destroyed; with false they stay in the scene and
    /// are only forgotten. The list is emptied after the loop, because removing entries from a List
    /// while a foreach walks it throws InvalidOperationException.
    /// </summary>
    public static void Clear(bool destroy)
    {
        if (destroy)
            foreach (Transform tip in TrainSoldierTipList)
            {
                Destroy(tip.gameObject);
            }
        TrainSoldierTipList.Clear();
    }

    public static void CreateSoldierGuide()
    {
        // Earlier indicators are cleared first, so repeated calls never leave two indicators on
        // one building.
        if (TrainSoldierTipList.Count > 0)
        {
            Clear(true);
        }
        CityBuildingCtrl.DeselectBuildings();
        // ContainsKey guards the indexer, which throws KeyNotFoundException when no building of
        // that type exists.
        if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1007"))
        {
            List<BuildingBase> l = CityBuildingCtrl.Instance.TypedBuildings["b1007"];
            foreach (BuildingBase b in l)
            {
                GameObject indicatorPrefab = AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab") as GameObject;
                GameObject indicatorGO = Instantiate(indicatorPrefab) as GameObject;
                indicatorGO.name = "TrainSoldierTip";
                // The prefab needs a direct child named "GuideIndicator"; Transform.Find returns
                // null otherwise and this line throws. That child takes the local rotation of the
                // building's CountDown transform.
                indicatorGO.transform.Find("GuideIndicator").localRotation = b.CountDown.localRotation;
                Transform indicatorTrans = indicatorGO.transform;
                // Parenting comes before setting localPosition. The parent setter keeps the world
                // position, so the (0, 5, 0) offset is written afterwards to place the indicator 5
                // units up the building's own Y axis.
                indicatorTrans.parent = b.transform;
                indicatorTrans.localPosition = new Vector3(0, 5.0f, 0);
                TrainSoldierTipList.Add(indicatorTrans);
            }
        }
        // Same steps as for "b1007". Buildings of all three types share one list, so Clear and
        // CheckSoldierGuide treat them alike.
        if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1012"))
        {
            List<BuildingBase> l = CityBuildingCtrl.Instance.TypedBuildings["b1012"];
            foreach (BuildingBase b in l)
            {
                GameObject indicatorPrefab = AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab") as GameObject;
                GameObject indicatorGO = Instantiate(indicatorPrefab) as GameObject;
                indicatorGO.name = "TrainSoldierTip";
                indicatorGO.transform.Find("GuideIndicator").localRotation = b.CountDown.localRotation;
                Transform indicatorTrans = indicatorGO.transform;
                indicatorTrans.parent = b.transform;
                indicatorTrans.localPosition = new Vector3(0, 5.0f, 0);
                TrainSoldierTipList.Add(indicatorTrans);
            }
        }
        if (CityBuildingCtrl.Instance.TypedBuildings.ContainsKey("b1013"))
        {
            List<BuildingBase> l = CityBuildingCtrl.Instance.TypedBuildings["b1013"];
            foreach (BuildingBase b in l)
            {
                GameObject indicatorPrefab = AssetManager.GetAsset("UI/Guide/3DGuideIndicator.prefab") as GameObject;
                GameObject indicatorGO = Instantiate(indicatorPrefab) as GameObject;
                indicatorGO.name = "TrainSoldierTip";
                indicatorGO.transform.Find("GuideIndicator").localRotation = b.CountDown.localRotation;
                Transform indicatorTrans = indicatorGO.transform;
                indicatorTrans.parent = b.transform;
                indicatorTrans.localPosition = new Vector3(0, 5.0f, 0);
                TrainSoldierTipList.Add(indicatorTrans);
            }
        }
    }

    /// <summary>
    /// The transform argument is not read. When isUiGuiding is false the call returns without
    /// touching the 2D guide; otherwise one call hides the guide and resets the flag.
    /// </summary>
    public static void OnUiButtonClicked(Transform transform)
    {
        if(!isUiGuiding)
            return;
        GuideUtil.Hide2D();
        isUiGuiding = false;
    }
}
