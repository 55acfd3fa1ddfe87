/*
 * Constant name, scene path and prefab path for the newbie guide panel, plus a step limit and a
 * finish-time key.
 */
namespace NewbieGuide
{
    public static class NewbieGuideMacro
    {
        public const string NAME_NEWBIE_GUIDE_PANEL = "NewbieGuide";
	    public const string PATH_NEWBIE_GUIDE_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/NewbieGuide";
	    public const string NEWBIE_GUIDE_PANEL_PREFAB = "UI/Panels/NewbieGuide/NewbieGuidePanel";
        public const int MAX_GUIDE_STEP = 5;
        public const string KEY_FINISH_TIME = "finishTime";
    }
}
