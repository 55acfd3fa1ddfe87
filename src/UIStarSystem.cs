/*
 * Names the hierarchy nodes of the StarSystem panel and maps its clickable paths to static
 * handlers on StarSystem and StarUserInfo. The panel has a Citys node, a Map node and a
 * StarUserInfo node. UIStaticEvent includes clickEventTable in its click tables and dispatches a
 * click only when the sender's full name equals one of the key paths here. PATH values are the
 * root path plus NAME segments, and some buttons sit under a parent other than the one their
 * prefix suggests.
 */
using System;
using System.Collections;

using UnityEngine;

public class UIStarSystem : MonoBehaviour
{
    public const string ROOT_SSYS_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
    public const string NAME_SSYS_PANEL = "StarSystem";
    public const string PATH_SSYS_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem";
    
    public const string NAME_SSYS_CITYS_NODE = "Citys";
    public const string PATH_SSYS_CITYS_NODE = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys";
    
    public const string NAME_SSYS_CITYS_1BT = "City1";
    public const string PATH_SSYS_CITYS_1BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City1";
    
    public const string NAME_SSYS_CITYS_2BT = "City2";
    public const string PATH_SSYS_CITYS_2BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City2";
    
    public const string NAME_SSYS_CITYS_3BT = "City3";
    public const string PATH_SSYS_CITYS_3BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City3";
    
    public const string NAME_SSYS_CITYS_4BT = "City4";
    public const string PATH_SSYS_CITYS_4BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/City4";
    
    /// <summary>
    /// CloseBtn and StarsBt both sit inside the Citys node, so their paths run through Citys rather
    /// than straight from the panel.
    /// </summary>
    public const string NAME_SSYS_CLOSE_BT = "CloseBtn";
    public const string PATH_SSYS_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/CloseBtn";
    
    public const string NAME_SSYS_STARS_BT = "StarsBt";
    public const string PATH_SSYS_STARS_BT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Citys/StarsBt";
    
    /// <summary>
    /// Map is a sibling of Citys under the panel, so the BackBtn, Seacher and SeachBt paths all
    /// start from Map.
    /// </summary>
    public const string NAME_SSYS_CITYS_MAP = "Map";
    public const string PATH_SSYS_CITYS_MAP = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map";
    
    public const string NAME_SSYS_STARS_BACKBT = "BackBtn";
    public const string PATH_SSYS_STARS_BACKBT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/BackBtn";
    
    public const string NAME_SSYS_STARS_SEACHER = "Seacher";
    public const string PATH_SSYS_STARS_SEACHER = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher";
    
    /// <summary>
    /// StarSystemItem has a path under Seacher but is not a click table key, so clicks on it reach
    /// no handler from this table.
    /// </summary>
    public const string NAME_SSYS_STARS_ITEM = "StarSystemItem";
    public const string PATH_SSYS_STARS_ITEM = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/Seacher/StarSystemItem";
    
    /// <summary>
    /// This NAME holds two segments because the button is nested inside a parent of the same name,
    /// so the PATH ends in SeachBt/SeachBt and the table key must repeat it exactly.
    /// </summary>
    public const string NAME_SSYS_STARS_SEACHBT = "SeachBt/SeachBt";
    public const string PATH_SSYS_STARS_SEACHBT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/Map/SeachBt/SeachBt";
    
    public const string NAME_SSYS_USER_INFO = "StarUserInfo";
    public const string PATH_SSYS_USER_INFO = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo";
    
    public const string NAME_SSYS_USER_INFO_TYPE = "Type";
    public const string PATH_SSYS_USER_INFO_TYPE = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type";
    
    /// <summary>
    /// The close button hangs directly under StarUserInfo, while AttackBt and Icon are under its
    /// Type child, so these paths differ in that one level.
    /// </summary>
    public const string NAME_SSYS_USER_INFO_CLOSE = "CloseBt";
    public const string PATH_SSYS_USER_INFO_CLOSE = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/CloseBt";
    public const string NAME_SSYS_USER_INFO_ATTACKBT = "AttackBt";
    public const string PATH_SSYS_USER_INFO_ATTACKBT = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/AttackBt";
    public const string NAME_SSYS_USER_INFO_ICON = "Icon";
    public const string PATH_SSYS_USER_INFO_ICON = "/UIRoot/Camera/Stretch/StretchPanel/StarSystem/StarUserInfo/Type/Icon";
    
    /// <summary>
    /// Each entry pairs a full path with a static handler: eight go to StarSystem (close, stars,
    /// back, the four cities and search) and two go to StarUserInfo (attack and close). The panel,
    /// Citys, Map, Seacher, Type and Icon paths have no entry.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
	{
        { PATH_SSYS_CLOSE_BT, new UIStaticEvent.EventHandler(StarSystem.OnCloseBtOnClick) },
        { PATH_SSYS_STARS_BT, new UIStaticEvent.EventHandler(StarSystem.OnStarsBtOnClick) }, 
        { PATH_SSYS_STARS_BACKBT, new UIStaticEvent.EventHandler(StarSystem.OnStarsBackBtOnClick) },
        { PATH_SSYS_CITYS_1BT, new UIStaticEvent.EventHandler(StarSystem.OnCity1Click) },
        { PATH_SSYS_CITYS_2BT, new UIStaticEvent.EventHandler(StarSystem.OnCity2Click) },
        { PATH_SSYS_CITYS_3BT, new UIStaticEvent.EventHandler(StarSystem.OnCity3Click) },
        { PATH_SSYS_CITYS_4BT, new UIStaticEvent.EventHandler(StarSystem.OnCity4Click) },
        { PATH_SSYS_STARS_SEACHBT, new UIStaticEvent.EventHandler(StarSystem.OnSeachClick) }, 

        { PATH_SSYS_USER_INFO_ATTACKBT, new UIStaticEvent.EventHandler(StarUserInfo.AttackBtOnClick) }, 
        { PATH_SSYS_USER_INFO_CLOSE, new UIStaticEvent.EventHandler(StarUserInfo.OnClick) }, 
    };
    
	
}
