/*
 * Init creates a hint UI under the stretch panel. While enabled, a tap handler registered at order
 * 1 ends the guide. Destroying the component removes the created UI.
 */
using UnityEngine;

namespace NewbieGuide
{
    /// <summary>
    /// 点击屏幕触发新手引导完成，同时删除存在的UI(用于删除提示类UI)
    /// </summary>
    public class NGTapDeleteUI : NGBase
    {
        Transform uiTr;
        string uiPath = string.Empty;
        public void Init(string path, string name)
        {
            uiPath = path;
            uiTr = UIManager.InstantiateToParent(path, "/UIRoot/Camera/Stretch/StretchPanel", name);
        }

        void OnEnable()
        {
            FingerManager.RegisterEvent(FingerManager.GestureType.Tap, 1, OnTap);
        }

        void OnDisable()
        {
            // Unregistering with the same gesture and order 1 used in OnEnable keeps a disabled
            // component from receiving taps.
            FingerManager.UnregisterEvent(FingerManager.GestureType.Tap, 1);
        }

        bool OnTap(object param)
        {
            EndGuide();
            return true;
        }
        void OnDestroy()
        {
            if (uiTr != null)
            {
                Destroy(uiTr.gameObject);
            }
        }
    }
}
