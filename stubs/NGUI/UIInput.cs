// Stands in for the NGUI toolkit's UIInput: a text field. It holds the typed text in value and
// shows it on its label, or the label's own first text (the hint, such as "enter text here") while
// the value is empty. Setting a different value runs onChange, also when an onChange handler sets
// it (the handler runs again, nested).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>The label showing the text (the first label below the field when unset).</summary>
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected string mValue = string.Empty;

    string mDefaultText = string.Empty;
    bool mDoInit = true;

    public string value
    {
        get
        {
            if (mDoInit) Init();
            return mValue;
        }
        set
        {
            if (mDoInit) Init();
            if (value == null) value = string.Empty;
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>The toolkit's older name for value.</summary>
    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    void Start()
    {
        if (mDoInit) Init();
        if (!string.IsNullOrEmpty(mValue)) UpdateLabel();
    }

    /// <summary>Finds the label and keeps its text as the hint shown while the field is empty.</summary>
    void Init()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label == null) return;
        mDoInit = false;
        mDefaultText = label.text;
    }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}
