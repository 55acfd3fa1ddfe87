/*
 * Turns building records, which are dictionaries keyed by strings such as "bldtype", "bldlvl" and
 * "bldcoor", into building objects in the scene, and refreshes existing buildings from newer
 * records. NewBuilding, NewVisitBuilding and NewUnconfirmedBuilding share one path: resolve an id
 * from type and level, load the prefab under "Building/", instantiate it, attach a BuildingBase or
 * subclass, copy in the record's values, then call InitStaticProperties and Init. All three create
 * paths and UpdateBuilding use UpdateDynamicProperties, so every building reads the time and
 * research fields the same way. The cached 3D UI panel is static state that several methods fill
 * lazily. The file also holds helpers for prefab paths, short-lived effects, a select pulse tween
 * and nav-mesh obstacles.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class BuildingUtil
{
    static Quaternion rot = Quaternion.identity;
    /// <summary>
    /// Maps lowercase resource keys to CapacityType values; a key outside these three is not in the
    /// map.
    /// </summary>
    static Dictionary<string, CapacityType> ResourceTypeMap = new Dictionary<string, CapacityType>(){
        {"cash", CapacityType.Cash},
        {"mine", CapacityType.Mine},
        {"dark", CapacityType.Dark},     
        };

    /// <summary>
    /// Filled on first need, either by the UIPanel3d getter or by the same inline lookup in the
    /// create methods, so whichever runs first does the scene search.
    /// </summary>
    private static Transform uiPanel3d = null;
    public static Transform UIPanel3d
    {
        get
        {
            // A destroyed Transform compares equal to null in Unity, so after the panel is
            // destroyed the next access searches again; the scene must hold "3dUiRoot" with a
            // child "3dUiPanel".
            if (uiPanel3d == null)
            {
                GameObject uiroot3d = GameObject.Find("3dUiRoot");
                uiPanel3d = uiroot3d.transform.Find("3dUiPanel");
            }

            return uiPanel3d;
        }
    }

    /// <summary>
    /// Builds a full, confirmed building with HUD and base, or returns null when the id has no
    /// positive size or a prefab is missing.
    /// </summary>
    public static BuildingBase NewBuilding(Transform parent, Dictionary<string, object> data)
    {
        string bldtype = (string)data["bldtype"];
        int bldlvl = Convert.ToInt32(data["bldlvl"]);
        // Level 0 is looked up as level 1, so a level 0 and a level 1 record of one type share an
        // id, while the stored Level stays 0.
        string formattedId = UtilString.GetIdFromTypeLevel(bldtype, bldlvl == 0 ? bldlvl + 1 : bldlvl);

        //if block size <= 0 return null
        if (BuildingInfo.GetSize(formattedId) <= 0) return null;


        // The coordinate list needs at least two entries, X then Y; Convert.ToInt32 accepts boxed
        // long or double values.
        List<object> bldcoor = (List<object>)data["bldcoor"];
        int X = Convert.ToInt32(bldcoor[0]);
        int Y = Convert.ToInt32(bldcoor[1]);

        // The category picks the component subclass below and the resource id picks the prefab.
        BuildingCategory category = BuildingInfo.GetCategory(formattedId);
        string resourceId = BuildingInfo.GetResourceId(formattedId);

        //create static building gameobject.
        GameObject buildingPrefab = AssetManager.GetAsset(GetBuildingPrefabPath(resourceId)) as GameObject;
        // Returns before anything is instantiated when the building prefab can't be loaded.
        if (!buildingPrefab)
            return null;
        GameObject building = GameObject.Instantiate(buildingPrefab) as GameObject;
        building.tag = "Building";
        building.transform.parent = parent;

        //create 3dHud gameobject
        GameObject hudPrefab = AssetManager.GetAsset(GetBuildingPrefabPath("3DBuildingHud")) as GameObject;
        if (!hudPrefab)
            return null;
        GameObject hud3D = GameObject.Instantiate(hudPrefab) as GameObject;
        // Same lazy lookup as the UIPanel3d getter, so the HUD can be parented to the panel.
        if (uiPanel3d == null)
        {
            GameObject uiroot3d = GameObject.Find("3dUiRoot");
            uiPanel3d = uiroot3d.transform.Find("3dUiPanel");
        }
        hud3D.transform.parent = uiPanel3d;
        // Each HUD is named by the formatted id, e.g. every building of one type and level gets
        // the same HUD name.
        hud3D.name = formattedId;

        //Newly add, create StaticBase child.
        UnityEngine.Object baseGO = AssetManager.GetAsset("Building/BuildingBase.prefab");
        GameObject staticBase = GameObject.Instantiate(baseGO) as GameObject;
        staticBase.name = "StaticBase";
        staticBase.transform.parent = building.transform;
        // Removes the "Guangquan" child from the base copy; Unity's Destroy takes effect at the
        // end of the frame, not at once.
        UnityEngine.Object.Destroy(staticBase.transform.FindChild("Guangquan").gameObject);

        //add script to created gameobject.
        BuildingBase buildingScript;
        // A category not listed here falls back to a plain BuildingBase.
        switch (category)
        {
            case BuildingCategory.Decoration:
                buildingScript = building.AddComponent<DecorationBuilding>();
                break;
            case BuildingCategory.Normal:
                buildingScript = building.AddComponent<NormalBuilding>();
                break;
            case BuildingCategory.Resource:
                buildingScript = building.AddComponent<ResourceBuilding>();
                break;
            case BuildingCategory.Defense:
                buildingScript = building.AddComponent<DefenseBuilding>();
                break;
            case BuildingCategory.Military:
                buildingScript = building.AddComponent<MilitaryBuilding>();
                break;
            default:
                buildingScript = building.AddComponent<BuildingBase>();
                break;
        }

        buildingScript.Coordinate = new Int2(X, Y);
        buildingScript.Type = bldtype;
        buildingScript.Category = category;
        buildingScript.IsDragging = false;
        buildingScript.Hud3D = hud3D.transform;
        // These three HUD children are found by name and must exist, since their game objects are
        // switched off just below.
        buildingScript.CountDown = hud3D.transform.Find("CountDown");
        buildingScript.FullIndicator = hud3D.transform.Find("FullIndicator");
        buildingScript.ResourceCollectionIcon = hud3D.transform.Find("ResourceCollectionIcon");
        buildingScript.HudTips = null;

        //New add baseobj
        buildingScript.StaticBase = staticBase.transform;
        // The HUD parts and the base start hidden before any state is computed for the building.
        buildingScript.CountDown.gameObject.SetActive(false);
        buildingScript.ResourceCollectionIcon.gameObject.SetActive(false);
        buildingScript.FullIndicator.gameObject.SetActive(false);
        buildingScript.StaticBase.gameObject.SetActive(false);
        // Dynamic values are set before InitStaticProperties and Init run, the same order
        // UpdateBuilding keeps.
        UpdateDynamicProperties(buildingScript, data);

        buildingScript.InitStaticProperties();
        buildingScript.Init();

        buildingScript.UpdateState();

        // Size is read after InitStaticProperties, and the obstacle is registered with that value.
        Obstacle.AddBuildObstacle(buildingScript.transform, buildingScript.Size);

        return buildingScript;
    }

    /// <summary>
    /// Creates a placement preview: always a plain BuildingBase, named "Unconfirmed", marked
    /// unconfirmed and dragging, with no HUD, no base, no obstacle and no size check.
    /// </summary>
    public static BuildingBase NewUnconfirmedBuilding(Transform parent, Dictionary<string, object> building)
    {
        string bldtype = (string)building["bldtype"];              // type
        int bldlvl = Convert.ToInt32(building["bldlvl"]);     // level
        string formattedId = UtilString.GetIdFromTypeLevel(bldtype, bldlvl == 0 ? bldlvl + 1 : bldlvl);

        List<object> bldcoor = (List<object>)building["bldcoor"];
        int X = Convert.ToInt32(bldcoor[0]);
        int Y = Convert.ToInt32(bldcoor[1]);

        string resourceId = BuildingInfo.GetResourceId(formattedId);

        GameObject prefab = AssetManager.GetAsset(GetBuildingPrefabPath(resourceId)) as GameObject;
        if (!prefab)
            return null;
        GameObject gameObject = GameObject.Instantiate(prefab) as GameObject;
        gameObject.tag = "Building";
        //establish the relationship between parent and children
        gameObject.transform.parent = parent;

        BuildingBase script = gameObject.AddComponent<BuildingBase>();
        gameObject.name = "Unconfirmed";
        script.Type = bldtype;
        script.Coordinate = new Int2(X, Y);
        script.IsUnconfirmed = true;
        script.IsDragging = true;
        script.InitStaticProperties();
        script.Init();


        // Centers the main camera on the new preview so the player sees where it lands.
        MainCamera.Instance.FocusAtCenter(script.transform.position);
        return script;
    }

    /// <summary>
    /// Creates the arena building from a fixed resource id, parents it under the 3D UI panel rather
    /// than a building parent, and places it at a fixed local position.
    /// </summary>
    public static GameObject NewArenaBuilding()
    {
        int X = 51;
        int Y = 25;
        string resourceId = "arenabuilding";
        GameObject prefab = AssetManager.GetAsset(GetBuildingPrefabPath(resourceId)) as GameObject;

        if (!prefab)
            return null;
        GameObject gameObject = GameObject.Instantiate(prefab) as GameObject;
        gameObject.tag = "Building";
        gameObject.name = resourceId;

        if (uiPanel3d == null)
        {
            GameObject uiroot3d = GameObject.Find("3dUiRoot");
            uiPanel3d = uiroot3d.transform.Find("3dUiPanel");
        }
        gameObject.transform.parent = uiPanel3d;
        gameObject.transform.localPosition = new Vector3(63.70125f, 0.2f, 25f);

        // Each call creates a new object, so each arena object gets its own click handler.
        UIEventListener.Get(gameObject).onClick += BgClickCallBack;
        Arena.ShowTheFirst();
        return gameObject;
    }

    private static void BgClickCallBack(GameObject go)
    {
        // Clicks are ignored unless the mission guide lets this object respond.
        if (!BaseMissionGuide.ShouldClickResponse(go.transform))
        {
            return;
        }
        Arena.FirstTenOpen();
    }



    /// <summary>
    /// Builds a building for a visited base: same component choice and base setup as NewBuilding,
    /// but no size check, no HUD and no UpdateState call.
    /// </summary>
    public static BuildingBase NewVisitBuilding(Transform parent, Dictionary<string, object> data)
    {
        string bldtype = (string)data["bldtype"];
        int bldlvl = Convert.ToInt32(data["bldlvl"]);
        string formattedId = UtilString.GetIdFromTypeLevel(bldtype, bldlvl == 0 ? bldlvl + 1 : bldlvl);

        List<object> bldcoor = (List<object>)data["bldcoor"];
        int X = Convert.ToInt32(bldcoor[0]);
        int Y = Convert.ToInt32(bldcoor[1]);

        BuildingCategory category = BuildingInfo.GetCategory(formattedId);
        string resourceId = BuildingInfo.GetResourceId(formattedId);

        //create static building gameobject.
        GameObject buildingPrefab = AssetManager.GetAsset(GetBuildingPrefabPath(resourceId)) as GameObject;
        if (!buildingPrefab)
            return null;
        GameObject building = GameObject.Instantiate(buildingPrefab) as GameObject;
        building.tag = "Building";
        building.transform.parent = parent;

        if (uiPanel3d == null)
        {
            GameObject uiroot3d = GameObject.Find("3dUiRoot");
            uiPanel3d = uiroot3d.transform.Find("3dUiPanel");
        }
        //Newly add
        UnityEngine.Object baseGO = AssetManager.GetAsset("Building/BuildingBase.prefab");
        GameObject staticBase = GameObject.Instantiate(baseGO) as GameObject;
        staticBase.name = "StaticBase";
        staticBase.transform.parent = building.transform;
        // Same removal of the "Guangquan" child as in NewBuilding.
        UnityEngine.Object.Destroy(staticBase.transform.FindChild("Guangquan").gameObject);

        BuildingBase buildingScript;
        switch (category)
        {
            case BuildingCategory.Decoration:
                buildingScript = building.AddComponent<DecorationBuilding>();
                break;
            case BuildingCategory.Normal:
                buildingScript = building.AddComponent<NormalBuilding>();
                break;
            case BuildingCategory.Resource:
                buildingScript = building.AddComponent<ResourceBuilding>();
                break;
            case BuildingCategory.Defense:
                buildingScript = building.AddComponent<DefenseBuilding>();
                break;
            case BuildingCategory.Military:
                buildingScript = building.AddComponent<MilitaryBuilding>();
                break;
            default:
                buildingScript = building.AddComponent<BuildingBase>();
                break;
        }

        buildingScript.Coordinate = new Int2(X, Y);
        buildingScript.Type = bldtype;
        buildingScript.Category = category;
        buildingScript.IsDragging = false;

        //added newly
        buildingScript.StaticBase = staticBase.transform;
        buildingScript.StaticBase.gameObject.SetActive(false);

        // Same ordering as NewBuilding: dynamic values are set before the static init and Init.
        UpdateDynamicProperties(buildingScript, data);

        buildingScript.InitStaticProperties();
        buildingScript.Init();

        Obstacle.AddBuildObstacle(buildingScript.transform, buildingScript.Size);

        return buildingScript;
    }

    //This method will update building state in addition to updating building's dynamic properties
    public static void UpdateBuilding(BuildingBase building, Dictionary<string, object> data)
    {
        // Reloads the record's values, then reruns static setup so level-based properties follow a
        // changed Level, then recomputes state.
        UpdateDynamicProperties(building, data);

        building.InitStaticProperties();

        building.UpdateState();

        // Only resource buildings get the extra ContinueUpgradeRequest step after an update.
        if (building is ResourceBuilding)
            ((ResourceBuilding)building).ContinueUpgradeRequest();
    }

    /// <summary>
    /// Copies record values onto the building; "bldlvl" is required, while each missing time field
    /// becomes -1.
    /// </summary>
    private static void UpdateDynamicProperties(BuildingBase build, Dictionary<string, object> data)
    {
        int bldlvl = Convert.ToInt32(data["bldlvl"]);
        int bld_cr_tm = data.ContainsKey("bld_cr_tm") ? Convert.ToInt32(data["bld_cr_tm"]) : -1;
        int bld_upgd_start_tm = data.ContainsKey("bld_upgd_start_tm") ? Convert.ToInt32(data["bld_upgd_start_tm"]) : -1;
        int bld_upgd_need_tm = data.ContainsKey("bld_upgd_need_tm") ? Convert.ToInt32(data["bld_upgd_need_tm"]) : -1;
        int bld_last_collect_tm = data.ContainsKey("bld_last_collect_tm") ? Convert.ToInt32(data["bld_last_collect_tm"]) : -1;
        int bld_boost_start_tm = data.ContainsKey("bld_boost_start_tm") ? Convert.ToInt32(data["bld_boost_start_tm"]) : -1;
        int bld_boost_total_tm = data.ContainsKey("bld_boost_total_tm") ? Convert.ToInt32(data["bld_boost_total_tm"]) : -1;

        string bld_research_target = string.Empty;
        int bld_research_start = 0;
        int bld_research_duration = 0;

        // A missing or empty research dictionary leaves target empty and start and duration at 0;
        // a non-empty one must hold all three research keys.
        Dictionary<string, object> researchInfo = data.ContainsKey("bld_tech_research_info") ? (Dictionary<string, object>)data["bld_tech_research_info"] : new Dictionary<string,object>();
        if (researchInfo.Count > 0)
        {
            bld_research_target = (string)researchInfo["research_target"];
            bld_research_start = Convert.ToInt32(researchInfo["research_start_tm"]);
            bld_research_duration = Convert.ToInt32(researchInfo["research_need_tm"]);
        }

        build.Level = bldlvl;
        build.CreatedTime = bld_cr_tm;
        build.UpgradeStartTime = bld_upgd_start_tm;
        build.UpgradeDuration = bld_upgd_need_tm;
        build.LastCollectTime = bld_last_collect_tm;
        build.BoostStartTime = bld_boost_start_tm;
        build.BoostDuration = bld_boost_total_tm;
        build.ResearchTarget = bld_research_target;
        build.ResearchStartTime = bld_research_start;
        build.ResearchDuration = bld_research_duration;
    }

    public static string GetBuildingUIPrefabPath(string name)
    {
        // Gives a path with no extension, e.g. "Shop" becomes "UI/Building/Shop".
        return string.Format("UI/Building/{0}", name);
    }

    public static string GetBuildingPrefabPath(string name)
    {
        // Adds the prefab extension, e.g. "3DBuildingHud" becomes "Building/3DBuildingHud.prefab".
        return string.Format("Building/{0}.prefab", name);
    }

    /// <summary>
    /// Spawns a short-lived effect at the building's position; the instance is not made a child of
    /// the building and is destroyed after two seconds.
    /// </summary>
    public static Transform LoadAsBuildingParent(BuildingBase parent, string assetPath, string name = null)
    {

        // Returns null when either the building or the asset path is null.
        if (parent == null)
            return null;

        if (assetPath == null)
            return null;

        GameObject go = AssetManager.GetAsset(assetPath) as GameObject;
        GameObject inst = GameObject.Instantiate(go, parent.transform.position, Quaternion.identity) as GameObject;

        // Sizes below 8 keep unit scale and 8 or more double it, e.g. size 6 gives 1 and size 8
        // gives 2.
        inst.transform.localScale = parent.Size < 8 ? Vector3.one : Vector3.one * 2;
        if (name != null)
            inst.name = name;

        inst.SetActive(true);

        // The returned transform stays valid only until this timed destroy runs.
        GameObject.Destroy(inst.gameObject, 2f);

        return inst.transform;
    }

    /// <summary>
    /// Plays a pulse: scale up to 1.1 over 0.1 seconds, then one frame later back to 1 over 0.1
    /// seconds; a null transform is ignored.
    /// </summary>
    public static void PlaySelectEffect(Transform trans)
    {
        if(trans==null)
        {
            return;
        }
        TweenScale script = TweenScale.Begin(trans.gameObject, 0.1f, new Vector3(1.1f, 1.1f, 1.1f));
        script.style = UITweener.Style.Once;
        script.method = UITweener.Method.EaseInOut;
        script.onFinished=new List<EventDelegate>()
        {
            new EventDelegate(delegate(){
                //To destroy the tween only after playback has ended or destroy tween effect
                //immidiately after begin called twice in case of delegate holding work again
                UnityEngine.Object.Destroy(script);
                // The reverse tween starts a frame after the forward tween component is destroyed,
                // with the transform passed as the object parameter.
                TimeManager.RunAfterFrame(1,PlaySelectEffectReverse,trans);
            })

        };
    }

    /// <summary>
    /// Takes an object because RunAfterFrame passes its argument through untyped.
    /// </summary>
    private static void PlaySelectEffectReverse(object param)
    {
        if (param == null)
        {
            return;
        }
        Transform trans = (Transform)param;
        // Catches a transform destroyed during the one-frame wait, which compares equal to null in
        // Unity.
        if (trans == null)
        {
            return;
        }
        TweenScale script = TweenScale.Begin(trans.gameObject, 0.1f, new Vector3(1f, 1f, 1f));
        script.style = UITweener.Style.Once;
        script.method = UITweener.Method.EaseInOut;
        script.onFinished = new List<EventDelegate>()
        {
            new EventDelegate(delegate(){
                // The tween component removes itself once the return to unit scale ends.
                UnityEngine.Object.Destroy(script);
            })

        };
    }

    /// <summary>
    /// Adds a non-carving nav-mesh obstacle whose radius is (size - 2) / 2, e.g. size 4 gives 1 and
    /// size 3 gives 0.5.
    /// </summary>
    public static NavMeshObstacle AddBuildingObstacle(GameObject go, int size)
    {
        NavMeshObstacle obstacle = go.AddComponent<NavMeshObstacle>() as NavMeshObstacle;
        obstacle.carving = false;
        //After native navigation api is restructured, sudden height value change will result in instability 
        //problem of navmesh obstacle which forces to invoke mesh.boudns.center.get.
        //Set obstacle height explicitly and try to keep height stable should solve the problem.
        obstacle.radius = (size - 2) / 2f;
        obstacle.height = 3;
        return obstacle;
    }
}
