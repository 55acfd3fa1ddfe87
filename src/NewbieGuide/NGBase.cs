/*
 * Base for guide step components. It holds an end callback together with its argument. It also
 * offers static helpers to remove every guide component, detect a tap release in the current
 * frame, recognise small-step names and read a whole-seconds clock.
 */
using UnityEngine;
using System.Text.RegularExpressions;

namespace NewbieGuide
{
    public class NGBase : MonoBehaviour
    {
        public delegate void GuideCallback(object args);

        /// <summary>
        /// EndGuide passes CbArgs to this callback; if none was set, ending does nothing.
        /// </summary>
        protected GuideCallback EndCb;
        protected object CbArgs;

        public virtual void SetEndCallback(GuideCallback cb, object args)
        {
            EndCb = cb;
            CbArgs = args;
        }

        public virtual void EndGuide()
        {
            if (EndCb != null)
            {
                EndCb(CbArgs);
            }
        }

        public static void ClearAll()
        {
            // FindObjectsOfType only returns components on active objects, and Destroy removes
            // each component rather than its GameObject.
            NGBase[] bases = FindObjectsOfType(typeof(NGBase)) as NGBase[];
            foreach(var b in bases)
            {
                Destroy(b);
            }
        }

        /// <summary>
        /// True on the frame the first touch ends or the left mouse button is released, so both
        /// touch and mouse clicks count.
        /// </summary>
        protected bool HaveTapEvent()
        {
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    return true;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                return true;
            }
            return false;
        }

        public static bool IsSmallStep(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // The pattern is not anchored, so any name that contains it, such as guide_s3_12,
            // counts as a small step.
            Match match = Regex.Match(name, @"s[0-9]+_[0-9]+");
            return match.Success;
        }

        public static int GetStepTime()
        {
            // Real time in truncated whole seconds, so 12.9 s gives 12; it keeps counting
            // regardless of time scale.
            return (int)(Time.realtimeSinceStartup);
        }

        public static void CheckLogSmallStep(string name, string key)
        {
        }
    }
}
