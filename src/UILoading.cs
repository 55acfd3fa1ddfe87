/*
 * Names the loading screen's nodes, which sit under the top-layer stretch panel rather than the
 * main one, so PATH_LOADING_PANEL is "/TopUIRoot/Camera/Stretch/StretchPanel/LoadingPanel".
 */
using UnityEngine;

public class UILoading : MonoBehaviour
{
    public const string NAME_LOADING_PANEL = "LoadingPanel";
    public const string PATH_LOADING_PANEL = UIHierarchy.PATH_TOP_STRETCH_PANEL + "/" + NAME_LOADING_PANEL;

    public const string NAME_LOADING_PROGRESS = "Progress";
    public const string PATH_LOADING_PROGRESS = PATH_LOADING_PANEL + "/" + NAME_LOADING_PROGRESS;

    public const string NAME_LOADING_CIRCLE = "Circle";
    public const string PATH_LOADING_CIRCLE = PATH_LOADING_PANEL + "/" + NAME_LOADING_CIRCLE;

    public const string NAME_LOADING_LINE = "Line";
    public const string PATH_LOADING_LINE = PATH_LOADING_PANEL + "/" + NAME_LOADING_LINE;

    public const string NAME_LOADING_PROGRESS_BAR = "ProgressBar";
    /// <summary>
    /// Both the bar and the version label are children of Progress, not of the panel itself.
    /// </summary>
    public const string PATH_LOADING_PROGRESS_BAR = PATH_LOADING_PROGRESS + "/" + NAME_LOADING_PROGRESS_BAR;

    public const string NAME_LOADING_PROGRESS_VERSION = "Version";
    public const string PATH_LOADING_PROGRESS_VERSION = PATH_LOADING_PROGRESS + "/" + NAME_LOADING_PROGRESS_VERSION;

    public const string NAME_LOADING_CIRCLE_INFO = "Info";
    /// <summary>
    /// Three nodes share the name Info, under Circle, Line and Progress; only their full paths
    /// differ, and their NAME_ constants hold the same value.
    /// </summary>
    public const string PATH_LOADING_CIRCLE_INFO = PATH_LOADING_CIRCLE + "/" + NAME_LOADING_CIRCLE_INFO;

    public const string NAME_LOADING_LINE_INFO = "Info";
    public const string PATH_LOADING_LINE_INFO = PATH_LOADING_LINE + "/" + NAME_LOADING_LINE_INFO;

    public const string NAME_LOADING_PROGRESS_INFO = "Info";
    public const string PATH_LOADING_PROGRESS_INFO = PATH_LOADING_PROGRESS + "/" + NAME_LOADING_PROGRESS_INFO;

    public const string NAME_LOADING_TIP = "Tip";
    /// <summary>
    /// Tip and Title hang directly off the loading panel.
    /// </summary>
    public const string PATH_LOADING_TIP = PATH_LOADING_PANEL + "/" + NAME_LOADING_TIP;

    public const string NAME_LOADING_TITLE = "Title";
    public const string PATH_LOADING_TITLE = PATH_LOADING_PANEL + "/" + NAME_LOADING_TITLE;
}
