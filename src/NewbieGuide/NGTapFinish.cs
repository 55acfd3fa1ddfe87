/*
 * On the first tap, finishes the current guide step, logs its step time keyed by step, and removes
 * itself so it fires only once.
 */
using UnityEngine;

namespace NewbieGuide
{
    /// <summary>
    /// Tap to finish.
    /// </summary>
    public class NGTapFinish : NGBase
    {
        void Update()
        {
            if (HaveTapEvent())
            {
                NewbieGuideCtrl.FinishStep(null);

                string strLogKey = "tap_fin_" + NewbieGuideCtrl.GetCurGuideStep();
                string strLogContent = "" + GetStepTime();
                NewbieGuideRpc.SendGuideLog(strLogKey, strLogContent);

                Destroy(this);
            }
        }
    }
}
