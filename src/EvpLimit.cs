/*
 * Works out which phase a timed event is in from three server times that arrive through
 * OnGetEvpLimit. Awake publishes the component as Instance. While it is enabled, a coroutine
 * recomputes Status from TimeManager.GetServerTime every second and refreshes the main-screen
 * button and the fight countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

/// <summary>
/// 支持配置汪汪积分时间段
/// </summary>
public class EvpLimit : MonoBehaviour
{
	/// <summary>
	/// Integer times are compared with server time, and 0 means not yet received. The string fields
	/// are formatted copies for display.
	/// </summary>
	public int startTime;
	public int endTime;
	public int showRankTime;
	
	public string StartTime;
	public string EndTime;
	public string ShowRankTime;

	public EvpStatus Status;
	
	static EvpLimit instance;
	public static EvpLimit Instance
	{
		get { return instance; }
	}
	void Awake()
	{
		instance = this;
	}
	void OnEnable()
	{
		// Started by name so that StopCoroutine("CheckTime") in OnDisable can stop it.
		StartCoroutine("CheckTime");
	}
	void OnDisable()
	{
		StopCoroutine ("CheckTime");
	}
	
	IEnumerator CheckTime()
	{
		while (true)
		{
			// Until all three times are nonzero, Status stays as it is and no UI refresh runs.
			if (startTime == 0 || endTime == 0 || showRankTime == 0)
			{
				yield return new WaitForSeconds(1);
				continue;
			}
			
			int serverTime = TimeManager.GetServerTime();

			// With start 100, end 200 and show 300: server time 100 gives Disabled, 150 Enabled,
			// 250 ShowingRank and 301 Disabled again.
			if (serverTime <= startTime)
				Status = EvpStatus.Disabled;
			else if (serverTime > startTime && serverTime <= endTime)
				Status = EvpStatus.Enabled;
			else if (serverTime > endTime && serverTime <= showRankTime)
				Status = EvpStatus.ShowingRank;
			else if (serverTime > showRankTime)
				Status = EvpStatus.Disabled;

			MainInfo.UpdateEvpBtnState();
			EvpFightUI.UpdateCountdown();

			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// The json is a list whose first element is a list of start, end and show times. The reply is
	/// ignored until Awake has set instance.
	/// </summary>
	public static void OnGetEvpLimit(object json)
	{
		if (!instance)
			return;
		List<object> list = (List<object>)(json);
		
		list = (List<object>)(list[0]);
		instance.startTime = Convert.ToInt32 (list[0]);
		instance.endTime = Convert.ToInt32 (list[1]);
		instance.showRankTime = Convert.ToInt32 (list[2]);

		instance.StartTime = UtilMath.FormatTime((long)instance.startTime);
		instance.EndTime = UtilMath.FormatTime((long)instance.endTime);
		instance.ShowRankTime = UtilMath.FormatTime((long)instance.showRankTime);
	}
}
