/*
 * After delayTime seconds from Start, passes functionName to NewbieBuildTower.SendCommand. That
 * call invokes the method of that name on the build-tower instance only while the guide is
 * running.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGBuildTowerCommand : MonoBehaviour
    {
        public string functionName = string.Empty;
        public float delayTime;
        void Start()
        {
            StartCoroutine(WaitCommand());
        }

        IEnumerator WaitCommand()
        {
            yield return new WaitForSeconds(delayTime);
            Debug.Log("Newbie Guide BuildTower Function + " + functionName);
            NewbieBuildTower.SendCommand(functionName);
        }
    }
}
