/*
 * Static controller for the task panel, with a daily tab and an achievement tab. Open creates the
 * panel on first use through Init, then always switches to the daily tab. Achievement data arrives
 * through the Init, Update and Del methods, which replace, merge into or remove from achieveData.
 * Each of them redraws the list only while the panel is active, and then refreshes the main
 * scene's mission display. The achievement list reuses a pool of row objects, which are created
 * only when the data outgrows the pool and are repositioned on each redraw. Closing disables the
 * close button's collider and deactivates the panel after 0.2 seconds; Open turns the collider
 * back on.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskCtrl 
{
	#region 变量


	private static Transform rootTr = null;//根节点
	private static Transform dailyTr = null;
	private static Transform achieveTr = null;
	private static Transform achieveParentTr = null;
	private static Transform achieveCameraTr = null;
	private static Transform curTabBtnTr = null;
	/// <summary>
	/// Pool of achievement rows in creation order. Rows are hidden rather than destroyed when the
	/// data shrinks.
	/// </summary>
	private static List<Transform> allAchiItems = new List<Transform>();
	/// <summary>
	/// Keyed by mission id. Each value is a list whose first element is read as the finished flag.
	/// </summary>
	public static Dictionary<string, object> achieveData = new Dictionary<string, object> ();

	private static string pickedAchiId = string.Empty;

	private static DailyTask dailyTask = null;

	private static bool hasPickPrize = false;

	public static Transform guideFrame;

	#endregion

	#region 公开函数（public function）

	/// <summary>
	/// 打开面板及初始化
	/// </summary>
	public static void Open()
	{
		MainInfo.JustUnActive ();
		BuildingMenu.Hide ();

		if (!rootTr) 
		{	
			Init();
		}
		else
		{
			rootTr.gameObject.SetActive (true);
		}
		OpenDailyTask();
		// Re-enables the collider that CloseToMain turned off.
		rootTr.Find("RightPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// 清空数据
	/// </summary>
	public static void Clear()
	{
		allAchiItems.Clear();
		pickedAchiId = string.Empty;
        
		// rootTr is nulled so the next Open runs Init and builds a fresh panel.
		UIManager.DestoryUI(rootTr);
		rootTr = null;
	}

	/// <summary>
	/// 使面板消失
	/// </summary>
	public static void Hide()
	{
		if (rootTr == null)
			return;
		rootTr.gameObject.SetActive (false);
	}

	public static void GetAchieveData()
	{
		int cmdId = 2100;
		TcpRpc.Call (cmdId, null);
	}

	public static void PickReward(object args)
	{
		int cmdId = 2101;
		TcpRpc.Call (cmdId, args);
	}

	public static void InitAchieveData(object jsonData)
	{
		// Replaces the whole dictionary, unlike UpdateAchieveData, which merges.
		achieveData = (Dictionary<string, object>)jsonData;
		if(rootTr!=null&&rootTr.gameObject.activeInHierarchy)
		{
			UpdateAchieveList ();
		}
		MainSceneAccesories.UpdateMission();
	}

	public static void UpdateAchieveData(object jsonData)
	{
		// An update that arrives before any full data set is ignored for merging, but the mission
		// display is still refreshed.
		if (achieveData.Count >0) 
		{
			Dictionary<string,object> temp = (Dictionary<string, object>)jsonData;
			foreach(var t in temp)
			{
				if(achieveData.ContainsKey(t.Key))
				{
					// Existing ids are overwritten and new ids are added, so the merge never drops
					// entries.
					achieveData[t.Key] = t.Value;
				}
				else{
					achieveData.Add(t.Key,t.Value);
				}
			}
			if(rootTr!=null&&rootTr.gameObject.activeInHierarchy)
			{
				UpdateAchieveList ();
			}
		}
		MainSceneAccesories.UpdateMission();
	}

	public static void DelAchieveData(object jsonData)
	{
		if (achieveData.Count >0) 
		{
			List<object> temp = (List<object>)jsonData;
			string id ;
			foreach (var i in temp) 
			{
				// Ids not present in the dictionary are skipped silently.
				id = UtilMath.GetJsonString(i);
				if(achieveData.ContainsKey(id))
				{
					achieveData.Remove(id);
				}
			}
			if(rootTr!=null&&rootTr.gameObject.activeInHierarchy)
			{
				UpdateAchieveList ();
			}
		}
		MainSceneAccesories.UpdateMission();
	}

	public static string GetFinishedAchievement ()
	{
		if (achieveData == null)
			return string.Empty;

		foreach (var item in achieveData) 
		{
			KeyValuePair<string,object> entry = (KeyValuePair<string,object>)item;
			List<object> value = (List<object>)entry.Value;
			string missionId = entry.Key;
			// Returns the first entry, in dictionary enumeration order, whose first value element
			// is 1. Returns empty if there is none.
			if (UtilMath.GetJsonInt(value[0]) == 1) 
			{
				return missionId;
			}
		}

		return string.Empty;
	}

	#endregion

	#region 私有函数(private function)

	/// <summary>
	/// 初始化，并打开面板
	/// </summary>
	private static void Init ()
	{
		string assetName = "UI/Panels/TaskPanel";
        
		rootTr = UIManager.InstantiateToParent (assetName, "/UIRoot/Camera/Stretch/StretchPanel", "TaskPanel");

		dailyTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Daily");
		achieveTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement");
		achieveParentTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement/ScrollParent");
		achieveCameraTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement/ScrollCamera");
		achieveCameraTr.GetComponent<UIViewport> ().sourceCamera = UIManager.GetUITransform ("/UIRoot/Camera").GetComponent<Camera> ();
		curTabBtnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/DailyBtn");
		
	}
	//回主场景
	private static void CloseToMain()
	{
		AudioManager.PlayRollOutAudio ();
		// Both callbacks run after 0.2 seconds and each deactivates the panel. CloseCallBack also
		// restores the building menu and the main info.
		TimeManager.RunAfterTime (0.2f, new ScheduleCallback (CloseCallBack), null);
		TimeManager.RunAfterTime (0.2f, new ScheduleCallback (Activate), false);
		// Disabling the collider blocks further clicks from scheduling another close.
		rootTr.Find("RightPart/CloseBtn").gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	private static void Activate(object args)
	{
		bool b = (bool)args;
		rootTr.gameObject.SetActive (b);
	}
	private static void CloseCallBack(object args)
	{
		rootTr.gameObject.SetActive (false);
		BuildingMenu.Show ();
		MainInfo.JustActive ();
	}

	/// <summary>
	/// 初始化成就界面
	/// </summary>
	private static void OpenAchieveTask()
	{
		// Relies on dailyTask having been created, which Open ensures by calling OpenDailyTask
		// first.
		dailyTask.gameObject.SetActive (false);
		achieveTr.gameObject.SetActive (true);

		ChangeTabBtnState (UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/AchievementBtn"), true);

		// With no data yet, the request is sent and the method returns. The reply reaches
		// InitAchieveData, which redraws because the panel is now active.
		if (achieveData.Count == 0) 
		{
			GetAchieveData();
			return;
		}

		UpdateAchieveList ();
	}

	private static void UpdateAchieveList()
	{
		// A negative difference creates nothing. For example, 5 entries with 7 pooled rows fill
		// rows 0 to 4 and hide rows 5 and 6.
		CreateAchievementItem (achieveData.Count - allAchiItems.Count);
		
		int index = 0;		
		foreach (var item in achieveData) 
		{
			allAchiItems[index].gameObject.SetActive(true);
			allAchiItems[index].gameObject.GetComponent<AchievementItem>().UpdateUI(item);
			index++;
		}
		
		for (; index < allAchiItems.Count; index++) 
		{
			allAchiItems[index].gameObject.SetActive(false);
		}

		UpdateSort ();
	}

	private static void UpdateSort()
	{
		// Two passes: visible rows with an active pick button go first, then the other visible
		// rows, each 140 units below the last. With A (pickable), B (not pickable) and C
		// (pickable), the positions are A 0, C -140 and B -280.
		int m = 0;
		int suc = 0;
		int height = -140;
		for(; m<allAchiItems.Count;m++)
		{
			if(allAchiItems[m].gameObject.activeSelf&&allAchiItems[m].Find("PickBtn").gameObject.activeSelf)
			{
				allAchiItems[m].localPosition = new Vector3(0, suc*height, 0f);
				suc ++;
			}
		}
		m=0;
		for(; m<allAchiItems.Count;m++)
		{
			if( allAchiItems[m].gameObject.activeSelf&&!allAchiItems[m].Find("PickBtn").gameObject.activeSelf)
			{
				allAchiItems[m].localPosition = new Vector3(0, suc*height, 0f);
				suc ++;
			}
		}
	}

	private static void CreateAchievementItem(int num)
	{
		string assetName = "UI/Task/AchieveTaskItem";
		int height = -140;
		// New rows continue the numbering and spacing after the existing pool. For example, with 3
		// rows already pooled, the next row is AchieveItem3 at y -420.
		int index = allAchiItems.Count;

		Transform tempTr = null;
		for (int i = 0; i < num; i++)
		{
			tempTr = UIManager.InstantiateToParent (assetName, "/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/MidPart/Achievement/ScrollParent", string.Format ("AchieveItem{0}", index + i));
			tempTr.localPosition = new Vector3 (0f, (index + i)*height, 0f);
			tempTr.GetComponent<UIDragCamera> ().draggableCamera = achieveCameraTr.GetComponent<UIDraggableCamera> ();
			tempTr.gameObject.AddComponent<AchievementItem>();
			allAchiItems.Add (tempTr);
		}
	}

	/// <summary>
	/// 初始化每日任务
	/// </summary>
	private static void ActiveMainTask()
	{
		dailyTr.gameObject.SetActive (false);
	}

	private static void ActiveDailyTask()
	{
		dailyTr.gameObject.SetActive (true);

		// The DailyTask component is added only once and then cached in the static field.
		if (dailyTask == null) 
			dailyTask = dailyTr.gameObject.AddComponent<DailyTask> ();
	}

	private static void ChangeTabBtnState (Transform btnTr, bool isFirstBtn)
	{
		// The previously current button is reset first, then the new button gets its selected
		// sprite. The sprite pair depends on isFirstBtn, which is true for the achievement tab and
		// false for the daily tab.
		if (curTabBtnTr)
			curTabBtnTr.Find("Bg0").GetComponent<UISprite>().spriteName = isFirstBtn ? "tag_03" : "tag_01";
		btnTr.Find("Bg0").GetComponent<UISprite>().spriteName = isFirstBtn ? "tag_02" : "tag_04";
		curTabBtnTr = btnTr;
	}

	public static void OpenDailyTask()
	{
		Transform btnTr = UIManager.GetUITransform ("/UIRoot/Camera/Stretch/StretchPanel/TaskPanel/LeftPart/DailyBtn");

		ChangeTabBtnState(btnTr, false);
        
		achieveTr.gameObject.SetActive (false);
		ActiveDailyTask ();
	}
	#endregion

	#region 响应函数

	public static void OnAchieveBtnClicked (UIEventSender evtSender)
	{
		OpenAchieveTask ();
		UtilLog.LogNormal ("OnAchieveBtnClicked！");
		AudioManager.PlaySecondLevelBtnAudio ();
	}

	public static void OnDailyBtnClicked (UIEventSender evtSender)
	{
		OpenDailyTask ();
		UtilLog.LogNormal ("OnDailyBtnClicked！");
		AudioManager.PlaySecondLevelBtnAudio ();
	}

	public static void OnCloseBtnClicked (UIEventSender evtSender)
	{
		UtilLog.LogNormal ("OnCloseBtnClicked！");
		AudioManager.PlaySecondLevelBtnAudio ();
		CloseToMain ();
	}

	public static bool HasPickPrize ()
	{
		// Read-and-clear: returns the flag and resets it, so a true result is reported only once.
		bool result = hasPickPrize;
		if (hasPickPrize)
			hasPickPrize = false;
		return result;
	}
	#endregion
}
