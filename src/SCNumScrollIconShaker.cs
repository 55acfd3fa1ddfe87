/*
 * Animates a UILabel's number so it counts toward a new value. Setting Amount starts OnTextChange,
 * which waits delay seconds and plays a start sound. It then steps the label 31 times, 0.02 s
 * apart, writes the exact value and plays an end sound. ShowEffect and ForceShowEffect fill the
 * separate Text label and Slider directly when Text is empty, and otherwise play the icon shake.
 * RefreshText tweens Text and Slider the same way.
 */
using UnityEngine;
using System.Collections;

public class SCNumScrollIconShaker : MonoBehaviour
{
    private int _amount=0;
    public float delay=3;
    private UILabel myText;
    private UILabel Text;
    private UnityEngine.Animation Icon;
    private UISlider Slider;
    /// <summary>
    /// The last value and capacity pair that ShowEffect accepted; it ignores a repeat of the same
    /// pair.
    /// </summary>
    private int mCapacity = 0;
    private int mValue = 0;
    void Awake()
    {
        myText = GetComponent<UILabel>();
    }
    public int Amount
    {
        get
        {
            return this._amount;
        }
        set
        {
            _amount = value;
            StartCoroutine("OnTextChange", _amount);
        }
    }

    /// <summary>
    /// 显示特效
    /// </summary>
    /// <param name="value"></param>
    /// <param name="curCapacity"></param>
    private void ShowEffect(int value, int curCapacity)
    {
        // Does nothing while the object is inactive in the hierarchy.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (!Text)
        {
            return;
        }
        // The first value is shown at once without animation. Example: value 50 with capacity 200
        // sets the slider to 0.25.
        if (Text.text == string.Empty)
        {
            Text.text = value.ToString();
            if (Slider)
            {
                Slider.value = (float)value / (float)curCapacity;
            }
            return;
        }
        if (mCapacity == curCapacity && mValue == value)
        {
            return;
        }
        mValue = value;
        mCapacity = curCapacity;

        // StopCoroutine by name only stops RefreshText runs that were started by name.
        StopCoroutine("RefreshText");
        if (Icon != null)
        {
            ShakeIcon();
        }
    }

    /// <summary>
    /// Like ShowEffect, but it ignores the active state and repeated pairs, and does not record
    /// mValue or mCapacity.
    /// </summary>
    private void ForceShowEffect(int value, int curCapacity)
    {
        if (!Text)
        {
            return;
        }
        if (Text.text == string.Empty)
        {
            Text.text = value.ToString();
            if (Slider)
            {
                Slider.value = (float)value / (float)curCapacity;
            }
            return;
        }

        StopCoroutine("RefreshText");
        if (Icon)
        {
            ShakeIcon();
        }
    }
    /// <summary>
    /// Example: 100 to 400 gives unit 10. The loop runs 31 times (index 0 to 30), so the float
    /// reaches 410 before the final line sets it to exactly 400. Values below zero are clamped to
    /// 0.
    /// </summary>
    private IEnumerator RefreshText(int value, int curCapacity)
    {
        int loops = 30;
        float curValue = UtilMath.ToFloat(Text.text);
        float unit = (value - curValue) / loops;
        int index = 0;
        while (index <= loops)
        {
            curValue += unit;
            if (curValue <= 0)
            {
                curValue = 0;
            }
            Text.text = UtilMath.ToInt(curValue).ToString();
            if (Slider)
            {
                float rate = curValue / UtilMath.ToFloat(curCapacity);
                Slider.value = rate;
            }
            yield return new WaitForSeconds(0.02f);
            index++;
        }
        Text.text = value.ToString();
        if (Slider)
        {
            Slider.value = UtilMath.ToInt(value) / UtilMath.ToFloat(curCapacity);
        }
    }

    /// <summary>
    /// Same stepping as RefreshText, applied to this object's own label after the delay.
    /// </summary>
    private IEnumerator OnTextChange(int value)
    {
        yield return new WaitForSeconds(delay);
        int loops = 30;
        float curValue = UtilMath.ToFloat(myText.text);
        float unit = (value - curValue) / loops;
        string id = "m162";
        AudioManager.PlayOnce(id);
        int index = 0;
        while (index <= loops)
        {
            curValue += unit;
            if (curValue <= 0)
            {
                curValue = 0;
            }
            myText.text = UtilMath.ToInt(curValue).ToString();
            yield return new WaitForSeconds(0.02f);
            index++;
        }
        // Stops the start sound by its id before playing the end sound.
        AudioManager.StopAudioById(id);
        myText.text = value.ToString();
        id = "m163";
        AudioManager.PlayOnce(id);
    }

    private void ShakeIcon()
    {
        Icon.CrossFade("IconShaking", 0.2f);
    }
}
