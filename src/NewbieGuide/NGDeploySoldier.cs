/*
 * From Start, deploys amount soldiers of soldierType at position, in attack state and one per
 * frame, through the newbie fight.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGDeploySoldier : MonoBehaviour
    {
        public string soldierType = string.Empty;
        public Vector2 position = Vector2.zero;
        public int amount = 1;

        void Start()
        {
            StartCoroutine(WaitDeploy());
        }

        IEnumerator WaitDeploy()
        {
            // An empty type deploys nothing.
            if (string.IsNullOrEmpty(soldierType))
            {
                yield break;
            }

            for (int i = 0; i < amount; i++)
            {
                // Both fight objects are checked before every deploy; if either is gone, the
                // remaining soldiers are skipped.
                if (FightCtrl.instance == null)
                {
                    yield break;
                }
                if (NewbieFight.Instance == null)
                {
                    yield break;
                }
                NewbieFight.Instance.DeployNewbieSoldier(soldierType, position, SoldierCommandState.Attack);
                // Yielding a plain value resumes on the next frame.
                yield return 0;
            }
        }
    }
}
