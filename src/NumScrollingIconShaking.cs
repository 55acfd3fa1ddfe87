/*
 * Shows a number, and optionally a progress bar, that counts toward a new value over about a
 * second while an icon animation replays. It can also send a copy of FlyEffect from a world point
 * to EndPos. mValue is the target and mCurValue the number on screen: ShowEffect animates and
 * SetValue jumps. The flying copy is destroyed after 1.5 s, and at that moment a child named Shine
 * is shown for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumScrollingIconShaking : MonoBehaviour
{
    public UILabel Text;
    public UILabel Text2;
    public UIProgressBar bar;    
    public Animation Icon;  
    public bool isscience;
    
    private int mCurValue;
    private int mValue;
    private int mTotal;
    public Transform EndPos;
    public GameObject FlyEffect;

    private void OnEnable()
    {
        if(Icon)
        {
            Icon.Stop();
        }
    }

    public void ShowEffect(int value, int total)
    {
        // With an unchanged target and total, the display is set to the target and no new count
        // starts.
        if (mValue == value && mTotal == total)
        {
            mCurValue = mValue;
            mTotal = mTotal;
            RefleshValue();
            return;
        }

        // Coroutines can't start on an inactive object, so the value is applied directly.
        if(!gameObject.activeInHierarchy)
        {
            mValue = mCurValue = value;
            mTotal = total;
            RefleshValue();
            return;
        }

        mValue = value;
        mTotal = total;

        StopCoroutine("RefreshText");
        StartCoroutine("RefreshText");

        ShakeIcon();
    }

    public void SetValue(int value, int total)
    {
        mValue = mCurValue = value;
        mTotal = total;
        RefleshValue();
    }

    IEnumerator RefreshText()
    {
        int loops = 30;
        float curValue = UtilMath.ToFloat(mCurValue);
        float unit = (UtilMath.ToFloat(mValue) - curValue) / loops;        

        for (int i = 0; i <= loops; i++)
        {
            curValue += unit;
            // When counting down, the shown number stops at zero rather than going negative.
            if (curValue <= 0)
                curValue = 0;

            mCurValue = UtilMath.ToInt(curValue);
            RefleshValue();

            yield return new WaitForSeconds(0.033f);
        }

        // Ends exactly on the target, whatever rounding the float steps introduced.
        mCurValue = mValue;

        RefleshValue();
    }
    void ShakeIcon()
    {
        if(Icon && gameObject.activeInHierarchy)
        {
            Icon.Stop();
            Icon.Play();
        }
    }
    void RefleshValue()
    {
        if (isscience)
        {
          Text.text =   UtilMath.FormatScience(mCurValue);
        }
        else
        {
            Text.text = UtilMath.FormatDouHao(mCurValue);
        }
        if (Text2 != null)
        {
            Text2.text = UtilMath.FormatDouHao(mCurValue);
        }
       
        if (bar != null)
        {
            // A zero total leaves the bar empty instead of dividing by zero.
            if (mTotal != 0)
            {
                // Multiplying by 1f makes the division floating point; for example, 250 of 1000
                // gives 0.25.
                bar.value = (mCurValue * 1f) / mTotal;
            }
            else
            {
                bar.value = 0;
            }
        }

    }

    private Camera _modelCam;
    /// <summary>
    /// Both camera properties look up their camera on first use and keep it until it becomes null.
    /// </summary>
    public Camera ModelCam
    {
        get
        {
            if (_modelCam == null)
            {
                _modelCam = MainCamera.Instance.camera;
            }
            return _modelCam;
        }
    }
    private Camera _uiCam;
    public Camera UICam
    {
        get
        {
            if (_uiCam == null)
            {
                _uiCam = GameObject.Find("UIRoot/Camera").GetComponent<Camera>();
            }
            return _uiCam;
        }
    }
    public void ShowFlyToBarEffect( Vector3 origin)
    {
        if (FlyEffect == null)
        {
            return;
        }
        // Projects the world point to screen pixels through the model camera, then back into the
        // UI camera's world space, with z flattened to the UI plane.
        Vector3 temp = ModelCam.WorldToScreenPoint(origin);
        temp = UICam.ScreenToWorldPoint(temp);
        temp.z = 0;

        GameObject go = Object.Instantiate(FlyEffect) as GameObject;
        go.transform.position = temp;
        go.SetActive(true);
        UtilUnity.SetLayerRecursive(go.transform, LayerMask.NameToLayer("UI_1"));

        TweenPosition tp = go.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = go.AddComponent<TweenPosition>();
        }
        tp.duration = 0.8f;
        tp.from = temp;
        tp.to = EndPos.position;
        tp.style = UITweener.Style.Once;
        // The tween waits 0.5 s and moves for 0.8 s, so it reaches EndPos at 1.3 s. Deletion and
        // Shine both follow at 1.5 s.
        tp.delay = 0.5f;
        tp.Play();
        TimeManager.RunAfterTime(1.5f, DelFlyEffect, go);

        StartCoroutine(EffectShine(go));

    }

    IEnumerator EffectShine(GameObject flyObject)
    {
        yield return new WaitForSeconds(1.5f);
        var shine = UtilUnity.FindChild(transform, "Shine");
        if (shine != null)
        {
            shine.gameObject.SetActive(true);
            TimeManager.RunAfterTime(0.5f,
            param =>
            {
                GameObject go = param as GameObject;
                if (go != null)
                {
                    go.SetActive(false);
                }
            },
            shine.gameObject);
        }
       
    }
    static void DelFlyEffect(object param)
    {
        GameObject tr = param as GameObject;
        if (tr != null)
        {
            Object.Destroy(tr);
        }
    }

}
