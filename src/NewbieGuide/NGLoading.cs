/*
 * On enable, shows the fight-progress loading screen and advances it by one percent every Delay
 * seconds. At 100 percent it closes the screen, so a run lasts about 100 × Delay, for example 5
 * seconds with Delay 0.05.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NGLoading : MonoBehaviour
    {
        public float Delay;
        public string Info = string.Empty;
        float percent = 0;

        void OnEnable()
        {
            StartCoroutine(LoadingStage());
        }

        IEnumerator LoadingStage()
        {
            bool done = false;
            Loading.BeginShow(Loading.LoadingType.FightProgress);
            while (!done)
            {
                yield return new WaitForSeconds(Delay);
                percent++;
                Loading.ShowStage(Info, percent, 100f);
                if (percent >= 100)
                {
                    done = true;
                }
            }
            Loading.EndShow();
        }
    }
}
