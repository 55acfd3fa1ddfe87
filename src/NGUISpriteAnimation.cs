/*
 * Cycles a UISprite through a list of sprite names at a fixed interval while the object is
 * enabled.
 */
using UnityEngine;
using System.Collections;

public class NGUISpriteAnimation : MonoBehaviour
{
    public float interval = 0.033f;

    public string[] spriteNames;

    UISprite mCachedSprite;

    void Awake()
    {
        mCachedSprite = gameObject.GetComponent<UISprite>();
    }

    /// <summary>
    /// Loops forever and wraps to the first name after the last one. At the default 0.033 s
    /// interval it shows about 30 names a second.
    /// </summary>
    IEnumerator Animate()
    {
        int index = 0;
        while (true)
        {
            if (index >= spriteNames.Length)
            {
                index = 0;
            }
            mCachedSprite.spriteName = spriteNames[index];
            index++;
            yield return new WaitForSeconds(interval);
        }
    }

    void OnEnable()
    {
        // Started by name so OnDisable can stop it by name; each enable restarts from the first
        // name.
        StartCoroutine("Animate");
    }

    void OnDisable()
    {
        StopCoroutine("Animate");
    }
}
