/*
 * Collects handlers for tween end events: a delayed list of sounds, a click start sound, turning
 * the BoxCollider back on, raising a click, deactivating the object, and closing the email view
 * after 0.8 s.
 */
using System.Collections;
using UnityEngine;

public class SCOnTweenEnd : MonoBehaviour
{
    public float delayTime = 0f;
    public string[] audioIds = new string[0];

    public void OnClickStartSound()
    {
        AudioManager.PlayOnce("m167");
    }

    public void OnEndPlaySound()
    {
        StartCoroutine("EndPlaySound");
    }
    private IEnumerator EndPlaySound()
    {
        // An empty array returns at once. Null or empty ids are skipped.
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

    public void OnEndEnableCollider()
    {
        BoxCollider collider = GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = true;
        }
    }

    public void OnEndDestroy()
    {
        // Raises the click event with a new, empty sender rather than this object.
        UIEventManager.OnEvent(new UIEventSender(), UIEventManager.EVENT_CLICK);
    }

    public void OnEndDisable()
    {
        this.gameObject.SetActive(false);
    }

    public void CloseEmail()
    {
        StartCoroutine("OnCloseEmail");
    }

    /// <summary>
    /// Waits 0.8 s before calling Email.disableEmail.
    /// </summary>
    public IEnumerator OnCloseEmail()
    {
        yield return new WaitForSeconds(0.8f);
        Email.disableEmail();
    }
}
