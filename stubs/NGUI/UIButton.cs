// Stands in for the NGUI toolkit's UIButton: a clickable widget that can be switched off. Off, its
// collider is disabled (so touches no longer reach it) and its target widget takes the disabled
// colour; on again, the target gets back the colour it had.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>The object whose widget shows the button's state (the button itself when unset).</summary>
    public GameObject tweenTarget;
    public Color disabledColor = Color.gray;

    bool mColorKept = false;
    Color mDefaultColor = Color.white;

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;

            UIWidget w = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>();
            if (w == null) return;
            if (!mColorKept)
            {
                mDefaultColor = w.color;
                mColorKept = true;
            }
            w.color = value ? mDefaultColor : disabledColor;
        }
    }
}
