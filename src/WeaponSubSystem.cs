/*
 * Base class for the weapon screen's sub-panels. Each subclass supplies its prefab path and node
 * name, and the base creates, reactivates or destroys the panel under the WeaponSystem node,
 * keeping it in panelTr. CreateSubSystem maps a sub-panel button name to a new subclass instance.
 */
using System.Collections.Generic;
using UnityEngine;
using WeaponDataStructure;

public abstract class WeaponSubSystem {
    protected Transform panelTr;
    private static Dictionary<string, int> lm;

    public abstract string GetPrefabPath();

    public Transform GetPanelTransform() {
        return panelTr;
    }

    public abstract string GetName();

    /// <summary>
    /// A panel kept from an earlier Open is only reactivated; otherwise it is created and stored,
    /// so subclasses can use panelTr after this call.
    /// </summary>
    public virtual void Open() {
        if (panelTr != null) {
            panelTr.gameObject.SetActive(true);
        } else {
            Transform parent = UIManager.GetOrCreateUI(
                UIWeapon.PATH_SYSTEM, GetName(), GetPrefabPath());
            panelTr = parent;
        }
    }

    /// <summary>
    /// Clearing panelTr makes the next Open create a new panel, and subclass setters that check for
    /// null stop writing to the destroyed one.
    /// </summary>
    public virtual void Close() {
        if (panelTr != null) {
            UIManager.DestoryUI(panelTr);
            panelTr = null;
        }
    }

    public virtual void Init() {
    }

    public virtual void Clear() { }

    public virtual void OnRefresh() { }

    public virtual void OnOperateResult(ModifyResult result) { }

    public virtual void RegisterEvents() { }
    public static void ShowTips(string msg) {
        TinyTip.ShowTips(msg);
    }

    public static WeaponSubSystem CreateSubSystem(string name) {
        switch (name) {
            case UIWeapon.NAME_SYSTEM_RESEARCH:
                return new WeaponResearch();

            case UIWeapon.NAME_SYSTEM_ARM:
                return new WeaponArm();

            case UIWeapon.NAME_SYSTEM_MERGE:
                return new WeaponMerge();

            case UIWeapon.NAME_SYSTEM_LIB:
                return new WeaponLib();

            case UIWeapon.NAME_SYSTEM_EXCHANGE:
                return new WeaponExchange();

            // Unknown names, and null, fall through to here, so callers must handle a null result.
            default:
                return null;
        }
    }
}
