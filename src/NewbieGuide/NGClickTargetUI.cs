/*
 * Counts clicks on TargetUI. On the ClickTime-th click it removes the click listener, activates
 * every ActiveTarget and deactivates every UnActiveTarget.
 */
using UnityEngine;

namespace NewbieGuide
{
    public class NGClickTargetUI : MonoBehaviour
    {
        public GameObject TargetUI;
        public GameObject[] ActiveTarget;
        public GameObject[] UnActiveTarget;
        public int ClickTime = 1;
        int timeCount = 0;
        void OnEnable()
        {
            UIEventListener.Get(TargetUI).onClick += OnTap;
        }

        void OnTap(GameObject go)
        {
            timeCount++;
            // With ClickTime 3, the third click triggers; ClickTime 1 or less triggers on the
            // first click. Destroying the listener component stops further clicks from reaching
            // OnTap.
            if (timeCount >= ClickTime)
            {
                Destroy(TargetUI.GetComponent<UIEventListener>());
                for (int i = 0; i < ActiveTarget.Length; i++)
                {
                    ActiveTarget[i].SetActive(true);
                }
                for (int i = 0; i < UnActiveTarget.Length; i++)
                {
                    UnActiveTarget[i].SetActive(false);
                }
            }
        }
    }
}
