/*
 * Shows the outcome of a weapon research in one panel whose state lives in static fields. Open
 * creates the panel under the weapon system UI when none is held, registers its three buttons,
 * rebuilds the icon grid from the result's gotWeapons, and shows the continue button for one
 * result code only. The last result is kept so that the continue handler can repeat the research
 * with the same weapon count. The other two buttons close the panel, and one of them also opens
 * the weapon store sheet.
 */
using System.Collections.Generic;
using UnityEngine;
using WeaponDataStructure;
/// <summary>
/// 武器研发结果界面
/// </summary>
public class WeaponResearchResult : MonoBehaviour
{
    /// <summary>
    /// Read by OnClickResearch to repeat the research with the same number of weapons as the result
    /// currently shown.
    /// </summary>
    private static ModifyResult sLastResult;        //上一次结果
    private static Transform panelTr;               //面板


    /// <summary>
    /// 研发之后打开展示界面
    /// </summary>
    /// <param name="result">Result.</param>
    public static void Open(ModifyResult result)
    {
        // Created only when panelTr compares equal to null; otherwise the existing panel is
        // refreshed in place.
        if (panelTr == null)
        {
            panelTr = UIManager.InstantiateToParent("UI/Weapon/ResearchResult",
                                 "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem", "ResearchResult");
        }
        string path = UtilUnity.GetFullPath(panelTr);

        // Handlers are bound by the panel's full scene path, so the children More, Research and
        // Close must exist under those names.
        UIEventManager.RegisterClickEvent(path + "/More", OnClickMore, null, -1);                 //查看武器
        UIEventManager.RegisterClickEvent(path + "/Research", OnClickResearch, null, -1);         //继续研发
        UIEventManager.RegisterClickEvent(path + "/Close", OnClickConfirm, null, -1);             //确定

        Transform weaponsTranstrom = panelTr.Find("Weapons");
        // Icons from a previous result are destroyed before the new ones are added.
        foreach (Transform child in weaponsTranstrom)               //先清除
        {
            UIManager.DestoryUI(child);
        }
        List<WeaponDataStructure.Weapon> weaponList = result.gotWeapons;
        WeaponSystem.SortWeapon(weaponList, false);                     //将武器按照从数值降序排列
        // At most ten icons are drawn; with 12 weapons, only the first 10 after sorting are shown,
        // while the continue label still counts all 12.
        int minCnt = Mathf.Min(10, weaponList.Count);                   //武器列表个数
        UIGrid weaponsGrid = weaponsTranstrom.gameObject.GetComponent<UIGrid>();        //grid
        // Makes the grid lay out its children again so that the new icons are arranged.
        weaponsGrid.repositionNow = true;
        for (int i = 0; i < minCnt; i++)
        {
            WeaponDataStructure.Weapon weapon = weaponList[i];
            // Each icon sits inside a frame picked by the weapon's quality; the frame is scaled to
            // 0.8 and the icon keeps the frame's scale.
            GameObject build = WeaponSystem.CreateQualityFrame(WeaponSystem.GetWeaponQuality(weapon.id));//背景色
            build.transform.parent = weaponsTranstrom;
            build.transform.localPosition = new Vector3(0, 0, 0);
            build.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

            GameObject weaponIcon = WeaponSystem.CreateIconByID(weapon.id);                 //武器图标
            weaponIcon.transform.parent = build.transform;
            weaponIcon.transform.localPosition = Vector3.zero;
            weaponIcon.transform.localScale = new Vector3(1f, 1f, 1f);

        }
        Transform researchTranstrom = panelTr.Find("Research");
        UILabel label = researchTranstrom.Find("Label").gameObject.GetComponent<UILabel>();         //继续研发标签
        // Only result code 6 shows the continue button, labelled with the number of weapons just
        // received.
        if (result.code == 6)                                                                   //还可以继续研发
        {
            label.text = string.Format("继续研发{0}次", result.gotWeapons.Count);
            researchTranstrom.gameObject.SetActive(true);
        }
        else
        {
            researchTranstrom.gameObject.SetActive(false);
        }

        sLastResult = result;                               //记录上一次的信息
    }

    //=============================================================================================
    //回调
    //=============================================================================================
    private static void OnClickMore(object param)
    {
        UtilLog.LogNormal("OnClickMore");
        // Closes this panel before showing the store sheet found under the weapon system UI.
        Close();
        WeaponSystem.ShowSheet(UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/Lib"));
    }
    private static void OnClickResearch(object param)
    {
        UtilLog.LogNormal("OnClickResearch");
        WeaponSubSystem subSystem = WeaponSystem.GetCurSubSystem();
        // The click repeats the gold research only while the current subsystem is a
        // WeaponResearch; otherwise it does nothing.
        if (subSystem is WeaponResearch)
        {
            WeaponResearch weaponResearch = (WeaponResearch)subSystem;
            int cnt = sLastResult.gotWeapons.Count;
            weaponResearch.OnClickResearchByGold(cnt);                  //继续研发
        }
    }
    private static void OnClickConfirm(object param)
    {
        UtilLog.LogNormal("OnClickConfirm");
        Close();
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public static void Close()
    {
        UIManager.DestoryUI(panelTr);
    }
}
