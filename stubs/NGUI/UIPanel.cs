// Stands in for the NGUI toolkit's UIPanel: the container that draws the widgets below it, with an
// opacity that applies to all of them and a depth that orders panels.
using UnityEngine;

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    int mDepth = 0;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }
}
