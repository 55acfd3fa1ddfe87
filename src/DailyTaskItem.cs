/*
 * Drives one row of the daily task list. ApplyData fills the labels, stars and buttons from a
 * DailyTaskEntityItem. The pick button sends the reward request, shrinks the row and registers it
 * with DailyTask as hidden. Revert later grows the row back, but only after the shrink tween has
 * reported completion through OnHideDone. The guide button closes the task panel and starts the
 * mission guide one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyTaskItem : MonoBehaviour 
{
	public DailyTaskEntityItem task;

	#region Variables
	private UILabel nameLabel;
	private UILabel descLabel;
	private Transform star;
	private UILabel armyFeeLabel;
	private UILabel expLabel;
	private UILabel mineralLabel;
	private UILabel gasLabel;
	private UISlider progress;
	private UILabel progressLabel;
	private Transform armyFeeIcon;
	private Transform guideBtn;
	private Transform pickBtn;

	private List<Transform> stars;

	/// <summary>
	/// Set by the shrink tween's finish callback and cleared by RevertAnim, so each revert waits
	/// for its own shrink.
	/// </summary>
	private bool isHideDone = false;

	private TweenScale ts;

	#endregion

	#region Unity Functions

	private void Awake()
	{
		// Child paths must match the row prefab, or Find returns null and the GetComponent calls
		// throw.
		nameLabel = transform.Find("Name").GetComponent<UILabel>();
		descLabel = transform.Find("Desc").GetComponent<UILabel>();
		star = transform.Find("Stars");
		armyFeeLabel = transform.Find("Prize/ArmyFee").GetComponent<UILabel>();
		expLabel = transform.Find("Prize/Exp").GetComponent<UILabel>();
		mineralLabel = transform.Find("Prize/Mineral").GetComponent<UILabel>();
		gasLabel = transform.Find("Prize/Gas").GetComponent<UILabel>();
		progress = transform.Find("Progress").GetComponent<UISlider>();
		progressLabel = transform.Find("Progress/Label").GetComponent<UILabel>();
		guideBtn = transform.Find("GuideBtn");
		pickBtn = transform.Find("PickBtn");
		UIEventManager.RegisterClickEvent (guideBtn.GetFullPath (), OnGuideBtnClick, null);
		UIEventManager.RegisterClickEvent (pickBtn.GetFullPath (), OnPickBtnClick, null);

		stars = new List<Transform>();
		// GetComponentsInChildren also returns the Stars transform itself, so the name filter
		// keeps only the children called Star, in hierarchy order.
		Transform[] ts = star.GetComponentsInChildren<Transform>();
		foreach(var t in ts)
		{
			if(t.name == "Star")
			{
				stars.Add(t);
			}
		}
	}

	private void OnPickBtnClick(object args)
	{
		// Once five tasks are finished, another pick needs a paid confirmation. PickReward then
		// runs only from the dialog callback, and only if the player confirms.
		if (DailyTask.Instance.Finished >= 5) {
			AlertDialog.ShowDialog (OnPayGoldForFinishing, null,
				"提示", "是否花费[00FF00]8军费[-]完成额外任务",
				new string[] { "确定", "取消" }, AlertDialog.Style.Pay);
			return;
		}
		PickReward ();
	}

	private void OnPayGoldForFinishing(bool issure, object args)
	{
		if (!issure)
			return;

		PickReward ();
	}

	private void PickReward()
	{
		// Sends command 2032 with the mission id and then shrinks the row to 0.01 scale over 0.5
		// seconds. The tween calls OnHideDone by name on this GameObject, so renaming that method
		// breaks RevertAnim's wait.
		int cmdId = 2032;
		List<object> cmdParams = new List<object> ();
		cmdParams.Add(task.MissionId);
		TcpRpc.Call(cmdId, cmdParams);

		ts = TweenScale.Begin(gameObject, 0.5f, new Vector3(0.01f, 0.01f, 0.01f));
	    ts.method = UITweener.Method.EaseInOut;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "OnHideDone";

		DailyTask.Instance.AddHiddenItem (this);
	}

	private void OnHideDone()
	{
		isHideDone = true;
	}

	private void OnGuideBtnClick(object args)
	{
		TaskCtrl.OnCloseBtnClicked (null);
		// The guide starts at the end of the frame, after the panel close has been issued in this
		// frame.
		StartCoroutine (StartGuideAtEndOfFrame ());
	}

	private IEnumerator StartGuideAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame ();
		BaseMissionGuide.StartDailyGuide (task.MissionId, -1);
	}

	#endregion

	#region Public Functions

	public void ApplyData(DailyTaskEntityItem t)
	{
		task = t;
		nameLabel.text = task.Name;
		descLabel.text = task.Desc;
		armyFeeLabel.text = task.Gold.ToString ();
		armyFeeLabel.gameObject.SetActive (task.Gold != 0);
		expLabel.text = task.Exp.ToString();
		expLabel.gameObject.SetActive (task.Exp != 0);
		mineralLabel.text = task.Mineral.ToString();
		mineralLabel.gameObject.SetActive (task.Mineral != 0);
		gasLabel.text = task.Gas.ToString();
		gasLabel.gameObject.SetActive (task.Gas != 0);
		// Multiplying by 1f forces float division. For example, 2500 of 10000 gives 0.25, where
		// integer division would give 0.
		progress.value = task.CurrentAmount * 1f / task.TotalAmount;
		progress.gameObject.SetActive(false);
		progressLabel.text = string.Format("{0} / {1}", task.CurrentAmount, task.TotalAmount);
		progressLabel.gameObject.SetActive (false);
		// Unfinish shows only the guide button and Finished shows only the pick button.
		// RewardPicked shows neither.
		guideBtn.gameObject.SetActive (task.State == TaskEntity.MissionState.Unfinish);
		pickBtn.gameObject.SetActive (task.State == TaskEntity.MissionState.Finished);
		for(int i=0; i<stars.Count; i++)
		{
			// The first Star stars are shown. With Star = 2 and three star objects, indices 0 and
			// 1 are active and index 2 is hidden.
			stars[i].gameObject.SetActive(i < task.Star);
		}
	}

	public void Revert()
	{
		StartCoroutine(RevertAnim());
	}

	public IEnumerator RevertAnim()
	{
		// Polls once per frame until the shrink finishes, so the grow tween never starts during
		// the shrink.
		while (!isHideDone)
			yield return null;
		
		isHideDone = false;
		
		ts = TweenScale.Begin(gameObject, 0.5f, Vector3.one);
		ts.method = UITweener.Method.EaseInOut;
	}
	#endregion
}
