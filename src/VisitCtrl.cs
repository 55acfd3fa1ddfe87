/*
 * Runs a read-only visit to another player's base and returns home afterwards. Static entry points
 * send a request over TcpRpc, and the server reply comes back through GetJsonVisitArena,
 * ClientVisitHome or _ClientVisitHome. The reply is kept in the static _json, and a fresh
 * VisitCtrl module is created through Main.AddModule. Awake builds the panel, then Start runs
 * _StartVisit, which clears the main scene, registers tap handlers, spawns buildings and soldiers
 * from _json and fills the panel labels. OnTap and OnTapArmy then keep either one building or one
 * soldier selected, and the panel's home button runs _GoHome to tear everything down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class VisitCtrl : MonoBehaviour {
  /// <summary>
  /// Shared by every call of GetTappedSoldier, which overwrites it on each tap.
  /// </summary>
  static Ray ray;

  /// <summary>
  /// Server reply waiting to be built into the scene; _StartVisit reads it after one frame and then
  /// sets it back to null, so each reply is used once.
  /// </summary>
  static object _json = null;
  /// <summary>
  /// The static fields survive from one module to the next; each entry point deletes the old module
  /// before creating and storing the new one.
  /// </summary>
  static VisitCtrl instance = null;
  static GameObject myui = null;
  static string MAIN_UI_PATH = "UI/Panels/VisitPanel";
  /// <summary>
  /// Maps each grid key to the building on that cell, so a tap position can be turned into a
  /// building in GetHitInfo.
  /// </summary>
  readonly Dictionary<int, BuildingBase> indexedBuildings = new Dictionary<int, BuildingBase>();

  public BuildingBase SelectedBuilding { get; private set; }
  public static VisitCtrl Instance {
    get {
      return instance;
    }
  }
  /// <summary>
  /// Filled only by OnTapArmy, which clears it first, so it holds at most one soldier.
  /// </summary>
  static List<Soldier> selectedSoldiers = new List<Soldier>();
  public GameObject DraggingBuildingBase { get; private set; }

  /// <summary>
  /// Sends the id as the only argument of a fixed command; unlike ServerVisitHome this is not
  /// throttled by hassendmsg.
  /// </summary>
  public static void SendVisitArenaDef (string id) {//好友那边
    UtilLog.LogDebug ("Request to visit arena = " + id);
    var command1031 = 1078;
    var args1031 = new List<object> ();
    args1031.Add (id);
    TcpRpc.Call (command1031, args1031);
  }

  /// <summary>
  /// Skips the hassendmsg check and does not copy the resource values, so the panel shows whatever
  /// Gold, Mineral, Gas and DarkMatter last held, which starts at 0.
  /// </summary>
  public static void GetJsonVisitArena (object args) {
    UtilLog.LogDebug ("get arena def info ");
    Loading.BeginShow (Loading.LoadingType.FightProgress);
    _json = args;
    if (instance) {
      Main.DelModule (instance);
    }
    instance = ( VisitCtrl )Main.AddModule (typeof (VisitCtrl), "VisitCtrl");

  }
  /// <summary>
  /// Copied from UserData.Instance when a home-visit reply arrives, and written into the panel's
  /// resource labels by _StartVisit.
  /// </summary>
  static int Gold = 0;
  static int Mineral = 0;
  static int Gas = 0;
  static int DarkMatter = 0;

  /// <summary>
  /// Throttle flag: set when a request is sent and cleared by the reply or by ResetCallBack after 3
  /// s. For example, if a request goes out at t=0 and the reply arrives at t=3.5, the flag is
  /// already false and the reply is ignored.
  /// </summary>
  static bool hassendmsg = false;
  public static void ServerVisitHome (string id) {//本地场景那边

    if (hassendmsg) {

      return;
    }
    int command = 1046;
    List<object> args = new List<object>() {
			id,
		};
    TcpRpc.Call (command, args);
    hassendmsg = true;
    TimeManager.RunAfterTime (3f, ResetCallBack);
  }

  static void ResetCallBack (System.Object args) {
    hassendmsg = false;
  }
  /// <summary>
  /// Accepts a reply only while a request is still pending. _json is assigned after AddModule,
  /// which is still in time because _StartVisit waits a frame before reading it.
  /// </summary>
  public static void ClientVisitHome (object json) {
    if (!hassendmsg) {
      return;
    }
    if (UserData.Instance == null) {
      return;
    }
    Loading.BeginShow (Loading.LoadingType.FightProgress);
    Gold = UserData.Instance.Gold;
    Mineral = UserData.Instance.Mineral;
    Gas = UserData.Instance.Gas;
    DarkMatter = UserData.Instance.GetDarkMatter ();


    if (instance) {
      Main.DelModule (instance);
    }
    instance = ( VisitCtrl )Main.AddModule (typeof (VisitCtrl), "VisitCtrl");
    _json = json;
    hassendmsg = false;

  }
  /// <summary>
  /// Does the same work as ClientVisitHome but without showing the loading screen.
  /// </summary>
  public static void _ClientVisitHome (object json) {
    if (UserData.Instance == null) {
      return;
    }
    if (!hassendmsg) {
      return;
    }
    Gold = UserData.Instance.Gold;
    Mineral = UserData.Instance.Mineral;
    Gas = UserData.Instance.Gas;
    DarkMatter = UserData.Instance.GetDarkMatter ();


    if (instance) {
      Main.DelModule (instance);
    }
    instance = ( VisitCtrl )Main.AddModule (typeof (VisitCtrl), "VisitCtrl");
    _json = json;

    hassendmsg = false;
  }


  public static void ClearUserData () {
    Clear ();
  }
  /// <summary>
  /// Deletes the module, destroys the panel and resets the throttle, so the next ServerVisitHome
  /// can send at once.
  /// </summary>
  public static void Clear () {
    if (instance) {
      Main.DelModule (instance);
      instance = null;
    }
    if (myui) {
      UnityEngine.Object.Destroy (myui);
      myui = null;
    }
    hassendmsg = false;
  }


  public void SetActive (bool active) {
    if (myui) {
      myui.SetActive (active);
    }
  }

  /// <summary>
  /// A selected soldier takes priority over a building. A building at level 0 is shown as "Lv 1",
  /// while level 3 stays "Lv 3".
  /// </summary>
  public string GetSelectedName () {
    if (selectedSoldiers.Count > 0) {
      return string.Format ("{0} Lv {1}", ( string )SoldierBuildInfo.GetCellValue (selectedSoldiers [0].Type, "name"), selectedSoldiers [0].Level);
    }
    if (SelectedBuilding) {
      return string.Format ("{0} Lv {1}", BuildingInfo.GetName (SelectedBuilding.Id), SelectedBuilding.Level == 0 ? SelectedBuilding.Level + 1: SelectedBuilding.Level);
    }
    return string.Empty;
  }

  /// <summary>
  /// In the soldier branch, the panel and menu are hidden and OnCloseSoldierInfo brings both back
  /// when the info window closes.
  /// </summary>
  public void ShowInfo () {
    if (SelectedBuilding) {
      BuildingInfoCtrl.ShowVisit ();
      SetActive (false);
    }
    else if (selectedSoldiers.Count > 0) {
      SoldierInfoCtrl.Open (UtilString.GetIdFromTypeLevel (selectedSoldiers [0].Type, selectedSoldiers [0].Level), OnCloseSoldierInfo);
      SetActive (false);
      BuildingMenu.IHideVisit ();
    }
  }
  void OnCloseSoldierInfo (object args) {
    SetActive (true);

    BuildingMenu.ShowVisit ();
  }

  /// <summary>
  /// Spreads the scene build over several frames. _json must be a list whose first element is a
  /// dictionary holding buildingList, soldierList and name; jungong and vip_level are optional, and
  /// vip_level defaults to 0.
  /// </summary>
  IEnumerator _StartVisit () {
    yield return 0;
    Main.ClearSceneMain (false);
    // Tap handlers are registered here, before the buildings exist.
    _OnEnable ();
    yield return 0;
    var list = ( List<object> )_json;
    var dict = ( Dictionary<string, object> )list [0];
    var buildingList = ( List<object> )dict ["buildingList"];
    var soldierList = ( List<object> )dict ["soldierList"];
    var name = ( string )dict ["name"];
    if (dict.ContainsKey ("jungong")) {
      var jungong = Convert.ToInt32 (dict ["jungong"]);
      myui.transform.Find ("UserInfo/Rank").gameObject.GetComponent<UILabel> ().text = RankInfo.GetNameByJungong (jungong);
    }
    var vip_level = 0;
    if (dict.ContainsKey ("vip_level")) {
      vip_level = Convert.ToInt32 (dict ["vip_level"]);
    }

    CreateVisitBuilding (buildingList);
    CreateSoldier (soldierList);

    // InitBase creates DraggingBuildingBase, which Select and Deselect use to show and hide the
    // footprint.
    BuildingMenu.Init ();
    InitBase ();

    myui.transform.Find ("UserRes/DarkMatter/Num").gameObject.GetComponent<UILabel> ().text = UtilMath.FormatDouHao (DarkMatter);
    myui.transform.Find ("UserRes/Gas/Num").gameObject.GetComponent<UILabel> ().text = UtilMath.FormatDouHao (Gas);
    myui.transform.Find ("UserRes/Mineral/Num").gameObject.GetComponent<UILabel> ().text = UtilMath.FormatDouHao (Mineral);
    myui.transform.Find ("UserRes/Gold/Num").gameObject.GetComponent<UILabel> ().text = UtilMath.FormatDouHao (Gold);
    myui.transform.Find ("UserInfo/NickName").gameObject.GetComponent<UILabel> ().text = name;
    myui.transform.Find ("UserInfo/VIP").gameObject.GetComponent<UILabel> ().text = "VIP:" + vip_level.ToString ();
    _json = null;
    yield return 0;

    AudioManager.PlayVisitSceneBg ();
    yield return 0;
    Loading.EndShow ();
    MainCamera.Instance.PlayCameraInitEffect ();
  }

  void Start () { // 从服上获取拜访地图数据
    StartCoroutine ("_StartVisit");
  }

  /// <summary>
  /// Runs before Start, so myui exists when _StartVisit writes its labels. Any panel left by an
  /// earlier module is destroyed first, and the CreateBtn child is wired to HomeClickCallBack.
  /// </summary>
  void Awake () {
    if (myui) {
      UnityEngine.Object.Destroy (myui);
    }
    myui = UIManager.InstantiateToParent (MAIN_UI_PATH, "/UIRoot/Camera/Stretch/StretchPanel", "VisitPanel").gameObject;
    UIEventManager.RegisterClickEvent (UtilUnity.GetFullPath (myui.transform.Find ("CreateBtn")), HomeClickCallBack);
  }

  /// <summary>
  /// Turns each server entry's type, id, level and pos into the bldtype, id, bldlvl and bldcoor
  /// keys that BuildingUtil.NewVisitBuilding reads, with a zeroed cash, mine and dark map.
  /// Buildings are parented to the static instance and indexed by footprint.
  /// </summary>
  public  void CreateVisitBuilding (List<object> list) {
    var count = list.Count;
    for (int i = 0; i < count; i++) {
      var comp = ( Dictionary<string, object> )list [i];
      var buildingList = new Dictionary<string, object> ();
      var proList = new Dictionary<string, object> ();
      buildingList ["bldtype"] = comp ["type"];
      buildingList ["id"] = comp ["id"];
      buildingList ["bldlvl"] = comp ["level"];
      buildingList ["bldcoor"] = comp ["pos"];
      proList ["cash"] = 0;
      proList ["mine"] = 0;
      proList ["dark"] = 0;
      buildingList ["bld_rc_map"] = proList;

      var building = BuildingUtil.NewVisitBuilding (instance.transform, buildingList);
      AddSingleBoundingArea (building);
      if (building.Type == "b1001") {//挖矿
        FarmerCrystal.StartFarmer (building);
      }
      building.Uid = ( string )comp ["id"];
    }




  }

  /// <summary>
  /// The pos values are unboxed as Int64, so they must arrive as boxed longs; the other numeric
  /// fields go through Convert and accept any numeric type.
  /// </summary>
  void CreateSoldier (List<object> list) {
    var count = list.Count;
    for (int i = 0; i < count; i++) {
      var node = ( Dictionary<string, object> )list [i];
      var position = Int2.zero;
      var posit = ( List<object> )node ["pos"];
      position.x = ( int )( Int64 )posit [0];
      position.y = ( int )( Int64 )posit [1];
      var uid = ( string )node ["id"];
      var type = ( string )node ["type"];
      var hp = Convert.ToInt32 (node ["hp"]);
      var state = ( SoldierCommandState )Convert.ToInt32 (node ["state"]);
      var level = Convert.ToInt32 (node ["level"]);
      // Grid coordinates are turned into a world position by MassPointCtrl before spawning.
      var pos = MassPointCtrl.ScaledInt2ToPos (position);
      var soldier = MassPointCtrl.SpawnSoldier (uid, type, level, pos);

      soldier.SetCommandState (state);
      soldier.Hp = hp;

    }
  }

  /// <summary>
  /// The numbers 1000 and 9000 are also the keys OnDisable unregisters with, so both places must
  /// keep the same values.
  /// </summary>
  void _OnEnable () {
    FingerManager.RegisterEvent (FingerManager.GestureType.Tap, 1000, OnTapArmy);
    FingerManager.RegisterEvent (FingerManager.GestureType.Tap, 9000, OnTap);
  }
    
  void OnDisable () {    
    FingerManager.UnregisterEvent (FingerManager.GestureType.Tap, 1000);
    FingerManager.UnregisterEvent (FingerManager.GestureType.Tap, 9000);
  }
    
  /// <summary>
  /// A tap off any building, or off the build area, clears every selection and consumes
  /// the tap; GetHitInfo gives a building only after a build-area hit, so the !hit check is a guard.
  /// </summary>
  bool OnTap (object param) {
    // Returning false leaves taps on the UI to other handlers.
    if (UIManager.IsUITouched ()) {
      return false;
    }
    var args = ( List<object> )param;
    var fingerPos = ( Vector2 )args [1];
    Vector3 hitPos;
    BuildingBase hitBuilding;
    var hit = GetHitInfo(fingerPos, out hitPos, out hitBuilding);
    TapEffect.ShowTapEffect (fingerPos, Color.white);
    if (hitBuilding == null) {
      if (SelectedBuilding != null) {        
        Deselect (SelectedBuilding);
        SelectedBuilding = null;
      }
      if (selectedSoldiers.Count > 0) {
        UnselectAllSoldiers ();
        BuildingMenu.HideVisit ();
      }
      return true;
    }

    if (!hit) {
      return false;
    }
    // Tapping the building that is already selected changes nothing.
    if (hitBuilding == SelectedBuilding) {
      return true;
    }
    if (SelectedBuilding != null) {  
      Deselect (SelectedBuilding);
    }
    if (selectedSoldiers.Count > 0) {
      UnselectAllSoldiers ();
      BuildingMenu.HideVisit ();
    }
    SelectedBuilding = hitBuilding;
    Select (SelectedBuilding);

    return true;
  }


  /// <summary>
  /// Soldier taps are refused while the UI is touched, while a mass point is being set, or while
  /// CityBuildingCtrl has a building selected.
  /// </summary>
  public static bool CanSelectArmy () {
    if (UIManager.IsUITouched ()) {
      return false;
    }
    if (MassPointCtrl.IsSettingMassPoint ()) {
      return false;
    }
    if (CityBuildingCtrl.Instance != null && CityBuildingCtrl.Instance.SelectedBuilding != null) {
      return false;
    }
    return true;
  }

  public static bool CanSelect (Soldier soldier) {
    if (soldier == null) {
      return false;
    }
    if (soldier.side == Side.defenseSide) {
      return false;
    }
    // A soldier younger than 2 s of real time cannot be picked; one created at 10.0 s and tapped
    // at 11.5 s is rejected.
    if (Time.realtimeSinceStartup - soldier.createTime < 2.0f) {
      return false;
    }
    return true;
  }

  public static void UnselectAllSoldiers () { 
    foreach (var soldier in selectedSoldiers) {      
      // Entries whose objects were destroyed compare equal to null and are skipped.
      if (soldier == null) {
        continue;
      }
      soldier.ShowSelection (false);
    }
    selectedSoldiers.Clear ();
  }

  public static Soldier GetTappedSoldier (Vector2 screenPos) {
    Soldier soldier = null;
    ray = UnityEngine.Camera.main.ScreenPointToRay (new Vector3 (screenPos.x, screenPos.y, 0.0f));
    RaycastHit hit;
    var unitSelectLayer = LayerMask.NameToLayer ("UnitSelect");
    // The mask 1 << layer limits the ray to the UnitSelect layer. The hit object may still lack a
    // Soldier component, in which case the result is null.
    if (Physics.Raycast (ray, out hit, float.MaxValue, 1 << unitSelectLayer)) {
      soldier = hit.transform.GetComponent<Soldier> ();
    }

    return soldier;
  }
  
  static Soldier GetClickedSoldier (Vector2 fingerPos) {
    var worldPos = MainCamera.Instance.GetEyesightPos (fingerPos);
    Soldier soldier = null;
    soldier = GetTappedSoldier (fingerPos);
    if (!CanSelect (soldier)) {
      return null;
    }
    return soldier;
  }
  
  /// <summary>
  /// Selects only the tapped soldier, clears any building selection and shows the visit menu.
  /// </summary>
  bool OnTapArmy (object param) {
    if (!CanSelectArmy ()) {
      return false;
    }
    var args = ( List<object> )param;
    var fingerPos = ( Vector2 )args [1];
    var soldier = GetClickedSoldier (fingerPos);      
    if (soldier == null) {      
      return false;
    }
    UnselectAllSoldiers ();
    soldier.ShowSelection (true);
    selectedSoldiers.Add (soldier);  
    if (SelectedBuilding) {
      Deselect (SelectedBuilding);
      SelectedBuilding = null;
    }
    BuildingMenu.ShowVisit ();

    return true;
  }

  /// <summary>
  /// Returns false, with a zero position, when the ray misses every BuildArea-tagged collider.
  /// Otherwise it picks the building in this order: the selected building if hit, then the building
  /// on the tapped grid cell, then the first hit collider carrying a BuildingBase. If none is found
  /// it returns true with a null building.
  /// </summary>
  public bool GetHitInfo (Vector2 fingerPos, out Vector3 hitPos, out BuildingBase hitBuilding) {
    var ray = UnityEngine.Camera.main.ScreenPointToRay (new Vector3 (fingerPos.x, fingerPos.y, 0.0f));
    var hits = Physics.RaycastAll (ray);
    hitBuilding = null;
    hitPos = Vector3.zero;
    
    var hitArea = false;
    foreach (var hit in hits) {        
      if (hit.collider.gameObject.tag == "BuildArea") {
        hitPos = hit.point;
        hitArea = true;
        break;
      }
    }
    if (!hitArea) {      
      hitPos = Vector3.zero;
      return false;
    }
    // first, try to find selected building
    foreach (var hit in hits) {        
      var building = hit.collider.gameObject.GetComponent<BuildingBase>();
      if (building && building == SelectedBuilding) {
        hitBuilding = building;
        return true;
      }
    }
    // Floors the hit point's x and z into a grid cell, so a hit at (12.7, 0, 5.2) looks up cell
    // (12, 5).
    var tapCoor = new Int2 (Mathf.FloorToInt (hitPos.x), Mathf.FloorToInt (hitPos.z));
    var tmp = GetBuildingByCoor (tapCoor);
    if (tmp != null) {        
      hitBuilding = tmp;
      return true;
    }
    foreach (var hit in hits) {        
      var building = hit.collider.gameObject.GetComponent<BuildingBase>();
      if (building) {
        hitBuilding = building;
        return true;
      }
    }               
    hitBuilding = null;
    return true;
  }

  /// <summary>
  /// An empty cell raises KeyNotFoundException, which is turned into a null result.
  /// </summary>
  public BuildingBase GetBuildingByCoor (Int2 coor) {
    var key = UtilMap.MakeGridKey (coor.x, coor.y);
    try {
      return indexedBuildings [key];
    }
    catch (KeyNotFoundException) {
      return null;
    }
  }
 
  /// <summary>
  /// Unconfirmed buildings are left out of the index. A later building overwrites any overlapping
  /// cells.
  /// </summary>
  public void AddSingleBoundingArea (BuildingBase building) {
    if (building.IsUnconfirmed) {
      return;
    }
    foreach (var coor in building.BoundingArea) {
      var key = UtilMap.MakeGridKey (coor.x, coor.y);
      indexedBuildings [key] = building;
    }
  }
 
  void Select (BuildingBase building) {
    ShowBase (building);
    BuildingMenu.ShowVisit ();
    // An upgrading building plays a fixed sound instead of its own selection sound.
    if (building.State == BuildingState.Upgrading) {
      AudioManager.PlayOnce ("m150");
    }
    else {
      AudioManager.PlaySelectBuilding (building.Id);
    }
    CityBuildingCtrl.ShowAttackRange (building);
    BuildingUtil.PlaySelectEffect (building.transform);
    BuildingTweenColor.AddShow (building);
    SelectArmy.UnselectAllSoldiers ();
  }

  void Deselect (BuildingBase building) {
    BuildingTweenColor.Clear ();
    BuildingMenu.HideVisit ();
    DraggingBuildingBase.SetActive (false);
    CityBuildingCtrl.HideAttackRange ();
  }
  
  /// <summary>
  /// Scales the footprint by Size and tiles its texture Size times, so a size-3 building gets a 3×3
  /// green base at height 0.4 under its centre.
  /// </summary>
  public void ShowBase (BuildingBase building) {
    DraggingBuildingBase.transform.localScale = new Vector3 (building.Size, building.Size, building.Size);   
    DraggingBuildingBase.transform.localPosition = new Vector3 (building.transform.position.x, 0.4f, building.transform.position.z);
    DraggingBuildingBase.renderer.material.mainTextureScale = new Vector2 (building.Size, building.Size);
    DraggingBuildingBase.renderer.material.color = Color.green;
    DraggingBuildingBase.SetActive (true);
  }
  
  void InitBase () {
    var prefab = AssetManager.GetAsset ("Building/BuildingBase.prefab") as GameObject;
    DraggingBuildingBase = Instantiate (prefab) as GameObject;
    DraggingBuildingBase.transform.parent = transform;
    DraggingBuildingBase.name = "BuildingBase";
    DraggingBuildingBase.SetActive (false);
    // The mesh renderer starts disabled, so the footprint stays unseen even after ShowBase
    // activates it.
    DraggingBuildingBase.GetComponent<MeshRenderer> ().enabled = false;
  }

  void HomeClickCallBack (System.Object args) {
    AudioManager.PlayOnce ("m151");
    StartCoroutine ("_GoHome");
  }
  /// <summary>
  /// Shows the loading screen, resets soldiers and mass points, destroys the panel and menu, then
  /// waits 0.5 s before deleting the module and rebuilding the main scene.
  /// </summary>
  IEnumerator _GoHome () {
    Loading.BeginShow (Loading.LoadingType.FightProgress);
    yield return 0;
    SoldierUtil.Init ();
    yield return 0;
    MassPointCtrl.Clear ();
    yield return 0;

    if (myui) {
      UnityEngine.Object.Destroy (myui);
      myui = null;
    }
    BuildingMenu.Clear ();

    yield return new WaitForSeconds (0.5f);
    if (instance) {
      Main.DelModule (instance);
      instance = null;
    }
    Main.InitSceneMain ();
    FarmerCrystal.DelAllFarmer ();
    yield return 0;

  }
}
