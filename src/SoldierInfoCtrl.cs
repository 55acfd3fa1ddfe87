/*
 * Shows a detail panel for one soldier id, filled from ArmyNatureInfo, and opens the WeaponInfo
 * panel for that soldier's type beside it. The panel root, its title, content and mark transforms,
 * the component instance and the preview model are all static, so one panel exists at a time and
 * every static method acts on it. UpdateInfo compares each stat with the same stat one level up to
 * fill green "+n" labels and paired progress bars, which are scaled against the type's max level.
 * Close runs the caller's callback and then Clear tears everything down. Hide only deactivates the
 * panel, so a later Open reuses it.
 */
using UnityEngine;


public class SoldierInfoCtrl : MonoBehaviour
{
    #region 属性方法
    public delegate void CloseCallBack(object args);
    /// <summary>
    /// Init looks these child transforms up once and Clear nulls them. UpdateInfo writes labels
    /// under them, so they hold something only while rootTr does.
    /// </summary>
    private static Transform titleTr;
    private static Transform contentsTr;
    private static Transform markTr;
    /// <summary>
    /// Init adds this component to the panel root. Open stores the close callback on it, and Close
    /// reads it back, so Close must follow an Open.
    /// </summary>
    public static SoldierInfoCtrl _instance;
    private static Transform soldierModelTr;
    private CloseCallBack closeCallBack;
    private object callBackArgs;
    #endregion
    #region Public
    /// <summary>
    /// Null until Init runs and again after Clear; that null is what makes Open build the panel.
    /// </summary>
    private static Transform rootTr = null;
    public static void Open(string soldierId, CloseCallBack callback, object args = null)
    {
        MainInfo.JustActive();
        BuildingMenu.Hide();
        // Unity's bool conversion is false for a null or destroyed transform. Init therefore runs
        // on the first Open and after any Clear, while a panel that is only hidden is reused.
        if ((!rootTr))
        {
            Init();
        }
        // Must come after Init because it writes through rootTr and the cached child transforms.
        UpdateInfo(soldierId);
		
        rootTr.gameObject.SetActive(true);
          
        // Set again on every Open, so a second Open replaces the earlier callback and only the
        // latest caller is notified on Close.
        _instance.closeCallBack = callback;
        _instance.callBackArgs = args;
        
        // Passes only the type part of the id. WeaponInfo shows nothing when WeaponSystem has no
        // description for that type.
        WeaponInfo.Open(UtilString.GetTypeFromId(soldierId));
    }

    /// <summary>
    /// The callback must be read from _instance before Clear sets _instance to null.
    /// </summary>
    public static void Close()
    {
        MainInfo.JustUnActive();
        _instance.closeCallBack(_instance.callBackArgs);

        Clear();

        WeaponInfo.Clear();
    }

    /// <summary>
    /// Resets every static reference and hands the panel root to UIManager.DestoryUI, so the next
    /// Open rebuilds from the prefab. It also closes WeaponInfo.
    /// </summary>
    public static void Clear()
    {
        titleTr = null;
        contentsTr = null;
        markTr = null;

        soldierModelTr = null;
        _instance = null;
        UIManager.DestoryUI(rootTr);
        rootTr = null;
        if (soldierModelTr)
        {
            UIManager.DestoryUI(soldierModelTr);
            soldierModelTr = null;
        }
                
        WeaponInfo.Clear();
    }
    /// <summary>
    /// Unlike Clear, keeps every reference, so the next Open skips Init and only refreshes the
    /// contents. Does nothing when the panel was never built.
    /// </summary>
    public static void Hide()
    {
        if(rootTr == null)
        {
            return;
        }
        rootTr.gameObject.SetActive(false);
    }

    public static void OnCloseBtnClicked(UIEventSender evts)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }
    private void Update()
    {
    }
    #endregion
    #region Private
    /// <summary>
    /// Instantiates the prefab under the stretch panel with the name UISoldierInfo expects. That
    /// name lets the absolute PATH_* lookups that follow resolve to this new instance's children.
    /// </summary>
    private static void Init()
    {
        string selfPrefab = "UI/SoldierInfo/SoldierInfoPanel";
        rootTr = UIManager.InstantiateToParent(selfPrefab, "/UIRoot/Camera/Stretch/StretchPanel", UISoldierInfo.NAME_SOLDIER_INFO_PANEL);
        _instance = rootTr.gameObject.AddComponent<SoldierInfoCtrl>();
        titleTr = UIManager.GetUITransform(UISoldierInfo.PATH_SOLDIER_INFO_TITLE);
        contentsTr = UIManager.GetUITransform(UISoldierInfo.PATH_SOLDIER_INFO_CONTENT);
        markTr = UIManager.GetUITransform(UISoldierInfo.PATH_SOLDIER_INFO_MARK);
    }
    /// <summary>
    /// Reads every stat for the id and for its next-level id as strings, then writes labels,
    /// progress bars and the preview model. The "+n" differences convert these strings back with
    /// Convert.ToInt32, so they must be whole-number text or the conversion throws.
    /// </summary>
    private static void UpdateInfo(string soldierId)
    {
        string soldierName = ArmyNatureInfo.GetName(soldierId);
        string soldierLevel = UtilString.GetLevelFromId(soldierId).ToString();
        string soldierHp = ArmyNatureInfo.GetHp(soldierId).ToString();
        // At max level GetNextLevelSoldierId returns the same id, so the current and next values
        // match and every plus label ends up empty.
        string soldierHpNextLevel = ArmyNatureInfo.GetHp(GetNextLevelSoldierId(soldierId)).ToString();
        string soldierDefend = ArmyNatureInfo.GetDefense(soldierId).ToString();
        string soldierDefendNextLevel = ArmyNatureInfo.GetDefense(GetNextLevelSoldierId(soldierId)).ToString();
        string soldierPopulation = ArmyNatureInfo.GetPopulation(soldierId).ToString();
        string soldierAttack = string.Format("{0}", ArmyNatureInfo.GetGroundAttack(soldierId));
        string soldierAttackNextLevel = string.Format("{0}", ArmyNatureInfo.GetGroundAttack(GetNextLevelSoldierId(soldierId)));
        string soldierAirAttack = string.Format("{0}", ArmyNatureInfo.GetAirAttack(soldierId).ToString());
        string soldierAirAttackNextLevel = string.Format("{0}", ArmyNatureInfo.GetAirAttack(GetNextLevelSoldierId(soldierId)).ToString());
        string soldierSpeed = ArmyNatureInfo.GetSpeed(soldierId).ToString();
        string soldierAttackC = ArmyNatureInfo.GetAttackInterval(soldierId).ToString();
        string soldierTimeCost = UtilMath.FormatCdTime(ArmyNatureInfo.GetTrainTime(soldierId));
        string soldierGasCost = UtilMath.FormatScience(ArmyNatureInfo.GetTrainCost(soldierId)).ToString();
        string soldierAddHint = ArmyNatureInfo.GetGrams(soldierId);
        string soldierMarkText = ArmyNatureInfo.GetDes(soldierId);
       
        string soldierType = UtilString.GetTypeFromId(soldierId);

        string soldierRange = ArmyNatureInfo.GetAttackRadius(soldierId).ToString();

        // 工程兵无攻击力
        bool noAttack = !(soldierType == "s002" || soldierType == "s006");
        // noAttack is true for every type except s002 and s006. When it is true, the air-attack
        // value, its caption and its bar are shown; when false, they are hidden.
        contentsTr.Find("Attack1").gameObject.SetActive(noAttack);
        rootTr.Find("Labels/Label4-1").gameObject.SetActive(noAttack);
        rootTr.Find("Contents/AttackPb1").gameObject.SetActive(noAttack);

        UILabel label4 = rootTr.Find("Labels/Label4").GetComponent<UILabel>();
        // Label4 captions the ground-attack row. For s002 it reads as healing on people and for
        // s006 as healing on machines, so that row shows healing for those types.
        switch (soldierType)
        {
            case "s002":
                label4.text = "[00f6ff]对人治疗量";
                break;
            case "s006":
                label4.text = "[00f6ff]机械治疗量";
                break;
            default:
                label4.text = "[00f6ff]对地攻击";
                break;
        }

        rootTr.Find("Labels/Label15").GetComponent<UILabel>().text = noAttack ? "[00f6ff]攻击范围:" : "[00f6ff]治疗范围:";

        SetLabel(titleTr, "SoldierName", soldierName);
        SetLabel(titleTr, "Level", soldierLevel);
        
        // Example: hp "120" with next-level "150" gives HpPlus "[00FF00]+30[-]" in NGUI colour
        // markup. Equal values leave HpPlus empty.
        if(soldierHp.Equals(soldierHpNextLevel))
        {
            SetLabel(contentsTr, "Hp", string.Format("{0}", soldierHp));
            SetLabel(contentsTr, "HpPlus", string.Empty);
            
        }else
        {
            SetLabel(contentsTr, "Hp", string.Format("{0}", soldierHp));
            SetLabel(contentsTr, "HpPlus", string.Format("[00FF00]+{0}[-]", System.Convert.ToInt32(soldierHpNextLevel) - System.Convert.ToInt32(soldierHp)));
        }

        if(soldierDefend.Equals(soldierDefendNextLevel))
        {
            SetLabel(contentsTr, "Defend", string.Format("{0}", soldierDefend));
            SetLabel(contentsTr, "DefendPlus", string.Empty);
        }else
        {
            SetLabel(contentsTr, "Defend", string.Format("{0}", soldierDefend));
            SetLabel(contentsTr, "DefendPlus", string.Format("[00FF00]+{0}[-]", System.Convert.ToInt32(soldierDefendNextLevel) - System.Convert.ToInt32(soldierDefend)));
        }

        // Follows the same pattern as hp, except that an unchanged ground attack value is itself
        // wrapped in green and followed by a white colour tag.
        if(soldierAttack.Equals(soldierAttackNextLevel))
        {
            SetLabel(contentsTr, "Attack", string.Format("[00FF00]{0}[FFFFFF]", soldierAttack));
            SetLabel(contentsTr, "AttackPlus", string.Empty);
        }else
        {
            SetLabel(contentsTr, "Attack", string.Format("{0}", soldierAttack));
            SetLabel(contentsTr, "AttackPlus", string.Format("[00FF00]+{0}[-]", System.Convert.ToInt32(soldierAttackNextLevel) - System.Convert.ToInt32(soldierAttack)));
        }
        // 设置对空伤害值
        if(soldierAirAttack.Equals(soldierAirAttackNextLevel))
        {
            SetLabel(contentsTr, "Attack1", string.Format("{0}", soldierAirAttack));
            SetLabel(contentsTr, "Attack1Plus", string.Empty);
        }else
        {
            SetLabel(contentsTr, "Attack1", string.Format("{0}", soldierAirAttack));
            SetLabel(contentsTr, "Attack1Plus", string.Format("[00FF00]+{0}[-]", System.Convert.ToInt32(soldierAirAttackNextLevel) - System.Convert.ToInt32(soldierAirAttack)));
        }

        contentsTr.Find("Attack1Plus").gameObject.SetActive(noAttack);

        SetLabel(contentsTr, "AttackRange", soldierPopulation);
        SetLabel(contentsTr, "MvSpeed", soldierSpeed);
        SetLabel(contentsTr, "AttackC", soldierAttackC);
        SetLabel(contentsTr, "TimeCost", soldierTimeCost);
        SetLabel(contentsTr, "GasCost", soldierGasCost);
        SetLabel(contentsTr, "AddHint", soldierAddHint);
        SetLabel(markTr, "MarkText", soldierMarkText);
        SetLabel(contentsTr, "Range", soldierRange);

        // Each stat has two sliders. The underscore-prefixed one shows the next level and the
        // plain one the current level, both as a fraction of the max-level value.
        SetProgressBar(contentsTr, "AttackPb1", GetAirAttackProgressVal(soldierId));
        SetProgressBar(contentsTr, "_AttackPb1", GetAirAttackProgressVal(GetNextLevelSoldierId(soldierId)));
        SetProgressBar(contentsTr, "AttackPb", GetGroundAttackProgressVal(soldierId));
        SetProgressBar(contentsTr, "_AttackPb", GetGroundAttackProgressVal(GetNextLevelSoldierId(soldierId)));
        SetProgressBar(contentsTr, "DefendPb", GetDefendProgressVal(soldierId));
        SetProgressBar(contentsTr, "_DefendPb", GetDefendProgressVal(GetNextLevelSoldierId(soldierId)));
        SetProgressBar(contentsTr, "LifePb", GetLifeProgressVal(soldierId));
        SetProgressBar(contentsTr, "_LifePb", GetLifeProgressVal(GetNextLevelSoldierId(soldierId)));

        // 展示士兵
        Transform posItem = rootTr.Find("Soldier");
        // On the first Open there is no model to remove. Otherwise the old model is destroyed
        // before a new one is placed under the same "Soldier" child.
        if (soldierModelTr)
        {
            UIManager.DestoryUI(soldierModelTr);
        }
        soldierModelTr = InitUISoldier(soldierId, posItem);

        // Particle effects on the model are switched off by deactivating their GameObjects, so the
        // preview shows the model without them.
        ParticleSystem[] PSArray = soldierModelTr.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in PSArray)
        {
            ps.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the prefab from the icon key of the type's level-1 id, so every level of a type shows
    /// the same model. The model is moved onto the UI_0 layer with all its children and parented
    /// first, so the per-type position, scale and rotation apply relative to itemTr.
    /// </summary>
    private static Transform InitUISoldier(string soldierId, Transform itemTr)
    {
        string ss = UtilString.GetTypeFromId(soldierId);
        string s_key = ArmyNatureInfo.GetIcon(UtilString.GetIdFromTypeLevel(ss, 1));
        GameObject buildingPrefab = UIManager.GetUIPrefab(string.Format("Role/{0}", s_key));
        GameObject model = Instantiate(buildingPrefab) as GameObject;
        UtilUnity.SetLayerRecursive(model.transform, LayerMask.NameToLayer("UI_0"));
        model.transform.parent = itemTr;
        model.transform.localPosition = SoldierBuildInfo.GetModelPos(ss);
        model.transform.localScale = SoldierBuildInfo.GetModelScale(ss);
        model.transform.localRotation = SoldierBuildInfo.GetModelRot(ss);
        return model.transform;
    }
    
    /// <summary>
    /// Transform.Find returns null for a missing child name, so a name absent from the prefab
    /// throws here instead of being skipped.
    /// </summary>
    private static void SetLabel(Transform parent, string name, string text)
    {
        parent.Find(name).GetComponent<UILabel>().text = text;
    }

    private static void SetProgressBar(Transform parent, string name, float val)
    {
        parent.Find(name).GetComponent<UISlider>().value = val;
    }

    /// <summary>
    /// Returns the fraction of the max-level value: air attack 30 against a max of 120 gives 0.25.
    /// maxVal is a float, so the division is floating point. A max of zero or less returns 0. The
    /// three methods below apply the same rule to ground attack, defense and hp.
    /// </summary>
    private static float GetAirAttackProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetAirAttack(GetMaxSoldierId(soldierId));
        if(maxVal > 0)
        {
            return ArmyNatureInfo.GetAirAttack(soldierId)/maxVal;
        }
        return 0f;
    }

    private static float GetGroundAttackProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetGroundAttack(GetMaxSoldierId(soldierId));
        if(maxVal > 0)
        {
            return ArmyNatureInfo.GetGroundAttack(soldierId)/maxVal;
        }
        return 0;
    }

    private static float GetDefendProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetDefense(GetMaxSoldierId(soldierId));
        if(maxVal > 0)
        {
            return ArmyNatureInfo.GetDefense(soldierId)/maxVal;
        }
        return 0;
    }

    private static float GetLifeProgressVal(string soldierId)
    {
        float maxVal = ArmyNatureInfo.GetHp(GetMaxSoldierId(soldierId));
        if(maxVal > 0)
        {
            return ArmyNatureInfo.GetHp(soldierId)/maxVal;
        }
        return 0;
    }

    public static string GetMaxSoldierId(string sId)
    {
        string soldierType = UtilString.GetTypeFromId(sId);

        return UtilString.GetIdFromTypeLevel(soldierType, SoldierBuildInfo.GetMaxLevel(soldierType));
    }
    
    /// <summary>
    /// Returns level + 1, capped at the max. With a max of 10, level 3 gives level 4 and level 10
    /// gives level 10 again, so at the cap the returned id equals the input.
    /// </summary>
    private static string GetNextLevelSoldierId(string sId)
    {
        string soldierType = UtilString.GetTypeFromId(sId);

        int nextLevel = 0;
        if(SoldierBuildInfo.GetMaxLevel(soldierType) == UtilString.GetLevelFromId(sId))
        {
            nextLevel = UtilString.GetLevelFromId(sId);
        }else
        {
            nextLevel = UtilString.GetLevelFromId(sId) + 1;
        }

        return UtilString.GetIdFromTypeLevel(soldierType, nextLevel);
    }
	#endregion
}
