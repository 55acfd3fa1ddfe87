/*
 * Switches which of the child objects Step_1 to Step_5 is visible for each tutorial step. Each
 * OnStartStep_n coroutine calls CreateStepUI(n), and steps 2 to 5 first call Main.InitSceneMain.
 * The OnStopStep_n coroutines end at once.
 */
using UnityEngine;
using System.Collections;

namespace NewbieGuide
{
    public class NewbieGuideStep : MonoBehaviour
    {
        NewbieGuideStep mInstance;

        void Awake()
        {
            // mInstance is this component itself, so CreateStepUI searches its own children.
            mInstance = this;
        }

        void CreateStepUI(int step)
        {
            // Activates only the child matching step and deactivates the others. Missing children
            // are skipped, and a step outside 1 to 5 hides all of them.
            for (int i = 1; i <= 5; i++)
            {
                var obj = mInstance.transform.Find("Step_" + i);
                if(obj)
                {
                    obj.gameObject.SetActive(i == step);
                }
            }
        }

        IEnumerator OnStartStep_1()
        {
            CreateStepUI(1);
            yield break;
        }

        IEnumerator OnStopStep_1()
        {
            yield break;
        }

        IEnumerator OnStartStep_2()
        {
            Main.InitSceneMain();
            CreateStepUI(2);
            yield break;
        }

        IEnumerator OnStopStep_2()
        {
            yield break;
        }

        IEnumerator OnStartStep_3()
        {
            Main.InitSceneMain();
            CreateStepUI(3);
            yield break;
        }

        IEnumerator OnStopStep_3()
        {
            yield break;
        }

        IEnumerator OnStartStep_4()
        {
            Main.InitSceneMain();
            CreateStepUI(4);
            yield break;
        }

        IEnumerator OnStopStep_4()
        {
            yield break;
        }

        IEnumerator OnStartStep_5()
        {
            Main.InitSceneMain();
            CreateStepUI(5);
            yield break;
        }

        IEnumerator OnStopStep_5()
        {
            yield break;
        }
    }
}
