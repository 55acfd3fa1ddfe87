/*
 * On Start, deploys amount soldiers of soldierType at position in attack state through
 * NewbieFight, one per frame. It stops early if the type is empty or the fight objects are gone.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    using System.Collections.Generic;

    public class NGDeployEvp : MonoBehaviour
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
            if(string.IsNullOrEmpty(soldierType))
            {
                yield break;
            }
            for (int i = 0; i < amount; i++)
            {
                if (FightCtrl.instance == null)
                {
                    yield break;
                }
                if (NewbieFight.Instance == null)
                {
                    yield break;
                }
                NewbieFight.Instance.DeployNewbieSoldier(soldierType, position, SoldierCommandState.Attack);
                // Yielding spreads the deployments over frames, which is why the null checks above
                // repeat on every iteration.
                yield return 0;
            }
        }
    }

}
