// Stands in for the NGUI toolkit's UISlider: a progress bar the player can drag; sliderValue is
// the toolkit's older name for value.
public class UISlider : UIProgressBar
{
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}
