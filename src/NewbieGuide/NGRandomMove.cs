/*
 * Makes a soldier wander near this object's starting local position. NewMove sends it to a random
 * point up to one unit away on x and z. A stop report after such a move waits 2 to 10 seconds and
 * then calls NewMove again, so the cycle continues as long as stops are reported.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGRandomMove : NGBase
    {
        private Vector3 rawPos = Vector3.zero;
        private bool mMoving = false;

        void Start()
        {
            rawPos = transform.localPosition;
        }

        public void NewMove(Soldier soldier)
        {
            mMoving = true;

            float x = Random.Range(0f, 1f);
            float y = Random.Range(0f, 1f);

            // Example: rawPos (10, 0, 4) with x 0.3 and y 0.7 gives the target (10.3, 4.7).
            Vector2 toPos = new Vector2(rawPos.x + x, rawPos.z + y);
            soldier.GiveMoveOrder(toPos, false);
        }

        IEnumerator DelayMove(Soldier soldier)
        {
            float idleTime = Random.Range(2f, 10f);
            yield return new WaitForSeconds(idleTime);
            if (soldier != null)
            {
                NewMove(soldier);
            }
        }

        public void OnStopMove(Soldier soldier)
        {
            // Stops that did not follow a NewMove are ignored, so repeated stop reports after one
            // move schedule only one follow-up.
            if (!mMoving)
            {
                return;
            }
            mMoving = false;
            StartCoroutine(DelayMove(soldier));
        }
    }
}
