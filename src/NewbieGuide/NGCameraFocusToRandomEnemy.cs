/*
 * On enable, picks the soldier of the given side whose local position is nearest the origin in the
 * x–z plane, and centres the camera on it. The camera snaps there when duration is zero or less,
 * and otherwise eases over duration seconds. If that side has no soldiers, it logs an error and
 * leaves the camera as it is.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGCameraFocusToRandomEnemy : MonoBehaviour
    {
        public float duration = 0f;
        public Side side = Side.defenseSide;

        void OnEnable()
        {
            List<Soldier> targets = SoldierUtil.GetSoldiersBySide(side);
            if (targets.Count == 0)
            {
                UtilLog.LogError(gameObject.name + "  NewBieGuide -- Camera Try To Focus . But No Target !");
                return;
            }
            // Linear scan; only a strictly smaller distance replaces the current pick, so ties
            // keep the earlier soldier.
            Soldier closest = targets[0];
            float closestDis = GetDistance(targets[0].transform.localPosition);
            for(int i = 1; i < targets.Count; i++)
            {
                float dis = GetDistance(targets[i].transform.localPosition);
                if (dis < closestDis)
                {
                    closest = targets[i];
                    closestDis = dis;
                }
            }
            if (duration <= 0f)
            {
                MainCamera.Instance.FocusAt(closest.transform.position, 0f, new Vector2(0.5f, 0.5f));
            }
            else
            {
                MainCamera.Instance.EaseFocusAt(closest.transform.position, 0f, new Vector2(0.5f, 0.5f), duration);
            }
        }

        /// <summary>
        /// Squared distance from the origin, ignoring height; no square root is needed because the
        /// value is only compared. Example: (3, y, 4) gives 25.
        /// </summary>
        float GetDistance(Vector3 direct)
        {
            float n1 = direct.x;
            float n2 = direct.z;
            float result = n1 * n1 + n2 * n2;
            return result;
        }
    }
}
