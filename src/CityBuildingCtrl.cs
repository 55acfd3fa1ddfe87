/*
 * Manages the main scene's placed buildings through one shared instance, set in Awake, that
 * indexes them three ways: by uid in KeyBuildings, by type string in TypedBuildings, and by
 * occupied grid cell in indexedBuildings and the flat BoundingArea list. The static helpers and
 * server handlers all reach the data through that instance. S2CUpdateBuilding either updates a
 * known building or creates one and registers it through InitSingleBuilding, and S2CMoveBuilding
 * repositions one. A purchase places an unconfirmed preview at a free spot, which
 * ConfirmCreateBuilding sends to the server and CancelCreateBuilding discards. Gesture handlers
 * registered in OnEnable drive tap selection, resource collection and drag-moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class CityBuildingCtrl : MonoBehaviour
{
    /// <summary>
    /// Shared ring object shown around a defense building. ShowAttackRange creates it on first use
    /// and reparents it onto whichever building it is shown for.
    /// </summary>
    public static Transform outerAttackRange;
    /// <summary>
    /// Static, so the tag lookup in Init runs only once across instances. SetBuildingAreaColor does
    /// nothing while it is null.
    /// </summary>
    public static BuildingArea BuildingArea;
    /// <summary>
    /// Maps a grid key from UtilMap.MakeGridKey to the building covering that cell.
    /// AddSingleBoundingArea fills it, RemoveSingleBoundingArea clears it per cell, and hit tests
    /// and the free-space search read it. A later building indexed on the same cell overwrites the
    /// earlier entry.
    /// </summary>
    private readonly Dictionary<int, BuildingBase> indexedBuildings = new Dictionary<int, BuildingBase>();
    private bool disableDrag;
    /// <summary>
    /// Preview building created by a purchase and not yet confirmed. While it is set, map taps are
    /// swallowed and drags move this building instead of the normal selection.
    /// </summary>
    private BuildingBase unconfirmedBuilding;

    /// <summary>
    /// Arena object created in Init and destroyed by either path of Clear.
    /// </summary>
    private GameObject ArenaBuilding;

    /// <summary>
    /// Buildings grouped by type string. DeleteBuilding removes a type's key once its list is
    /// empty, so readers check ContainsKey or use GetBuildingsByType before indexing.
    /// </summary>
    public Dictionary<string, List<BuildingBase>> TypedBuildings { get; private set; }
    public BuildingBase Home { get; private set; }
    public BuildingBase Alliance { get; private set; }
    public BuildingBase FusionResearcher { get; private set; }
    /// <summary>
    /// Buildings keyed by server uid. InitSingleBuilding also uses the uid as the GameObject name.
    /// </summary>
    public Dictionary<string, BuildingBase> KeyBuildings { get; private set; }

    /// <summary>
    /// Set by a drag begin that grabbed a building and cleared by the matching drag end. OnTap
    /// ignores map taps while it is true.
    /// </summary>
    public bool IsMovingBuilding { get; set; }
    public BuildingBase SelectedBuilding { get; set; }
    /// <summary>
    /// Single ground tile created by InitBase. ShowBase scales and tints it under the building
    /// being moved.
    /// </summary>
    public GameObject DraggingBuildingBase { get; private set; }
    /// <summary>
    /// Flat list of the cells occupied by confirmed buildings. ShowBase tests a preview's footprint
    /// against it to detect overlap.
    /// </summary>
    public List<Int2> BoundingArea { get; private set; }
    public int UpgradingBuildings { get; set; }

    public bool DisableDrag
    {
        get { return disableDrag; }
        set { disableDrag = value; }
    }

    private static CityBuildingCtrl _instance = null;

    public static CityBuildingCtrl Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Payload is a list of [uid, building data dictionary]. A known uid updates that building in
    /// place. An unknown uid creates a building under this transform and registers it. In
    /// fight-progress loading, the loading screen ends once the registered count reaches
    /// UserData.GetTotalBuildingAmount(); for example, with a total of 30 it ends when the 30th
    /// building arrives.
    /// </summary>
    public static void S2CUpdateBuilding(object json)
    {
        // Drops messages that arrive before Awake or after Clear(true) has released the instance.
        if (!_instance)
            return;
        var info = json as List<object>;
        if (_instance.KeyBuildings.ContainsKey((string) info[0]))
        {
            var building = _instance.KeyBuildings[(string) info[0]];
            BuildingUtil.UpdateBuilding(building, info[1] as Dictionary<string, object>);
            BuildingShop.UpdateCanBuildCount();
        }
        else
        {
            var building = BuildingUtil.NewBuilding(_instance.transform, info[1] as Dictionary<string, object>);
            // NewBuilding can return null, and then nothing is registered.
            if (building == null)
                return;
            building.Uid = (string) info[0];
            _instance.InitSingleBuilding(building);

            // Reports this building's id to the login progress before the loading checks.
            Login.initBuildingProgress(building.Id);
            if (!FightCtrl.IsExitingFight)
            {
                StaticShowLoading.EndMainSceneAnimation();
            }

            // The remaining steps only finish the fight-progress loading screen. In any other
            // loading mode, each new building stops here.
            if (Loading.Type != Loading.LoadingType.FightProgress)
                return;
            int curBuildingLmt = UserData.GetTotalBuildingAmount();
            int currBuildingAmount = GetCurrentBuildingAmount();
            if (currBuildingAmount >= curBuildingLmt)
            {
                BuildingShop.UpdateCanBuildCount();

                // 当所有建筑都完成了以后，主动让玩家升一次级.
                ExtraTipCtrl.ShowHomeLevelUp();
                Loading.EndShow();
                BaseMissionGuide.ShowNewbieGuideFrame();
                if (FightCtrl.IsExitingFight)
                {
                    StaticShowLoading.PlayMainSceneAnimation();
                }
            }
        }
    }

    /// <summary>
    /// Payload is [uid, x, y]. Convert.ToInt32 accepts whichever boxed numeric type the decoded
    /// message carries.
    /// </summary>
    public static void S2CMoveBuilding(object json)
    {
        if (!_instance)
            return;
        var info = json as List<object>;
        _instance.SyncBuildingCoor((string) info[0], Convert.ToInt32(info[1]), Convert.ToInt32(info[2]));
    }

    /// <summary>
    /// Refuses a blocked spot (CanReach false). When the build queue is full, it offers the
    /// building with the least remaining upgrade time for immediate completion instead. Otherwise
    /// it sends type, coordinates and gold cost with TcpRpc 1004 and then destroys the local
    /// preview.
    /// </summary>
    public static void ConfirmCreateBuilding(UIEventSender evtSender)
    {
        SelectArmy.UnselectAllSoldiers();
        // Precondition: a purchase preview exists, because unconfirmedBuilding is read here
        // without a check.
        if (!_instance.unconfirmedBuilding.CanReach)
        {
            AudioManager.PlayCannotReachAudio();
            TinyTip.Instance().SetTip("此处已被占用！请移动至空地。");
            return;
        }
        if (!CanCreateOrUpgradeBuild())
        {
            AudioManager.PlayWarningAudio();
            var pickBuilding = Instance.GetTheUpgradingBuildings();
            CompletedImmediately.Instance().SetVisible(true);
            CompletedImmediately.Instance().RefreshValue(pickBuilding.gameObject, pickBuilding.Type, pickBuilding.Level);
            CompletedImmediately.SetFollowUp(2);
            return;
        }

        var param = new List<object>()
        {
            _instance.unconfirmedBuilding.Type,
            _instance.unconfirmedBuilding.Coordinate.x,
            _instance.unconfirmedBuilding.Coordinate.y,
            _instance.unconfirmedBuilding.CostGold,
        };
        TcpRpc.Call(1004, param);
        AudioManager.PlayFirstLevelBtnAudio();
        // The preview is destroyed only after its values have been copied into param.
        ClearUnconfirmedBuilding();
        MassPointCtrl.DestroyMassPointOfAlphaBuilding();
    }

    public static void CancelCreateBuilding(UIEventSender evtSender)
    {
        AudioManager.PlayCancelCreateAudio();
        ClearUnconfirmedBuilding();
        MassPointCtrl.DestroyMassPointOfAlphaBuilding();
    }

    /// <summary>
    /// Returns early when there is no instance or no preview. Otherwise it deselects and destroys
    /// the preview and hides the create/cancel buttons.
    /// </summary>
    public static void ClearUnconfirmedBuilding()
    {
        if (!_instance || !_instance.unconfirmedBuilding)
            return;
        _instance.unconfirmedBuilding.Deselect();
        Destroy(_instance.unconfirmedBuilding.gameObject);
        _instance.unconfirmedBuilding = null;
        BuildingHud.HideCreateCancelBtn();
    }

    public static int GetCurrentBuildingAmount()
    {
        // Counts registered buildings by uid, giving 0 before Init or after the instance is
        // released.
        return _instance == null || _instance.KeyBuildings == null ? 0 : _instance.KeyBuildings.Count;
    }

    /// <summary>
    /// Sums the production of every "b1001" building and multiplies by 60. For example, two
    /// buildings producing 5 and 7 give (5+7)*60 = 720. The type key is indexed directly, so it
    /// must already be registered.
    /// </summary>
    public static int GetMineralTotalProduceSpeed()
    {
        var cashbuildingLogic = Instance.TypedBuildings["b1001"];
        var cashProductTotal = 0;
        foreach (var resBuilding in cashbuildingLogic)
        {
            cashProductTotal += BuildingInfo.GetCashProducity(resBuilding.Id);
        }

        return cashProductTotal * 60;
    }

    public static int GetGasTotalProduceSpeed()
    {
        // Same summation as the mineral speed, over "b1002" buildings with GetMineProducity. The
        // key must exist here as well.
        var mineBuildingLogic = Instance.TypedBuildings["b1002"];
        var mineProductTotal = 0;
        foreach (var resBuilding in mineBuildingLogic)
        {
            mineProductTotal += BuildingInfo.GetMineProducity(resBuilding.Id);
        }

        return mineProductTotal * 60;
    }

    /// <summary>
    /// Returns 0 when no "b1004" building is registered. Otherwise it returns the sum of each one's
    /// configured capacity.
    /// </summary>
    public static int GetMineralTotalCapacity()
    {
        if (!Instance.TypedBuildings.ContainsKey("b1004"))
            return 0;

        var cashCapciBuildingLogic = Instance.TypedBuildings["b1004"];
        var cashCapacityTotal = 0;
        foreach (var resBuilding in cashCapciBuildingLogic)
        {
            cashCapacityTotal += BuildingInfo.GetCapacity(resBuilding.Id);
        }
        return cashCapacityTotal;
    }

    /// <summary>
    /// Returns 0 without "b1005" buildings. The foreach casts each entry to ResourceBuilding, so
    /// every building of this type must be one.
    /// </summary>
    public static int GetGasTotalCapacity()
    {
        if (!Instance.TypedBuildings.ContainsKey("b1005"))
            return 0;

        var mineCapciBuildingLogic = Instance.TypedBuildings["b1005"];
        var mineCapacityTotal = 0;
        foreach (ResourceBuilding resBuilding in mineCapciBuildingLogic)
        {
            mineCapacityTotal += BuildingInfo.GetCapacity(resBuilding.Id);
        }

        return mineCapacityTotal;
    }

    /// <summary>
    /// Same pattern as the gas capacity, over "b1006" buildings.
    /// </summary>
    public static int GetDarkMatterTotalCapacity()
    {
        if (!Instance.TypedBuildings.ContainsKey("b1006"))
            return 0;

        var energyCapciBuildingLogic = Instance.TypedBuildings["b1006"];
        var energyCapacityTotal = 0;
        foreach (ResourceBuilding resBuilding in energyCapciBuildingLogic)
        {
            energyCapacityTotal += BuildingInfo.GetCapacity(resBuilding.Id);
        }

        return energyCapacityTotal;
    }

    /// <summary>
    /// Returns the first "b1001" building's level, or 0 when none exists. InitSingleBuilding also
    /// stores "b1001" buildings as Home.
    /// </summary>
    public static int GetHomeLevel()
    {
        if (!Instance.TypedBuildings.ContainsKey("b1001"))
            return 0;

        var backBuilding = Instance.TypedBuildings["b1001"];
        return backBuilding[0].Level;
    }

    /// <summary>
    /// Never returns null: a missing map or missing type yields a new empty list. When the type
    /// exists, the stored list itself is returned, so sorting it, as UpdateResourceBuildingsState
    /// does, reorders TypedBuildings in place.
    /// </summary>
    public static List<BuildingBase> GetBuildingsByType(string buildingType)
    {
        List<BuildingBase> list = null;
        if (Instance.TypedBuildings != null)
        {
            Instance.TypedBuildings.TryGetValue(buildingType, out list);
        }
        if (list == null)
        {
            list = new List<BuildingBase>();
        }
        return list;
    }

    public static BuildingBase RandomSelectOneBuilding(string buildingType)
    {
        List<BuildingBase> list = GetBuildingsByType(buildingType);
        if (list.Count == 0)
        {
            UtilLog.LogWarning("there is no buiding which type is :\t" + buildingType);
            return null;
        }
        // Scales Random.value by the count and truncates. For example, 0.6 with 3 buildings gives
        // index 1.
        var targetID = (int)(UnityEngine.Random.value * list.Count);
        SetSelectedBuidlingLogic(list[targetID]);
        return list[targetID];
    }

    /// <summary>
    /// Scans every type list and keeps buildings whose Category matches. Result order follows
    /// dictionary enumeration.
    /// </summary>
    public static List<BuildingBase> GetCustCategoryBuiidingIds(BuildingCategory category)
    {
        var list = new List<BuildingBase>();
        foreach (var item in Instance.TypedBuildings)
        {
            foreach (var logic in item.Value)
            {
                if (logic.Category == category)
                {
                    list.Add(logic);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Logs and ignores null. Otherwise it deselects the previous selection before selecting the
    /// new building, so only the one held in SelectedBuilding is selected through this path.
    /// </summary>
    public static void SetSelectedBuidlingLogic(BuildingBase bBase)
    {
        if (bBase == null)
        {
            UtilLog.LogError("bBase is null");
            return;
        }
        UtilLog.LogNormal("SetSelectedBuidlingLogic:\t" + bBase.Type);
        if (Instance.SelectedBuilding != null)
        {
            Instance.SelectedBuilding.Deselect();
        }
        Instance.SelectedBuilding = bBase;
        bBase.Select();
    }

    /// <summary>
    /// Requires a live instance, which is read without a check.
    /// </summary>
    public static void DeselectBuildings()
    {
        if (_instance.SelectedBuilding == null)
            return;
        _instance.SelectedBuilding.Deselect();
        _instance.SelectedBuilding = null;
    }

    /// <summary>
    /// Logs an error and returns null for an unknown uid. GetBuildingByKey does the same lookup
    /// silently.
    /// </summary>
    public static BuildingBase GetBuildingLogicByUid(string uid)
    {
        if (!Instance.KeyBuildings.ContainsKey(uid))
        {
            UtilLog.LogError("uid :\t " + uid + "is not exits!");
            return null;
        }
        return Instance.KeyBuildings[uid];
    }

    /// <summary>
    /// Collects uids of all "b1007", "b1013" and "b1012" buildings except the given uid, in that
    /// type order. string.Empty excludes none. The list feeds MassPointCtrl when a building is
    /// placed or moved.
    /// </summary>
    public static List<string> GetProductFactoryUids(string uid)
    {
        var products = new List<string>();
        //培训所
        if (Instance.TypedBuildings.ContainsKey("b1007"))
        {
            var logic = Instance.TypedBuildings["b1007"];
            foreach (var l in logic)
            {
                if (l.Uid != uid)
                {
                    products.Add(l.Uid);
                }
            }
        }
        //地面坦克车间
        if (Instance.TypedBuildings.ContainsKey("b1013"))
        {
            var logic = Instance.TypedBuildings["b1013"];
            foreach (var l in logic)
            {
                if (l.Uid != uid)
                {
                    products.Add(l.Uid);
                }
            }
        }
        //空中制造工厂
        if (Instance.TypedBuildings.ContainsKey("b1012"))
        {
            var logic = Instance.TypedBuildings["b1012"];
            foreach (var l in logic)
            {
                if (l.Uid != uid)
                {
                    products.Add(l.Uid);
                }
            }
        }
        return products;
    }

    void Awake()
    {
        // Setting the instance before Init lets Init and any early server message reach it through
        // Instance.
        _instance = this;
        IsMovingBuilding = false;
        Init();
    }

    public void OnEnable()
    {
        // All four gesture handlers share key 6000, which OnDisable uses to unregister them.
        FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 6000, OnTap);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragBegin, 6000, OnDragBegin);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragMove, 6000, OnDragMove);
        FingerManager.RegisterEvent(FingerManager.GestureType.DragEnd, 6000, OnDragEnd);
    }

    public void OnDisable()
    {
        FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 6000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 6000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragBegin, 6000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragMove, 6000);
        FingerManager.UnregisterEvent(FingerManager.GestureType.DragEnd, 6000);
    }

    /// <summary>
    /// Keeps the create/cancel buttons following the preview each frame, after any movement in
    /// Update.
    /// </summary>
    void LateUpdate()
    {
        if (!unconfirmedBuilding)
            return;
        BuildingHud.UpdateCreateCancelBtnPos();
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// On the first call, it builds the drag tile, empty indexes, HUD and menu, requests the
    /// building list with TcpRpc 1001 and creates the arena. On a later call, when both maps
    /// already exist, it only reactivates the object that Clear(false) hid.
    /// </summary>
    public void Init()
    {
        if (BuildingArea == null)
        {
            BuildingArea = GameObject.FindGameObjectWithTag("BuildArea").GetComponent<BuildingArea>();
        }
        if (TypedBuildings == null || KeyBuildings == null)
        {
            Loading.ShowStage("正在获取建筑信息...", 49, 60);
            // InitBase runs before the maps exist because it needs only this transform.
            InitBase();
            BoundingArea = new List<Int2>();
            TypedBuildings = new Dictionary<string, List<BuildingBase>>();
            KeyBuildings = new Dictionary<string, BuildingBase>();
            BuildingHud.Init();
            BuildingMenu.Init();
            TcpRpc.Call(1001, null);

            ArenaBuilding = Instance.PurchaseArenaBuilding();
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// With true, it destroys the controller, every building's 3D HUD and the menu, and releases
    /// the instance. With false, it clears the selection and preview and hides the object but keeps
    /// the maps, so Init can reactivate it. Both paths destroy the arena object.
    /// </summary>
    public void Clear(bool isDelete)
    {
        if (isDelete)
        {
            Destroy(gameObject);
            foreach (var building in KeyBuildings.Values)
            {
                Destroy(building.Hud3D.gameObject);
            }
            BuildingMenu.Clear();
            // With the instance null, the S2C handlers return early and GetCurrentBuildingAmount
            // returns 0.
            _instance = null;
        }
        else
        {
            if (SelectedBuilding)
                SelectedBuilding.Deselect();
            SelectedBuilding = null;
            if (unconfirmedBuilding)
                ClearUnconfirmedBuilding();
            gameObject.SetActive(false);
        }

        if (ArenaBuilding != null)
        {
            Destroy(ArenaBuilding);
            ArenaBuilding = null;
        }
    }
    public void PurchaseBuilding(String goodsId, int costGold)
    {
        // Runs as a coroutine, so the preview appears only after the routine's first yield.
        StartCoroutine(PurchaseBuildingRoutine(goodsId, costGold));
    }

    private IEnumerator PurchaseBuildingRoutine(String goodsId, int costGold) {
        // Waits one frame before searching for space and creating the preview.
        yield return null;
        var buildingType = BuildShopInfo.GetBuildType(goodsId);
        // Footprint size comes from the level 1 entry of the building type.
        var size = BuildingInfo.GetSize(UtilString.GetIdFromTypeLevel(buildingType, 1));
        var coor = GetAvailableSpaceForNewBuilding(size);

        var param = new Dictionary<string, object>
        {
            {"bldtype", buildingType},
            {"bldlvl", 1},
            {"bldcoor", new List<object>() {coor.x, coor.y}},
        };

        // Builds the preview from a level 1 description at the chosen free coordinate.
        // AddSingleBoundingArea skips unconfirmed buildings, so the preview never enters the cell
        // index.
        var building = BuildingUtil.NewUnconfirmedBuilding(_instance.transform, param);
        if (building == null)
        {
            UtilLog.LogNormal("new building failed when PurchaseBuilding:" + goodsId + "," + costGold);
            yield break;
        }
        unconfirmedBuilding = building;
        unconfirmedBuilding.CostGold = costGold;
        if (SelectedBuilding)
            SelectedBuilding.Deselect();
        // The preview becomes SelectedBuilding, which lets OnDragMove move it through the same
        // path as a placed building.
        SelectedBuilding = building;
        SelectedBuilding.Select();

        BuildingHud.ShowCreateCanelBtn();
        building.FrontShow(true);
        MainCamera.Instance.FocusAtCenter(building.transform.localPosition);
        MassPointCtrl.StopSetting(true);
        MassPointCtrl.CreateMassPointOfAlphaBuilding(GetProductFactoryUids(string.Empty));
    }
    #region Logic Control

    public GameObject PurchaseArenaBuilding()
    {
        return BuildingUtil.NewArenaBuilding();
    }

    /// <summary>
    /// Returns 0 for an unknown type instead of throwing.
    /// </summary>
    public int GetCurBuildNumByType(string buildType)
    {
        if (!TypedBuildings.ContainsKey(buildType))
            return 0;
        return TypedBuildings[buildType].Count;
    }

    public List<int> GetCustBuildLevels(string buildType)
    {
        var list = new List<int>();
        if (TypedBuildings.ContainsKey(buildType))
        {
            var basecollect = TypedBuildings[buildType];
            foreach (var building in basecollect)
            {
               list.Add(building.Level);
            }
        }
        return list;
    }

    /// <summary>
    /// Logs and returns -1 when no "b1001" building exists, whereas GetHomeLevel returns 0 in that
    /// case.
    /// </summary>
    public int GetMainCastleLevel()
    {
        var mainBuildLevels = GetCustBuildLevels("b1001");
        if (mainBuildLevels.Count <= 0)
        {
            UtilLog.LogError("不存在这类建筑！");
            return -1;
        }
        return mainBuildLevels[0];
    }

    /// <summary>
    /// Places the drag tile under the building, sized to its footprint. Only for an unconfirmed
    /// preview does it show the occupancy overlay and test overlap. If any footprint cell is found
    /// in BoundingArea, it marks the building CanReach false and tints the tile red.
    /// </summary>
    public void ShowBase(BuildingBase building)
    {
        DraggingBuildingBase.transform.localScale = new Vector3(building.Size, building.Size, building.Size);
        DraggingBuildingBase.transform.localPosition = new Vector3(building.transform.position.x, 0.01f, building.transform.position.z);
        DraggingBuildingBase.renderer.material.mainTextureScale = new Vector2(building.Size, building.Size);
        DraggingBuildingBase.renderer.material.color = new Color(0, 255, 255, 1);
        DraggingBuildingBase.SetActive(true);
        ShowBaseStatus(false);
        if (!building.IsUnconfirmed)
            return;
        ShowBaseStatus(true);
        foreach (Int2 coor in building.BoundingArea)
        {
            if (BoundingArea.Contains(coor))
            {
                building.CanReach = false;
                DraggingBuildingBase.renderer.material.color = Color.red;
                break;
            }
        }
    }

    /// <summary>
    /// When isMoving is true, it shows the drag tile and every other building's static base. The
    /// selected building's base stays hidden, so only the drag tile marks its position.
    /// </summary>
    public void ShowBaseStatus(bool isMoving)
    {
        DraggingBuildingBase.renderer.enabled = isMoving;
        foreach (var logic in KeyBuildings.Values)
        {
            logic.StaticBase.gameObject.SetActive(isMoving && logic != SelectedBuilding);
        }
    }

    public void UpdateBasePos(Vector3 pos)
    {
        DraggingBuildingBase.transform.localPosition = pos;
    }

    public void UpdateBaseColor(bool canReach)
    {
        // Teal when the spot can be reached, red otherwise.
        DraggingBuildingBase.renderer.material.color = canReach ? new Color(0, 1, 1) : Color.red;
    }

    public void HideBase()
    {
        DraggingBuildingBase.SetActive(false);
        foreach (var logic in KeyBuildings.Values)
        {
            logic.StaticBase.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds BoundingArea without the building's cells, then drops those cells from
    /// indexedBuildings. Removal is by cell key, so if another building shared a cell, its index
    /// entry goes too.
    /// </summary>
    public void RemoveSingleBoundingArea(BuildingBase building)
    {
        var list = new List<Int2>();
        foreach (var c in BoundingArea)
        {
            if (!building.BoundingArea.Contains(c))
                list.Add(c);
        }
        BoundingArea = list;

        foreach (var coor in building.BoundingArea)
        {
            //We should make sure building is unique!
            indexedBuildings.Remove(UtilMap.MakeGridKey(coor.x, coor.y));
        }
    }

    public void AddSingleBoundingArea(BuildingBase building)
    {
        // Previews are skipped, so they never block the free-space search or cell-based hit tests.
        if (building.IsUnconfirmed)
            return;
        BoundingArea.AddRange(building.BoundingArea);
        foreach (var coor in building.BoundingArea)
        {
            var key = UtilMap.MakeGridKey(coor.x, coor.y);
            indexedBuildings[key] = building;
        }
    }

    public BuildingBase GetBuildingByKey(string uid)
    {
        return KeyBuildings.ContainsKey(uid) ? KeyBuildings[uid] : null;
    }

    /// <summary>
    /// True when any building of the type could reach its next level at the current Home level. For
    /// example, a next level needing home level 4 with Home at 5 returns true. Home must be set
    /// whenever the type exists.
    /// </summary>
    public bool IsBuildingCanUpgrade(String type)
    {
        if (!TypedBuildings.ContainsKey(type))
            return false;
        foreach (BuildingBase b in TypedBuildings[type])
        {
            var canUpgradeHomeLevel = BuildingInfo.GetInfoLimit(UtilString.GetIdFromTypeLevel(b.Type, b.Level + 1));
            if (Home.Level >= canUpgradeHomeLevel)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns buildings of the type that are not upgrading, or an empty list for an unknown type.
    /// </summary>
    public List<BuildingBase> GetFunctionalBuildingByType(String buildType)
    {
        var list = new List<BuildingBase>();
        if ( !TypedBuildings.ContainsKey(buildType))
            return list;

        foreach (BuildingBase b in TypedBuildings[buildType])
        {
            if (b.State != BuildingState.Upgrading)
                list.Add(b);
        }
        return list;
    }

    public List<BuildingBase> GetUpgradingBuildingsByType(String buildType)
    {
        var list = new List<BuildingBase>();
        if (!TypedBuildings.ContainsKey(buildType))
            return list;
        foreach (BuildingBase b in TypedBuildings[buildType])
        {
            if (b.State == BuildingState.Upgrading)
                list.Add(b);
        }
        return list;
    }

    /// <summary>
    /// Returns all buildings in Upgrading state. CanCreateOrUpgradeBuild compares this count with
    /// the queue size.
    /// </summary>
    public List<BuildingBase> GetUpgradingBuildings()
    {
        var list = new List<BuildingBase>();
        if (KeyBuildings == null || KeyBuildings.Count <= 0)
            return list;
        foreach (BuildingBase b in KeyBuildings.Values)
        {
            if (b.State == BuildingState.Upgrading)
                list.Add(b);
        }
        return list;
    }

    /// <summary>
    /// Picks the upgrading building with the smallest start + duration − server time. For example,
    /// with 120 and 45 remaining, it picks the one with 45. Returns null when none is upgrading.
    /// Ties keep the first found because the comparison is strict.
    /// </summary>
    public BuildingBase GetTheUpgradingBuildings()
    {
        BuildingBase b = null;
        int min = int.MaxValue;
        if (KeyBuildings == null || KeyBuildings.Count <= 0)
            return null;
        foreach (BuildingBase building in KeyBuildings.Values)
        {
            if (building.State == BuildingState.Upgrading)
            {
                var rest = building.UpgradeStartTime + building.UpgradeDuration - TimeManager.GetServerTime();
                if (rest < min)
                {
                    b = building;
                    min = rest;
                }
            }
        }
        return b;
    }

    /// <summary>
    /// Only strictly higher levels replace the current result, so the first building at the top
    /// level wins. Starting from -1 accepts level 0. Returns null for an unknown type.
    /// </summary>
    public BuildingBase GetTopLevelBuildingByType(string buildType)
    {
        if (!TypedBuildings.ContainsKey(buildType))
            return null;

        int level = -1;
        BuildingBase result = null;
        foreach (BuildingBase b in TypedBuildings[buildType])
        {
            if (b.Level <= level)
                continue;
            level = b.Level;
            result = b;
        }
        return result;
    }

    /// <summary>
    /// Registers a building reported by the server. It names the object by uid, indexes its cells,
    /// adds it to both maps, stores the "b1001", "b1020" and "b1014" references, notifies the guide
    /// and redistributes stored resources. KeyBuildings.Add throws on a duplicate uid;
    /// S2CUpdateBuilding checks KeyBuildings first to avoid this.
    /// </summary>
    private void InitSingleBuilding(BuildingBase building)
    {
        building.gameObject.name = building.Uid;
        AddSingleBoundingArea(building);
        KeyBuildings.Add(building.Uid, building);
        if (TypedBuildings.ContainsKey(building.Type))
        {
            TypedBuildings[building.Type].Add(building);
        }
        else
        {
            var list = new List<BuildingBase>() { building };
            TypedBuildings.Add(building.Type, list);
        }

        if (building.Type == "b1001")
        {
            Home = building;
            // The farmer starts every time a "b1001" building registers.
            FarmerCrystal.StartFarmer();
        }
        if (building.Type == "b1020")
        {
            Alliance = building;
        }
        if (building.Type == "b1014")
        {
            FusionResearcher = building;
        }

        if (BaseMissionGuide.Instance != null)
            BaseMissionGuide.Instance.OnNewBuildingCreated(building.Type);

        // Recomputed so that the resource distribution includes the newly added storage building.
        UpdateResourceBuildingsState();
        if (building.Type == "b1014" && !ArmyResearchCtrl.Instance)
            ArmyResearchCtrl.Init();

        // While leaving a fight, new buildings are parented to the animation container, raised to
        // y 0.2 and have their HUD hidden. ResetBuildingsParent moves them back and shows the HUD
        // again.
        if (FightCtrl.IsExitingFight)
        {
            building.transform.parent = StaticShowLoading.BuildingParentDuringAnimation;
            building.transform.localPosition = new Vector3(building.transform.localPosition.x, 0.2f,
                                                           building.transform.localPosition.z);
            if (building.Hud3D)
            {
                building.Hud3D.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Ignores unknown uids and buildings the player is dragging, so a server position does not
    /// override a drag in progress.
    /// </summary>
    private void SyncBuildingCoor(string key, int x, int y)
    {
        if (!KeyBuildings.ContainsKey(key))
            return;
        var building = KeyBuildings[key];
        if (building.IsDragging)
            return;
        building.UpdateCoor(new Int2(x, y));
    }

    /// <summary>
    /// Returns null for an empty cell. The KeyNotFoundException is the miss case.
    /// </summary>
    public BuildingBase GetBuildingByCoor(Int2 coor)
    {
        var key = UtilMap.MakeGridKey(coor.x, coor.y);
        try
        {
            return indexedBuildings[key];
        }
        catch (KeyNotFoundException)
        {
            return null;
        }
    }

    /// <summary>
    /// Casts a ray from the screen point and returns false only when it misses the "BuildArea"
    /// ground. Buildings are chosen in this order: a collider of the current selection, then the
    /// building indexed at the floored ground cell, then any building collider. For example, a hit
    /// at (12.7, 0, 3.2) checks cell (12, 3). Empty ground returns true with a null building.
    /// </summary>
    public bool GetHitInfo(Vector2 fingerPos, out Vector3 hitPos, out BuildingBase hitBuilding)
    {
        var ray = Camera.main.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y, 0));
        var hits = Physics.RaycastAll(ray);
        hitBuilding = null;
        hitPos = Vector3.zero;
        bool hitGround = false;
        foreach (var hit in hits)
        {
            if (hit.collider.gameObject.tag == "BuildArea")
            {
                hitPos = hit.point;
                hitGround = true;
                break;
            }
        }
        if (!hitGround)
        {
            hitPos = Vector3.zero;
            return false;
        }

        foreach (var hit in hits)
        {
            var bBase = hit.collider.gameObject.GetComponent<BuildingBase>();
            if (bBase && bBase == SelectedBuilding)
            {
                hitBuilding = bBase;
                return true;
            }
        }

        // x and z of the ground point map to the grid's x and y.
        var hitCoor = new Int2(Mathf.FloorToInt(hitPos.x), Mathf.FloorToInt(hitPos.z));
        var b = GetBuildingByCoor(hitCoor);
        if (b != null)
        {
            hitBuilding = b;
            return true;
        }

        foreach (var hit in hits)
        {
            var bBase = hit.collider.gameObject.GetComponent<BuildingBase>();
            if (bBase)
            {
                hitBuilding = bBase;
                return true;
            }
        }
        hitBuilding = null;
        return true;
    }

    /// <summary>
    /// Ignored while leaving a fight. A UI tap returns false and clears the preview, unless a
    /// forced guide, a guide-blocked object or a pending create follow-up holds it. A map tap shows
    /// the effect and then does nothing while a preview or move is active. Otherwise an empty tap
    /// deselects, and a building tap collects ready resources and selects that building.
    /// </summary>
    private bool OnTap(object param)
    {
        // Do not response action when exit fight
        if (FightCtrl.IsExitingFight)
        {
            return false;
        }

        if (UIManager.IsUITouched())
        {
            if (BaseMissionGuide.IsForceGuide())
            {
                return false;
            }

            if (UICamera.hoveredObject != null
                && !BaseMissionGuide.ShouldClickResponse(UICamera.hoveredObject.transform))
                return false;
            if (UICamera.selectedObject != null
                && !BaseMissionGuide.ShouldClickResponse(UICamera.selectedObject.transform))
                return false;
            if (CompletedImmediately.GetFollowup() == CompletedImmediately.FollowUp.Create)
            {
                return false;
            }
            ClearUnconfirmedBuilding();
            return false;
        }

        var paramList = param as List<object>;
        // The second gesture element is the finger's screen position.
        var fingerPos = (Vector2) paramList[1];
        
        Vector3 hitPos;
        BuildingBase hitBuilding;
        bool haveHitGround = GetHitInfo(fingerPos, out hitPos, out hitBuilding);

        TapEffect.ShowTapEffect(fingerPos, Color.white);
        // While a preview exists, map taps only show the effect, so the selection stays on the
        // preview.
        if (unconfirmedBuilding)
            return true;

        if (IsMovingBuilding)
        {
            return true;
        }

        Transform trans = null;
        if (null != hitBuilding)
        {
            trans = hitBuilding.transform;
        }

        if (!BaseMissionGuide.ShouldClickResponse(trans))
        {
            return true;
        }

        if (hitBuilding == null)
        {
            if (SelectedBuilding != null)
            {
                SelectedBuilding.Deselect();
                SelectedBuilding = null;
            }
            // We deselect the building.
            return true;
        }

        if(haveHitGround == false) return false;

        // Collecting does not stop selection: a ready resource building is both collected and
        // selected.
        if (hitBuilding is ResourceBuilding && ((ResourceBuilding)hitBuilding).CanCollect)
        {
            ((ResourceBuilding)hitBuilding).Collect(true);
        }

        if (hitBuilding == SelectedBuilding)
            return true;
        if (SelectedBuilding != null)
            SelectedBuilding.Deselect();
        SelectedBuilding = hitBuilding;
        SelectedBuilding.Select();
        return true;
    }

    /// <summary>
    /// Passes the same gates as the other drag handlers. With a preview, the preview is dragged.
    /// Otherwise the selected building moves only if the finger starts on one of its cells. Its
    /// cells leave the occupancy index first so it cannot collide with itself, and the IsDragging
    /// check keeps them from being removed again.
    /// </summary>
    private bool OnDragBegin(object param)
    {
        if (FightCtrl.IsExitingFight)
        {
            return false;
        }

        if (!BaseMissionGuide.ShouldDragResponse())
        {
            return false;
        }

        if (DisableDrag) // 升级界面开启时，消息上抛，不响应父界面
            return false;
        if (UIManager.IsUITouched())
            return false;

        if (unconfirmedBuilding)
            return UnconfirmedBuildingDragBegin(param);

        if (!SelectedBuilding)
            return false;

        // ExtractFingerParam returns [grid cell, world point].
        var hitCoor = (Int2)ExtractFingerParam(param)[0];
        if (!SelectedBuilding.BoundingArea.Contains(hitCoor))
            return false;
        IsMovingBuilding = true;
        if (!SelectedBuilding.IsDragging)
            RemoveSingleBoundingArea(SelectedBuilding);
        SelectedBuilding.MoveBegin();
        MassPointCtrl.CreateMassPointOfAlphaBuilding(GetProductFactoryUids(SelectedBuilding.Uid));
        return true;
    }


    /// <summary>
    /// The finger must start on the preview's footprint. No cells are removed, because previews are
    /// never indexed.
    /// </summary>
    private bool UnconfirmedBuildingDragBegin(object param)
    {
        var hitCoor = (Int2)ExtractFingerParam(param)[0];
        if (!unconfirmedBuilding.BoundingArea.Contains(hitCoor))
            return false;
        IsMovingBuilding = true;
        unconfirmedBuilding.MoveBegin();
        return true;
    }

    /// <summary>
    /// Passes the world point to the selected building, which is the preview during a purchase.
    /// </summary>
    private bool OnDragMove(object param)
    {
        // Do not response action when exit fight
        if (FightCtrl.IsExitingFight)
        {
            return false;
        }
        if (!BaseMissionGuide.ShouldDragResponse())
        {
            return false;
        }

        if (DisableDrag) // 升级界面开启时，消息上抛，不响应父界面
            return false;
        if (UIManager.IsUITouched())
            return false;

        if (!SelectedBuilding || !IsMovingBuilding)
            return false;
        SelectedBuilding.MovingTo((Vector3)ExtractFingerParam(param)[1]);
        return true;
    }

    /// <summary>
    /// Unlike OnDragMove, this handler does not check for UI touches, so a drag released over UI
    /// still finishes.
    /// </summary>
    private bool OnDragEnd(object param)
    {
        // Do not response action when exit fight
        if (FightCtrl.IsExitingFight)
        {
            return false;
        }
        if (!BaseMissionGuide.ShouldDragResponse())
        {
            return false;
        }

        if (DisableDrag) // 升级界面开启时，消息上抛，不响应父界面
            return false;

        if (unconfirmedBuilding)
            return UnconfirmedBuildingDragEnd(param);

        if (!SelectedBuilding || !IsMovingBuilding)
            return false;
        IsMovingBuilding = false;
        SelectedBuilding.MoveEnd();
        MassPointCtrl.DestroyMassPointOfAlphaBuilding();
        return true;
    }
    /// <summary>
    /// Only ends a drag that UnconfirmedBuildingDragBegin started.
    /// </summary>
    private bool UnconfirmedBuildingDragEnd(object param)
    {
        if (!IsMovingBuilding)
            return false;
        IsMovingBuilding = false;
        unconfirmedBuilding.MoveEnd();
        return true;
    }

    private void InitBase()
    {
        // The tile stays hidden until ShowBase activates it.
        var staticBase = (GameObject)AssetManager.GetAsset("Building/BuildingBase.prefab");
        DraggingBuildingBase = Instantiate(staticBase) as GameObject;
        DraggingBuildingBase.transform.parent = transform;
        DraggingBuildingBase.name = "BuildingBase";
        DraggingBuildingBase.SetActive(false);
    }

    /// <summary>
    /// Floors the camera's world point into a cell; for example, (7.9, 0, 2.1) gives (7, 2).
    /// </summary>
    private object[] ExtractFingerParam(object param)
    {
        var paramList = param as List<object>;
        var fingerPos = (Vector2)paramList[1];
        var ptPos = MainCamera.Instance.GetEyesightPos(fingerPos);
        return new object[] { new Int2(Mathf.FloorToInt(ptPos.x), Mathf.FloorToInt(ptPos.z)), ptPos };
    }

    /// <summary>
    /// Returns a cell whose coordinates come from index8 and index9, each in [0, 50) because
    /// integer Random.Range excludes its max.
    /// </summary>
    public Int2 GetAvailableSpaceForCitySide()
    {
        var index = Random.Range(-25, 0);
        var index1 = Random.Range(-25, 75);
        var index2 = Random.Range(50, 75);
        var index3 = Random.Range(-25, 75);
        var index4 = Random.Range(0, 50);
        var index5 = Random.Range(-25, 0);
        var index6 = Random.Range(0, 50);
        var index7 = Random.Range(50, 75);
        var index8 = Random.Range(0, 50);
        var index9 = Random.Range(0, 50);
        var bestChoice = new Int2(index8, index9);
        return bestChoice;
    }

    /// <summary>
    /// Scans a 50 by 50 area in steps of size, checking each block cell by cell against
    /// indexedBuildings, and collects every free block origin. It then returns the origin closest
    /// by Int2.DistanceToCenter, or Map.CenterCoor when nothing is free. For example, size 3 tests
    /// origins 0, 3, ..., 48 on both axes. Elapsed time is logged as a warning.
    /// </summary>
    public Int2 GetAvailableSpaceForNewBuilding(int size)
    {
        var start = Time.realtimeSinceStartup;
        var resultCoors = new List<Int2>();
        for (var i = 0; i < 50; i += size)
        {
            for (var j = 0; j < 50; j += size)
            {
                var available = true;
                for (var m = j; m < j + size; m++)
                {
                    for (var n = i; n < i + size; n++)
                    {
                        // m is x and n is y, matching the key order used by AddSingleBoundingArea.
                        var key = UtilMap.MakeGridKey(m, n);
                        if (!indexedBuildings.ContainsKey(key))
                            continue;
                        available = false;
                        break;
                    }
                    if (!available)
                        break;
                }
                if (available)
                {
                    resultCoors.Add(new Int2(j, i));
                }
            }
        }
        var bestChoice = new Int2(Map.CenterCoor.x, Map.CenterCoor.y);
        var minDistance = 100000.0f;

        foreach (var c in resultCoors)
        {
            var tmpDist = Int2.DistanceToCenter(c);
            // The strict comparison keeps the earliest scanned block when distances tie.
            if (tmpDist >= minDistance)
                continue;
            minDistance = tmpDist;
            bestChoice = c;
        }

        UtilLog.LogWarning(string.Format("Cost {0}", Time.realtimeSinceStartup - start));
        return bestChoice;
    }

    static void ActiveAttackRange(bool act)
    {
        if (outerAttackRange != null)
        {
            outerAttackRange.gameObject.SetActive(act);
        }
    }

    /// <summary>
    /// Creates the ring on first use. A null building hides the ring and logs an error. For a
    /// DefenseBuilding, the ring is centered on it and scaled on x and z to twice the configured
    /// "range"; for example, range 6 gives scale 12. Any other building hides the ring.
    /// </summary>
    public static void ShowAttackRange(BuildingBase buildingLogic)
    {

        if(outerAttackRange == null)
        {
            var staticBase = (GameObject)AssetManager.GetAsset("Building/Widget/OuterAttackRange.prefab");
            GameObject go = Instantiate(staticBase) as GameObject;
            outerAttackRange = go.transform;
        }
        if (buildingLogic == null)
        {
            ActiveAttackRange(false);
            UtilLog.LogError("bad building when show attack scope");
            return;
        }

        ActiveAttackRange(true);
        var bldBlindRange = BuildingInfo.GetBlindRange(buildingLogic.Id) * 2;

        var attackRange = FightBuildingDataInfo.GetFloat(buildingLogic.Id, "range") * 2;

        var colliderCenter = buildingLogic.transform.localPosition;

        if (buildingLogic is DefenseBuilding)
        {
            outerAttackRange.localScale = new Vector3(attackRange, 0.1f, attackRange);
            outerAttackRange.parent = buildingLogic.transform;
            outerAttackRange.localPosition = Vector3.zero;
        }
        else
        {
            ActiveAttackRange(false);
        }
    }

    public static void HideAttackRange()
    {
        ActiveAttackRange(false);
    }

    /// <summary>
    /// Removes the building from both maps, drops an emptied type key and clears the matching Home,
    /// Alliance or FusionResearcher reference. Its cells are left in indexedBuildings and
    /// BoundingArea; RemoveSingleBoundingArea clears those.
    /// </summary>
    public void DeleteBuilding(BuildingBase building)
    {
        KeyBuildings.Remove(building.Uid);
        TypedBuildings[building.Type].Remove(building);
        if (TypedBuildings[building.Type].Count == 0)
        {
            TypedBuildings.Remove(building.Type);
        }
        if (building.Type == "b1001")
        {
            Home = null;
        }
        if (building.Type == "b1020")
        {
            Alliance = null;
        }
        if (building.Type == "b1014")
        {
            FusionResearcher = null;
        }
    }

    public static BuildingBase GetSelectedBuilding()
    {
        if (_instance == null)
        {
            return null;
        }
        // A pending preview takes priority over the normal selection.
        if (_instance.unconfirmedBuilding != null)
        {
            return _instance.unconfirmedBuilding;
        }
        if (_instance.SelectedBuilding != null)
        {
            return _instance.SelectedBuilding;
        }
        return null;
    }

    public static void SetBuildingAreaColor(Color col)
    {
        if (BuildingArea == null)
            return;
        BuildingArea.renderer.material.color = col;
    }

    public static void UnselectCurBuilding()
    {
        if (Instance == null)
        {
            return;
        }
        if (Instance.SelectedBuilding == null)
        {
            return;
        }

        Instance.SelectedBuilding.Deselect();
        Instance.SelectedBuilding = null;
    }


    /// <summary>
    /// 请在调用CreatBuild和UpGradeBuild的地方调用这个，拦截掉满队列的情况
    /// </summary>
    /// <returns></returns>
    public static bool CanCreateOrUpgradeBuild()
    {
        // True while the upgrading count is below ProductTotalList. For example, 2 upgrading with
        // 3 slots gives true, and 3 gives false.
        var curTime = Instance.GetUpgradingBuildings().Count;
        var totalTime = UserData.Instance.ProductTotalList;
        return curTime < totalTime;
    }

    /// <summary>
    /// For storage types "b1004", "b1005" and "b1006", it fills buildings oldest first by
    /// CreatedTime up to capacity until the player's total is used up. For example, 2500 mineral
    /// over capacities 1000 and 2000 gives 1000, then 1500. Buildings after the total runs out are
    /// skipped and keep their previous Resources value and state.
    /// </summary>
    public static void UpdateResourceBuildingsState()
    {
        if (Instance == null || UserData.Instance == null)
        {
            return;
        }
        #region 钱
        var cashCapciBuildingLogic = GetBuildingsByType("b1004");
        // Sorting the list returned by GetBuildingsByType also reorders the stored TypedBuildings
        // list.
        cashCapciBuildingLogic.Sort((b1, b2) => b1.CreatedTime.CompareTo(b2.CreatedTime));
        var curCash = UserData.Instance.GetMineral();
        foreach (BuildingBase b in cashCapciBuildingLogic)
        {
            if (curCash <= 0)
            {
                break;
            }
            var resBuilding = (ResourceBuilding)b;
            if (resBuilding.Capacity >= curCash)
            {
                resBuilding.Resources[CapacityType.Cash] = curCash;
            }
            else
            {
                resBuilding.Resources[CapacityType.Cash] = resBuilding.Capacity;
            }
            // Subtracts what this building took, so the next building only receives the remainder.
            curCash = curCash - resBuilding.Resources[CapacityType.Cash];

            resBuilding.UpdateCapacityState();
        }
        #endregion

        #region 矿
        var mineCapciBuildingLogic = GetBuildingsByType("b1005");
        mineCapciBuildingLogic.Sort((b1, b2) => b1.CreatedTime.CompareTo(b2.CreatedTime));
        var curMine = UserData.Instance.GetGas();
        foreach (var b in mineCapciBuildingLogic)
        {
            if (curMine <= 0)
            {
                break;
            }
            var resBuilding = (ResourceBuilding)b;
            if (resBuilding.Capacity >= curMine)
            {
                resBuilding.Resources[CapacityType.Gas] = curMine;
            }
            else
            {
                resBuilding.Resources[CapacityType.Gas] = resBuilding.Capacity;
            }
            curMine = curMine - resBuilding.Resources[CapacityType.Gas];

            resBuilding.UpdateCapacityState();
        }
        #endregion

        #region 能量
        var energyCapciBuildingLogic = GetBuildingsByType("b1006");
        energyCapciBuildingLogic.Sort((b1, b2) => b1.CreatedTime.CompareTo(b2.CreatedTime));
        var curEnergy = UserData.Instance.GetDarkMatter();
        foreach (BuildingBase b in energyCapciBuildingLogic)
        {
            if (curEnergy <= 0)
            {
                break;
            }
            var resBuilding = (ResourceBuilding)b;
            if (resBuilding.Capacity >= curEnergy)
            {
                resBuilding.Resources[CapacityType.DarkMatter] = curEnergy;
            }
            else
            {
                resBuilding.Resources[CapacityType.DarkMatter] = resBuilding.Capacity;
            }
            curEnergy = curEnergy - resBuilding.Resources[CapacityType.DarkMatter];

            resBuilding.UpdateCapacityState();
        }
        #endregion
    }

    /// <summary>
    /// Returns every building to this transform and shows its HUD again, undoing the reparenting
    /// that InitSingleBuilding does while leaving a fight.
    /// </summary>
    public static void ResetBuildingsParent()
    {
        if (Instance == null) return;
        foreach (var building in Instance.KeyBuildings.Values)
        {
            building.transform.parent = Instance.transform;
            if (building.Hud3D)
            {
                building.Hud3D.gameObject.SetActive(true);
            }
        }
    }
    #endregion
}
