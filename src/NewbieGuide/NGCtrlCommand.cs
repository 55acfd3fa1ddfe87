/*
 * From Start, waits delayTime seconds (1 by default) and then sends functionName as a command to
 * the guide controller, once per component.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGCtrlCommand : MonoBehaviour
    {
        public string functionName = string.Empty;
        public float delayTime = 1f;

        void Start()
        {
            StartCoroutine(WaitCommand());
        }

        IEnumerator WaitCommand()
        {
            yield return new WaitForSeconds(delayTime);
            NewbieGuideCtrl.SendCommand(functionName);            
        }
    }
}
