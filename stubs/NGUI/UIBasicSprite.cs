// Stands in for the NGUI toolkit's UIBasicSprite: the common base of sprites and textures, with
// the share of a Filled sprite that is shown.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    protected Type mType = Type.Simple;
    protected float mFillAmount = 1.0f;

    public virtual Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    /// <summary>How much of a Filled sprite shows, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
