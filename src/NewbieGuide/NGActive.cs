/*
 * When this component is enabled, it switches one object on and another off. The toggle happens at
 * once if delayTime is zero or less, and otherwise after delayTime seconds through a coroutine.
 * The activated object's name is passed to the small-step logger first.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGActive : NGBase
    {
        public Object toActive = null;
        public Object toUnactive = null;
        public float delayTime = 0;

       

        void OnEnable()
        {
            // Every enable runs this check again, so disabling and re-enabling the component
            // repeats the toggle.
            if (delayTime <= 0f)
            {
                if (toActive != null)
                {
                    CheckLogSmallStep(toActive.name, "act_sub");
                }
                UtilUnity.ActiveObject(toActive, true);
                UtilUnity.ActiveObject(toUnactive, false);
            }
            else
            {
                StartCoroutine(WaitActive());
            }
        }

        IEnumerator WaitActive()
        {
            yield return new WaitForSeconds(delayTime);

            if (toActive != null)
            {
                CheckLogSmallStep(toActive.name, "act_sub");
            }
            UtilUnity.ActiveObject(toActive, true);
            UtilUnity.ActiveObject(toUnactive, false);
        }
    }
}
