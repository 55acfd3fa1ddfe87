/*
 * Pops up the detail card for one star over the space panel. ShowStarInfo remembers the star and
 * parent path, destroys any card already shown, then picks one of three prefabs (unowned, owned by
 * the player, owned by another player) and fills name, icon, hourly output and the fitting
 * buttons. The button handlers send attack, give-up or collect requests. OnUpdateStar redraws the
 * card from fresh star data when the server pushes a change.
 */
using UnityEngine;

public class SpaceStarInfo {
	public const string STAR_INFO_NAME = "StarInfo";
	static Transform infoPanel = null;
	/// <summary>
	/// The shown star and path are kept so that OnUpdateStar can redraw the same card later.
	/// </summary>
	static SpaceDataManager.Star showingStar = SpaceDataManager.Star.Null;
	static string showingPath = string.Empty;

	public static void ShowStarInfo(SpaceDataManager.Star star, string parentPath) {
		// Stored before the checks below, so a null star or empty path is also remembered.
		showingStar = star;
		showingPath = parentPath;

		// The old card is destroyed first so at most one exists; the early returns then leave no
		// card shown.
		UIManager.DestoryUI(infoPanel);
		if(SpaceDataManager.Star.IsNull(star)) {
			return;
		}
		if(string.IsNullOrEmpty(parentPath)) {
			return;
		}

		string resPath;
		DataRow dr = DataManager.GetTable<TableSpace>().GetRow(star.id);
		int nameID = System.Convert.ToInt32(dr["name"]);
		string resType = (string)dr["type"];
		string nameColName = "MineName";
		string resSpriteName = string.Empty;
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
		// Hourly output is productivity times 36, so productivity 5 shows 180 per hour and the
		// owner card's six-hour estimate shows 1080.
		int produce = star.productivity * 36;

		string defaultName = DataManager.GetTable<TableSpaceStarName>().GetCell<string>(nameID, nameColName);

		// An owner ID of zero or below counts as unowned.
		if(star.ownerID <= 0) {
			resPath = "UI/Space/StarFree";
			infoPanel = UIManager.GetOrCreateUI(parentPath, STAR_INFO_NAME, resPath);
			UILabel name = infoPanel.Find("Name").gameObject.GetComponent<UILabel>();
			name.text = defaultName + "(未被占领)";
			UISprite icon = infoPanel.Find("ResIcon").gameObject.GetComponent<UISprite>();
			icon.spriteName = resSpriteName;
			UILabel productivity = infoPanel.Find("Productivity").gameObject.GetComponent<UILabel>();
			productivity.text = string.Format("生产率:{0}/小时", produce);
			Transform attackTr = infoPanel.Find("Attack");
			UIEventSender attackUIEvt = attackTr.gameObject.AddComponent<UIEventSender>();
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(attackTr), OnClickAttack, star.id);
		}
		else if(SpaceSystem.IsMyID(star.ownerID)) {
			resPath = "UI/Space/StarMine";
			infoPanel = UIManager.GetOrCreateUI(parentPath, STAR_INFO_NAME, resPath);
			UILabel name = infoPanel.Find("Name").gameObject.GetComponent<UILabel>();
			name.text = star.ownerName;
			UISprite icon = infoPanel.Find("ResIcon").gameObject.GetComponent<UISprite>();
			icon.spriteName = resSpriteName;
			UILabel productivity = infoPanel.Find("Productivity").gameObject.GetComponent<UILabel>();
			productivity.text = string.Format("生产率:{0}/小时", produce);
			UILabel expect = infoPanel.Find("Expect").gameObject.GetComponent<UILabel>();
			expect.text = string.Format("6小时预计产量:" + (produce*6));
			Transform giveUpTr = infoPanel.Find("GiveUp");
			UIEventSender giveUpUIEvent = giveUpTr.gameObject.AddComponent<UIEventSender>();
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(giveUpTr), OnClickGiveUp, star.id);
			Transform collectTr = infoPanel.Find("Collect");
			UILabel collectingLabel = infoPanel.Find("Collecting").gameObject.GetComponent<UILabel>();
			// The collect button stays hidden until 3600 seconds have passed since the last
			// collection.
			if(TimeManager.GetServerTime() - star.lastCollectTime < 3600) {
				collectTr.gameObject.SetActive(false);
				collectingLabel.text = "正在生产资源";
			}
			else {
				collectTr.gameObject.SetActive(true);
				collectingLabel.text = "资源可以收集";
				giveUpUIEvent = collectTr.gameObject.AddComponent<UIEventSender>();
				UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(collectTr), OnClickCollect, star.id);
			}
		}
		else {
			resPath = "UI/Space/StarOther";
			infoPanel = UIManager.GetOrCreateUI(parentPath, STAR_INFO_NAME, resPath);
			UILabel name = infoPanel.Find("Name").gameObject.GetComponent<UILabel>();
			name.text = star.ownerName;
			UISprite icon = infoPanel.Find("ResIcon").gameObject.GetComponent<UISprite>();
			icon.spriteName = resSpriteName;
			UILabel productivity = infoPanel.Find("Productivity").gameObject.GetComponent<UILabel>();
			productivity.text = string.Format("生产率:{0}/小时", produce);
			UILabel canRob = infoPanel.Find("CanRob").gameObject.GetComponent<UILabel>();
			// Robbable amount is hourly output times the seconds since the last collection,
			// divided by 3600 in integer arithmetic; 180 per hour over 1800 seconds gives 90. A
			// negative result is shown as 0.
			int pass = TimeManager.GetServerTime() - star.lastCollectTime;
			int can = produce * pass / 3600;
			if(can < 0) {
				can = 0;
			}
			canRob.text = string.Format("可掠夺资源:{0}", can);
			Transform attackTr = infoPanel.Find("Attack");
			UIEventSender attackUIEvt = attackTr.gameObject.AddComponent<UIEventSender>();
			UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(attackTr), OnClickAttack, star.id);
		}

		// Every card variant has a Close child wired the same way.
		Transform closeTr = infoPanel.Find("Close");
		UIEventSender evtSender = closeTr.gameObject.AddComponent<UIEventSender>();
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(closeTr), OnClickClose);
	}

	static void OnClickClose(object param) {
		UIManager.DestoryUI(infoPanel);
	}

	static void OnClickAttack(object param) {
		int starID = (int)param;
		UtilLog.LogDebug("space click attack:" + starID);

		// CanAttack shows the reason as a tip; TryReqKuanzhanFight also drops the request while a
		// fight is under way.
		if(!SpaceSystem.CanAttack(true)) { return; }
		
		UtilLog.LogDebug("space can attack");
		
		SpaceSystem.TryReqKuanzhanFight(starID);
	}

	static void OnClickGiveUp(object param) {
		int starID = (int)param;
		UtilLog.LogDebug("space click giveup:" + starID);
		SpaceRpc.C2SGiveUpStar(starID);
	}

	static void OnClickCollect(object param) {
		// Ignores clicks that arrive after the card has been closed.
		if(infoPanel == null) {
			return;
		}
		int starID = (int)param;
		UtilLog.LogDebug("space collect:" + starID);

		SpaceDataManager.Star star = SpaceDataManager.GetInstance().GetStar(starID);
		if(SpaceDataManager.Star.IsNull(star)) {
			return;
		}

		DataRow dr = DataManager.GetTable<TableSpace>().GetRow(star.id);
		string resType = (string)dr["type"];
		bool isWarehouseFull = false;
		// Cash stars fill gas, mine stars fill mineral, and all others fill dark matter; a full
		// store blocks the request.
		if(resType == "cash") {
			isWarehouseFull = UserData.Instance.GetGas() >= CityBuildingCtrl.GetGasTotalCapacity();
		}
		else if(resType == "mine") {
			isWarehouseFull = UserData.Instance.GetMineral() >= CityBuildingCtrl.GetMineralTotalCapacity();
		}
		else {
			isWarehouseFull = UserData.Instance.GetDarkMatter() >= CityBuildingCtrl.GetDarkMatterTotalCapacity();
		}
		if(isWarehouseFull) {
			TinyTip.ShowTips("资源仓库已满");
			return;
		}

		SpaceRpc.C2SCollect(starID);

		Transform collectTr = infoPanel.Find("Collect");
		// The button is hidden once the request is sent, so it can't be pressed again on this
		// card.
		collectTr.gameObject.SetActive(false);
	}

	public static void Clear() {
		Close();
	}

	public static void Close() {
		UIManager.DestoryUI(infoPanel);
	}

	public static void OnUpdateStar() {
		// Redraws only while a card is open for a known star.
		if(infoPanel != null && !SpaceDataManager.Star.IsNull(showingStar)) {
			SpaceDataManager.Star star = SpaceDataManager.GetInstance().GetStar(showingStar.id);
			ShowStarInfo(star, showingPath);
		}
	}



}
