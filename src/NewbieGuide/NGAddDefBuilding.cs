/*
 * On each enable, waits Delay seconds and then places one defense building through the newbie
 * fight. The building's type and level are read from BuildId, and it goes at the map cell
 * converted from position.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGAddDefBuilding : MonoBehaviour
    {
        public float Delay = 0f;
        public string BuildId = "b1016_01";
        public Vector2 position = Vector2.zero;

        /// <summary>
        /// Shared by all instances for the whole run and read before being incremented, so the
        /// first building is ForceAddBuilding_0 and the next ForceAddBuilding_1.
        /// </summary>
        static int buildIndex = 0;

        void OnEnable()
        {
            StartCoroutine(AddBuild());
        }

        IEnumerator AddBuild()
        {
            yield return new WaitForSeconds(Delay);

            string uniqId = "ForceAddBuilding_" + buildIndex;
            buildIndex++;

            string type = UtilString.GetTypeFromId(BuildId);
            int level = UtilString.GetLevelFromId(BuildId);
            Int2 coor = Int2.FromVector2(position);
            NewbieFight.Instance.AddDefenseBuilding(uniqId, type, level, coor);
        }
    }
}
