/*
 * Holds the scene-hierarchy paths of the "PvpFightChoose" panel and a static table mapping the
 * clickable ones to PvpFightChoose handlers. Each PATH here writes out the full
 * "/UIRoot/Camera/Stretch/StretchPanel/" prefix and then joins NAME constants. Renaming a node
 * means changing its NAME, while moving the panel root means editing every PATH. Middle and
 * LeftBtns sit under the panel, Main and Random sit under Middle, and Content2 under Main holds
 * ten player slots. The class derives from MonoBehaviour but declares only constants and the
 * static table.
 */
using UnityEngine;
using System.Collections;

public class UIPvpFightChoose : MonoBehaviour
{
    #region pvp控件
    public const string NAME_PVP_PANEL = "PvpFightChoose";
    public const string PATH_PVP_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL;

    public const string NAME_PVP_MIDDLE = "Middle";
    /// <summary>
    /// Same text as PATH_PVP_PANEL + "/Middle"; the prefix is repeated rather than built from
    /// PATH_PVP_PANEL.
    /// </summary>
    public const string PATH_PVP_MIDDLE = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/"+ NAME_PVP_MIDDLE;
    public const string NAME_PVP_CLOSE_BTN = "CloseBtn";
    public const string PATH_PVP_CLOSE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_CLOSE_BTN;
    public const string NAME_PVP_CLASSES_BTNS = "LeftBtns";
    /// <summary>
    /// LeftBtns hangs directly from the panel, beside Middle, so its paths skip "/Middle".
    /// </summary>
    public const string PATH_PVP_CLASSES_BTNS = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_CLASSES_BTNS;
    public const string NAME_PVP_ALLPLAYERBTN = "AllPlayerBtn";
    /// <summary>
    /// AllPlayerBtn and RandomPlayerBtn sit directly in Middle, not in Main.
    /// </summary>
    public const string PATH_PVP_ALLPLAYERBTN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_ALLPLAYERBTN;
    public const string NAME_PVP_RANDOMPLAYERBTN = "RandomPlayerBtn";
    public const string PATH_PVP_RANDOMPLAYERBTN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_RANDOMPLAYERBTN;
    //@LeftBtns
    public const string NAME_PVP_YANXIBTN = "YanXiBtn";
    /// <summary>
    /// Resolves to ".../PvpFightChoose/LeftBtns/YanXiBtn".
    /// </summary>
    public const string PATH_PVP_YANXIBTN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_CLASSES_BTNS + "/" + NAME_PVP_YANXIBTN;

    public const string NAME_PVP_MAIN = "Main";
    /// <summary>
    /// Main is the parent of most nodes below, including both Content nodes.
    /// </summary>
    public const string PATH_PVP_MAIN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN;
    /// <summary>
    /// FirstVictory has no PATH of its own. Only its Countdown and Desc children get full paths,
    /// and neither has a click handler.
    /// </summary>
    public const string NAME_PVP_FIRST_VICTORY = "FirstVictory";
    public const string NAME_PVP_FIRST_VICTORY_COUNTDOWN = "Countdown";
    public const string NAME_PVP_FIRST_VICTORY_DESC = "Desc";
    public const string PATH_PVP_FIRST_VICTORY_COUNTDOWN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_FIRST_VICTORY + "/" + NAME_PVP_FIRST_VICTORY_COUNTDOWN;
    public const string PATH_PVP_FIRST_VICTORY_DESC = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_FIRST_VICTORY + "/" + NAME_PVP_FIRST_VICTORY_DESC;
    //@Random
    public const string NAME_PVP_RANDOM = "Random";
    /// <summary>
    /// Random is a sibling of Main inside Middle.
    /// </summary>
    public const string PATH_PVP_RANDOM = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_RANDOM;
    public const string NAME_PVP_RANDOM_FIGHT = "FightBtn";
    /// <summary>
    /// The name FightBtn recurs inside each player slot name, but this path runs through Random, so
    /// it differs from the player keys. The table maps it to OnRandomRefleshBtnClicked.
    /// </summary>
    public const string PATH_PVP_RANDOM_FIGHT= "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_RANDOM + "/" + NAME_PVP_RANDOM_FIGHT;

    public const string NAME_PVP_LOADING = "Loading";
    /// <summary>
    /// Loading and ScrollViewCamera have no table entry.
    /// </summary>
    public const string PATH_PVP_LOADING = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_LOADING;
    public const string NAME_PVP_CAMERA = "ScrollViewCamera";
    public const string PATH_PVP_CAMERA = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CAMERA;
    public const string NAME_PVP_REFLESHBTN = "RefleshBtn";
    /// <summary>
    /// RefleshBtn is the only node directly under Main with a handler; MoveUp, MoveDown and
    /// PaiHangBangBtn have none.
    /// </summary>
    public const string PATH_PVP_REFLESHBTN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_REFLESHBTN;
    public const string NAME_PVP_MOVEUP = "Move/MoveUp";
    /// <summary>
    /// The name holds a slash and spans two levels, Move and then MoveUp. The same holds for
    /// MoveDown and the two JunGong names.
    /// </summary>
    public const string PATH_PVP_MOVEUP = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_MOVEUP;
    public const string NAME_PVP_MOVEDOWN = "Move/MoveDown";
    public const string PATH_PVP_MOVEDOWN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_MOVEDOWN;
    public const string NAME_PVP_PAIHANGBANGBTN = "PaiHangBangBtn";
    public const string PATH_PVP_PAIHANGBANGBTN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_PAIHANGBANGBTN;
    public const string NAME_PVP_JUNGONGNUM = "JunGong/Num";
    public const string PATH_PVP_JUNGONGNUM = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_JUNGONGNUM;
    public const string NAME_PVP_JUNXIAN = "JunGong/JunXian";
    public const string PATH_PVP_JUNXIAN = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_JUNXIAN;
    #endregion
    public const string NAME_PVP_CONTENT = "Content";
    /// <summary>
    /// Content and Content2 both sit in Main; only Content2 holds the player buttons.
    /// </summary>
    public const string PATH_PVP_CONTENT = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT;

    public const string NAME_PVP_CONTENT2 = "Content2";
    public const string PATH_PVP_CONTENT2 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2;

    //@Main/Content2/player
    public const string NAME_PVP_FIGHT_P1 = "player1/FightBtn";
    /// <summary>
    /// Each slot name spans two levels, so this resolves to ".../Main/Content2/player1/FightBtn".
    /// Slots run from player1 to player10, with no player0.
    /// </summary>
    public const string PATH_PVP_FIGHT_P1 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P1;

    public const string NAME_PVP_FIGHT_P2 = "player2/FightBtn";
    public const string PATH_PVP_FIGHT_P2 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P2;

    public const string NAME_PVP_FIGHT_P3 = "player3/FightBtn";
    public const string PATH_PVP_FIGHT_P3 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P3;

    public const string NAME_PVP_FIGHT_P4 = "player4/FightBtn";
    public const string PATH_PVP_FIGHT_P4 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P4;

    public const string NAME_PVP_FIGHT_P5 = "player5/FightBtn";
    public const string PATH_PVP_FIGHT_P5 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P5;

    public const string NAME_PVP_FIGHT_P6 = "player6/FightBtn";
    public const string PATH_PVP_FIGHT_P6 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL +  "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P6;

    public const string NAME_PVP_FIGHT_P7 = "player7/FightBtn";
    public const string PATH_PVP_FIGHT_P7 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P7;

    public const string NAME_PVP_FIGHT_P8 = "player8/FightBtn";
    public const string PATH_PVP_FIGHT_P8 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P8;

    public const string NAME_PVP_FIGHT_P9 = "player9/FightBtn";
    public const string PATH_PVP_FIGHT_P9 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P9;

    public const string NAME_PVP_FIGHT_P10 = "player10/FightBtn";
    /// <summary>
    /// Last slot. Adding an eleventh needs a NAME and PATH pair here plus a table entry.
    /// </summary>
    public const string PATH_PVP_FIGHT_P10 = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_PVP_PANEL + "/" + NAME_PVP_MIDDLE + "/" + NAME_PVP_MAIN + "/" + NAME_PVP_CONTENT2 + "/" + NAME_PVP_FIGHT_P10;

    /// <summary>
    /// All ten player fight buttons map to the one OnFightBtnClicked handler, so the table carries
    /// no slot number. Telling the slots apart rests on what the dispatcher passes to that handler.
    /// Duplicate keys would make the initializer's Add throw ArgumentException during static
    /// initialization, so each path must stay distinct.
    /// </summary>
    public static Hashtable clickEventTable = new Hashtable()
    {
        #region PVP
        { PATH_PVP_CLOSE_BTN,new UIStaticEvent.EventHandler(PvpFightChoose.OnCloseBtnClicked) },
        { PATH_PVP_ALLPLAYERBTN,new UIStaticEvent.EventHandler(PvpFightChoose.OnAllPlayerBtnClicked) },
        { PATH_PVP_RANDOMPLAYERBTN,new UIStaticEvent.EventHandler(PvpFightChoose.OnRandomPlayerBtnClicked) },
        { PATH_PVP_YANXIBTN,new UIStaticEvent.EventHandler(PvpFightChoose.OnYanXiBtnClicked) },
        { PATH_PVP_REFLESHBTN,new UIStaticEvent.EventHandler(PvpFightChoose.OnRefleshBtnClicked) },
        { PATH_PVP_RANDOM_FIGHT,new UIStaticEvent.EventHandler(PvpFightChoose.OnRandomRefleshBtnClicked) },
        { PATH_PVP_FIGHT_P1, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P2, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P3, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P4, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P5, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P6, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P7, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P8, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P9, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        { PATH_PVP_FIGHT_P10, new UIStaticEvent.EventHandler(PvpFightChoose.OnFightBtnClicked)},
        #endregion
    };


}
