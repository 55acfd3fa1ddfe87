/*
 * On enable, rebuilds the newbie fight from defData, waits Delay seconds, then shows Active and
 * hides UnActive; both must be assigned.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    //重建战斗数据
    public class NGClearFightBase : MonoBehaviour
    {
        public GameObject Active;
        public GameObject UnActive;
        public string defData = "newbie_fight";
        public float Delay = 0.3f;


        void OnEnable()
        {
            StartCoroutine(ReBuild());
        }

        IEnumerator ReBuild()
        {
            NewbieFight.Instance.ReBuildFightBattle(null, defData);
            yield return new WaitForSeconds(Delay);
            Active.SetActive(true);
            UnActive.SetActive(false);
        }
    }
}
