// Stands in for the NGUI toolkit's UILabel: a widget that prints text. Nothing is drawn, but the
// text is laid out with NGUIText's fixed-width font model, so the printed size and the widget's
// size follow the text as in the toolkit: by overflowMethod the text shrinks until it fits
// (ShrinkContent), is cut to the lines that fit (ClampContent), or the widget grows to the text
// (ResizeFreely: both sides; ResizeHeight: the height, wrapping at the width).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    protected string mText = string.Empty;
    protected int mFontSize = 16;
    protected Overflow mOverflow = Overflow.ShrinkContent;
    protected bool mEncoding = true;
    protected int mMaxLineCount = 0;
    protected int mSpacingX = 0;
    protected int mSpacingY = 0;

    bool mChanged = true;
    int mPrintedSize = 16;
    string mProcessedText;
    Vector2 mCalculatedSize = Vector2.zero;

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = string.Empty;
            if (mText == value) return;
            mText = value;
            MarkAsChanged();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            if (mOverflow == value) return;
            mOverflow = value;
            MarkAsChanged();
        }
    }

    /// <summary>Size of the text as printed (after wrapping and shrinking), in pixels.</summary>
    public Vector2 printedSize
    {
        get
        {
            if (mChanged) ProcessText();
            return mCalculatedSize;
        }
    }

    public override Vector4 drawingDimensions
    {
        get
        {
            if (mChanged) ProcessText();
            return base.drawingDimensions;
        }
    }

    protected override void OnResize() { MarkAsChanged(); }

    /// <summary>Lays the text out again; a resizing label takes its new size at once.</summary>
    public void MarkAsChanged()
    {
        mChanged = true;
        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
    }

    void ProcessText()
    {
        mChanged = false;
        NGUIText.rectWidth = (mOverflow == Overflow.ResizeFreely) ? 1000000 : mWidth;
        NGUIText.rectHeight = (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ? 1000000 : mHeight;
        NGUIText.maxLines = mMaxLineCount;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.encoding = mEncoding;

        for (int ps = mFontSize; ; --ps)
        {
            mPrintedSize = ps;
            NGUIText.fontSize = ps;
            NGUIText.Update(false);
            bool fits = NGUIText.WrapText(mText, out mProcessedText);
            if (mOverflow == Overflow.ShrinkContent && !fits && ps > 1) continue;
            break;
        }

        mCalculatedSize = string.IsNullOrEmpty(mProcessedText) ? Vector2.zero : NGUIText.CalculatePrintedSize(mProcessedText);
        if (mOverflow == Overflow.ResizeFreely)
        {
            mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mCalculatedSize.x));
            mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
        }
        else if (mOverflow == Overflow.ResizeHeight)
        {
            mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y));
        }
    }

    /// <summary>Loads this label's layout settings (final font size, width, height, spacing) into
    /// NGUIText, for code that lays text out the way the label does.</summary>
    public void UpdateNGUIText()
    {
        if (mChanged) ProcessText();
        NGUIText.fontSize = mPrintedSize;
        NGUIText.rectWidth = mWidth;
        NGUIText.rectHeight = mHeight;
        NGUIText.maxLines = mMaxLineCount;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.encoding = mEncoding;
        NGUIText.Update(false);
    }
}
