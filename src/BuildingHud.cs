/*
 * Places a create and a cancel button in the UI beside a dragged building. Init must run first: it
 * finds or creates the HUD, caches both buttons and the dragged building's Hud child, and hides
 * the buttons. UpdateCreateCancelBtnPos then maps that child's world position through the main
 * camera's viewport into UI space.
 */
using UnityEngine;

public class BuildingHud {
    static Camera uiCamera;
    static Transform buildingHud;
    static Transform buildingCreateBtn;
    static Transform buildingCancelCreateBtn;
    static Transform hud;

    public static Transform BuildingCreateBtn {
        get {
            return buildingCreateBtn;
        }
    }

    static float btnWidth; 
    public static void Init() {
        uiCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
        buildingHud = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud");
        // When the HUD is not yet in the scene, it is built from its prefab under the parent path.
        if (buildingHud == null) {
            string hudName = UtilString.GetChildName("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud");
            buildingHud = UIManager.GetOrCreateUI(UtilString.GetParentPath("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud"), hudName,BuildingUtil.GetBuildingUIPrefabPath(hudName));
        }
        if (buildingHud != null) {
            buildingHud.localScale = new Vector3(1, 1, 1);
            buildingCreateBtn = buildingHud.Find("Create");
            buildingCancelCreateBtn = buildingHud.Find("Cancel");
            // Each button sits 70% of the create sprite's width from the centre; a width of 100
            // gives 70.
            btnWidth = buildingCreateBtn.GetComponent<UISprite>().width * 0.7f;
            HideCreateCancelBtn();
            // Only the building being dragged at Init time is tracked by later position updates.
            hud = CityBuildingCtrl.Instance.DraggingBuildingBase.transform.Find("Hud");
        }
        else {
            UtilLog.LogError("can't find building hud");
        }
    }

    public static void ShowCreateCanelBtn() {
        buildingCreateBtn.gameObject.SetActive(true);
        buildingCancelCreateBtn.gameObject.SetActive(true);
    }

    public static void HideCreateCancelBtn() {
        buildingCreateBtn.gameObject.SetActive(false);
        buildingCancelCreateBtn.gameObject.SetActive(false);
    }

    public static void UpdateCreateCancelBtnPos() {
        
        Vector3 viewPortPos1 = MainCamera.Instance.camera.WorldToViewportPoint(hud.position);
        Vector3 newPos1 = uiCamera.ViewportToWorldPoint(viewPortPos1);
        buildingCancelCreateBtn.position = newPos1;        
        Vector3 localPos = buildingCancelCreateBtn.localPosition;
        // Flooring keeps the buttons on whole units, and z is set to 0 so they lie on the UI
        // plane.
        localPos.x = Mathf.FloorToInt(localPos.x);
        localPos.y = Mathf.FloorToInt(localPos.y);
        localPos.z = 0;
        buildingCancelCreateBtn.localPosition = new Vector3(localPos.x - btnWidth, localPos.y, localPos.z);
        buildingCreateBtn.localPosition = new Vector3(localPos.x + btnWidth, localPos.y, localPos.z);
    }  
}
