// Stands in for the NGUI toolkit's UISlider: a progress bar the player can drag; sliderValue is
// the toolkit's older name for value. A new value is sent (SendMessage with the value) to the
// function named functionName on eventReceiver, as the editor sets them.
using UnityEngine;

public class UISlider : UIProgressBar
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }

    protected override void OnValueChange()
    {
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
    }
}
