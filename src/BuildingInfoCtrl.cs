/*
 * Drives a single shared panel that shows a building's stats, a 3D copy of its model and, when
 * upgrading is possible, the cost and requirements of the next level. Callers open it through one
 * of three static entry points: a preview of any model by type and level, the building selected in
 * the city, or the building selected while visiting. Each entry point ensures the panel exists,
 * fills it through RefreshValue and RefreshUpgradeButton, then activates it. RefreshValue resets
 * the shared rows and hands off to a per-category method that enables only the rows that apply.
 * The ignoreSelectedBuildng flag, set by the entry point, decides whether upgrade controls appear
 * and whether Hide reopens the building menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One component lives on the instantiated panel, and the static methods reach it through instance,
/// which Awake sets and Clear resets.
/// </summary>
public class BuildingInfoCtrl : MonoBehaviour
{
    /// <summary>
    /// Backgrounds of the upgrade button for its enabled and disabled looks. They are static and
    /// looked up lazily in RefreshUpgradeButton, so they outlive a single panel. Once the panel is
    /// destroyed, Unity's null comparison reports them as null and they are found again.
    /// </summary>
    private static GameObject upgrade_Ava;
    private static GameObject upgrade_DisAva;

    public delegate void BuildingInfoCallback();

    /// <summary>
    /// Set by Awake and cleared by Clear(true). Null means the next Show call must create the panel
    /// first.
    /// </summary>
    private static BuildingInfoCtrl instance = null;
    public static BuildingInfoCtrl Instance { get { return instance; } }


    /// <summary>
    /// The live building the panel describes in city and visit modes. The preview entry point
    /// leaves it unchanged.
    /// </summary>
    public BuildingBase SelectedBuilding;

    public Transform ModelContainer;

    public Transform UpgradeButton;

    public UILabel Name;
    public UILabel Level;
    public UILabel Desc;

    /// <summary>
    /// Each stat row has a Value label, a bar for the current level and a second bar for the next
    /// level. Capacity has a third bar.
    /// </summary>
    public Transform Hp;
    public UILabel HpValue;
    public UISlider HpProgress;
    public UISlider HpProgress2;

    public Transform AtkGround;
    public UILabel AtkGroundValue;
    public UISlider AtkGroundProgress;
    public UISlider AtkGroundProgress2;

    public Transform AtkAir;
    public UILabel AtkAirValue;
    public UISlider AtkAirProgress;
    public UISlider AtkAirProgress2;

    public Transform AtkRange;
    public UILabel AtkRangeValue;
    public UISlider AtkRangeProgress;
    public UISlider AtkRangeProgress2;

    public Transform Capacity;
    public UILabel CapacityValue;
    public UISlider CapacityProgress;
    public UISlider CapacityProgress2;
    public UISlider CapacityProgress3;

    public Transform TotalCapacity;
    public UILabel TotalCapacityValue;
    public UISlider TotalCapacityProgress;
    public UISlider TotalCapacityProgress2;

    public Transform Population;
    public UILabel PopulationValue;
    public UISlider PopulationProgress;
    public UISlider PopulationProgress2;

    public Transform Producity;
    public UILabel ProducityValue;
    public UISlider ProducityProgress;
    public UISlider ProducityProgress2;

    public UISprite ExpenseSprite;
    public UISprite DarkExpenseSprite;
    public UILabel ExpenseLabel;
    public UILabel DarkExpenseLabel;

    public UISprite MineralExpenseSprite;
    public UILabel MineralExpenseLabel;

    /// <summary>
    /// Temporary storage row, shown by ShowResourceInfo only for producers bound to a live resource
    /// building.
    /// </summary>
    public Transform TempRepository;
    public UILabel TempRepositoryValue;
    public UISlider TempRepositoryProgress;
    public UISlider TempRepositoryProgress2;

    /// <summary>
    /// Shows either the base-level or the commander-level requirement. RefreshUpgradeButton moves
    /// it depending on whether the button takes its disabled look.
    /// </summary>
    public UILabel RequireLevel;
    public UILabel RequireTime;

    /// <summary>
    /// The clone shown under ModelContainer. SwitchModel destroys it before placing the next one,
    /// so only one copy exists.
    /// </summary>
    private GameObject currentModel;

    /// <summary>
    /// True when the panel previews a model passed to Show(GameObject, ...) rather than a live
    /// building. It hides the upgrade controls and keeps the storage and temporary-storage rows off
    /// resource pages. It also stops Hide from reopening the building menu.
    /// </summary>
    private bool ignoreSelectedBuildng;

    /// <summary>
    /// Invoked once by Hide and then dropped. Only the preview entry point sets it.
    /// </summary>
    private BuildingInfoCallback onHideCallback;

    /// <summary>
    /// Layout positions of the two attack rows, read in Awake. ShowDefenseInfo uses them to put the
    /// rows back after it has moved the air row into the ground row's place.
    /// </summary>
    public Vector3 AtkGroundOriginPos;
    public Vector3 AtkAirOriginPos;

    /// <summary>
    /// Creates the panel from its prefab under the stretch panel and attaches this component. On an
    /// active object AddComponent runs Awake at once, which sets instance, so callers can use
    /// instance right after Init returns.
    /// </summary>
    private static void Init()
    {
        Transform newTr = UIManager.InstantiateToParent("UI/Panels/BuildingInfoPanel", "/UIRoot/Camera/Stretch/StretchPanel", "BuildingInfoPanel");
        newTr.gameObject.AddComponent<BuildingInfoCtrl>();
    }

    /// <summary>
    /// Preview mode shows any model at the given type and level without tying the panel to a live
    /// building. Because ignoreSelectedBuildng is set before RefreshUpgradeButton, the upgrade
    /// button and costs stay hidden and SelectedBuilding is never read. The callback runs when the
    /// panel is hidden.
    /// </summary>
    public static void Show(GameObject newModel, string type, int level,BuildingInfoCallback callback)
    {
        BuildingMenu.Hide();

        if (!instance)
        {
            Init();
        }

        instance.onHideCallback = callback;
        instance.ignoreSelectedBuildng = true;
        instance.RefreshValue(newModel, type, level);
        instance.RefreshUpgradeButton();

        instance.gameObject.SetActive(true);

        WeaponInfo.Open(type);
    }


    /// <summary>
    /// City mode does nothing unless the city has a selected building. It restores the normal close
    /// button, which ShowVisit swaps out, then binds the panel to that building. This enables the
    /// upgrade controls and the return to the building menu on Hide.
    /// </summary>
    public static void Show()
    {
        if (!CityBuildingCtrl.Instance.SelectedBuilding) { return; }

        BuildingMenu.Hide();

        if (!instance)
        {
            Init();
        }
		
        instance.transform.Find("CloseBtn").gameObject.SetActive(true);
        instance.transform.Find("CloseBtn2").gameObject.SetActive(false);
		
        instance.ignoreSelectedBuildng = false;
        // Bound before RefreshValue and RefreshUpgradeButton, since both read SelectedBuilding
        // when the flag is false.
        instance.SelectedBuilding = CityBuildingCtrl.Instance.SelectedBuilding;
        instance.RefreshValue(instance.SelectedBuilding.gameObject, instance.SelectedBuilding.Type, instance.SelectedBuilding.Level);
        instance.RefreshUpgradeButton();

        instance.gameObject.SetActive(true);

        WeaponInfo.Open(instance.SelectedBuilding.Type);
    }

    /// <summary>
    /// Visit mode binds to the building selected while visiting. The buttons and gas cost are
    /// hidden after RefreshUpgradeButton on purpose, because that call would otherwise switch the
    /// upgrade button and expense widgets back on.
    /// </summary>
    public static void ShowVisit()
    {
        if (!VisitCtrl.Instance.SelectedBuilding) { return; }

        BuildingMenu.IHideVisit();

        if (!instance)
        {
            Init();
        }
        instance.ignoreSelectedBuildng = false;
        instance.SelectedBuilding = VisitCtrl.Instance.SelectedBuilding;
        instance.RefreshValue(instance.SelectedBuilding.gameObject, instance.SelectedBuilding.Type, instance.SelectedBuilding.Level);
        instance.RefreshUpgradeButton();

        instance.gameObject.SetActive(true);

        instance.transform.Find("UpgradeBtn").gameObject.SetActive(false);
        instance.transform.Find("CloseBtn").gameObject.SetActive(false);
        instance.transform.Find("CloseBtn2").gameObject.SetActive(true);
        instance.transform.Find("InfoValues/ExpenseLabel").gameObject.SetActive(false);
        instance.transform.Find("InfoValues/ExpenseSprite").gameObject.SetActive(false);

        // The visit controller stays hidden while the panel is open and is turned back on by
        // Close2.
        if (VisitCtrl.Instance)
        {
            VisitCtrl.Instance.SetActive(false);
        }
    }
    /// <summary>
    /// Returns early when there is no panel or it is already hidden, so the callback and the menu
    /// reopening cannot run twice. The callback is cleared after it runs, so a later Hide does not
    /// invoke it again. Preview mode returns before the building menu is reopened.
    /// </summary>
    public static void Hide()
    {
        if (!instance || instance.gameObject.activeInHierarchy == false)
        {
            return;
        }

        instance.gameObject.SetActive(false);

        WeaponInfo.Clear();


        if (instance.onHideCallback != null)
        {
            instance.onHideCallback();
            instance.onHideCallback = null;
        }

        if (instance.ignoreSelectedBuildng)
        {
            return;
        }

        BuildingMenu.Show();
    }

    /// <summary>
    /// Only a true argument does anything. The panel is destroyed and instance cleared, so the next
    /// Show creates a new one through Init.
    /// </summary>
    public void Clear(bool isDelete)
    {
        if (!isDelete)
        {
            return;
        }

        Destroy(gameObject);

        instance = null;
    }

    /// <summary>
    /// Handler for the normal close button. All the closing logic lives in Hide.
    /// </summary>
    public static void Close(UIEventSender evtsender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Hide();
    }
    /// <summary>
    /// Handler for the visit-mode close button. It deactivates the panel directly instead of going
    /// through Hide, so WeaponInfo.Clear and the hide callback are not run. It then returns control
    /// to the visit menu and controller.
    /// </summary>
    public static void Close2(UIEventSender evtsender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        instance.gameObject.SetActive(false);
        BuildingMenu.ShowVisit();
        if (VisitCtrl.Instance)
        {
            VisitCtrl.Instance.SetActive(true);
        }
    }

    /// <summary>
    /// Forwards the upgrade button press to the bound building. With no bound building it does
    /// nothing.
    /// </summary>
    public static void Upgrade(UIEventSender evtsender)
    {
        if (!instance.SelectedBuilding)
        {
            return;
        }

        instance.SelectedBuilding.TryUpgrade();
    }

    /// <summary>
    /// Re-evaluates the upgrade controls of the open panel after outside changes. A hidden or
    /// absent panel is left alone.
    /// </summary>
    public static void RefreshUpgrade()
    {
        if (!instance || instance.gameObject.activeInHierarchy == false)
        {
            return;
        }

        BuildingMenu.Hide();

        instance.RefreshUpgradeButton();
    }

    /// <summary>
    /// Registers this component as the singleton and resolves every widget by its absolute path
    /// under the panel, so the prefab hierarchy must keep these names. Each stat row is looked up
    /// once, and its Value, ProgressBar and ProgressBar2 children are taken from it.
    /// </summary>
    void Awake()
    {
        instance = this;

		
		
        UpgradeButton = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/UpgradeBtn");
        ModelContainer = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Model");

        Name = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/Name").GetComponent<UILabel>();
        Level = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoLabels/Level").GetComponent<UILabel>();
        Desc = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/Desc").GetComponent<UILabel>();

        ExpenseSprite = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/ExpenseSprite").GetComponent<UISprite>();
        ExpenseLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/ExpenseLabel").GetComponent<UILabel>();
        DarkExpenseLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/DarkExpenseLabel").GetComponent<UILabel>();
        DarkExpenseSprite = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/DarkExpenseSprite").GetComponent<UISprite>();

        MineralExpenseLabel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/MineralExpenseLabel").GetComponent<UILabel>();
        MineralExpenseSprite = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/MineralExpenseSprite").GetComponent<UISprite>();

        RequireLevel = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/RequireLevel").GetComponent<UILabel>();
        RequireTime = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/InfoValues/RequireTime").GetComponent<UILabel>();

		



        Hp = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Hp");
        HpValue = Hp.Find("Value").GetComponent<UILabel>();
        HpProgress = Hp.Find("ProgressBar").GetComponent<UISlider>();
        HpProgress2 = Hp.Find("ProgressBar2").GetComponent<UISlider>();

        AtkGround = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Attack1");
        AtkGroundValue = AtkGround.Find("Value").GetComponent<UILabel>();
        AtkGroundProgress = AtkGround.Find("ProgressBar").GetComponent<UISlider>();
        AtkGroundProgress2 = AtkGround.Find("ProgressBar2").GetComponent<UISlider>();

        AtkAir = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Attack2");
        AtkAirValue = AtkAir.Find("Value").GetComponent<UILabel>();
        AtkAirProgress = AtkAir.Find("ProgressBar").GetComponent<UISlider>();
        AtkAirProgress2 = AtkAir.Find("ProgressBar2").GetComponent<UISlider>();

        AtkRange = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/AttackRange");
        AtkRangeValue = AtkRange.Find("Value").GetComponent<UILabel>();
        AtkRangeProgress = AtkRange.Find("ProgressBar").GetComponent<UISlider>();
        AtkRangeProgress2 = AtkRange.Find("ProgressBar2").GetComponent<UISlider>();

        Capacity = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Capacity");
        CapacityValue = Capacity.Find("Value").GetComponent<UILabel>();
        CapacityProgress = Capacity.Find("ProgressBar").GetComponent<UISlider>();
        CapacityProgress2 = Capacity.Find("ProgressBar2").GetComponent<UISlider>();
        CapacityProgress3 = Capacity.Find("ProgressBar3").GetComponent<UISlider>();

        TotalCapacity = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/TotalCapacity");
        TotalCapacityValue = TotalCapacity.Find("Value").GetComponent<UILabel>();
        TotalCapacityProgress = TotalCapacity.Find("ProgressBar").GetComponent<UISlider>();
        TotalCapacityProgress2 = TotalCapacity.Find("ProgressBar2").GetComponent<UISlider>();

        Population = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Population");
        PopulationValue = Population.Find("Value").GetComponent<UILabel>();
        PopulationProgress = Population.Find("ProgressBar").GetComponent<UISlider>();
        PopulationProgress2 = Population.Find("ProgressBar2").GetComponent<UISlider>();

        Producity = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/Producity");
        ProducityValue = Producity.Find("Value").GetComponent<UILabel>();
        ProducityProgress = Producity.Find("ProgressBar").GetComponent<UISlider>();
        ProducityProgress2 = Producity.Find("ProgressBar2").GetComponent<UISlider>();

        TempRepository = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/Infos/TempRepository");
        TempRepositoryValue = TempRepository.Find("Value").GetComponent<UILabel>();
        TempRepositoryProgress = TempRepository.Find("ProgressBar").GetComponent<UISlider>();
        TempRepositoryProgress2 = TempRepository.Find("ProgressBar2").GetComponent<UISlider>();

        // Saved after the rows are found, so later layout changes can be undone.
        AtkGroundOriginPos = AtkGround.localPosition;
        AtkAirOriginPos = AtkAir.localPosition;
		
    }

    /// <summary>
    /// Fills the header and the HP row, hides every optional row, then lets the category method
    /// turn on what applies. Level 0 is looked up as level 1, so a building not yet built shows
    /// first-level data. nextLevel equals level only at the maximum grade, and then the second bar
    /// and gain label stay off. Example: level 3 of max 10 with HP 300, next 400 and max 1000 shows
    /// 300 and +100, with bars at 0.3 and 0.4.
    /// </summary>
    private void RefreshValue(GameObject newModel, string type, int level)
    {
        string buildingId = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);
        SwitchModel(newModel, type, level);

        Name.text = BuildingInfo.GetName(buildingId);
        Level.text = level.ToString();
        Desc.text = BuildingInfo.GetDescription(buildingId);

        int maxLevel = BuildingInfo.GetMaxGrade(buildingId);
        int nextLevel = level == maxLevel ? maxLevel : level + 1;
        int hpValue = FightBuildingDataInfo.GetHp(type, level == 0 ? level + 1 : level);
        int hpNextValue = FightBuildingDataInfo.GetHp(type, nextLevel == 0 ? nextLevel + 1 : nextLevel);
        int hpMaxValue = FightBuildingDataInfo.GetHp(type, maxLevel);
        
        // Every gain label is cleared first, so none is left from the previously shown building.
        RefreshPlusValue(HpValue.transform, string.Empty);
        RefreshPlusValue(AtkGroundValue.transform, string.Empty);
        RefreshPlusValue(AtkAirValue.transform, string.Empty);
        RefreshPlusValue(TempRepositoryValue.transform, string.Empty);
        RefreshPlusValue(PopulationValue.transform, string.Empty);
        RefreshPlusValue(CapacityValue.transform, string.Empty);

        HpValue.text = string.Format("{0}", hpValue);
        if (nextLevel != level && hpNextValue != hpValue)
        {            
            RefreshPlusValue(HpValue.transform, string.Format("[00FF00]+{0}[-]", (hpNextValue - hpValue).ToString()));
        }
        // Both bars are scaled against the HP of the maximum grade. The first shows the current
        // share and the second shows how far the next level reaches.
        HpProgress.value = hpValue * 1.0F / hpMaxValue;
        HpProgress2.gameObject.SetActive(!(nextLevel == level));
        HpProgress2.value = hpNextValue * 1.0F / hpMaxValue;

        // The header position is reset every time, because ShowDefenseInfo moves it up to make
        // room for the range row.
        Level.transform.parent.localPosition = new Vector3(46.3F, -42.91F, 0);
        AtkGround.gameObject.SetActive(false);
        AtkAir.gameObject.SetActive(false);
        AtkRange.gameObject.SetActive(false);
        Capacity.gameObject.SetActive(false);
        Population.gameObject.SetActive(false);
        Producity.gameObject.SetActive(false);
        TempRepository.gameObject.SetActive(false);

        // Normal, Military and Decoration pages keep only the HP row, because their methods add
        // nothing.
        BuildingCategory category = BuildingInfo.GetCategory(buildingId);
        switch (category)
        {
            case BuildingCategory.Decoration:
                ShowDecorationInfo();
                break;
            case BuildingCategory.Normal:
            case BuildingCategory.Military:
                ShowNormalInfo();
                break;
            case BuildingCategory.Resource:
                ShowResourceInfo(type, level);
                break;
            case BuildingCategory.Defense:
                ShowDefenseInfo(type, level);
                break;
            default:
                break;
        }

    }


    /// <summary>
    /// Sets the gain label named PlusValue that sits beside a value label under the same row. An
    /// empty string leaves it blank.
    /// </summary>
    private void RefreshPlusValue(Transform valueTr, string str)
    {
        Transform plusValueTr = UtilUnity.FindChild(valueTr.transform.parent, "PlusValue");
        plusValueTr.GetComponent<UILabel>().text = str;
    }

    /// <summary>
    /// Replaces the displayed model with a stripped copy of newModel, placed by the per-building
    /// position, rotation and scale. The copy loses its BuildingBase and its HUD, range and
    /// upgrade-effect children, and has its renderers forced on, so only the bare model remains.
    /// </summary>
    private void SwitchModel(GameObject newModel, string type, int level)
    {
        if (currentModel)
        {
            Destroy(currentModel);
        }

        // The TweenScale is removed from the passed-in object itself, not from the clone.
        TweenScale t = newModel.GetComponent<TweenScale>();
        if (t != null)
        {
            Destroy(t);
        }

        // Level 0 maps to level 1 here as well, so placement data exists for unbuilt buildings.
        string buildingId = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);
        
        Vector3 pos = BuildingInfo.GetModelPos(buildingId);
        Quaternion rot = BuildingInfo.GetModelRot(buildingId);
        Vector3 scale = BuildingInfo.GetModelScale(buildingId);

        GameObject tmpObj = Instantiate(newModel) as GameObject;
        // BuildingTweenColor.CloneClear is given the copy's BuildingBase before that component is
        // destroyed.
        BuildingBase oldBase = tmpObj.GetComponent<BuildingBase>();
        if (oldBase)
        {
            BuildingTweenColor.CloneClear(oldBase);

            Destroy(oldBase);
        }

        // GetComponentsInChildren without arguments skips inactive children, so inactive objects
        // matching these prefixes are kept.
        foreach (Transform g in tmpObj.transform.GetComponentsInChildren<Transform>())
        {
            if (g.name.StartsWith("3DBuildingHud") 
                || g.name.StartsWith("OuterAttackRange")
                || g.name.StartsWith("UpgradingBuilding")
                || g.name.StartsWith("DoneUpgradeEffect"))
            {
                Destroy(g.gameObject);
            }
        }

        Transform[] trs = tmpObj.GetComponentsInChildren<Transform>();
        foreach (Transform tr in trs)
        {
            // Renderers that were disabled on the source are switched on in the copy.
            if (tr.renderer)
            {
                tr.renderer.enabled = true;
            }
        }
        
        // The copy and all its children move to the UI_1 layer.
        UtilUnity.SetLayerRecursive(tmpObj.transform, LayerMask.NameToLayer("UI_1"));

        // Assigning parent keeps the world pose. The local position, rotation and scale are set
        // afterward to place the model within the container.
        tmpObj.transform.parent = ModelContainer;
        tmpObj.transform.localPosition = pos;
        tmpObj.transform.localRotation = rot;
        tmpObj.transform.localScale = scale;

        currentModel = tmpObj;
    }

    /// <summary>
    /// The same test appears inline in RefreshUpgradeButton. Upgrading is offered only for a live
    /// building below its maximum grade that is not researching, not upgrading and, for a military
    /// building, not training. The short-circuit on ignoreSelectedBuildng keeps SelectedBuilding
    /// from being read in preview mode.
    /// </summary>
    private bool CheckIsActive()
    {
        bool isActive = !ignoreSelectedBuildng &&
            SelectedBuilding.Level != BuildingInfo.GetMaxGrade(SelectedBuilding.Id) &&
            SelectedBuilding.State != BuildingState.Researching &&
            SelectedBuilding.State != BuildingState.Upgrading && !(SelectedBuilding is MilitaryBuilding &&
            ((MilitaryBuilding)SelectedBuilding).IsInTraining());
        return isActive;
    }

    /// <summary>
    /// Decides whether the upgrade controls are visible and, if so, fills the next level's costs,
    /// requirement and build time. Every widget starts from the shared visibility flag, and each
    /// cost then turns on only if that resource is needed. The requirement check at the end can
    /// switch the button to its disabled look and hide all costs. Any exception is logged rather
    /// than propagated.
    /// </summary>
    public void RefreshUpgradeButton()
    {
        try
        {
            // Both button backgrounds are cached on first use.
            if (upgrade_Ava == null)
                upgrade_Ava = UtilUnity.FindChild(instance.transform.Find("UpgradeBtn"), "Bg_Ava").gameObject;
            if (upgrade_DisAva == null)
                upgrade_DisAva = UtilUnity.FindChild(instance.transform.Find("UpgradeBtn"), "Bg_DisAva").gameObject;
            bool isActive = !ignoreSelectedBuildng &&
            SelectedBuilding.Level != BuildingInfo.GetMaxGrade(SelectedBuilding.Id) &&
            SelectedBuilding.State != BuildingState.Researching &&
            SelectedBuilding.State != BuildingState.Upgrading && !(SelectedBuilding is MilitaryBuilding &&
            ((MilitaryBuilding)SelectedBuilding).IsInTraining());
            UpgradeButton.gameObject.SetActive(isActive);
            ExpenseSprite.gameObject.SetActive(isActive);
            ExpenseLabel.gameObject.SetActive(isActive);
            MineralExpenseSprite.gameObject.SetActive(isActive);
            MineralExpenseLabel.gameObject.SetActive(isActive);
            DarkExpenseLabel.gameObject.SetActive(isActive);
            DarkExpenseSprite.gameObject.SetActive(isActive);
            RequireTime.gameObject.SetActive(isActive);
            // When upgrading is not possible, every cost widget has already been hidden, so
            // nothing else is computed.
            if (!isActive) return;
            // Costs belong to the level after the current one. Entries 0, 1 and 3 are compared
            // against the player's mineral, gas and dark matter.
            List<int> cost = BuildingInfo.GetCost(UtilString.GetIdFromTypeLevel(SelectedBuilding.Type, SelectedBuilding.Level + 1));

            int mineralCost = cost[0];
            int gasCost = cost[1];
            int darkMatter = cost[3];

            // Without user data the amounts cannot be compared with the player's stock, so the
            // text widgets are blanked and the method stops.
            if (UserData.Instance == null)
            {
                MineralExpenseSprite.spriteName = string.Empty;
                MineralExpenseLabel.text = string.Empty;
                DarkExpenseSprite.spriteName = string.Empty;
                DarkExpenseLabel.text = string.Empty;
                RequireLevel.text = string.Empty;
                RequireTime.text = string.Empty;
                return;
            }
            // Each cost is shown red when it exceeds what the player holds and green otherwise. A
            // zero cost hides its widget.
            if (gasCost > 0)
            {
                ExpenseSprite.gameObject.SetActive(true);
                ExpenseLabel.gameObject.SetActive(true);
                ExpenseLabel.text = string.Format("[{0}]{1}[-]",
                    gasCost > UserData.Instance.GetGas() ? "FF0000" : "00FF00", UtilMath.FormatDouHao(gasCost));
                // With no mineral cost, the gas entry takes the upper row at y 54.57. Otherwise it
                // sits below the mineral entry at y 24.7.
                if (mineralCost == 0)
                {
                    ExpenseLabel.transform.localPosition = new Vector3(-177F, 54.57F, 0);
                    ExpenseSprite.transform.localPosition = new Vector3(-196.1f, 56.4F, 0);
                }
                else
                {
                    ExpenseLabel.transform.localPosition = new Vector3(-177f, 24.7f, 0);
                    ExpenseSprite.transform.localPosition = new Vector3(-196.1f, 27.2f, 0);
                }

            }
            else
            {
                ExpenseSprite.gameObject.SetActive(false);
                ExpenseLabel.gameObject.SetActive(false);
            }

            if (mineralCost > 0)
            {
                MineralExpenseSprite.gameObject.SetActive(true);
                MineralExpenseLabel.gameObject.SetActive(true);
                MineralExpenseLabel.text = string.Format("[{0}]{1}[-]",
                    mineralCost > UserData.Instance.GetMineral() ? "FF0000" : "00FF00", UtilMath.FormatDouHao(mineralCost));
            }
            else
            {
                MineralExpenseSprite.gameObject.SetActive(false);
                MineralExpenseLabel.gameObject.SetActive(false);
            }

            // The main base level required for the next level. The text turns green once the base
            // level reaches it.
            int infoLimit = BuildingInfo.GetInfoLimit(UtilString.GetIdFromTypeLevel(SelectedBuilding.Type , SelectedBuilding.Level + 1));
            RequireLevel.text = string.Format("[{0}]{1}[-]", CityBuildingCtrl.Instance.Home.Level >= infoLimit ? "00FF00" : "FF0000", string.Format("需要主基地 {0} 级", infoLimit));

            int playerLevel = ExpInfo.GetLevelByExp(UserData.Instance.Exp);
            // The commander level needed for the base's next grade, asked for home level plus one
            // but never above 20. Example: home level 7 asks for 8, and home level 20 or more asks
            // for 20.
            int need = MainCityLevelLimitInfo.GetMainCityNeedLevel(CityBuildingCtrl.GetHomeLevel() >= 20 ? 20 : CityBuildingCtrl.GetHomeLevel() + 1);

            // For the main base itself, the requirement line shows the commander level instead of
            // the base level.
            if (this.SelectedBuilding == CityBuildingCtrl.Instance.Home)
            {
                RequireLevel.text = string.Format("[{0}]需要指挥官 {1} 级", need <= playerLevel ? "00FF00" : "FF0000", need.ToString());
            }
		

            int needTime = BuildingInfo.GetCostTime(UtilString.GetIdFromTypeLevel(SelectedBuilding.Type, SelectedBuilding.Level + 1));
            RequireTime.text = string.Format("(耗时 {0})", UtilMath.FormatCdTime(needTime));

            if (darkMatter > 0)
            {
                DarkExpenseSprite.gameObject.SetActive(true);
                DarkExpenseLabel.gameObject.SetActive(true);
                DarkExpenseLabel.text = string.Format("[{0}]{1}[-]",
                    darkMatter > UserData.Instance.GetDarkMatter() ? "FF0000" : "00FF00", UtilMath.FormatDouHao(darkMatter));
                // When dark matter is needed, a gas entry moves to the upper row. Otherwise it
                // returns to the lower one.
                if (gasCost > 0)
                {

                    ExpenseLabel.transform.localPosition = new Vector3(-177F, 54.57F, 0);
                    ExpenseSprite.transform.localPosition = new Vector3(-196.1f, 56.4F, 0);
                }
                else
                {
                    ExpenseLabel.transform.localPosition = new Vector3(-177f, 24.7f, 0);
                    ExpenseSprite.transform.localPosition = new Vector3(-196.1f, 27.2f, 0);
                }
            }
            else
            {
                DarkExpenseSprite.gameObject.SetActive(false);
                DarkExpenseLabel.gameObject.SetActive(false);
            }
            // The button takes its disabled look when either requirement fails: the base is below
            // infoLimit, or the selected building is the base and the commander level is too low.
            // Then all cost widgets are hidden and the requirement line moves into their place.
            // Without a city controller, neither background is shown.
            if ((bool)CityBuildingCtrl.Instance)
            {
                if (CityBuildingCtrl.Instance.Home.Level < infoLimit || (this.SelectedBuilding == CityBuildingCtrl.Instance.Home && need > playerLevel))
                {
                    upgrade_Ava.SetActive(false);
                    upgrade_DisAva.SetActive(true);
                    MineralExpenseLabel.gameObject.SetActive(false);
                    MineralExpenseSprite.gameObject.SetActive(false);
                    ExpenseLabel.gameObject.SetActive(false);
                    ExpenseSprite.gameObject.SetActive(false);
                    DarkExpenseLabel.gameObject.SetActive(false);
                    DarkExpenseSprite.gameObject.SetActive(false);
                    RequireLevel.transform.localPosition = new Vector3(-131.92F, 55.2F, 0);
                }
                else
                {
                    RequireLevel.transform.localPosition = new Vector3(-333.4f, -15.87F, 0);
                    upgrade_Ava.SetActive(true);
                    upgrade_DisAva.SetActive(false);
                }
            }
            else
            {
                upgrade_Ava.SetActive(false);
                upgrade_DisAva.SetActive(false);
            }
        }
        catch (System.Exception e)
        {
            UtilLog.LogException(e);
        }
    }

    /// <summary>
    /// Shows ground attack, air attack and attack range, each measured against the maximum grade.
    /// Adding 0.1 to each maximum keeps the division away from zero for a type with no attack. It
    /// also keeps a full bar just under 1: 100 of max 100 gives about 0.999.
    /// </summary>
    private void ShowDefenseInfo(string type, int level)
    {
        string idOfCurLevel = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level );

        int maxLevel = BuildingInfo.GetMaxGrade(idOfCurLevel);
        int nextLevel = level == maxLevel ? maxLevel : level + 1;
        string idOfMaxLevel = UtilString.GetIdFromTypeLevel(type, maxLevel);
        int airAttackRound = FightBuildingDataInfo.GetAirAttack(type, level == 0 ? level + 1 : level);
        int airAttackRoundMax = FightBuildingDataInfo.GetAirAttack(type, maxLevel);
        int airAttackRoundNext = FightBuildingDataInfo.GetAirAttack(type, nextLevel == 0? nextLevel + 1 :nextLevel);
        
        int landAttackRound = FightBuildingDataInfo.GetGroundAttack(type, level == 0 ? level + 1 : level);
        int landAttackRoundNext = FightBuildingDataInfo.GetGroundAttack(type, nextLevel == 0 ? nextLevel + 1 : nextLevel);
        int landAttackRoundMax = FightBuildingDataInfo.GetGroundAttack(type, maxLevel);
        // A row with zero attack at the current level is hidden.
        AtkGround.gameObject.SetActive(landAttackRound != 0);
        AtkGroundValue.text = string.Format("{0}", landAttackRound);

        if (nextLevel != level && landAttackRoundNext != landAttackRound)
        {           
            RefreshPlusValue(AtkGroundValue.transform, string.Format("[00FF00]+{0}[-]", (landAttackRoundNext - landAttackRound).ToString()));
        }
        
        AtkGroundProgress.value = landAttackRound * 1F / (landAttackRoundMax + 0.1f);
        AtkGroundProgress2.gameObject.SetActive(!(nextLevel == level));
        AtkGroundProgress2.value = landAttackRoundNext * 1F / (landAttackRoundMax + 0.1f);

        AtkAir.gameObject.SetActive(airAttackRound != 0);
        AtkAirValue.text = string.Format("{0}", airAttackRound);

        if (nextLevel != level && airAttackRoundNext != airAttackRound)
        {

            RefreshPlusValue(AtkAirValue.transform, string.Format("[00FF00]+{0}[-]", (airAttackRoundNext - airAttackRound).ToString()));
        }
        AtkAirProgress.value = airAttackRound * 1F / (airAttackRoundMax + 0.1f);
        AtkAirProgress2.gameObject.SetActive(!(nextLevel == level));
        AtkAirProgress2.value = airAttackRoundNext * 1F / (airAttackRoundMax + 0.1f);



        // With no ground attack, the air row moves into the ground row's position so no gap
        // remains. Otherwise both rows return to their saved positions.
        if (landAttackRound > 0)
        {
            AtkGround.localPosition = AtkGroundOriginPos;
            AtkAir.localPosition = AtkAirOriginPos;
        }
        else
        {
            AtkAir.localPosition = AtkGroundOriginPos;
        }

        // The range row and the raised header are placed for defense buildings only, and
        // RefreshValue puts the header back for the others. The range has one bar, so the second
        // is hidden.
        AtkRange.gameObject.SetActive(true);
        AtkRange.localPosition = new Vector3(0F, -135, 0);
        Level.transform.parent.localPosition = new Vector3(46.3F, -12.33F, 0);
        float range = BuildingInfo.GetAttackRange(idOfCurLevel);
        float rangeMax = BuildingInfo.GetAttackRange(idOfMaxLevel);
        AtkRangeValue.text = range.ToString();
        AtkRangeProgress.value = range * 1F / (rangeMax + 0.1f);
        AtkRangeProgress2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Chooses one of three layouts from the current level's data. A positive interval means a
    /// producer, showing hourly output and temporary storage. The Population capacity type shows
    /// population room. Anything else is treated as storage and reads the bound building's stored
    /// amount.
    /// </summary>
    private void ShowResourceInfo(string type, int level)
    {
        string idOfCurLevel = UtilString.GetIdFromTypeLevel(type, level == 0 ? level + 1 : level);

        int maxLevel = BuildingInfo.GetMaxGrade(idOfCurLevel);
        int nextLevel = level == maxLevel ? maxLevel : level + 1;
        string idOfCurNextLevel = UtilString.GetIdFromTypeLevel(type, nextLevel == 0 ? nextLevel + 1 : nextLevel);
        string idOfMaxLevel = UtilString.GetIdFromTypeLevel(type, maxLevel);

        int interval = BuildingInfo.GetInterval(idOfCurLevel);
        CapacityType buildingType = BuildingInfo.GetCapacityType(idOfCurLevel);
        if (interval > 0)
        {
            Producity.gameObject.SetActive(true);
            Producity.localPosition = new Vector3(0, -50, 0);
            // The Mineral capacity type reads the cash productivity table, and every other type
            // reads the mine table.
            int curValue = buildingType == CapacityType.Mineral
                ? BuildingInfo.GetCashProducity(idOfCurLevel)
                : BuildingInfo.GetMineProducity(idOfCurLevel);

            int nextValue = buildingType == CapacityType.Mineral
                ? BuildingInfo.GetCashProducity(idOfCurNextLevel)
                : BuildingInfo.GetMineProducity(idOfCurNextLevel);

            int maxValue = buildingType == CapacityType.Mineral
                ? BuildingInfo.GetCashProducity(idOfMaxLevel)
                : BuildingInfo.GetMineProducity(idOfMaxLevel);
          
            // The bars use the raw per-interval values. All three are later multiplied by the same
            // factor, which would not change the ratio.
            ProducityProgress.value =(curValue) * 1F / maxValue;
            ProducityProgress2.gameObject.SetActive(!(nextLevel == level));
            ProducityProgress2.value = nextValue * 1F / maxValue;

            //最大容量
            int curCapacity = BuildingInfo.GetCapacity(idOfCurLevel);
            int nextCapacity = BuildingInfo.GetCapacity(idOfCurNextLevel);
            int maxCapacity = BuildingInfo.GetCapacity(idOfMaxLevel);

            // Converts per-interval output to per-hour, with the integer division done first.
            // Example: interval 60 and 5 per interval give 5 * 60 = 300. An interval of 7 gives a
            // factor of 514, not 514.28.
            curValue *=3600/interval;
            nextValue *=3600/interval;
            maxValue *=3600/interval;
            // Picks the unit word shown after the hourly figure from the capacity type.
            string CType = buildingType == CapacityType.Mineral ? "水晶" : "天然气";
            // When the next level changes storage capacity, the number is shown bare. Otherwise
            // the unit and per-hour suffix follow it.
            if (nextLevel != level && nextCapacity != curCapacity)
            {
                ProducityValue.text = string.Format("{0}", curValue);
            }
            else
            {
                ProducityValue.text = string.Format("{0}{1}每小时", curValue, CType);
            }
            RefreshPlusValue(ProducityValue.transform, string.Format("[00FF00]+{0}[-]", (nextValue - curValue),CType));

            // Temporary storage appears only for a live building, and only while the city's
            // selected building is a resource building.
            if (!ignoreSelectedBuildng && CityBuildingCtrl.Instance != null &&
                CityBuildingCtrl.Instance.SelectedBuilding is ResourceBuilding)
            {
                TempRepository.gameObject.SetActive(true);
                TempRepository.localPosition = new Vector3(0, -84, 0);
                TempRepositoryValue.text = string.Format("{0}", curCapacity);
                if (nextLevel != level && nextCapacity != curCapacity)
                {
                    RefreshPlusValue(TempRepositoryValue.transform, string.Format("[00FF00]+{0}[-]", (nextCapacity - curCapacity)));
                }
                TempRepositoryProgress.value = curCapacity * 1F / maxCapacity;
                TempRepositoryProgress2.gameObject.SetActive(!(nextLevel == level));
                TempRepositoryProgress2.value = nextCapacity * 1F / maxCapacity;
            }
        }
        else if (buildingType == CapacityType.Population)
        {

            // Shows population room at the current level, with a gain label when the next level
            // adds room.
            Population.gameObject.SetActive(true);
            //最大容量
            int curCapaticy = BuildingInfo.GetCapacity(idOfCurLevel);
            int nextCapacity = BuildingInfo.GetCapacity(idOfCurNextLevel);
            int maxCapacity = BuildingInfo.GetCapacity(idOfMaxLevel);

            PopulationValue.text = curCapaticy.ToString();
            if (nextLevel != level && nextCapacity != curCapaticy)
            {
                RefreshPlusValue(PopulationValue.transform, string.Format("[00FF00]+{0}[-]", (nextCapacity - curCapaticy).ToString()));
            }
            PopulationProgress.value = curCapaticy * 1F / maxCapacity;
            PopulationProgress2.gameObject.SetActive(!(nextLevel == level));
            PopulationProgress2.value = nextCapacity * 1F / maxCapacity;
        }
        else
        {
            // The storage page needs a live building, and the cast requires SelectedBuilding to be
            // a ResourceBuilding. The value shows the amount held for its capacity type over the
            // current level's capacity, e.g. 1200/5000 with the bar at 0.24.
            if(!ignoreSelectedBuildng)
            {
                ResourceBuilding resourceBuilding = (ResourceBuilding)SelectedBuilding;
                int maxcap = BuildingInfo.GetCapacity(resourceBuilding.Id);
                int nextCapacity = BuildingInfo.GetCapacity(UtilString.GetIdFromTypeLevel(resourceBuilding.Type, nextLevel));
                int curCapacity = BuildingInfo.GetCapacity(UtilString.GetIdFromTypeLevel(resourceBuilding.Type, level));
                Capacity.gameObject.SetActive(true);
                Capacity.localPosition = new Vector3(0, -50, 0);
                CapacityValue.text = string.Format("{0}/{1}", resourceBuilding.Resources[resourceBuilding.CapacityType], curCapacity);
                // The gain is the next level's capacity minus the capacity looked up by the
                // building's current Id.
                if (nextLevel != level)
                {
                    RefreshPlusValue(CapacityValue.transform, string.Format("[00FF00]+{0}[-]", (nextCapacity - maxcap)));
                }

                CapacityProgress.value = resourceBuilding.Resources[resourceBuilding.CapacityType] * 1F / curCapacity;
            }

        }
    }

    /// <summary>
    /// For Normal and Military buildings nothing is added, so the page shows only the header and HP
    /// row that RefreshValue already filled.
    /// </summary>
    private void ShowNormalInfo()
    {
    }

    /// <summary>
    /// Decorations likewise keep only the header and HP row.
    /// </summary>
    private void ShowDecorationInfo()
    {
    }
}
