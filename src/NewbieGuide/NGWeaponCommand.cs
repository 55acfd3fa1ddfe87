/*
 * Runs one weapon-guide command by name: Start launches a coroutine that waits delayTime seconds,
 * logs functionName and passes it to NewbieGuideWeapon.SendCommand.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGWeaponCommand : MonoBehaviour
    {
        public float delayTime = 0f;

        public string functionName = string.Empty;

        // Use this for initialization
        void Start()
        {
            StartCoroutine(WaitCommand());
        }

        IEnumerator WaitCommand()
        {
			yield return new WaitForSeconds(delayTime);
            Debug.Log("Newbie Guide Weapon Function + " + functionName);
            NewbieGuideWeapon.SendCommand(functionName);
        }
    }
}
