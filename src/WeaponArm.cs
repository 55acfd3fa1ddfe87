/*
 * Drives an equipment panel with four tabs (soldier, mecha, airplane, building) and six numbered
 * slots. The open tab sets curUseType, and UpdateIcons and UpdateDesc redraw each slot from
 * WeaponSystem data for that type. A slot shows an icon, an empty "add" marker or a locked marker,
 * and slots unlock from the level returned by WeaponSystem.GetJunxiekuLevel. Clicking an open slot
 * filters and sorts the library weapons and opens WeaponChoose. The chosen weapon is sent to the
 * server as put-on or take-off through WeaponRpc.
 */
using System.Collections.Generic;
using WeaponDataStructure;

public class WeaponArm : WeaponSubSystem {
  public const int ARM_ICON_SIZE = 6;

  private UseType curUseType;
  //对应的sheet和页码
  private static Dictionary<UseType, string> sheetTable = new Dictionary<UseType, string>(){
   { UseType.Soldier,"Soldier"},
   { UseType.Mecha,"Mecha"},
   { UseType.AirPlane,"AirPlane"},   
   { UseType.Building,"Building"},
  };

  public override string GetPrefabPath() {
    return "UI/Weapon/WeaponArm";
  }
  
  public override string GetName() {
    return "WeaponArm"; 
  }

  public override void Open() {
    base.Open();

    // ShowSheet sets curUseType, which every later redraw depends on.
    ShowSheet(UseType.Soldier);
    UpdateIcons();
    RegisterEvents();
  }

  /// <summary>
  /// Removes the children named "icon" and "quality" that ShowIconAtPos creates, so redrawing a
  /// slot does not stack icons.
  /// </summary>
  private void DelIconAtPos (int pos) {
    var armPath = string.Format("Arm/Pos{0}", pos);
    var armPosTr = panelTr.Find(armPath);
    UIManager.DestoryUI(armPosTr.Find("icon"));
    UIManager.DestoryUI(armPosTr.Find("quality"));

  }

  private void ShowIconAtPos (string weaponID, int pos) {
    var armPath = string.Format("Arm/Pos{0}", pos);
    var armPosTr = panelTr.Find(armPath);

    var iconGO = WeaponSystem.CreateIconByID(weaponID);  
    iconGO.name = "icon";
    iconGO.transform.parent = armPosTr;
    iconGO.transform.localPosition = new UnityEngine.Vector3(0f, 1f, 0f);
    iconGO.transform.localScale = UnityEngine.Vector3.one;
    // The icon is forced to 82×82, and the quality frame is laid over it at the same local offset.
    iconGO.gameObject.GetComponent<UISprite>().width = 82;
    iconGO.gameObject.GetComponent<UISprite>().height = 82;

    var qualityGO = WeaponSystem.CreateQualityFrame(WeaponSystem.GetWeaponQuality(weaponID));
    qualityGO.name = "quality";
    qualityGO.transform.parent = armPosTr;
    qualityGO.transform.localPosition = new UnityEngine.Vector3(0f, 1f, 0f);
    qualityGO.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
  }

  private void ClearIcons () {
    for (int i = 1; i <= ARM_ICON_SIZE; ++i) {
      DelIconAtPos(i);
    }
  }

  /// <summary>
  /// 设置开启状态
  /// </summary>
  /// <param name="pos"></param>
  /// <param name="open"></param>
  private void SetOpenState(int pos, bool open) {
    if (panelTr == null) {
      return;
    }
    panelTr.Find(string.Format("Arm/Pos{0}/add", pos)).gameObject.SetActive(open);
    panelTr.Find(string.Format("Arm/Pos{0}/locked", pos)).gameObject.SetActive(!open);
  }

  /// <summary>
  /// 隐藏开启状态
  /// </summary>
  /// <param name="pos"></param>
  private void HideOpenState(int pos) {
    if (panelTr == null) {
      return;
    }
    panelTr.Find(string.Format("Arm/Pos{0}/add", pos)).gameObject.SetActive(false);
    panelTr.Find(string.Format("Arm/Pos{0}/locked", pos)).gameObject.SetActive(false);
  }

  /// <summary>
  /// 更新图标显示
  /// </summary>
  private void UpdateIcons () {
    
    // Each slot is emptied first, then given an icon if a weapon of the current type sits there,
    // or otherwise the add or locked marker.
    var weaponUserData = WeaponSystem.GetWeaponData();            
    for (int i = 1; i <= ARM_ICON_SIZE; ++i) {
      DelIconAtPos(i);
      
      var weapon = weaponUserData.FindWeaponByPos(curUseType, i);
      if (WeaponDataStructure.Weapon.IsNull(weapon)) {
        SetOpenState(i, HaveOpenPos(i));
      }
      else {
        ShowIconAtPos(weapon.id, i);        
        HideOpenState(i);
      }      
    }
  }

  private void UpdateDesc () {
    if (panelTr == null) {
      return;
    }
    var weaponUserData = WeaponSystem.GetWeaponData();
    //装备属性显示
    for (int i = 1; i <= ARM_ICON_SIZE; ++i) {
      var descPath = string.Format("Arm/Pos{0}/Affect", i);
      var tr = panelTr.Find(descPath);
      if (tr == null) {
        UtilLog.LogError("no armed weapon pos:" + i);
        continue;
      }

      var descText = tr.gameObject.GetComponent<UILabel>();

      //判断此位置是否开启
      if (!HaveOpenPos(i)) {
        descText.text = string.Format("军械库{0}级解锁", GetOpenPosJunxiekuLevel(i));   //未开启
      }
      else {
        var weapon = weaponUserData.FindWeaponByPos(curUseType, i);
        if (WeaponDataStructure.Weapon.IsNull(weapon)) {
          descText.text = "可装配";   //开启未装配
        }
        else {          
          descText.text = WeaponSystem.GetWeaponDesc(weapon, withName: false);
        }
      }
    }
  }

  public override void OnRefresh() {
    UpdateIcons();
    UpdateDesc(); 
    MainSceneAccesories.UpdateWeapon();    
  }

  public override void OnOperateResult(ModifyResult result) {
    UtilLog.LogDebug("WEAPON ARM OnOperateResult");
    UpdateIcons();
    UpdateDesc();   
  }

  public override void RegisterEvents() {
    var path = "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/WeaponArm";

    var sheetPath = "";
    foreach (var sheetPair in sheetTable) {                      
      sheetPath = string.Format("{0}/Sheet/{1}", path, sheetPair.Value);
      // The UseType is the click parameter, which OnClickOpenSheet casts back.
      UIEventManager.RegisterClickEvent(sheetPath, OnClickOpenSheet, sheetPair.Key);      
    }    
    for (int i = 1; i <= ARM_ICON_SIZE; ++i) {
      sheetPath = string.Format("{0}/Arm/Pos{1}", path, i);
      // The slot number is the click parameter, which OnClickArm casts back to int.
      UIEventManager.RegisterClickEvent(sheetPath, OnClickArm, i);
    }

    sheetPath = string.Format("{0}/Arm/TakeOffAll", path);
    UIEventManager.RegisterClickEvent(sheetPath, OnClickTakeOffAll);
  }
  
  /// <summary>
  /// Moves SheetFrame onto the chosen tab and turns on BgImage only for that tab before redrawing.
  /// </summary>
  private void ShowSheet(UseType useType) {
    curUseType = useType;
    var shidPath = sheetTable[curUseType];
    var sheetTr = panelTr.Find("Sheet/" + shidPath);
    panelTr.Find("Sheet/SheetFrame").localPosition = sheetTr.localPosition;
    foreach (var sheetPath in sheetTable.Values) {
      var sheetBtnTr = panelTr.Find("Sheet/" + sheetPath);
      sheetBtnTr.Find("BgImage").gameObject.SetActive(sheetPath == shidPath);
    }
    UpdateIcons();
    UpdateDesc();    
  }
   
  private void OnClickOpenSheet(object param) {
    UtilLog.LogDebug("WEAPON OnClickOpenSheet");
    ShowSheet((UseType)param);
  }

  private void OnClickTakeOffAll(object param) {    
    var serverIDs = new List<string>();
    var armedWeapons = WeaponSystem.GetWeaponData().GetArmedWeapons(curUseType);
    if (armedWeapons.Count <= 0) {
      return;
    }
    foreach (var weapon in armedWeapons.Values) {
      serverIDs.Add(weapon.serverID);      
    }    
  }

  private void OnChoosedWeapon(WeaponDataStructure.Weapon weapon, object param) {
    var pos = (int)param;
    UtilLog.LogDebug("ON CHOOSE WEAPON :" + weapon.serverID + "," + pos);
    // A null-like choice means take off: only the weapon currently in this slot, if any, is
    // removed on the server.
    if (WeaponDataStructure.Weapon.IsNull(weapon)) { //卸下
      var old = WeaponSystem.GetWeaponData().FindWeaponByPos(curUseType, pos);
        if (!WeaponDataStructure.Weapon.IsNull(old)) {
        WeaponRpc.C2STakeOffWeapon(old.serverID);
      }
      return;
    }
    WeaponRpc.C2SPutOnWeapon(weapon.serverID, pos);
  }

  /// <summary>
  /// Keeps library weapons of the current use type. It drops any weapon whose function type matches
  /// an armed weapon and whose affected-soldier list overlaps that weapon's list. For example, if
  /// slot 2 holds a weapon affecting {A, B}, a candidate of the same function type affecting {B} is
  /// dropped, unless slot 2 itself is being chosen.
  /// </summary>
  private List<WeaponDataStructure.Weapon> GetCanArmWeapons(int pos) {
    var wud = WeaponSystem.GetWeaponData();
    var libWeapon = wud.GetLibWeaponTable();
    var weapons = new List<WeaponDataStructure.Weapon>(libWeapon.Values);    
    if (weapons.Count <= 0) {
      return weapons;
    }
    var armedWeapons = new List<WeaponDataStructure.Weapon>(wud.GetArmedWeapons(curUseType).Values);
    //移除当前位置的武器，以便比较影响可装配类型
    for (int i = armedWeapons.Count - 1; i >= 0; --i) {
      if (armedWeapons[i].pos == pos) {
        armedWeapons.RemoveAt(i);
        break;
      }
    }

    // Walking backwards keeps RemoveAt from shifting entries that have not been checked yet.
    for (int i = weapons.Count - 1; i >= 0; --i) {
      var checkWeapon = weapons[i];
      var checkUseType = WeaponSystem.GetWeaponUseType(checkWeapon.id);
      if (checkUseType != curUseType) {
        //不能装配的种族武器
        weapons.RemoveAt(i);
        continue;
      }
      //是否与当前已用武器影响种族冲突
      var checkFuncType = WeaponSystem.GetWeaponFuncType(checkWeapon.id);
      foreach (var armedWeapon in armedWeapons) {
        if (WeaponSystem.GetWeaponFuncType(armedWeapon.id) != checkFuncType) {
          continue;
        }
        var armedBuildings = WeaponSystem.GetWeaponAffectSoldiers(armedWeapon);
        var affList = WeaponSystem.GetWeaponAffectSoldiers(checkWeapon);
        var isAffect = false;
        foreach (var building in affList) {
          if (armedBuildings.Contains(building)) {
            isAffect = true;
            break;
          }
        }
        if (isAffect == true) {
          weapons.RemoveAt(i);
          // The break stops a second RemoveAt on the same index once the candidate is removed.
          break;
        }   
      }
    }
    //过滤后的武器列表
    return weapons; 
  }

  private int GetOpenPosJunxiekuLevel(int pos) {
    if (pos <= 0) {
      return 0;
    }
    // Slot n unlocks at level 2n−1, so slot 3 needs level 5.
    return pos * 2 - 1;
  }

  private bool HaveOpenPos(int pos) {
    if (pos <= 0) {
      UtilLog.LogError("");
      return false;
    }
    // Integer division opens one slot per two levels: level 4 gives (4+1)/2 = 2 slots, and level 5
    // gives 3. This matches GetOpenPosJunxiekuLevel.
    var openPos = (WeaponSystem.GetJunxiekuLevel() + 1) / 2;    
    return pos <= openPos;
  }

  public void OnClickArm(object param) {
    UtilLog.LogDebug("WEAPON OnClickArm");
    var pos = (int)param;
    if (! HaveOpenPos(pos)) {
      WeaponSubSystem.ShowTips("这个位置还没有开放，请升级军械库");
      return;
    }
    var weapons = GetCanArmWeapons(pos);        
    WeaponSystem.SortWeapon(weapons, false);
    // param, the slot number, goes to WeaponChoose along with OnChoosedWeapon, which reads its
    // param as that slot.
    WeaponChoose.Show(OnChoosedWeapon, param, true, weapons);
  }  
}
