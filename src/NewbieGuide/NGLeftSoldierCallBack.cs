/*
 * Each frame, if the side has LeftNum soldiers or fewer, shows Active and hides UnActive. With
 * LeftNum 0 this fires once the side is wiped out, and it keeps reapplying while the condition
 * holds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGLeftSoldierCallBack : MonoBehaviour
    {
        public Side side;
        public int LeftNum;
        public GameObject Active;
        public GameObject UnActive;


        void Update()
        {
            List<Soldier> soldiers = SoldierUtil.GetSoldiersBySide(side);
            if (soldiers.Count <= LeftNum)
            {
                Active.SetActive(true);
                UnActive.SetActive(false);
            }
        }
    }
}
