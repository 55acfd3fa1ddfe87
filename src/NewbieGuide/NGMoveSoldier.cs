/*
 * After delayTime, waits frame by frame until more than two soldiers of soldierType exist, then
 * orders all of them to one map point, once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGMoveSoldier : MonoBehaviour
    {
        public float delayTime = 0f;
        public string soldierType = "s018";
        public Vector3 position = Vector3.zero;
        int amount = 2;

        void Start()
        {
            StartCoroutine(WaitMove());
        }

        IEnumerator WaitMove()
        {
            yield return new WaitForSeconds(delayTime);
            while (true)
            {
                List<Soldier> soldiers = SoldierUtil.GetSoldiersByType(soldierType);
                // amount is 2, so the move order goes out on the frame a third soldier of the type
                // exists.
                if (soldiers.Count <= amount)
                {
                    yield return 0;
                    continue;
                }
                // The map point uses x and z of position; converting the temporary Vector3 to
                // Vector2 drops its last component, so (5, 0, 8) gives (5, 8).
                Vector2 toPos = new Vector3(position.x, position.z);
                foreach (Soldier sol in soldiers)
                {
                    sol.GiveMoveOrder(toPos, false);
                }
                break;
            }
        }
    }
}
