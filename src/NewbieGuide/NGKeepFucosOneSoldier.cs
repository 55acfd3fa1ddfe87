/*
 * At Start, picks one random soldier of the given side and eases the camera to it over half a
 * second. After that it re-centres on the soldier at ScreenPos every 0.1 seconds. Tracking
 * continues until the soldier is destroyed or this component is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGKeepFucosOneSoldier : MonoBehaviour
    {
        private Soldier randomTarget;
        public Side side = Side.defenseSide;
        public Vector2 ScreenPos = new Vector2(0.5f, 0.5f);

        bool keeping = true;
        void Start()
        {
            List<Soldier> targets = SoldierUtil.GetSoldiersBySide(side);
            randomTarget = UtilCollections.RandomChoice<Soldier>(targets);
            if (targets.Count == 0)
            {
                UtilLog.LogError("NewBieGuide -- Camera Try To Focus . But No Target !");
                return;
            }

            MainCamera.Instance.EaseFocusAt(randomTarget.transform.position, -15f, new Vector2(0.5f, 0.5f), 0.5f);
            StartCoroutine(Focus());
        }

        IEnumerator Focus()
        {
            // Matches the 0.5 s ease, so tracking begins once the initial camera move has ended.
            yield return new WaitForSeconds(0.5f);
            while (keeping)
            {
                // A destroyed soldier compares equal to null in Unity, which ends the tracking.
                if (randomTarget == null)
                {
                    break;
                }
                MainCamera.Instance.FocusAt(randomTarget.transform.position, 0f, ScreenPos);
                yield return new WaitForSeconds(0.1f);
            }
        }

        void OnDisable()
        {
            // The loop ends at its next check, at most 0.1 s later if the coroutine is still
            // running.
            keeping = false;
        }
    }
}
