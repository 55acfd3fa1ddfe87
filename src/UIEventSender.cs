/*
 * Forwards click, input-change, submit and check events from its game object to UIEventManager,
 * tagged with the object's full hierarchy path; isEnableClickSender switches all of them off.
 */
using UnityEngine;

public class UIEventSender : MonoBehaviour
{
    public bool isEnableClickSender = true;

    //完整路径名
    public string GetEventFullName()
    {
        return UtilUnity.GetFullPath(transform);
    }
    public void OnClick()
    {
        if (isEnableClickSender)
            UIEventManager.OnEvent(this, UIEventManager.EVENT_CLICK);
    }
    public void OnInputChanged(UIInput input)
    {
        if (isEnableClickSender)
            UIEventManager.OnEvent(this, UIEventManager.EVENT_INPUT_CHANGE);
    }
    public void OnSubmit(string text)
    {
        if (isEnableClickSender)
            UIEventManager.OnEvent(this, UIEventManager.EVENT_SUBMIT);
    }

    void OnActivate(bool ischecked)
    {
        if (isEnableClickSender)
            UIEventManager.OnEvent(this, UIEventManager.EVENT_CHECK);
    }

    /// <summary>
    /// The path is computed again here, so a sender renamed or reparented after registering leaves
    /// its old entries behind; with isEnableClickSender false, nothing is unregistered.
    /// </summary>
    void OnDestroy()
    {
        //释放该sender上所有回调
        if (isEnableClickSender)
            UIEventManager.UnregisterAllEvent(GetEventFullName());
    }
}
