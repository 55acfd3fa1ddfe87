/*
 * From Start, polls every half second until a newbie fight exists, is not paused and has no
 * defense-side soldiers left. It then activates toActive, deactivates toUnactive once and ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    /// <summary>
    /// 检测攻击方胜利后再激活指定对象
    /// </summary>
    public class NGWinFightActive : NGBase
    {
        /// <summary>
        /// 攻击方胜利后激活的对象
        /// </summary>
        public GameObject toActive;
        /// <summary>
        /// 攻击方胜利后取消激活的对象
        /// </summary>
        public GameObject toUnactive;

        void Start()
        {
            StartCoroutine(CheckWin());
        }

        IEnumerator CheckWin()
        {
            while (true)
            {
                // A missing or paused fight is waited out rather than read, so the defender count
                // is only checked during live play.
                if (NewbieFight.Instance == null)
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }
                if (NewbieFight.Instance.IsPaused())
                {
                    yield return new WaitForSeconds(0.5f);
                    continue;
                }

                List<Soldier> list = SoldierUtil.GetSoldiersBySide(Side.defenseSide);

                // An empty defender list counts as the attackers' win; with one defender left, the
                // loop waits another 0.5 seconds.
                if (list.Count > 0)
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
