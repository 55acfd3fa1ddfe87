/*
 * From Start, polls every half second until three things hold: the newbie fight exists, it reports
 * an attacker death, and no attacking soldiers remain. It then shows toActive, hides toUnactive
 * and stops polling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGLoseFightActive : NGBase
    {
        public GameObject toActive;
        public GameObject toUnactive;

        void Start()
        {
            StartCoroutine(CheckWin());
        }

        IEnumerator CheckWin()
        {
            while (true)
            {
                if (NewbieFight.Instance == null)
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                // Checked before counting, so an empty attack side before any attacker has died
                // does not trigger the toggle.
                if (!NewbieFight.Instance.HaveAttDead())
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                List<Soldier> soldiers = SoldierUtil.GetSoldiersBySide(Side.attackSide);
                Debug.Log(soldiers.Count);
                if (soldiers.Count > 0)
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                UtilUnity.ActiveObject(toActive, true);
                UtilUnity.ActiveObject(toUnactive, false);
                break;
            }
        }
    }
}
