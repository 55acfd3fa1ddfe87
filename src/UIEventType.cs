/// <summary>
/// Call counts for UIEventManager.RegisterClickEvent. EVENT_TYPE_NONE sets no limit: a negative
/// count is never used up, so the callback stays registered.
/// </summary>
public class UIEventType
{
    public const int EVENT_TYPE_NONE = -1;
}
