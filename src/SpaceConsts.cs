/// <summary>
/// Holds the prefab paths, scene paths and tuning numbers for the space view as compile-time
/// constants. Each PATH_* string is the matching parent path plus "/" and its NAME_*, so renaming
/// an object means changing its name and every full path that contains it.
/// </summary>
public class SpaceConsts
{
    public const string SPACE_PANEL_PREFAB = "UI/Space/SpacePanel";
    public const string SEARCH_PANEL_PREFAB = "UI/Space/SearchStar";
    public const string OCCUPYED_PANEL_PREFAB = "UI/Space/Occupyed";
    public const string COLLECT_BUTTON_PREFAB = "UI/Space/CollectButton";

    public const string PATH_SPACE_ENTRY_PARENT = "/StaticShow";
    public const string NAME_SPACE_ENTRY = "SpaceEntry";
    public const string PATH_SPACE_ENTRY = "/StaticShow/SpaceEntry";

    public const string PATH_SPACE_PANEL_PARENT = "/UIRoot/Camera/Stretch/StretchPanel";
    public const string NAME_SPACE_PANEL = "SpacePanel";
    public const string PATH_SPACE_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel";

    public const string NAME_SPACE_RETURN = "Return";
    public const string PATH_SPACE_RETURN = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Return";
    public const string NAME_SPACE_CLOSE = "Close";
    public const string PATH_SPACE_CLOSE = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Close";

    public const string NAME_SPACE_SEARCH = "Search";
    public const string PATH_SPACE_SEARCH = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Search";
    public const string NAME_SPACE_OCCUPY = "Occupy";
    public const string PATH_SPACE_OCCUPY = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Occupy";
    public const string NAME_SPACE_BUY_POINT = "BuyPoint";
    public const string PATH_SPACE_BUY_POINT = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/BuyPoint";
    public const string NAME_SPACE_HELP = "Help";
    public const string PATH_SPACE_HELP = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Help";
    public const string NAME_STAR_PARENT = "Stars";
    public const string PATH_STAR_PARENT = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Stars";

    public const string NAME_SEARCH_PANEL = "SearchPanel";
    public const string PATH_SEARCH_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/SearchPanel";
    /// <summary>
    /// The object name here is "OccuedPanel", and lookups go by this string, so it must match the
    /// object's name exactly.
    /// </summary>
    public const string NAME_OCCUPYED_PANEL = "OccuedPanel";
    public const string PATH_OCCUPYED_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/OccuedPanel";

    public const int MAX_TRANSMIT_POINT = 10;
    public const int SPACE_CENTER_X = 25;
    public const int SPACE_CENTER_Y = 25;
    public const int MAX_OCCUPY = 1;
    public const int COLLECT_INTERVAL = 3600; // collect interval one hour

    // constants for view
    public const int VIEWPORT_WIDTH = 960;
    public const int VIEWPORT_HEIGHT = 360;
    public const int SPACE_SIZE = 900;
    /// <summary>
    /// These are half of VIEWPORT_WIDTH and VIEWPORT_HEIGHT (960/2 = 480, 360/2 = 180), so changing
    /// a full size means changing its half too.
    /// </summary>
    public const int HALF_VIEWPORT_WIDTH = 480;
    public const int HALF_VIEWPORT_HEIGHT = 180;

    public const int MIN_VIEWPORT_X = -420;          // 边界控制为星星的边界，允许一部分出屏幕外面，看起来比较好
    public const int MAX_VIEWPORT_X = 420;

    /// <summary>
    /// The vertical limits run from -720 to 720, much wider than the horizontal ±420 and wider than
    /// VIEWPORT_HEIGHT itself.
    /// </summary>
    public const int MIN_VIEWPORT_Y = -720;
    public const int MAX_VIEWPORT_Y = 720;
}
