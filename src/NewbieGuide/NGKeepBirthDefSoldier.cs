/*
 * Keeps the defense side stocked. Each frame it counts defense soldiers, and when three or fewer
 * remain and no refill is running, it starts a batch. The batch can first ease the camera to the
 * birth point, then spawns three attacking soldiers there, at least a frame apart. The isRefilling
 * flag connects Update and the batch coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGKeepBirthDefSoldier : MonoBehaviour
    {
        static int soldierIndex = 0;
        float Delay = 0f; //设置为0亦然，默认是分布在3帧
        List<Soldier> targets;

        public bool isFocusBirthPos = false;
        public int DeadLine = 3;
        public string soldierId = "s001_01";
        public Vector2 position = Vector2.zero;
        int amount = 3;
        bool isRefilling = false;
        void OnEnable()
        {
            // Deactivating the object stops a running batch before it can clear the flag;
            // resetting the flag here lets refills start again after re-enabling.
            isRefilling = false;
        }
        void Update()
        {
            targets = SoldierUtil.GetSoldiersBySide(Side.defenseSide);
            // Runs every frame, but only one refill batch runs at a time.
            if (targets.Count <= 3 && !isRefilling)
            {
                isRefilling = true;
                StartCoroutine(DoAddDefSoldier());
            }

        }

        IEnumerator DoAddDefSoldier()
        {
			if (isFocusBirthPos)
            {
				// The 2D position maps to map x and z at height 0, and the camera eases there over
				// one second.
				Vector3 pos = new Vector3(position.x, 0, position.y);
				MainCamera.Instance.EaseFocusAt(pos, 0, new Vector2(0.5f, 0.5f), 1f);
			}

            for (int i = 0; i < amount; i++)            
            {
                yield return new WaitForSeconds(Delay);

                soldierIndex++;

                string uniqId = "ForceAddSoldier_" + soldierIndex;
                string type = UtilString.GetTypeFromId(soldierId);
                int level = UtilString.GetLevelFromId(soldierId);
                int hp = ArmyNatureInfo.GetSoldierHp(soldierId);
                Soldier soldier = SoldierUtil.NewDefenseSoldier(uniqId, type, level, hp, position, 1);
                soldier.SetCommandState(SoldierCommandState.Attack);

                yield return 2;
            }
            // Cleared only after all three spawns, so the next Update already counts the new
            // soldiers before deciding on another batch.
            isRefilling = false;
        }
    }
}
