/*
 * Panel that merges library weapons into a target weapon. Slot 0 holds the target and slots 1 to
 * MAX_MERGE_CNT hold materials. mergeTable maps each slot index to the weapon chosen for it and is
 * null when nothing has been chosen. Clicking a slot opens WeaponChoose on the library minus
 * weapons already placed, and the pick fills or empties that slot. Merge sends materials and
 * target by server ID, asking first when any slot holds Purple or higher; auto merge uses only the
 * target and picks materials from the library.
 */
using UnityEngine;
using System.Collections.Generic;
using WeaponDataStructure;

public class WeaponMerge : WeaponSubSystem
{
    /// <summary>
    /// Number of material slots. Together with the target this makes 7 slots, so the loops below
    /// run from 0 to this value inclusive.
    /// </summary>
    public const int MAX_MERGE_CNT = 6;

    public override string GetPrefabPath()
    {
        return "UI/Weapon/WeaponMerge";
    }

    public override string GetName()
    {
        return "WeaponMerge";
    }

    #region state changing

    public override void Open()
    {
        base.Open();
        RegisterEvents();
    }

    /// <summary>
    /// Slot index to weapon; there is no entry for an empty slot. OnRefresh and OnOperateResult set
    /// it back to null.
    /// </summary>
    private Dictionary<int, WeaponDataStructure.Weapon> mergeTable;

    #endregion

    #region panel operations

    private string GetIconPath(int pos)
    {
        // Maps slot 0 to the Target child and slot n to the Weapon child numbered n, for example 3
        // to Weapon3.
        return pos == 0 ? "Target" : string.Format("Weapon{0}", pos);
    }

    private void DelIconAtPos(int pos)
    {
        if (panelTr == null)
        {
            return;
        }

        var iconPath = GetIconPath(pos);
        var iconParent = panelTr.Find(iconPath);
        // Removes only the children named icon and quality, which ShowIconAtPos creates.
        UIManager.DestoryUI(iconParent.Find("icon"));
        UIManager.DestoryUI(iconParent.Find("quality"));
    }

    private void ShowIconAtPos(string weaponID, int pos)
    {
        DelIconAtPos(pos);
        var iconPath = GetIconPath(pos);
        var iconParent = panelTr.Find(iconPath);

        // show weapon icon
        var icon = WeaponSystem.CreateIconByID(weaponID);
        // Fixed names so DelIconAtPos can find and remove these children.
        icon.name = "icon";
        icon.transform.parent = iconParent;
        icon.transform.localPosition = new Vector3(0, 1, 0);
        icon.transform.localScale = Vector3.one;
        icon.gameObject.GetComponent<UISprite>().width = 84;
        icon.gameObject.GetComponent<UISprite>().height = 84;

        // show quality icon
        var qualityIcon = WeaponSystem.CreateQualityFrame(WeaponSystem.GetWeaponQuality(weaponID));
        qualityIcon.name = "quality";
        qualityIcon.transform.parent = iconParent;
        qualityIcon.transform.localPosition = new Vector3(0, 1, 0);
        qualityIcon.transform.localScale = new Vector3(1, 1, 1);
        qualityIcon.gameObject.GetComponent<UISprite>().width = 92;
        qualityIcon.gameObject.GetComponent<UISprite>().height = 92;
    }

    private void ClearIcons()
    {
        for (int i = 0; i <= MAX_MERGE_CNT; ++i)
        {
            DelIconAtPos(i);
        }
    }

    private void ShowAddIcon(int pos, bool show)
    {
        var iconPath = GetIconPath(pos);
        var iconParent = panelTr.Find(iconPath);
        var addIcon = iconParent.Find("add");
        addIcon.gameObject.SetActive(show);
    }

    private void UpdateIcons()
    {
        // Redraws all 7 slots: an empty slot shows its add marker, and a filled slot shows the
        // weapon's icon and quality frame.
        for (int i = 0; i <= MAX_MERGE_CNT; ++i)
        {
            DelIconAtPos(i);
            if (mergeTable == null || !mergeTable.ContainsKey(i))
            {
                ShowAddIcon(i, true);
            }
            else
            {
                ShowAddIcon(i, false);
                WeaponDataStructure.Weapon weapon = mergeTable[i];
                ShowIconAtPos(weapon.id, i);
            }
        }
    }

    public override void OnRefresh()
    {
        // Empties every slot and removes the icons, then updates the main scene's weapon display.
        mergeTable = null;
        ClearIcons();
        MainSceneAccesories.UpdateWeapon();
    }

    public override void OnOperateResult(WeaponDataStructure.ModifyResult result)
    {
        // The merged weapons change on the server, so the selection is dropped and every slot
        // returns to its add marker.
        mergeTable = null;
        UpdateIcons();
        ShowTips("合成武器成功");
    }

    #endregion

    public override void RegisterEvents()
    {
        string root = "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponMerge";
        // The click parameter is the slot index. It is passed to WeaponChoose and comes back in
        // OnChooseMerge.
        UIEventManager.RegisterClickEvent(root + "/Target", OnClickAddMerge, 0);
        for (int i = 1; i <= MAX_MERGE_CNT; ++i)
        {
            UIEventManager.RegisterClickEvent(root + "/Weapon" + i, OnClickAddMerge, i);
        }
        UIEventManager.RegisterClickEvent(root + "/Merge", OnClickMerge, null);
        UIEventManager.RegisterClickEvent(root + "/AutoMerge", OnClickAutoMerge, null);
    }

    /// <summary>
    /// Removes every weapon whose serverID is already in any slot, so no weapon can be placed
    /// twice. The loop runs backwards so RemoveAt does not skip entries.
    /// </summary>
    private void FilterWeapon(List<WeaponDataStructure.Weapon> weapons)
    {
        if (mergeTable == null || mergeTable.Count <= 0)
        {
            return;
        }

        for (int i = weapons.Count - 1; i >= 0; --i)
        {
            var weapon = weapons[i];
            foreach (var weap in mergeTable.Values)
            {
                if (weap.serverID == weapon.serverID)
                {
                    weapons.RemoveAt(i);
                    break;
                }
            }
        }
    }

    #region

    private void OnClickAddTarget(object param)
    {
        var data = WeaponSystem.GetWeaponData();
        List<WeaponDataStructure.Weapon> weaponList = new List<WeaponDataStructure.Weapon>(data.GetLibWeaponTable().Values);
        if (weaponList == null || weaponList.Count <= 0)
        {
            ShowTips("您没有可以合成的武器");
            return;
        }

        FilterWeapon(weaponList);

        WeaponSystem.SortWeapon(weaponList, false);
        WeaponChoose.Show(OnChooseMerge, param, true, weaponList);
    }

    private void OnClickAddMerge(object param)
    {
        var data = WeaponSystem.GetWeaponData();
        // Builds a fresh copy of the library, filtered and sorted. The Null entry that
        // WeaponChoose puts first lets the player empty this slot.
        List<WeaponDataStructure.Weapon> weaponList = new List<WeaponDataStructure.Weapon>(data.GetLibWeaponTable().Values);
        if (weaponList == null || weaponList.Count <= 0)
        {
            ShowTips("您没有可以合成的武器");
            return;
        }

        FilterWeapon(weaponList);

        WeaponSystem.SortWeapon(weaponList, false);
        WeaponChoose.Show(OnChooseMerge, param, true, weaponList);
    }

    private void OnChooseMerge(WeaponDataStructure.Weapon weapon, object args)
    {
        // args is the slot index given at registration. Choosing Weapon.Null removes the slot's
        // entry; otherwise the weapon overwrites it.
        int pos = (int) args;
        if (mergeTable == null)
        {
            mergeTable = new Dictionary<int, WeaponDataStructure.Weapon>();
        }
        if (WeaponDataStructure.Weapon.IsNull(weapon))
        {
            mergeTable.Remove(pos);
        }
        else
        {
            mergeTable[pos] = weapon;
        }

        UpdateIcons();
    }

    private void OnClickMerge(object param)
    {
        UtilLog.LogDebug("WEAPON MERGE OnClickMerge");
        if (mergeTable == null)
        {
            ShowTips("请选择要被合并的武器");
            return;
        }
        // A merge needs a target in slot 0 and at least one material, hence a count above 1.
        if (!mergeTable.ContainsKey(0))
        {
            ShowTips("目标武器不能为空");
            return;
        }
        if (mergeTable.Count <= 1)
        {
            ShowTips("请选择要被合并的武器");
            return;
        }

        bool show_alert = false;
        foreach (var weapon in mergeTable.Values)
        {
            // Relies on the Quality enum's order, and includes the target. Any Purple or higher
            // weapon routes through a confirmation dialog instead of merging directly.
            if (WeaponSystem.GetWeaponQuality(weapon.id) >= Quality.Purple)
            {
                show_alert = true;
                break;
            }
        }

        if (show_alert)
        {
            AlertDialog.ShowDialog(OnConfirmMerge, null, "确认合并", "合成材料中，含有高品质配件，是否继续执行合成？",
                new[] {"确定", "取消"}, AlertDialog.Style.Welcome);
        }
        else
        {
            DoMerge();
        }
    }

    /// <summary>
    /// Repeats the checks because it is also reached from the dialog callback. Sends the serverIDs
    /// of slots 1 and up as materials and slot 0's serverID as target.
    /// </summary>
    private void DoMerge()
    {
        if (mergeTable == null)
        {
            return;
        }
        if (!mergeTable.ContainsKey(0))
        {
            return;
        }
        if (mergeTable.Count <= 1)
        {
            return;
        }

        List<string> toMerge = new List<string>();
        foreach (var pair in mergeTable)
        {
            if (pair.Key == 0)
            {
                continue;
            }
            toMerge.Add(pair.Value.serverID);
        }

        string targetID = mergeTable[0].serverID;
        WeaponRpc.C2SMerge(toMerge, targetID);
    }

    private void OnConfirmMerge(bool ok, object param)
    {
        if (ok)
        {
            DoMerge();
        }
    }

    #endregion

    #region auto merge

    /// <summary>
    /// Uses only the target slot; the material slots are ignored. needExp is read from TableWeapon
    /// at the level-10 id of the target's type; a target at level 10 or more whose exp has reached
    /// it is rejected.
    /// </summary>
    private bool GetAutoMergeInfo(out List<string> toMerge, out string targetID)
    {
        toMerge = new List<string>();
        targetID = string.Empty;

        if (mergeTable == null || !mergeTable.ContainsKey(0))
        {
            ShowTips("请选择目标武器");
            return false;
        }
        var target = mergeTable[0];
        // judge if the target weapon has get max exp
        string typeInfo = UtilString.GetTypeFromId(target.id);
        var maxLvlID = UtilString.GetIdFromTypeLevel(typeInfo, 10);
        int needExp = DataManager.GetTable<TableWeapon>().GetCell<int>(maxLvlID, "needExp");
        if (target.exp >= needExp && UtilString.GetLevelFromId(target.id) >= 10)
        {
            ShowTips("该武器已经是最高级了");
            return false;
        }

        Quality tgtQlt = WeaponSystem.GetWeaponQuality(target.id);
        // Candidates are the whole library minus the target, which is removed by serverID.
        List<WeaponDataStructure.Weapon> weaponList = new List<WeaponDataStructure.Weapon>(WeaponSystem.GetWeaponData().GetLibWeaponTable().Values);
        for (int i = weaponList.Count - 1; i >= 0; --i)
        {
            if (weaponList[i].serverID == target.serverID)
            {
                weaponList.RemoveAt(i);
                break;
            }
        }

        if (weaponList.Count <= 0)
        {
            ShowTips("没有可以合并的武器");
            return false;
        }
        // Skips Orange and higher, and anything above the target's quality. It adds exp until the
        // total reaches needExp. For example, target exp 100, needExp 300, candidates 120 then 90
        // give 220 and then 310, so two materials are sent.
        WeaponSystem.SortWeapon(weaponList, true);
        int totalExp = target.exp;
        foreach (WeaponDataStructure.Weapon weapon in weaponList)
        {
            Quality mtQlt = WeaponSystem.GetWeaponQuality(weapon.id);
            if (mtQlt >= Quality.Orange)
            {
                continue;
            }
            if (mtQlt > tgtQlt)
            {
                continue;
            }

            totalExp += weapon.exp;
            toMerge.Add(weapon.serverID);

            if (totalExp >= needExp)
            {
                break;
            }
        }

        if (toMerge.Count <= 0)
        {
            ShowTips("没有可以被合并的武器");
            return false;
        }

        targetID = target.serverID;
        return true;
    }

    private void OnConfirmAutoMerge(bool ok, object param)
    {
        if (!ok)
        {
            return;
        }

        List<string> toMerge;
        string targetID;
        // Recomputed at confirm time, so the list sent is based on the library as it is then.
        bool canMerge = GetAutoMergeInfo(out toMerge, out targetID);
        UtilLog.LogDebug("CANMERGE:" + canMerge);
        if (!canMerge)
        {
            return;
        }

        WeaponRpc.C2SMerge(toMerge, targetID);
    }

    private void OnClickAutoMerge(object param)
    {
        UtilLog.LogDebug("WEAPON MERGE OnClickAutoMerge");

        List<string> toMerge;
        string targetID;
        // This first computation only decides whether to show the dialog; its result is not sent.
        bool canMerge = GetAutoMergeInfo(out toMerge, out targetID);
        if (!canMerge)
        {
            return;
        }

        AlertDialog.ShowDialog(OnConfirmAutoMerge, param, "一键合成", "是否一键合成武器？",
            new[] {"确定", "取消"}, AlertDialog.Style.Welcome);
    }

    #endregion
}
