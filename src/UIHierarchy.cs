/*
 * Defines the absolute root paths of three UI trees (the main UI, the top layer and the notice
 * layer), which the other path classes build on.
 */
using UnityEngine;

public class UIHierarchy : MonoBehaviour
{
    public const string SEP = "/";
    /// <summary>
    /// Equals the length of SEP; the two are separate constants, so changing one does not update
    /// the other.
    /// </summary>
    public const int SEP_LEN = 1;

    // Root
    public const string NAME_ROOT = "UIRoot";
    /// <summary>
    /// Starting with SEP makes every path absolute, e.g. PATH_STRETCH_PANEL is
    /// "/UIRoot/Camera/Stretch/StretchPanel".
    /// </summary>
    public const string PATH_ROOT = SEP + NAME_ROOT;

    // Camera
    public const string NAME_UICAMERA = "Camera";
    public const string PATH_UICAMERA = PATH_ROOT + SEP + NAME_UICAMERA;

    // RootPanel
    public const string NAME_ROOT_PANEL = "Stretch";
    public const string PATH_ROOT_PANEL = PATH_UICAMERA + SEP + NAME_ROOT_PANEL;

    // StretchPanel
    public const string NAME_STRETCH_PANEL = "StretchPanel";
    public const string PATH_STRETCH_PANEL = PATH_ROOT_PANEL + SEP + NAME_STRETCH_PANEL;

    // 顶层UIRoot
    public const string NAME_TOP_ROOT = "TopUIRoot";
    /// <summary>
    /// The top and notice trees reuse the child names Camera, Stretch and StretchPanel; only the
    /// root name tells the three stretch panels apart, e.g.
    /// "/TopUIRoot/Camera/Stretch/StretchPanel".
    /// </summary>
    public const string PATH_TOP_ROOT = SEP + NAME_TOP_ROOT;

    // 顶层Camera
    public const string NAME_TOP_UICAMERA = "Camera";
    public const string PATH_TOP_UICAMERA = PATH_TOP_ROOT + SEP + NAME_TOP_UICAMERA;

    // 顶层TOPRootPanel
    public const string NAME_TOP_ROOT_PANEL = "Stretch";
    public const string PATH_TOP_ROOT_PANEL = PATH_TOP_UICAMERA + SEP + NAME_TOP_ROOT_PANEL;

    // 顶层TopPanel
    public const string NAME_TOP_STRETCH_PANEL = "StretchPanel";
    public const string PATH_TOP_STRETCH_PANEL = PATH_TOP_ROOT_PANEL + SEP + NAME_TOP_STRETCH_PANEL;
    
    // 公告UIRoot
    public const string NAME_NOTICE_ROOT = "NoticeUIRoot";
    public const string PATH_NOTICE_ROOT = SEP + NAME_NOTICE_ROOT;

    // 公告Camera
    public const string NAME_NOTICE_UICAMERA = "Camera";
    public const string PATH_NOTICE_UICAMERA = PATH_NOTICE_ROOT + SEP + NAME_NOTICE_UICAMERA;

    // 公告RootPanel
    public const string NAME_NOTICE_ROOT_PANEL = "Stretch";
    public const string PATH_NOTICE_ROOT_PANEL = PATH_NOTICE_UICAMERA + SEP + NAME_NOTICE_ROOT_PANEL;

    // 公告StretchPanel
    public const string NAME_NOTICE_STRETCH_PANEL = "StretchPanel";
    public const string PATH_NOTICE_STRETCH_PANEL = PATH_NOTICE_ROOT_PANEL + SEP + NAME_NOTICE_STRETCH_PANEL;
    public const string DESTROYED_NAME = "__DESTROYED__";
}
