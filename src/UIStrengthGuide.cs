/*
 * Holds the names and absolute scene paths of the strength guide panel's nodes, plus a table
 * binding its six buttons to StrengthGuide handlers. Each path is its parent's path, a slash and
 * the node name, so the constants follow the hierarchy StrengthGuide.Init builds under the stretch
 * panel.
 */
using System.Collections;
using UnityEngine;

public class UIStrengthGuide
{
    public const string NAME_STRENGTH_GUIDE_PANEL = "StrengthGuidePanel";
    /// <summary>
    /// Must match the parent path and root name in StrengthGuide.Init, or lookups through these
    /// paths will not find the nodes.
    /// </summary>
    public const string PATH_STRENGTH_GUIDE_PANEL =  "/UIRoot/Camera/Stretch/StretchPanel" + "/" + NAME_STRENGTH_GUIDE_PANEL;

    public const string NAME_STRENGTH_GUIDE_RIGHT_PART = "RightPart";
    public const string PATH_STRENGTH_GUIDE_RIGHT_PART = PATH_STRENGTH_GUIDE_PANEL + "/" + NAME_STRENGTH_GUIDE_RIGHT_PART;
    public const string NAME_STRENGTH_GUIDE_CLOSE_BTN = "CloseBtn";
    public const string PATH_STRENGTH_GUIDE_CLOSE_BTN = PATH_STRENGTH_GUIDE_RIGHT_PART + "/" + NAME_STRENGTH_GUIDE_CLOSE_BTN;

    public const string NAME_STRENGTH_GUIDE_MID_PART = "MidPart";
    public const string PATH_STRENGTH_GUIDE_MID_PART = PATH_STRENGTH_GUIDE_PANEL + "/" + NAME_STRENGTH_GUIDE_MID_PART;
    public const string NAME_GUIDE_CONTENT = "ContentLists";
    public const string PATH_GUIDE_CONTENT = PATH_STRENGTH_GUIDE_MID_PART + "/" + NAME_GUIDE_CONTENT;
    public const string NAME_GUIDE_ITEMS_PARENT = "ScrollParent";
    public const string PATH_GUIDE_ITEMS_PARENT = PATH_GUIDE_CONTENT + "/" + NAME_GUIDE_ITEMS_PARENT;
    public const string NAME_GUIDE_ITEMS_CAMERA = "ScrollCamera";
    public const string PATH_GUIDE_ITEMS_CAMERA = PATH_GUIDE_CONTENT + "/" + NAME_GUIDE_ITEMS_CAMERA;

    public const string NAME_STRENGTH_GUIDE_USER_RES = "UserRes";
    public const string PATH_STRENGTH_GUIDE_USER_RES = PATH_STRENGTH_GUIDE_MID_PART + "/" + NAME_STRENGTH_GUIDE_USER_RES;

    public const string NAME_STRENGTH_GUIDE_LEFT_PART = "LeftPart";
    public const string PATH_STRENGTH_GUIDE_LEFT_PART = PATH_STRENGTH_GUIDE_PANEL + "/" + NAME_STRENGTH_GUIDE_LEFT_PART;
    /// <summary>
    /// Btn01 to Btn05 are the fight, contest, defend, resource and practice tabs, in TabBtnPos
    /// order.
    /// </summary>
    public const string NAME_STRENGTH_GUIDE_FIGHT_BTN = "Btn01";
    public const string PATH_STRENGTH_GUIDE_FIGHT_BTN = PATH_STRENGTH_GUIDE_LEFT_PART + "/" + NAME_STRENGTH_GUIDE_FIGHT_BTN;
    public const string NAME_STRENGTH_GUIDE_CONTEST_BTN = "Btn02";
    public const string PATH_STRENGTH_GUIDE_CONTEST_BTN = PATH_STRENGTH_GUIDE_LEFT_PART + "/" + NAME_STRENGTH_GUIDE_CONTEST_BTN;
    public const string NAME_STRENGTH_GUIDE_DEFEND_BTN = "Btn03";
    public const string PATH_STRENGTH_GUIDE_DEFEND_BTN = PATH_STRENGTH_GUIDE_LEFT_PART + "/" + NAME_STRENGTH_GUIDE_DEFEND_BTN;
    public const string NAME_STRENGTH_GUIDE_RES_BTN = "Btn04";
    public const string PATH_STRENGTH_GUIDE_RES_BTN = PATH_STRENGTH_GUIDE_LEFT_PART + "/" + NAME_STRENGTH_GUIDE_RES_BTN;
    public const string NAME_STRENGTH_GUIDE_PRACTICE_BTN = "Btn05";
    public const string PATH_STRENGTH_GUIDE_PRACTICE_BTN = PATH_STRENGTH_GUIDE_LEFT_PART + "/" + NAME_STRENGTH_GUIDE_PRACTICE_BTN;

    //界面按钮的点击事件绑定表
    public static Hashtable clickEventTable = new Hashtable();

    /// <summary>
    /// This runs before clickEventTable is first used, not when the constants are read, because C#
    /// copies const values into the code that uses them; Hashtable.Add throws on a repeated key, so
    /// every path here must differ.
    /// </summary>
    static UIStrengthGuide()
    {
        clickEventTable.Add(PATH_STRENGTH_GUIDE_FIGHT_BTN,new UIStaticEvent.EventHandler(StrengthGuide.OnFightBtnClicked));
        clickEventTable.Add(PATH_STRENGTH_GUIDE_CONTEST_BTN,new UIStaticEvent.EventHandler(StrengthGuide.OnContestBtnClicked));
        clickEventTable.Add(PATH_STRENGTH_GUIDE_DEFEND_BTN,new UIStaticEvent.EventHandler(StrengthGuide.OnDefendBtnClicked));
        clickEventTable.Add(PATH_STRENGTH_GUIDE_RES_BTN,new UIStaticEvent.EventHandler(StrengthGuide.OnResBtnClicked));
        clickEventTable.Add(PATH_STRENGTH_GUIDE_PRACTICE_BTN,new UIStaticEvent.EventHandler(StrengthGuide.OnPracticeBtnClicked));
        clickEventTable.Add(PATH_STRENGTH_GUIDE_CLOSE_BTN,new UIStaticEvent.EventHandler(StrengthGuide.OnCloseBtnClicked));
        
    }
}
