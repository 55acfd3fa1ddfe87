/*
 * On Start, sends a guide log holding the current guide step and the whole seconds since startup,
 * then finishes Step; the log is built before FinishStep runs.
 */
using UnityEngine;

namespace NewbieGuide
{
    public class NGAutoFinish : MonoBehaviour
    {
        public int Step;

        void Start()
        {
            string stepLog1 = "auto_fin_" + NewbieGuideCtrl.GetCurGuideStep();
            string stepLog2 = "" + NGBase.GetStepTime();
            NewbieGuideRpc.SendGuideLog(stepLog1, stepLog2);
            NewbieGuideCtrl.FinishStep(Step);
        }
    }
}
