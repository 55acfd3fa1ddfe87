// Stands in for the NGUI toolkit's TypewriterEffect: put on a label, it prints mText (the label's
// text when unset) one character at a time, charsPerSecond of them a second, markup symbols
// appearing whole.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;
    /// <summary>The full text being typed.</summary>
    public string mText;

    UILabel mLabel;
    int mOffset = 0;
    float mNextChar = 0f;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            if (mLabel == null)
            {
                enabled = false;
                return;
            }
            if (mText == null) mText = mLabel.text;
            mOffset = 0;
            mNextChar = Time.time;
            mLabel.text = string.Empty;
        }
        if (mOffset >= mText.Length)
        {
            enabled = false;
            return;
        }
        while (mOffset < mText.Length && mNextChar <= Time.time)
        {
            int next = mOffset;
            if (mText[mOffset] == '[' && NGUIText.ParseSymbol(mText, ref next)) mOffset = next;
            else ++mOffset;
            mNextChar += 1f / Mathf.Max(1, charsPerSecond);
        }
        mLabel.text = mText.Substring(0, mOffset);
    }
}
