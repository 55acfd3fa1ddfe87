/*
 * Holds the resource paths, scene-node names and full scene paths for the weapon screens, plus the
 * table that routes clicks on the main weapon panel to static handlers. Every full path is built
 * by compile-time string concatenation from PATH_SYSTEM, so renaming a node changes every path
 * beneath it. WeaponSubSystem uses the sub-panel names here both to create panels under
 * PATH_SYSTEM and to pick a subclass. The names, the prefab node names and the scene layout must
 * therefore stay in step.
 */
using System;
using System.Collections;

public class UIWeapon {
    public const string SYSTEM_PREFAB = "UI/Weapon/WeaponSystem";
    public const string RESEARCH_PREFAB = "UI/Weapon/WeaponResearch";
    public const string ARM_PREFAB = "UI/Weapon/WeaponArm";
    public const string MERGE_PREFAB = "UI/Weapon/WeaponMerge";
    public const string LIB_PREFAB = "UI/Weapon/WeaponLib";
    public const string EXCHANGE_PREFAB = "UI/Weapon/WeaponExchange";
    public const string DESC_PREFAB = "UI/Weapon/WeaponDesc";
    public const string CHOOSE_PREFAB = "UI/Weapon/WeaponChoose";
    public const string WEAPON_ITEM_PREFAB = "UI/Weapon/WeaponItem";

    public const string NAME_SYSTEM = "WeaponSystem";
    /// <summary>
    /// Root of every path below; for example PATH_SYSTEM_CLOSE comes out as
    /// "/UIRoot/Camera/Stretch/StretchPanel/WeaponSystem/Close".
    /// </summary>
    public const string PATH_SYSTEM = "/UIRoot/Camera/Stretch/StretchPanel/" +
        NAME_SYSTEM;
    public const string NAME_SYSTEM_DESC = "Desc";
    public const string PATH_SYSTEM_DESC = PATH_SYSTEM +
        "/" + NAME_SYSTEM_DESC;
    public const string NAME_SYSTEM_CLOSE = "Close";
    public const string PATH_SYSTEM_CLOSE = PATH_SYSTEM +
        "/" + NAME_SYSTEM_CLOSE;
    /// <summary>
    /// The five NAME_SYSTEM_* button names for sub-panels are also case labels in
    /// WeaponSubSystem.CreateSubSystem, which works only because they are constants.
    /// </summary>
    public const string NAME_SYSTEM_RESEARCH = "Research";
    public const string PATH_SYSTEM_RESEARCH = PATH_SYSTEM +
        "/" + NAME_SYSTEM_RESEARCH;
    public const string NAME_SYSTEM_ARM = "Arm";
    public const string PATH_SYSTEM_ARM = PATH_SYSTEM +
        "/" + NAME_SYSTEM_ARM;
    public const string NAME_SYSTEM_MERGE = "Merge";
    public const string PATH_SYSTEM_MERGE = PATH_SYSTEM +
        "/" + NAME_SYSTEM_MERGE;
    public const string NAME_SYSTEM_LIB = "Lib";
    public const string PATH_SYSTEM_LIB = PATH_SYSTEM +
        "/" + NAME_SYSTEM_LIB;
    public const string NAME_SYSTEM_EXCHANGE = "Exchange";
    public const string PATH_SYSTEM_EXCHANGE = PATH_SYSTEM +
        "/" + NAME_SYSTEM_EXCHANGE;

    /// <summary>
    /// Sub-panels sit directly under the WeaponSystem node; WeaponResearch hard-codes an event
    /// prefix equal to PATH_RESEARCH, so moving that node means editing both places.
    /// </summary>
    public const string NAME_DESC = "WeaponDesc";
    public const string PATH_DESC = PATH_SYSTEM + "/" + NAME_DESC;
    public const string NAME_DESC_CLOSE = "Close";
    public const string PATH_DESC_CLOSE = PATH_DESC + "/" + NAME_DESC_CLOSE;
    public const string NAME_RESEARCH = "WeaponResearch";
    public const string PATH_RESEARCH = PATH_SYSTEM + "/" + NAME_RESEARCH;
    public const string NAME_ARM = "WeaponArm";
    public const string PATH_ARM = PATH_SYSTEM + "/" + NAME_ARM;
    public const string NAME_MERGE = "WeaponMerge";
    public const string PATH_MERGE = PATH_SYSTEM + "/" + NAME_MERGE;
    public const string NAME_LIB = "WeaponLib";
    public const string PATH_LIB = PATH_SYSTEM + "/" + NAME_LIB;
    public const string NAME_EXCHANGE = "WeaponExchange";
    public const string PATH_EXCHANGE = PATH_SYSTEM + "/" + NAME_EXCHANGE;
    public const string NAME_CHOOSE = "WeaponChoose";
    public const string PATH_CHHOSE = PATH_SYSTEM + "/" + NAME_CHOOSE;

    /// <summary>
    /// Keys are full scene paths, and the collection initializer calls Hashtable.Add, so a repeated
    /// path throws when the class is first used. The five sub-system buttons share one handler,
    /// while the description close button is nested one level deeper under the WeaponDesc node.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable() {
        {PATH_SYSTEM_DESC, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickDesc)},
        {PATH_SYSTEM_CLOSE, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickClose)},
        {PATH_SYSTEM_RESEARCH, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickOpenSubSystem)},
        {PATH_SYSTEM_ARM, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickOpenSubSystem)},
        {PATH_SYSTEM_MERGE, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickOpenSubSystem)},
        {PATH_SYSTEM_LIB, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickOpenSubSystem)},
        {PATH_SYSTEM_EXCHANGE, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickOpenSubSystem)},
        {PATH_DESC_CLOSE, new UIStaticEvent.EventHandler(
            WeaponSystem.OnClickCloseDesc)},

    };
}
