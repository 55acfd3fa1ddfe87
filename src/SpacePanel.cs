/*
 * Drives the space map panel. The static Open loads the panel prefab under the stretch panel and
 * adds this component, whose Awake records the single instance that the static handlers use. Start
 * asks the space data manager to initialise, starts a half-second loop for the transmit-point
 * countdown, and shows the view coordinate. The shared static view coordinate decides which stars
 * are drawn. Moving it through OnMoveView or TweenMove clamps it and rebuilds the star icons
 * through UpdateStars, which spawns them over several frames in GenerateStars. Click handlers open
 * other panels or send requests through SpaceRpc.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpacePanel : MonoBehaviour {

	// Singleton
	static SpacePanel mInstance = null;
	/// <summary>
	/// Static, so the viewed position outlives the panel object and is reused when the panel is
	/// opened again; the move methods keep it within x -420..420 and y -720..720.
	/// </summary>
	static Int2 viewCoor = new Int2(0, 0);

	public static void Open() {
		// Repeated opens are ignored while an instance exists, so a second panel is never stacked
		// on the first.
		if(mInstance != null) {
			return;
		}

		Transform panelTr = UIManager.InstantiateToParent("UI/Space/SpacePanel", "/UIRoot/Camera/Stretch/StretchPanel", "SpacePanel");
		// Unity runs Awake when the component is added to an active object, which sets mInstance
		// before Open returns.
		panelTr.gameObject.AddComponent<SpacePanel>();
	}

	public static void Close() {
		// Does nothing when no panel has been opened.
		if(mInstance == null) {
			return;
		}

		UIManager.DestoryUI(mInstance.transform);
	}

	public static SpacePanel GetInstance() {
		return mInstance;
	}

	void Awake() {
		mInstance = this;
	}

	// Use this for initialization
	void Start () {
		SpaceDataManager sdm = SpaceDataManager.GetInstance();
		sdm.InitData();

		StartCoroutine(SlowUpdate());

		UpdateCoorText();
	}

	private void UpdateCoorText() {
		UILabel coorLbl = this.transform.Find("Coor").gameObject.GetComponent<UILabel>();
		coorLbl.text = string.Format("坐标:{0}, {1}", viewCoor.x, viewCoor.y);
	}

	/// <summary>
	/// Polls every 0.5 seconds for as long as the panel lives. While space data is unavailable it
	/// only waits. With at least one transmit point, the countdown and buy button are hidden. At
	/// zero points both are shown with the time until the next point.
	/// </summary>
	IEnumerator SlowUpdate() {
		while(true) {
			Transform countDownTr = mInstance.transform.Find("CountDown");
			Transform buyPointTr = mInstance.transform.Find("BuyPoint");
			SpaceDataManager sdm = SpaceDataManager.GetInstance();
			if(!sdm.IsDataAvailable()) {
				yield return new WaitForSeconds(0.5f);
				continue;
			}
			int point = sdm.GetTransmitPoint();
			if(point > 0) {
				countDownTr.gameObject.SetActive(false);
				buyPointTr.gameObject.SetActive(false);
				yield return new WaitForSeconds(0.5f);
				continue;
			}

			buyPointTr.gameObject.SetActive(true);
			countDownTr.gameObject.SetActive(true);
			int leftTime = SpaceDataManager.GetInstance().GetUpdatePointLeftTime();
			// A negative remaining time is shown as zero and triggers a point refresh from the
			// server; this request repeats every half second until the reply makes the count
			// positive.
			if(leftTime < 0) {
				leftTime = 0;
				SpaceRpc.C2SGetTransmitPoint();
			}
			UILabel label = countDownTr.gameObject.GetComponent<UILabel>();
			label.text = "恢复时间:" + UtilMath.FormatCdTime(leftTime);

			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Called after the server pushes star changes (see SpaceSystem.OnUpdateStar).
	/// </summary>
	public void UpdateShow() {
		UpdatePoint();
		UpdateStars();
	}

	public void UpdatePoint() {
		UILabel pointLabel = mInstance.transform.Find("TransPoint").gameObject.GetComponent<UILabel>();
		// The point count is shown against a cap of 10, with NGUI colour markup around the number.
		pointLabel.text = string.Format("传送点数:[00FF00]{0}/10[-]", SpaceDataManager.GetInstance().GetTransmitPoint());
	}

	static string GetStarName(int starID) {
		return string.Format("star_{0}", starID);
	}

	public void UpdateStars() {
		// GenerateStars is started by name so that it can be stopped by name here; otherwise icons
		// for the previous view would keep spawning after the clear.
		this.StopCoroutine("GenerateStars");

		Transform starParentTr = mInstance.transform.Find("Stars");
		// Existing icons are destroyed before the data check, so the map is left empty when data
		// is unavailable.
		foreach(Transform starTr in starParentTr) {
			UIManager.DestoryUI(starTr);
		}

		if(!SpaceDataManager.GetInstance().IsDataAvailable()) {
			return;
		}

		// The visible window is 480 units either side horizontally and 180 vertically; for view
		// (100, -50) stars with x in -380..580 and y in -230..130 are requested.
		int xRange = 480;
		int yRange = 180;
		int xMin = viewCoor.x - xRange;
		int xMax = viewCoor.x + xRange;
		int yMin = viewCoor.y - yRange;
		int yMax = viewCoor.y + yRange;

		List<SpaceDataManager.Star> starList = new List<SpaceDataManager.Star>(
			SpaceDataManager.GetInstance().GetStarsInRange(xMin, xMax, yMin, yMax).Values
		);

		StartCoroutine("GenerateStars", starList);
	}

	/// <summary>
	/// Places each star relative to the view coordinate, so a star at table position (300, 40) with
	/// view (100, -50) sits at local (200, 90).
	/// </summary>
	IEnumerator GenerateStars(List<SpaceDataManager.Star> starList) {
		int userID = UserData.GetUserID();
		int cnt = 0;
		foreach(SpaceDataManager.Star star in starList) {
			TableSpace tblSpace = DataManager.GetTable<TableSpace>();
			List<object> pos = tblSpace.GetCell<List<object>>(star.id, "pos");
			int x = System.Convert.ToInt32(pos[0]);
			int y = System.Convert.ToInt32(pos[1]);
			float posX = x - viewCoor.x;
			float posY = y - viewCoor.y;
			Transform starTr = UIManager.InstantiateToParent("UI/Space/Star", "/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Stars", GetStarName(star.id));
			starTr.localPosition = new Vector3(posX, posY, 0);

			// The 3D model takes the icon's layer so the camera drawing the UI also renders it,
			// and it is scaled up 10 times.
			GameObject starModel = SpaceSystem.GetStarGameObject(star.id);
			Transform starModelTr = starModel.transform;
			starModelTr.parent = starTr;
			starModel.layer = starTr.gameObject.layer;
			starModelTr.localScale = new Vector3(10, 10, 10);
			starModelTr.localPosition = Vector3.zero;

			DataRow dr = DataManager.GetTable<TableSpace>().GetRow(star.id);
			int nameID = System.Convert.ToInt32(dr["name"]);
			string resType = (string)dr["type"];
			string nameColName = "MineName";
			string resSpriteName = string.Empty;
			// The resource type picks the name column and icon; any type other than cash or mine
			// uses the dark set.
			if(resType == "cash") {
				nameColName = "CashName";
				resSpriteName = "qikuang";
			}
			else if(resType == "mine") {
				nameColName = "MineName";
				resSpriteName = "shuijing1";
			}
			else {
				nameColName = "DarkName";
				resSpriteName = "anwuzhi";
			}
			string name;
			// An owner's name replaces the default table name.
			if(string.IsNullOrEmpty(star.ownerName)) {
				name = DataManager.GetTable<TableSpaceStarName>().GetCell<string>(nameID, nameColName);
			}
			else {
				name = star.ownerName;
			}
			starTr.Find("Name").gameObject.GetComponent<UILabel>().text = name;
			starTr.Find("ResIcon").gameObject.GetComponent<UISprite>().spriteName = resSpriteName;

			// Collecting is offered only for the current user's own star at least 3600 seconds
			// after its last collection; with server time 10000 and last collect 7000 the gap is
			// 3000, so the button stays hidden.
			bool canCollect = true;
			if(star.ownerID <= 0) {
				canCollect = false;
			}
			else if(star.ownerID != userID) {
				canCollect = false;
			}
			else {
				if(TimeManager.GetServerTime() - star.lastCollectTime < 3600) {
					canCollect = false;
				}

				// Own stars get the background effect whether or not they can be collected yet.
				GameObject effPrefab = AssetManager.GetAsset("UI/Space/StarLittleBG.prefab") as GameObject;
				GameObject effect = GameObject.Instantiate(effPrefab) as GameObject;
				effect.transform.parent = starTr;
				effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				effect.transform.localPosition = new Vector3(0,36,0);
			}

			Transform collectTr = starTr.Find("Collect");
			if(canCollect) {
				collectTr.gameObject.SetActive(true);
				collectTr.gameObject.AddComponent<UIEventSender>();
				UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(collectTr), OnClickCollect, star.id);
			}
			else {
				collectTr.gameObject.SetActive(false);
			}

			Transform starBtnTr = starTr.Find("StarBtn");
			starBtnTr.gameObject.AddComponent<UIEventSender>();
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(starBtnTr), OnClickStar, star.id);

			cnt++;
			// Yields after every fifth star to spread the work, so 12 stars pause after the 5th
			// and 10th.
			if(cnt % 5 == 0) {
				yield return 2;
			}
		}
		yield break;
	}

	/// <summary>
	/// Opens the info card under the panel itself and closes the occupy list.
	/// </summary>
	public static void OnClickStar(object param) {
		int starID = (int)param;
		UtilLog.LogDebug("On Click Star:" + starID);
		SpaceDataManager.Star star = SpaceDataManager.GetInstance().GetStar(starID);
		string path = GetStarName(starID);
		Transform parentTr = mInstance.transform;
		SpaceStarInfo.ShowStarInfo(star, UtilUnity.GetFullPath(parentTr));

		SpaceOccupy.Close();
	}

	public static void OnClickOpen(UIEventSender evtSender) {
		Open();
	}

	public static void OnClickClose(UIEventSender evtSender) {
		Close();
	}


	public static void OnClickReturn(UIEventSender evtSender) {
		Close();
	}

	public static void OnClickSearch(UIEventSender evtSender) {
		UtilLog.LogDebug("on click search");
		SpaceSearch.Open();
	}

	public static void OnClickShowOccupy(UIEventSender evtSender) {
		UtilLog.LogDebug("on click show occupy");
		SpaceOccupy.Open();
	}

	public static void OnClickCollect(object param) {
		int starID = (int)param;
		UtilLog.LogNormal("OnClickCollect:" + starID);
		SpaceRpc.C2SCollect(starID);
	}

	public static void OnClickBuyPoint(UIEventSender evtSender) {
		// Points are capped at 10, so with 3 points up to 7 can be bought.
		int cnt = 10 - SpaceDataManager.GetInstance().GetTransmitPoint();
		if(cnt <= 0) {
			TinyTip.ShowTips("不需要购买传送点");
			return;
		}
		BuyPanel.Open("购买传送点", OnConfirmBuyPoint, 1, cnt, 10, "军费");
	}

	public static void OnConfirmBuyPoint(int cnt) {
		// Each point costs 10 gold; buying 4 needs 40. After the purchase request, the point count
		// is requested again to refresh the display.
		int cost = cnt * 10;
		if(UserData.Instance.Gold < cost) {
			TinyTip.ShowTips("您的军费不足");
			return;
		}
		SpaceRpc.C2SBuyTransmitPoint(cnt);
		SpaceRpc.C2SGetTransmitPoint();
	}

	/// <summary>
	/// Eases the view over 0.5 seconds with a sine curve; at halfway the factor is sin(π/4) ≈
	/// 0.707, so a 100-unit move has gone about 70. Icons are shifted by the change since the
	/// previous frame rather than by the total, so each frame adds only its own step.
	/// </summary>
	IEnumerator TweenMove(Vector2 move) {
		float time = 0.5f;
		int startX = viewCoor.x;
		int startY = viewCoor.y;
		float passTime = 0;
		float lastMovedX = 0;
		float lastMovedY = 0;

		Transform starParentTr = this.transform.Find("Stars");

		while(passTime < time) {
			float factor = passTime / time;
			factor = Mathf.Clamp01(factor);
			factor = Mathf.Sin((float)Mathf.PI * 0.5f * factor);
			passTime += Time.deltaTime;

			float movedX = factor * move.x;
			float movedY = factor * move.y;
			float stepX = movedX - lastMovedX;
			float stepY = movedY - lastMovedY;
			lastMovedX = movedX;
			lastMovedY = movedY;
			int x = startX + (int)movedX;
			int y = startY + (int)movedY;
			viewCoor.x = Mathf.Clamp(x, -420, 420);
			viewCoor.y = Mathf.Clamp(y, -720, 720);

			foreach(Transform starTr in starParentTr) {
				starTr.localPosition = new Vector3(starTr.localPosition.x - stepX, starTr.localPosition.y - stepY, 0);
				// Icons whose local position drifts more than 480 horizontally or 180 vertically
				// from the view coordinate are destroyed during the tween.
				if(Mathf.Abs(starTr.localPosition.x - viewCoor.x) > 480
				|| Mathf.Abs(starTr.localPosition.y - viewCoor.y) > 180) {
						UIManager.DestoryUI(starTr);
				}
			}
			mInstance.UpdateCoorText();
			
			yield return 1;
		}

		// The full rebuild after the tween restores stars that entered the window while moving.
		mInstance.UpdateStars();
		mInstance.UpdateCoorText();
	}

	public static void OnMoveView(Vector2 delta, bool tween) {
		if(mInstance == null) {
			return;
		}

		// The drag delta is subtracted, so the view moves against the drag; view (400, 0) with
		// delta (-50, 0) gives 450, clamped to 420.
		int x = viewCoor.x - (int)delta.x;
		int y = viewCoor.y - (int)delta.y;
		viewCoor.x = Mathf.Clamp(x, -420, 420);
		viewCoor.y = Mathf.Clamp(y, -720, 720);

		mInstance.UpdateStars();
		mInstance.UpdateCoorText();
	}

	public static void OnClickHelp(UIEventSender evtSender) {
		SpaceHelp.Open();
	}

}
