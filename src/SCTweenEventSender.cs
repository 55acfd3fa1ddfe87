/// <summary>
/// An event sender that, when its tween ends, raises a click for itself, but only while
/// isEnableClickSender is false.
/// </summary>
public class SCTweenEventSender : UIEventSender
{
    /// <summary>
    /// 点击动画结束则触发点击事件
    /// </summary>
    public void OnTweenEndSendClick()
    {
        if (!isEnableClickSender)
        {
            UIEventManager.OnEvent(this, UIEventManager.EVENT_CLICK);
        }
    }
}
