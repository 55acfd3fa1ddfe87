/*
 * Collects the scene-hierarchy names and full paths of the PvP battle result panel, and ties each
 * result button's full path to a static PvpBattleResult click handler. UIStaticEvent lists
 * clickEventTable among its click tables and looks up the sender's full name in it, so a button
 * reacts only when that name equals one of these path strings exactly. Each PATH constant is the
 * root path followed by the chain of NAME segments.
 */
using System;
using System.Collections;

using UnityEngine;

public class UIPvpBattleResult : MonoBehaviour
{
    public const string ROOT_PVP_BATTLE_RESULT_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
    public const string NAME_PVP_BATTLE_RESULT_PANEL = "PvpBattleResult";
    public const string PATH_PVP_BATTLE_RESULT_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult";

    public const string NAME_PVP_BATTLE_RESULT_BUTTON = "Button";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_LOST = "Lost";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_LOST = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Lost";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_LOST_BIANQIANG = "BianQiang";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_LOST_BIANQIANG = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Lost/BianQiang";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_LOST_WEAPONSET = "WeaponSet";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_LOST_WEAPONSET = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Lost/WeaponSet";
    /// <summary>
    /// Lost and Win each hold a Home and a Share child, so those NAME values repeat while their
    /// PATH values differ, and only the full paths can serve as distinct table keys.
    /// </summary>
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_LOST_HOME = "Home";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_LOST_HOME = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Lost/Home";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_LOST_SHARE = "Share";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_LOST_SHARE = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Lost/Share";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_WIN = "Win";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_WIN = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Win";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_WIN_HOME = "Home";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_WIN_HOME = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Win/Home";
    public const string NAME_PVP_BATTLE_RESULT_BUTTON_WIN_SHARE = "Share";
    public const string PATH_PVP_BATTLE_RESULT_BUTTON_WIN_SHARE = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Button/Win/Share";

    /// <summary>
    /// None of the Detail paths is a key in clickEventTable, so clicks on them reach no handler
    /// from this table.
    /// </summary>
    public const string NAME_PVP_BATTLE_RESULT_DETAIL = "Detail";
    public const string PATH_PVP_BATTLE_RESULT_DETAIL = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Detail";
    public const string NAME_PVP_BATTLE_RESULT_DETAIL_WIN = "Win";
    public const string PATH_PVP_BATTLE_RESULT_DETAIL_WIN = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Detail/Win";
    public const string NAME_PVP_BATTLE_RESULT_DETAIL_LOST = "Lost";
    public const string PATH_PVP_BATTLE_RESULT_DETAIL_LOST = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/Detail/Lost";


    /// <summary>
    /// This NAME spans two levels rather than one child name, so it is a relative path below the
    /// panel, and appending it to the panel path gives the PATH below.
    /// </summary>
    public const string NAME_BATTLE_RESULT_SOLDIERLIST = "xiaohao/SoldierList";
    public const string PATH_BATTLE_RESULT_SOLDIERLIST = "/UIRoot/Camera/Stretch/StretchPanel/PvpBattleResult/xiaohao/SoldierList";
    /// <summary>
    /// The list item has only a name, with no PATH constant and no click table entry.
    /// </summary>
    public const string NAME_BATTLE_RESULT_SOLDIERLIST_ITEM = "BattleUsedSoldierItem";

    /// <summary>
    /// Keys are full paths and values wrap static PvpBattleResult handlers: four buttons on the
    /// Lost side (BianQiang, WeaponSet, Home, Share) and two on the Win side (Home, Share).
    /// UIStaticEvent's handler table holds this same Hashtable, so an entry added here is
    /// dispatched without further registration.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable() {
        { PATH_PVP_BATTLE_RESULT_BUTTON_LOST_BIANQIANG, new UIStaticEvent.EventHandler(PvpBattleResult.OnLostBianQiang) },
        { PATH_PVP_BATTLE_RESULT_BUTTON_LOST_WEAPONSET, new UIStaticEvent.EventHandler(PvpBattleResult.OnLostWeaponSet) },
        { PATH_PVP_BATTLE_RESULT_BUTTON_LOST_HOME, new UIStaticEvent.EventHandler(PvpBattleResult.OnLostHome) },
        { PATH_PVP_BATTLE_RESULT_BUTTON_LOST_SHARE, new UIStaticEvent.EventHandler(PvpBattleResult.OnLostShare) },

        { PATH_PVP_BATTLE_RESULT_BUTTON_WIN_HOME, new UIStaticEvent.EventHandler(PvpBattleResult.OnWinHome) },
        { PATH_PVP_BATTLE_RESULT_BUTTON_WIN_SHARE, new UIStaticEvent.EventHandler(PvpBattleResult.OnWinShare) },
    };
}
