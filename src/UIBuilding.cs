/*
 * Holds the hierarchy paths of the building screens under the shared stretch panel: the placement
 * confirm bar, the building menu and the building info panel, plus the info panel's resource path.
 * Each path is its parent path plus "/" plus a child name, so renaming one name constant moves
 * every path beneath it. clickEventTable binds five of these button paths to static handlers of
 * CityBuildingCtrl and BuildingInfoCtrl, and is built in the class's static initializer.
 */
using System.Collections;

public class UIBuilding
{
    //建造菜单中建造确认面板
    public const string NAME_BUILDING_HUD = "BuildingHud";
    /// <summary>
    /// Expands to "/UIRoot/Camera/Stretch/StretchPanel/BuildingHud"; the create and cancel buttons
    /// below hang directly off it.
    /// </summary>
    public const string PATH_BUILDING_HUD = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_HUD;

    //创建按钮
    public const string NAME_CREATE_BTN = "Create";
    public const string PATH_CREATE_BTN = PATH_BUILDING_HUD + "/" + NAME_CREATE_BTN;

    //取消按钮
    public const string NAME_CANCEL_BTN = "Cancel";
    public const string PATH_CANCEL_BTN = PATH_BUILDING_HUD + "/" + NAME_CANCEL_BTN;





    // 建造菜单,panel
    public const string NAME_BUILDING_MENU = "BuildingMenu";
    /// <summary>
    /// Only the menu itself gets a full path; the container and button names below have no
    /// full-path constant here.
    /// </summary>
    public const string PATH_BUILDING_MENU = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_MENU;
    //  菜单选项区
    public const string NAME_BUILDING_MENU_CONTAINER = "Container";
    // 一级菜单按钮
    public const string NAME_BUILDING_BUTTONS = "BuildingButton";


    // 建筑描述面板

    // 面板资源路径，根路径为Resources
    public const string NAME_BUILDING_INFO_PANEL = "BuildingInfoPanel";
    public const string PATH_BUILDING_INFO_PANEL = UIHierarchy.PATH_STRETCH_PANEL + "/" + NAME_BUILDING_INFO_PANEL;
    /// <summary>
    /// Unlike the hierarchy paths, this one has no leading "/" and does not start from UIHierarchy.
    /// It shares NAME_BUILDING_INFO_PANEL with the scene path, so renaming the panel node also
    /// changes the asset path.
    /// </summary>
    public const string BUILDING_INFO_PANEL_PREFABE_PATH = "UI/Panels/" + NAME_BUILDING_INFO_PANEL;

    // 模型区
    public const string NAME_MODEL_CONTAINER = "Model";
    public const string PATH_MODEL_CONTAINER = PATH_BUILDING_INFO_PANEL + "/" + NAME_MODEL_CONTAINER;

    public const string NAME_INFO_CLOSE_BUTTON = "CloseBtn";
    public const string PATH_INFO_CLOSE_BUTTON = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_CLOSE_BUTTON;

    public const string NAME_INFO_CLOSE_BUTTON2 = "CloseBtn2";
    public const string PATH_INFO_CLOSE_BUTTON2 = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_CLOSE_BUTTON2;

    public const string NAME_INFO_UPGRADE_BUTTON = "UpgradeBtn";
    public const string PATH_INFO_UPGRADE_BUTTON = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_UPGRADE_BUTTON;

    public const string NAME_INFO_VALUES = "InfoValues";

    public const string NAME_INFO_LEVEL = "Level";
    /// <summary>
    /// Goes through a node spelled "InfoLabels" in place, not through NAME_INFO_VALUES, so the
    /// level label sits in a different group from the name, description, cost and requirement
    /// values.
    /// </summary>
    public const string LEVEL_INFO_LEVEL = PATH_BUILDING_INFO_PANEL + "/" + "InfoLabels" + "/" + NAME_INFO_LEVEL;

    public const string NAME_INFO_NAME = "Name";
    public const string PATH_INFO_NAME = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_NAME;

    public const string NAME_INFO_DESC = "Desc";
    public const string PATH_INFO_DESC = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_DESC;

    // 建造消耗图标
    public const string NAME_INFO_EXPENSE_SPRITE = "ExpenseSprite"; // 铁
    /// <summary>
    /// The cost sprites and cost labels are parallel: each resource kind has one sprite and one
    /// label under InfoValues, told apart only by the prefix of the name.
    /// </summary>
    public const string PATH_INFO_EXPENSE_SPRITE = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_EXPENSE_SPRITE;

    public const string NAME_INFO_DARK_EXPENSE_SPRITE = "DarkExpenseSprite"; // 暗物质
    public const string PATH_INFO_DARK_EXPENSE_SPRITE = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_DARK_EXPENSE_SPRITE;

    public const string NAME_INFO_MINERAL_EXPENSE_SPRITE = "MineralExpenseSprite"; // 晶体
    public const string PATH_INFO_MINERAL_EXPENSE_SPRITE = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_MINERAL_EXPENSE_SPRITE;


    public const string NAME_INFO_EXPENSE_LABEL = "ExpenseLabel"; // 铁
    public const string PATH_INFO_EXPENSE_LABEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_EXPENSE_LABEL;

    public const string NAME_INFO_DARK_EXPENSE_LABEL = "DarkExpenseLabel"; // 暗物质
    public const string PATH_INFO_DARK_EXPENSE_LABEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_DARK_EXPENSE_LABEL;

    public const string NAME_INFO_MINERAL_EXPENSE_LABEL = "MineralExpenseLabel"; // 晶体
    public const string PATH_INFO_MINERAL_EXPENSE_LABEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_MINERAL_EXPENSE_LABEL;

    public const string NAME_INFO_REQUIRELEVEL = "RequireLevel";
    public const string PATH_INFO_REQUIRELEVEL = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_REQUIRELEVEL;

    public const string NAME_INFO_REQUIRETIME = "RequireTime";
    public const string PATH_INFO_REQUIRETIME = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFO_VALUES + "/" + NAME_INFO_REQUIRETIME;

    // 信息区
    public const string NAME_INFOS = "Infos";
    /// <summary>
    /// The stat rows below are direct children of Infos, e.g. PATH_HP_TR ends in
    /// ".../BuildingInfoPanel/Infos/Hp".
    /// </summary>
    public const string PATH_INFOS = PATH_BUILDING_INFO_PANEL + "/" + NAME_INFOS;

    public const string NAME_ATTACK_GROUND_TR = "Attack1";
    public const string PATH_ATTACK_GROUND_TR = PATH_INFOS + "/" + NAME_ATTACK_GROUND_TR;

    public const string NAME_ATTACK_AIR_TR = "Attack2";
    public const string PATH_ATTACK_AIR_TR = PATH_INFOS + "/" + NAME_ATTACK_AIR_TR;

    public const string NAME_ATTACK_RANGE_TR = "AttackRange";
    public const string PATH_ATTACK_RANGE_TR = PATH_INFOS + "/" + NAME_ATTACK_RANGE_TR;

    public const string NAME_CAPACITY_TR = "Capacity";
    public const string PATH_CAPACITY_TR = PATH_INFOS + "/" + NAME_CAPACITY_TR;

    public const string NAME_TOTALCAPACITY_TR = "TotalCapacity";
    public const string PATH_TOTALCAPACITY_TR = PATH_INFOS + "/" + NAME_TOTALCAPACITY_TR;

    public const string NAME_HP_TR = "Hp";
    public const string PATH_HP_TR = PATH_INFOS + "/" + NAME_HP_TR;

    public const string NAME_POPULATION_TR = "Population";
    public const string PATH_POPULATION_TR = PATH_INFOS + "/" + NAME_POPULATION_TR;

    public const string NAME_PRODUCITY_TR = "Producity";
    public const string PATH_PRODUCITY_TR = PATH_INFOS + "/" + NAME_PRODUCITY_TR;

    public const string NAME_TEMPREPOSITORY_TR = "TempRepository";
    public const string PATH_TEMPREPOSITORY_TR = PATH_INFOS + "/" + NAME_TEMPREPOSITORY_TR;


    /// <summary>
    /// Maps full button paths to static handlers. The collection initializer calls Hashtable.Add
    /// for each entry, so two equal paths would throw during static initialization and any later
    /// use of clickEventTable would fail. Nodes not listed here, such as the menu buttons, get no
    /// handler from this table.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable
    {
        {PATH_CREATE_BTN, new UIStaticEvent.EventHandler(CityBuildingCtrl.ConfirmCreateBuilding)},
        {PATH_CANCEL_BTN, new UIStaticEvent.EventHandler(CityBuildingCtrl.CancelCreateBuilding)},

        {PATH_INFO_CLOSE_BUTTON, new UIStaticEvent.EventHandler(BuildingInfoCtrl.Close)},
        {PATH_INFO_CLOSE_BUTTON2, new UIStaticEvent.EventHandler(BuildingInfoCtrl.Close2)},
        {PATH_INFO_UPGRADE_BUTTON, new UIStaticEvent.EventHandler(BuildingInfoCtrl.Upgrade)},
        
    };
}
