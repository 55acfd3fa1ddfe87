/*
 * Playback direction and disable/enable option enums, where directional members use -1 for
 * reverse, 1 for forward and 0 for neither.
 */
namespace AnimationOrTween
{
    public enum Direction : int
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition : int
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition : int
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
