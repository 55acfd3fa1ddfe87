// Stands in for the NGUI toolkit's UIProgressBar: a value from 0 to 1 shown by how much of its
// foreground widget is drawn (a Filled sprite by its fill amount, any other widget by the part of
// its rectangle from the left).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;

    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val) return;
            mValue = val;
            ForceUpdate();
            OnValueChange();
        }
    }

    /// <summary>Tells of a new value (a slider tells its receiver).</summary>
    protected virtual void OnValueChange() { }

    /// <summary>Shows the current value on the foreground widget.</summary>
    public void ForceUpdate()
    {
        if (foregroundWidget == null) return;
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = mValue;
        else foregroundWidget.drawRegion = new Vector4(0f, 0f, mValue, 1f);
    }
}
