/*
 * Shows the current time on this object's label in timeFormat, refreshing every fifth frame and
 * restoring the default format if it has been set to null.
 */
using UnityEngine;

public class EmailNowTime : MonoBehaviour
{
	private UILabel timeLabel;
	public string timeFormat = "yyyy.MM.dd HH:mm:ss";

	void Start()
	{
		timeLabel = this.GetComponent<UILabel>();
	}

	void Update()
	{
		if(Time.frameCount % 5 == 0)
		{
			if(timeLabel == null)
			{
				timeLabel = this.GetComponent<UILabel>();
			}
			if(timeFormat == null)
			{
				timeFormat = "yyyy.MM.dd HH:mm:ss";
			}
			timeLabel.text = UtilMath.FormatTime(UtilMath.UnixTimeStempNow(), timeFormat);
		}
	}
}
