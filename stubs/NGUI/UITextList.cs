// Stands in for the NGUI toolkit's UITextList: a label that shows a list of paragraphs, one after
// another, keeping at most paragraphHistory of the latest.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : MonoBehaviour
{
    /// <summary>The label the paragraphs are shown on (the one on this object when unset).</summary>
    public UILabel textLabel;
    public int paragraphHistory = 100;

    List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        if (mParagraphs.Count >= paragraphHistory && mParagraphs.Count > 0) mParagraphs.RemoveAt(0);
        mParagraphs.Add(text);
        UpdateVisibleText();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        UpdateVisibleText();
    }

    void UpdateVisibleText()
    {
        if (textLabel == null) textLabel = GetComponent<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
    }
}
