// Stands in for the NGUI toolkit's UIPopupList: a drop-down list of items; choosing one (setting
// value) runs onChange, during which UIPopupList.current is the list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected string mSelectedItem;

    /// <summary>The chosen item; setting it (to anything but null) runs onChange.</summary>
    public string value
    {
        get { return mSelectedItem; }
        set
        {
            mSelectedItem = value;
            if (mSelectedItem == null) return;
            UIPopupList old = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = old; }
        }
    }
}
