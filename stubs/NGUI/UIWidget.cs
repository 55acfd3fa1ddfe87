// Stands in for the NGUI toolkit's UIWidget: a rectangle of width x height pixels placed around its
// pivot, with a tint colour (its alpha is the widget's opacity) and a depth that orders drawing.
// Nothing is drawn; the widget keeps its state.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    protected Color mColor = Color.white;
    protected Pivot mPivot = Pivot.Center;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth = 0;

    /// <summary>The part of the rectangle that is drawn, as fractions (left, bottom, right, top).</summary>
    public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = Mathf.Clamp01(value); }
    }

    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }

    public int width
    {
        get { return mWidth; }
        set
        {
            int w = Mathf.Max(minWidth, value);
            if (w == mWidth) return;
            mWidth = w;
            OnResize();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int h = Mathf.Max(minHeight, value);
            if (h == mHeight) return;
            mHeight = h;
            OnResize();
        }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Where the pivot sits in the rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    protected Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    /// <summary>The drawn area in local coordinates: (left, bottom, right, top).</summary>
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector4(
                Mathf.Lerp(x0, x1, drawRegion.x),
                Mathf.Lerp(y0, y1, drawRegion.y),
                Mathf.Lerp(x0, x1, drawRegion.z),
                Mathf.Lerp(y0, y1, drawRegion.w));
        }
    }

    /// <summary>Called after the width or height changed.</summary>
    protected virtual void OnResize() { }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}
