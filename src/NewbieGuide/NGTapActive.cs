/*
 * On each frame where HaveTapEvent from NGBase reports a tap, activates toActive and deactivates
 * toUnactive through UtilUnity, then logs a small step named after toActive.
 */
using System;
using UnityEngine;

namespace NewbieGuide
{
    /// <summary>
    /// 根据点击屏幕状态，控制其他对象的激活与非激活状态
    /// </summary>
    public class NGTapActive : NGBase
    {
        /// <summary>
        /// 点击屏幕后激活的对象
        /// </summary>
        public UnityEngine.Object toActive;
        /// <summary>
        /// 点击屏幕后取消激活的对象
        /// </summary>
        public UnityEngine.Object toUnactive;

        void Update()
        {
            if (HaveTapEvent())
            {
                UtilUnity.ActiveObject(toActive, true);
                UtilUnity.ActiveObject(toUnactive, false);

                // The log reads toActive.name, so it is skipped when no object is set.
                if(toActive != null)
                {
                    CheckLogSmallStep("tap_act_sub", toActive.name);
                }
            }
        }
    }
}
