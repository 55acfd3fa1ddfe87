/*
 * Static hub of the space feature. The static constructor builds a table from button paths to
 * handlers for the panel's fixed buttons. Init places the entry building under /StaticShow, and
 * Clear removes it and closes the panel. canReqFight gates fight requests: it is cleared when the
 * server starts a fight and set again when it ends, on Init, or on the maintenance notice.
 * OnUpdateStar applies server star changes to the data and then refreshes the info card and panel.
 */
using UnityEngine;
using System.Collections;

public static class SpaceSystem {

	/// <summary>
	/// Keys are full scene paths of buttons; values are their static click handlers.
	/// </summary>
	public static Hashtable clickEventTable;
	static GameObject spaceEntry;
	static bool canReqFight;

	static SpaceSystem() {
		Hashtable ht = new Hashtable();
		ht.Add("/StaticShow/SpaceEntry", new UIStaticEvent.EventHandler(SpacePanel.OnClickOpen));
		ht.Add("/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Close", new UIStaticEvent.EventHandler(SpacePanel.OnClickClose));
		ht.Add("/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Search", new UIStaticEvent. EventHandler(SpacePanel.OnClickSearch));
		ht.Add("/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Occupy", new UIStaticEvent. EventHandler(SpacePanel.OnClickShowOccupy));
		ht.Add("/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/BuyPoint", new UIStaticEvent.EventHandler(SpacePanel.OnClickBuyPoint));
		ht.Add("/UIRoot/Camera/Stretch/StretchPanel/SpacePanel/Help", new UIStaticEvent.EventHandler(SpacePanel.OnClickHelp));
        clickEventTable = ht;
		canReqFight = true;
	}

	public static void Init() {
		GameObject spacePrefab = (GameObject)AssetManager.GetAsset("Building/b1022.prefab");
		spaceEntry = GameObject.Instantiate(spacePrefab) as GameObject;
		spaceEntry.name = "SpaceEntry";
		spaceEntry.transform.parent = GameObject.Find("/StaticShow").transform;

		canReqFight = true;
	}

	public static void Clear() {
		if(spaceEntry != null) {
			GameObject.Destroy(spaceEntry);
			spaceEntry = null;
		}
		SpacePanel.Close();
	}

	public static void OpenPanel(UIEventSender evtSender) {
		SpacePanel.Open();
	}

	public static void ClosePanel(UIEventSender evtSender) {
		SpacePanel.Close();
	}

	public static GameObject GetStarPrefab(int starID) {
		// The star's "res" table cell names a prefab under UI/Space/Star/.
		string res = DataManager.GetTable<TableSpace>().GetCell<string>(starID, "res");
		string path = string.Format("UI/Space/Star/{0}", res);
		GameObject prefab = AssetManager.GetAsset(path) as GameObject;
		return prefab;
	}

	public static GameObject GetStarGameObject(int starID) {
		GameObject prefab = GetStarPrefab(starID);
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		return obj;
	}

	public static void TryReqKuanzhanFight(int starID) {
		UtilLog.LogDebug("try req kuangzhan:" + canReqFight);
		if(!canReqFight) {
			return;
		}
		// Requests are dropped while canReqFight is false, between the start and end of a fight.
		TcpRpc.ReqKuangzhanFight(starID);
	}

	public static void S2CStartKuanzhanFight(object rpcData) {
		canReqFight = false;
		FightRpc.StartKuanzhanFight(rpcData);
	}

	public static void S2CEndKuangzhanFight(object rpcData) {
		canReqFight = true;
		FightRpc.EndFight(rpcData);
	}

	/// <summary>
	/// Attacking needs at least one soldier and at least one transmit point, checked in that order;
	/// withTips decides whether the failing reason is shown.
	/// </summary>
	public static bool CanAttack(bool withTips) {
		if(SoldierUtil.soldierMap.Count <= 0) { 
			if(withTips) {
				TinyTip.ShowTips("您没有一兵一卒可以战斗");
			}
			return false; 
		}
		if(SpaceDataManager.GetInstance().GetTransmitPoint() <= 0) {
			if(withTips) {
				TinyTip.ShowTips("您的传送点数不足");
			}
			return false; }
		return true;
	}

	public static void SetCanReqFight(bool can) {
		canReqFight = can;
	}

	public static bool IsMyID(int ownerID) {
		return UserData.GetUserID() == ownerID;
	}

	public static void OnUpdateStar(object data) {
		// Data is updated first so the info card and panel read the new star state.
		SpaceDataManager.GetInstance().OnUpdateStars(data);
		SpaceStarInfo.OnUpdateStar();
		SpacePanel panel = SpacePanel.GetInstance();
		if(panel != null) {
			panel.UpdateShow();
		}
	}

}
