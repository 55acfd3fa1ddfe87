/*
 * Plays a list of audio ids after an optional delay, either on Awake when isAutoPlay is set or
 * whenever BeginPlaySound is called.
 */
using System.Collections;
using UnityEngine;

public class SCOnTweenBegin : MonoBehaviour
{
    public float delayTime = 0f;
    public string[] audioIds = new string[0];

    public bool isAutoPlay = true;

    void Awake()
    {
        if (isAutoPlay)
        {
            StartCoroutine("OnBeginPlaySound");
        }
    }

    private IEnumerator OnBeginPlaySound()
    {
        // An empty list returns at once without waiting. Null or empty ids are skipped.
        if (audioIds.Length > 0)
        {
            yield return new WaitForSeconds(delayTime);
            int len = audioIds.Length;
            for (int i = 0; i < len; i++)
            {
                string audioId = audioIds[i];
                if (!string.IsNullOrEmpty(audioId))
                {
                    AudioManager.PlayOnce(audioId);
                }
            }
        }
    }

    public void BeginPlaySound()
    {
        StartCoroutine("OnBeginPlaySound");
    }
}
