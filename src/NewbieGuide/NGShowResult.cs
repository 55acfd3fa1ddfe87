/*
 * When enabled, builds a fixed battle result from inspector values and shows it through
 * PvpBattleResult, with its return and home buttons wired to exit the fight. The dead field holds
 * one soldier type and count as "type,count". DeployMap2ArrayList turns that into the
 * icon/level/count tables the result screen takes. OnTapBack clears the result and swaps the
 * Active and UnActive lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NewbieGuide
{
    public class NGShowResult : MonoBehaviour
    {
        public bool isWin = true;
        public int destroyPercent = 100;
        public int robCash = 0;
        public int robMine = 0;
        public int jungong = 0;
        public string dead = "s001,5";
        public UnityEngine.GameObject[] Active;
        public UnityEngine.GameObject[] UnActive;
        void OnEnable()
        {
            Dictionary<string, object> deadSoldier = new Dictionary<string, object>();//战死兵种
            // Only the first two parts are read, so "s001,5" gives key "s001" with count 5. A
            // value without a comma makes deads[1] throw IndexOutOfRangeException.
            string[] deads = dead.Split(',');
            int deadNum = System.Convert.ToInt32(deads[1]);
            deadSoldier.Add(deads[0], deadNum);
            ArrayList retList = DeployMap2ArrayList(deadSoldier);
            float time = 0;
            var resultBean = new PvpBattleResult.BattleResultBean(isWin, destroyPercent, robCash, 0, robMine, jungong, time, retList, 0);
            PvpBattleResult.ShowResult(resultBean);
            PvpBattleResult.ClickReturnCallBack = FightCtrl.StaticExitFight;
            PvpBattleResult.ClickHomeAndRunCallBack = FightCtrl.StaticExitFightAndRun;
        }
        void OnTapBack(GameObject go)
        {
            PvpBattleResult.Clear();
            for (int i = 0; i < Active.Length; i++)
            {
                Active[i].SetActive(true);
            }

            for (int i = 0; i < UnActive.Length; i++)
            {
                UnActive[i].SetActive(false);
            }
        }

        protected ArrayList DeployMap2ArrayList(Dictionary<string, object> deployMap)
        {
            ArrayList resultList = new ArrayList();

            foreach (KeyValuePair<string, object> info in deployMap)
            {
                string icon = info.Key;
                // The unboxing cast needs a boxed int, which OnEnable supplies.
                int count = (int)info.Value;
                int level = 1; // 暂时没用的，目前GameData中无记录  
                Hashtable deploy = new Hashtable();
                deploy.Add("icon", icon);
                deploy.Add("level", level);
                deploy.Add("count", count);
                resultList.Add(deploy);
            }

            return resultList;
        }
    }
}
