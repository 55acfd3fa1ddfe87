using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The building shop panel (paths in UIBuildingShop, goods in BuildShopData): three tabs by
/// good_type_key (1 resource, 2 army, 3 defence buildings), one row per good named by its good id
/// under ScrollParent. A purchase is refused past the number the home level allows
/// (BuildNumLimitInfo) and without the resources of the level-1 building (BuildingInfo.GetCost:
/// mineral, gas, gold, dark matter); otherwise the shop closes and CityBuildingCtrl places an
/// unconfirmed building. All state is static: one panel at a time, Clear drops it.
/// </summary>
public class BuildingShop : MonoBehaviour
{
	public const int RES_TYPE_KEY = 1;
	public const int ARMY_TYPE_KEY = 2;
	public const int DEFEND_TYPE_KEY = 3;

	const string PANEL_PREFAB = "UI/Panels/" + UIBuildingShop.NAME_BUILDING_SHOP_PANEL;
	const string ITEM_PREFAB = "UI/Shop/BuildShopItem";

	static Transform rootTr = null;
	static Transform scrollParent = null;
	static Transform scrollCamerTr = null;
	static Transform userResTr = null;
	static Vector3 camerapos = Vector3.zero;
	static List<Transform> allShopItems = new List<Transform>();
	static int curTypeKey = RES_TYPE_KEY;
	static bool isDragDisabled = false;
	/// <summary>
	/// Good id of the purchase waiting for the gold-instead-of-resources confirm.
	/// </summary>
	static string pendingGoodId = string.Empty;
	/// <summary>
	/// Server time of the last home upgrade and of the last time the shop was closed; rows of
	/// buildings that the last home upgrade allowed more of show "New" until the shop is closed.
	/// </summary>
	static int homeUpdateTime = 0;
	static int lastCloseTime = 0;

	#region open and close

	public static void Open()
	{
		OpenTab(RES_TYPE_KEY);
	}

	public static void OpenArmyBuildingShop()
	{
		OpenTab(ARMY_TYPE_KEY);
	}

	public static void OpenDefendBuildingShop()
	{
		OpenTab(DEFEND_TYPE_KEY);
	}

	static void OpenTab(int typeKey)
	{
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		if (!rootTr)
		{
			Init();
		}
		bool wasOpen = rootTr.gameObject.activeSelf;
		rootTr.gameObject.SetActive(true);
		curTypeKey = typeKey;
		UpdateTabBtns();
		UpdateShopItemList();
		ResetCameraPos();
		UpdateUserRes();
		if (!wasOpen)
		{
			AudioManager.PlayRollInAudio();
			EventHook.OnOpenShop();
		}
		EventHook.OnShowShopGoodsByType(typeKey);
	}

	/// <summary>
	/// Hides the panel without bringing back the main controls, for callers that open another panel.
	/// </summary>
	public static void Hide()
	{
		if (!rootTr || !rootTr.gameObject.activeSelf)
		{
			return;
		}
		rootTr.gameObject.SetActive(false);
		lastCloseTime = TimeManager.GetServerTime();
		isDragDisabled = false;
	}

	static void Close()
	{
		if (!rootTr || !rootTr.gameObject.activeSelf)
		{
			return;
		}
		Hide();
		AudioManager.PlayRollOutAudio();
		MainInfo.JustActive();
		BuildingMenu.Show();
		EventHook.OnCloseShop();
	}

	public static void Clear()
	{
		allShopItems.Clear();
		scrollParent = null;
		scrollCamerTr = null;
		userResTr = null;
		curTypeKey = RES_TYPE_KEY;
		isDragDisabled = false;
		pendingGoodId = string.Empty;
		if (rootTr)
		{
			UIManager.DestoryUI(rootTr);
			rootTr = null;
		}
	}

	static void Init()
	{
		rootTr = UIManager.InstantiateToParent(PANEL_PREFAB, UIManager.PATH_STRETCH_PANEL, UIBuildingShop.NAME_BUILDING_SHOP_PANEL);
		scrollParent = UIManager.GetUITransform(UIBuildingShop.PATH_SHOP_ITEMS_PARENT);
		scrollCamerTr = UIManager.GetUITransform(UIBuildingShop.PATH_SHOP_ITEMS_CAMERA);
		userResTr = UIManager.GetUITransform(UIBuildingShop.PATH_BUILDING_SHOP_USER_RES);
		camerapos = scrollCamerTr.localPosition;
		allShopItems.Clear();
	}

	#endregion

	#region tab and close buttons

	public static void OnResBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		OpenTab(RES_TYPE_KEY);
	}

	public static void OnArmyBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		OpenTab(ARMY_TYPE_KEY);
	}

	public static void OnDefendBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		OpenTab(DEFEND_TYPE_KEY);
	}

	public static void OnCloseBtnClicked(UIEventSender evtSender)
	{
		AudioManager.PlaySecondLevelBtnAudio();
		Close();
	}

	static void UpdateTabBtns()
	{
		SetTabChosen(UIBuildingShop.PATH_BUILDING_RES_BTN, curTypeKey == RES_TYPE_KEY);
		SetTabChosen(UIBuildingShop.PATH_BUILDING_ARMY_BTN, curTypeKey == ARMY_TYPE_KEY);
		SetTabChosen(UIBuildingShop.PATH_BUILDING_DEFEND_BTN, curTypeKey == DEFEND_TYPE_KEY);
	}

	static void SetTabChosen(string btnPath, bool chosen)
	{
		Transform btnTr = UIManager.GetUITransform(btnPath);
		if (!btnTr)
		{
			return;
		}
		Transform chosenTr = btnTr.Find("Bg_Choosed");
		if (chosenTr)
		{
			chosenTr.gameObject.SetActive(chosen);
		}
		Transform unchosenTr = btnTr.Find("Bg_Unchoosed");
		if (unchosenTr)
		{
			unchosenTr.gameObject.SetActive(!chosen);
		}
	}

	#endregion

	#region rows

	/// <summary>
	/// Good ids of a tab sorted by id, so rows keep a stable order (s1001, s1002, ...).
	/// </summary>
	static List<string> GetGoodIds(int typeKey)
	{
		List<string> ids = BuildShopInfo.GetGoodIdsByTypeKey(typeKey);
		ids.Sort(string.CompareOrdinal);
		return ids;
	}

	/// <summary>
	/// Fills one row per good of the current tab, laid out left to right by the row collider's
	/// width; rows left over from a longer tab are hidden.
	/// </summary>
	static void UpdateShopItemList()
	{
		List<string> ids = GetGoodIds(curTypeKey);
		string parentPath = UtilUnity.GetFullPath(scrollParent);
		while (allShopItems.Count < ids.Count)
		{
			int i = allShopItems.Count;
			Transform itemTr = UIManager.InstantiateToParent(ITEM_PREFAB, parentPath, string.Format("BuildShopItem{0}", i));
			BoxCollider box = itemTr.GetComponent<BoxCollider>();
			float width = box != null ? box.size.x : 0f;
			itemTr.localPosition = new Vector3(i * width, 0f, 0f);
			allShopItems.Add(itemTr);
		}
		for (int i = 0; i < allShopItems.Count; i++)
		{
			Transform itemTr = allShopItems[i];
			if (i >= ids.Count)
			{
				itemTr.gameObject.name = string.Format("BuildShopItem{0}", i);
				itemTr.gameObject.SetActive(false);
				continue;
			}
			itemTr.gameObject.SetActive(true);
			UpdateOneShopItem(itemTr, ids[i]);
		}
	}

	static void UpdateOneShopItem(Transform itemTr, string goodId)
	{
		itemTr.gameObject.name = goodId;
		string buildType = BuildShopInfo.GetBuildType(goodId);
		string buildId = UtilString.GetIdFromTypeLevel(buildType, 1);
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		int limit = BuildNumLimitInfo.GetLimitNum(homeLevel, buildType);
		int curNum = CityBuildingCtrl.Instance.GetCurBuildNumByType(buildType);
		List<int> cost = BuildingInfo.GetCost(buildId);

		itemTr.Find("Front/Name").GetComponent<UILabel>().text = BuildingInfo.GetName(buildId);
		itemTr.Find("Front/Count").GetComponent<UILabel>().text = string.Format("[{0}]{1}/{2}[-]", curNum < limit ? "00FF00" : "FF0000", curNum, limit);
		itemTr.Find("Front/Time").GetComponent<UILabel>().text = UtilMath.FormatCdTime(BuildingInfo.GetCostTime(buildId));
		SetCostLabel(itemTr.Find("Front/Mineral"), cost[0], UserData.Instance.GetMineral());
		SetCostLabel(itemTr.Find("Front/Gas"), cost[1], UserData.Instance.GetGas());
		SetCostLabel(itemTr.Find("Front/DarkMatter"), cost[3], UserData.Instance.GetDarkMatter());

		// A full row names the home level that allows one more, or says the top is reached.
		Transform lockTr = itemTr.Find("Front/Lock");
		lockTr.gameObject.SetActive(curNum >= limit);
		if (curNum >= limit)
		{
			int nextLevel = BuildNumLimitInfo.GetNextCastleLevel(buildType, homeLevel, curNum);
			lockTr.Find("Label").GetComponent<UILabel>().text = nextLevel == -1 ? "已达建造上限" : string.Format("需要主基地 {0} 级", nextLevel);
		}

		itemTr.Find("Front/New").gameObject.SetActive(homeUpdateTime > lastCloseTime && GetCanBuildAdd(homeLevel).ContainsKey(BuildNumLimitName(buildType)));

		ShowModel(itemTr.Find("Model"), goodId, buildId);

		UIDragCamera dragCamera = itemTr.GetComponent<UIDragCamera>();
		if (dragCamera != null && scrollCamerTr != null)
		{
			dragCamera.draggableCamera = isDragDisabled ? null : scrollCamerTr.GetComponent<UIDraggableCamera>();
		}
		// The row and its buy button both buy; the guides point at the button.
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(itemTr), OnItemClicked, new ArrayList() { goodId, itemTr }, -1);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(itemTr.Find("GetBtn")), OnItemClicked, new ArrayList() { goodId, itemTr }, -1);
	}

	static void SetCostLabel(Transform costTr, int cost, int have)
	{
		costTr.gameObject.SetActive(cost > 0);
		if (cost > 0)
		{
			costTr.Find("Num").GetComponent<UILabel>().text = string.Format("[{0}]{1}[-]", cost > have ? "FF0000" : "FFFFFF", UtilMath.FormatDouHao(cost));
		}
	}

	/// <summary>
	/// The building model stands in the row with the position, rotation and scale of BuildShopData.
	/// </summary>
	static void ShowModel(Transform modelParent, string goodId, string buildId)
	{
		if (modelParent == null || modelParent.Find(goodId) != null)
		{
			return;
		}
		foreach (Transform child in modelParent)
		{
			Destroy(child.gameObject);
		}
		GameObject prefab = AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath(BuildingInfo.GetResourceId(buildId))) as GameObject;
		if (prefab == null)
		{
			return;
		}
		GameObject model = Instantiate(prefab) as GameObject;
		model.name = goodId;
		model.transform.parent = modelParent;
		model.transform.localPosition = BuildShopInfo.GetModelPos(goodId);
		model.transform.localRotation = BuildShopInfo.GetModelRot(goodId);
		model.transform.localScale = BuildShopInfo.GetModelScale(goodId);
		UtilUnity.SetLayerRecursive(model.transform, modelParent.gameObject.layer);
	}

	static void UpdateUserRes()
	{
		if (!userResTr || UserData.Instance == null)
		{
			return;
		}
		userResTr.Find("Gas/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetGas());
		userResTr.Find("Mineral/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetMineral());
		userResTr.Find("DarkMatter/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.GetDarkMatter());
		userResTr.Find("Gold/Num").GetComponent<UILabel>().text = UtilMath.FormatDouHao(UserData.Instance.Gold);
	}

	public static Transform GetItemTransformByGoodId(string goodId)
	{
		if (!scrollParent)
		{
			UtilLog.LogWarning("scrollParent is not inited!");
			return null;
		}
		Transform itemTr = scrollParent.Find(goodId);
		if (!itemTr)
		{
			UtilLog.LogWarning("goodId's Transform is not exits!");
		}
		return itemTr;
	}

	/// <summary>
	/// Scrolls so that the good's row sits where the first row sits when the tab opens.
	/// </summary>
	public static void ShowItemCentered(string goodId)
	{
		Transform itemTr = GetItemTransformByGoodId(goodId);
		if (!itemTr || !scrollCamerTr)
		{
			return;
		}
		scrollCamerTr.localPosition = new Vector3(camerapos.x + itemTr.localPosition.x, camerapos.y, camerapos.z);
		StopSpring();
	}

	/// <summary>
	/// Locks the rows in place (the newbie guide points at one of them) until the shop is hidden.
	/// </summary>
	public static void DisDraggableshop()
	{
		isDragDisabled = true;
		foreach (Transform itemTr in allShopItems)
		{
			UIDragCamera dragCamera = itemTr.GetComponent<UIDragCamera>();
			if (dragCamera != null)
			{
				dragCamera.draggableCamera = null;
			}
		}
	}

	static void ResetCameraPos()
	{
		if (!scrollCamerTr)
		{
			return;
		}
		scrollCamerTr.localPosition = camerapos;
		StopSpring();
	}

	static void StopSpring()
	{
		SpringPosition spring = scrollCamerTr.gameObject.GetComponent<SpringPosition>();
		if (spring)
		{
			spring.enabled = false;
		}
	}

	#endregion

	#region purchase

	static void OnItemClicked(object args)
	{
		CreatNewBuilding(args);
	}

	/// <summary>
	/// Click on a row; args is [goodId, row transform]. Returns false when the purchase is refused:
	/// the home level allows no more of the building, or the resources are short (the dialog then
	/// offers gold for the missing part).
	/// </summary>
	public static bool CreatNewBuilding(object args)
	{
		string goodId = (string)((ArrayList)args)[0];
		if (CityBuildingCtrl.Instance == null || UserData.Instance == null)
		{
			return false;
		}
		string buildType = BuildShopInfo.GetBuildType(goodId);
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		int curNum = CityBuildingCtrl.Instance.GetCurBuildNumByType(buildType);
		if (curNum >= BuildNumLimitInfo.GetLimitNum(homeLevel, buildType))
		{
			AudioManager.PlayWarningAudio();
			int nextLevel = BuildNumLimitInfo.GetNextCastleLevel(buildType, homeLevel, curNum);
			TinyTip.Instance().SetTip(nextLevel == -1 ? "该建筑已达建造上限！" : string.Format("需要主基地 {0} 级!", nextLevel));
			return false;
		}

		List<int> needRes = BuildingInfo.GetCost(UtilString.GetIdFromTypeLevel(buildType, 1));
		pendingGoodId = goodId;
		if (!UserData.Instance.IsSufficientResources(needRes, OnCreateInsufficientRes, OnInsufficientGold))
		{
			return false;
		}
		Purchase(goodId, 0);
		return true;
	}

	/// <summary>
	/// The dialog's args carry the gold that stands in for the missing resources.
	/// </summary>
	static void OnCreateInsufficientRes(bool isSure, object args)
	{
		AlertDialog.Close();
		if (!isSure || string.IsNullOrEmpty(pendingGoodId))
		{
			return;
		}
		int gold = Convert.ToInt32(((ArrayList)args)[0]);
		List<int> needRes = new List<int> { 0, 0, gold, 0 };
		if (UserData.Instance.IsSufficientResources(needRes, null, OnInsufficientGold))
		{
			Purchase(pendingGoodId, gold);
		}
	}

	static void OnInsufficientGold(bool isSure, object args)
	{
		AlertDialog.Close();
		if (!isSure)
		{
			return;
		}
		Hide();
		MainInfo.JustActive();
		VipCtrl.Open();
	}

	static void Purchase(string goodId, int costGold)
	{
		pendingGoodId = string.Empty;
		Hide();
		MainInfo.JustActive();
		AudioManager.PlayFirstLevelBtnAudio();
		EventHook.OnClickBuyGoods(goodId);
		EventHook.OnCreateBuilding();
		CityBuildingCtrl.Instance.PurchaseBuilding(goodId, costGold);
	}

	#endregion

	#region counts

	static string BuildNumLimitName(string buildType)
	{
		return (string)BuildNumLimitData.GetValueByKey(buildType, "name");
	}

	/// <summary>
	/// How many more of each building a home of this level allows than one level lower, by
	/// building name; buildings with no more are left out, and level 1 compares with none.
	/// </summary>
	public static Dictionary<string, int> GetCanBuildAdd(int homeLevel)
	{
		Dictionary<string, int> map = new Dictionary<string, int>();
		foreach (object key in BuildShopData.GetData().Keys)
		{
			string buildType = BuildShopInfo.GetBuildType((string)key);
			if (BuildNumLimitData.GetValueByKey(buildType, "name") == null)
			{
				continue;
			}
			int before = homeLevel > 1 ? BuildNumLimitInfo.GetLimitNum(homeLevel - 1, buildType) : 0;
			int add = BuildNumLimitInfo.GetLimitNum(homeLevel, buildType) - before;
			if (add > 0)
			{
				map[BuildNumLimitName(buildType)] = add;
			}
		}
		return map;
	}

	/// <summary>
	/// Counts how many more buildings of all goods the home level allows, for the badge on the
	/// main create button, and redraws the rows when the shop is open.
	/// </summary>
	public static void UpdateCanBuildCount()
	{
		if (CityBuildingCtrl.Instance == null || CityBuildingCtrl.Instance.TypedBuildings == null)
		{
			return;
		}
		int homeLevel = CityBuildingCtrl.GetHomeLevel();
		if (homeLevel <= 0)
		{
			return;
		}
		int total = 0;
		foreach (object key in BuildShopData.GetData().Keys)
		{
			string buildType = BuildShopInfo.GetBuildType((string)key);
			if (BuildNumLimitData.GetValueByKey(buildType, "name") == null)
			{
				continue;
			}
			int left = BuildNumLimitInfo.GetLimitNum(homeLevel, buildType) - CityBuildingCtrl.Instance.GetCurBuildNumByType(buildType);
			if (left > 0)
			{
				total += left;
			}
		}
		MainInfo.UpdateCanBuildNum(total);
		if (rootTr && rootTr.gameObject.activeSelf)
		{
			UpdateShopItemList();
			UpdateUserRes();
		}
	}

	/// <summary>
	/// Called when the home finishes an upgrade: buildings it allows more of are marked new.
	/// </summary>
	public static void UpdateHomeUpdateTime()
	{
		homeUpdateTime = TimeManager.GetServerTime();
		if (rootTr && rootTr.gameObject.activeSelf)
		{
			UpdateShopItemList();
		}
	}

	#endregion
}
