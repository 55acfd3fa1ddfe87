/*
 * Spawns amount defense soldiers of soldierId, one after another, at a single position, starting
 * from Start. For each soldier the coroutine waits Delay seconds and creates it hidden. It then
 * plays the birth effect at that spot for half a second. Finally it shows the soldier, removes the
 * effect and puts the soldier into attack state with its command icon hidden.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGAddDefSoldier : NGBase
    {
        public float Delay = 0f;
        public string soldierId = "s001_01";
        public Vector2 position = Vector2.zero;
        public int amount = 1;

        /// <summary>
        /// Shared by every instance and incremented before use, so ids run ForceAddSoldier_1,
        /// ForceAddSoldier_2 and so on across all spawners of this class.
        /// </summary>
        static int soldierIndex = 0;
        static GameObject bornEffect = null;

        /// <summary>
        /// Loads the effect prefab on first access and keeps it in the static field, so later
        /// spawns reuse it.
        /// </summary>
        public static GameObject BornEffect
        {
            get
            {
                if (bornEffect == null)
                {
                    bornEffect = AssetManager.GetAsset("Effect/NewbieGuideBorn.prefab") as GameObject;
                }
                return NGAddDefSoldier.bornEffect;
            }
        }

        void Start()
        {
            StartCoroutine(DoAddDefSoldier());
        }

        IEnumerator DoAddDefSoldier()
        {
            for (int i = 0; i < amount; i++)            
            {
                yield return new WaitForSeconds(Delay);

                soldierIndex++;

                string uniqId = "ForceAddSoldier_" + soldierIndex;
                string type = UtilString.GetTypeFromId(soldierId);
                int level = UtilString.GetLevelFromId(soldierId);
                int hp = ArmyNatureInfo.GetSoldierHp(soldierId);

                Soldier soldier = SoldierUtil.NewDefenseSoldier(uniqId, type, level, hp, position, 1);
                soldier.gameObject.SetActive(false);
                GameObject effect = Instantiate(BornEffect) as GameObject;
                effect.transform.position = soldier.transform.position;
                yield return new WaitForSeconds(0.5f);
                soldier.gameObject.SetActive(true);
                Destroy(effect);
                soldier.SetCommandState(SoldierCommandState.Attack);
                soldier.ShowCommandStateIcon(false);

                // Yielding a plain value resumes on the next frame, so consecutive soldiers are at
                // least one frame apart even when Delay is 0.
                yield return 2;
            }
        }
    }
}
