/*
 * Shows a weapon info popup for a soldier or building type, filled from WeaponSystem's description
 * and score. It has a close button and a go button that leaves the current info screens for the
 * weapon system view. The root transform is static, and Clear destroys it or does nothing when no
 * popup is open.
 */
using System;

public class WeaponInfo
{
    public static void Open(string type)
    {
        int score = 0;
        string desc = WeaponSystem.GetWeaponInfoFromSoldierTypeOrBuildingType(type, ref score);
         
        // No description means no popup. The score is filled through ref by the same call.
        if (desc.Equals(string.Empty))
            return;

        string selfPrefab = "UI/Panels/WeaponInfo";
        rootTr = UIManager.InstantiateToParent(selfPrefab, "/UIRoot/Camera/Stretch/StretchPanel", "WeaponInfo");
        rootTr.Find("bg2/Tip").gameObject.GetComponent<UILabel>().text = desc;
        rootTr.Find("bg2/Label").gameObject.GetComponent<UILabel>().text = ArmyNatureInfo.GetDes(UtilString.GetIdFromTypeLevel(type, 1));
        rootTr.Find("bg2/pingfen").gameObject.GetComponent<UILabel>().text = "武器评分：" + score.ToString();        
        // When the level-1 soldier description is empty, the label falls back to the building's
        // short description, so building types also get text.
        if (rootTr.Find("bg2/Label").gameObject.GetComponent<UILabel>().text ==string.Empty )
        {
            rootTr.Find("bg2/Label").gameObject.GetComponent<UILabel>().text = BuildingInfo.GetTinyDescription(UtilString.GetIdFromTypeLevel(type, 1));
        }
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rootTr.Find("bg2/btn_close")), close_callback, null);
        UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(rootTr.Find("bg2/go")), go_callback, null);

    }
    public static void Clear()
    {
        if (rootTr != null)
        {
            UIManager.DestoryUI(rootTr);
            rootTr = null;
        }
    }
    private static void close_callback(object args)
    {
        Clear();

    }  
    /// <summary>
    /// Clears the soldier info, building info and army training screens before opening the weapon
    /// system view.
    /// </summary>
    private static void go_callback(object args)
    {
        SoldierInfoCtrl.Clear();
        if (BuildingInfoCtrl.Instance != null)
        {
            BuildingInfoCtrl.Instance.Clear(true);  
        }
        TrainArmyCtrl.Clear();
        WeaponSystem.Open();  

    }    
    private static UnityEngine.Transform rootTr = null;

}
