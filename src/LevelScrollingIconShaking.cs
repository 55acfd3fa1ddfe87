/*
 * Shows experience gains as a floating "EXP + n" label, followed by a bar and level number that
 * count up to the new total. An animation and a flash object play when the level changes.
 * mCurValue is the target experience and mValue the value on screen, and both start at -1. A lower
 * value, the first call or an inactive object snaps the display instead of animating.
 */
using UnityEngine;
using System.Collections;

public class LevelScrollingIconShaking : MonoBehaviour
{
    public UILabel LevelNum;
    public UISprite LevelTiao;
    public Animation Ani;
    public UILabel fly;
    public GameObject shan;

    private int mCurValue = -1;
    private float mValue = -1;

    private void OnEnable()
    {
        // Disabling the object stops its coroutines midway and leaves mValue behind mCurValue;
        // this snaps the display to the target.
        if (mValue != mCurValue)
        {
            mValue = mCurValue;
            ResetUI();
            shan.SetActive(false);
        }
    }

    public void ShowEffect(int value)
    {
        if (value == 0) return;
        // mValue is -1 only before the first value arrives, so the first call sets the baseline
        // instead of counting up from -1.
        if (value <= mCurValue || mValue == -1)
        {
            StopCoroutine("Play");
            StopCoroutine("PlayShan");
            mCurValue = value;
            mValue = mCurValue;
            ResetUI();
            shan.SetActive(false);
            return;
        }

        if(!gameObject.activeInHierarchy)
        {
            StopCoroutine("Play");
            StopCoroutine("PlayShan");
            mCurValue = value;
            mValue = mCurValue;
            ResetUI();
            shan.SetActive(false);
            return;
        }

        mValue = mCurValue;
        mCurValue = value;
        StopCoroutine("Play");
        StopCoroutine("PlayShan");
        StartCoroutine("Play");
        StartCoroutine("PlayShan");
    }

    private IEnumerator Play()
    {
        fly.transform.parent.gameObject.SetActive(true);
        fly.text = string.Format("EXP + {0}", (mCurValue - mValue).ToString());
        yield return new WaitForSeconds(1.7f);
        fly.transform.parent.gameObject.SetActive(false);

        int loops = 30;
        // Spreads the gain over 30 steps about 0.033 s apart, roughly one second; for example,
        // going from 300 to 600 adds 10 per step.
        float unit = (UtilMath.ToFloat(mCurValue) - mValue) / loops;

        int level = ExpInfo.GetLevelByExp((int)mValue);
        int _level = ExpInfo.GetLevelByExp((int)mValue);

        for (int i = 0; i < loops; i++)
        {
            mValue += unit;
            _level = ExpInfo.GetLevelByExp((int)mValue);
            if (_level != level)
            {
                PlayAni();
                level = _level;
            }
            ResetUI();

            yield return new WaitForSeconds(0.033f);
        }
        // Lands exactly on the target whatever the float steps reached, then checks once more for
        // a level change.
        mValue = mCurValue;
        _level = ExpInfo.GetLevelByExp((int)mValue);
        if (_level != level)
        {
            PlayAni();
            level = _level;
        }
        ResetUI();
    }

    private IEnumerator PlayShan()
    {
        int level = ExpInfo.GetLevelByExp((int)mValue);
        // Both levels are read before the 1.7 s wait, while mValue still holds the old experience,
        // so the flash shows only when this gain crosses a level.
        int _level = ExpInfo.GetLevelByExp(mCurValue);

        yield return new WaitForSeconds(1.7f);

        if (level != _level)
        {
            shan.SetActive(true);
        }

        yield return new WaitForSeconds(0.33f);

        shan.SetActive(false);
    }

    private void ResetUI()
    {
        LevelTiao.fillAmount = ExpInfo.GetLevelUpProgress((int)mValue);
        LevelNum.text = ExpInfo.GetLevelByExp((int)mValue).ToString();
        fly.transform.parent.gameObject.SetActive(false);
    }

    private void PlayAni()
    {
        Ani.Stop();
        Ani.Play();
    }
}
