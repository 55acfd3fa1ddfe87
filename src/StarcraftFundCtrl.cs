/*
 * Runs the fund panel. Open requests fresh data from StarcraftFundDataStore, creates the panel
 * once if needed and shows it, and the data store calls ApplyData again when the reply arrives.
 * ApplyData fills the texts and the purchase button. On first use it builds the item rows in a
 * coroutine, one per frame, and keeps the loading hint until the build ends. Awake sets the
 * singleton when Init adds the component, so Show can use it straight after Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarcraftFundCtrl : MonoBehaviour
{
	private static StarcraftFundCtrl instance = null;

	private static bool isLoading;

	private UILabel desc;

	private UILabel limitation;

	private Transform purchaseBtn;

	private Transform chargeBtn;

	private Transform loadingTr;

	private UIDraggableCamera draggableCam;

	private List<StarcraftFundItem> items;

	/// <summary>
	/// itemsBuilt is set once every row exists; itemsBuilding stops a second build coroutine from
	/// starting.
	/// </summary>
	private bool itemsBuilt;

	private bool itemsBuilding;

	public static StarcraftFundCtrl Instance
	{
		get
		{
			return StarcraftFundCtrl.instance;
		}
	}

	public static void Open()
	{
		MainInfo.JustUnActive();
		BuildingMenu.Hide();
		StarcraftFundCtrl.isLoading = true;
		StarcraftFundDataStore.GetStarcraftFundData();
		if (StarcraftFundCtrl.instance == null)
		{
			StarcraftFundCtrl.Init();
		}
		StarcraftFundCtrl.instance.Show();
	}

	public static void Close()
	{
		if (!StarcraftFundCtrl.instance)
		{
			return;
		}
		StarcraftFundCtrl.instance.gameObject.SetActive(false);
	}

	public static void Clear()
	{
		if (!StarcraftFundCtrl.instance)
		{
			return;
		}
		// Dropping instance makes the next Open create a new panel; the stored data is cleared as
		// well.
		UnityEngine.Object.Destroy(StarcraftFundCtrl.instance.gameObject);
		StarcraftFundCtrl.instance = null;
		StarcraftFundDataStore.Clear();
	}

	private static void Init()
	{
		Transform transform = UIManager.InstantiateToParent("UI/StarCraftFund/StarcraftFundPanel", "/UIRoot/Camera/Stretch/StretchPanel", "StarcraftFundPanel");
		transform.gameObject.AddComponent<StarcraftFundCtrl>();
	}

	private void Awake()
	{
		StarcraftFundCtrl.instance = this;
		this.desc = base.transform.Find("Labels/Desc").GetComponent<UILabel>();
		this.limitation = base.transform.Find("Labels/VipTips").GetComponent<UILabel>();
		this.purchaseBtn = base.transform.Find("Buttons/PurchaseFund");
		this.chargeBtn = base.transform.Find("Buttons/Charge");
		this.loadingTr = base.transform.Find("ContentLists/LoadingHint");
		this.draggableCam = base.transform.Find("ContentLists/ScrollCamera").GetComponent<UIDraggableCamera>();
		this.draggableCam.GetComponent<UIViewport>().sourceCamera = UIManager.GetUITransform("/UIRoot/Camera").GetComponent<Camera>();
		// Handlers are registered by full scene path, so the buttons must keep these names and
		// places.
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(this.purchaseBtn), new UIEventManager.UIEventCallback(this.OnPurchaseClick), null, -1);
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(this.chargeBtn), new UIEventManager.UIEventCallback(this.OnChargeClick), null, -1);
		UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/CloseBtn", new UIEventManager.UIEventCallback(this.OnCloseClick), null, -1);
	}

	private void OnCloseClick(object args)
	{
		StarcraftFundCtrl.Close();
		MainInfo.JustActive();
		LoginActivity.SetTotalNewCount();
	}

	private void OnChargeClick(object args)
	{
		StarcraftFundCtrl.Close();
		VipCtrl.Open();
	}

	/// <summary>
	/// Ignores taps before data arrives. UnReach shows the membership hint; only Canbuy sends a
	/// purchase, and other states do nothing.
	/// </summary>
	private void OnPurchaseClick(object args)
	{
		if (StarcraftFundDataStore.Data == null)
		{
			return;
		}
		if (StarcraftFundDataStore.Data.State == StarcraftFundState.UnReach)
		{
			TinyTip.ShowTips("需达到VIP等级2才能购买");
			return;
		}
		if (StarcraftFundDataStore.Data.State == StarcraftFundState.Canbuy)
		{
			StarcraftFundDataStore.PurchaseFund();
		}
	}

	private void Show()
	{
		StarcraftFundCtrl.instance.gameObject.SetActive(true);
		this.ApplyData();
	}

	public void ApplyData()
	{
		// While a request is outstanding only the loading hint shows; the data reply calls this
		// method again.
		if (StarcraftFundDataStore.IsWaitingDataReturn)
		{
			this.ShowLoading(true);
			return;
		}
		this.desc.text = StarcraftFundDataStore.Data.Desc;
		this.limitation.text = StarcraftFundDataStore.Data.Limitation;
		// button_01 is used only when the fund can be bought, and the button is hidden once the
		// fund is bought.
		this.purchaseBtn.Find("Bg").GetComponent<UISprite>().spriteName = ((StarcraftFundDataStore.Data.State != StarcraftFundState.Canbuy) ? "button_04" : "button_01");
		this.purchaseBtn.gameObject.SetActive(StarcraftFundDataStore.Data.State != StarcraftFundState.Buyed);
		if (!this.itemsBuilt)
		{
			// StartCoroutine needs an active object; when the panel is inactive or a build is
			// already running, the rows wait for a later call.
			if (!this.itemsBuilding && base.gameObject.activeInHierarchy)
			{
				base.StartCoroutine(this.InitItems());
			}
			return;
		}
		// If the item count has changed since the rows were built, the rows are left as they were
		// and no new ones are added.
		if (this.items.Count == StarcraftFundDataStore.Data.Items.Count)
		{
			for (int i = 0; i < this.items.Count; i++)
			{
				this.items[i].ApplyData(StarcraftFundDataStore.Data.Items[i]);
			}
		}
		this.ShowLoading(false);
	}

	/// <summary>
	/// Reuses existing rows first, then adds the missing ones one per frame, starting at the
	/// current count, so a build stopped part way resumes where it left off.
	/// </summary>
	private IEnumerator InitItems()
	{
		this.itemsBuilding = true;
		if (this.items == null)
		{
			this.items = new List<StarcraftFundItem>();
		}
		for (int j = 0; j < this.items.Count && j < StarcraftFundDataStore.Data.Items.Count; j++)
		{
			this.items[j].ApplyData(StarcraftFundDataStore.Data.Items[j]);
		}
		int i = this.items.Count;
		while (i < StarcraftFundDataStore.Data.Items.Count)
		{
			this.InitSingleItem(StarcraftFundDataStore.Data.Items[i]);
			yield return null;
			i++;
		}
		this.itemsBuilding = false;
		this.itemsBuilt = true;
		this.ShowLoading(false);
		yield break;
	}

	/// <summary>
	/// Unity stops coroutines when the object is deactivated, so the flag is reset here to let the
	/// next ApplyData restart the build.
	/// </summary>
	private void OnDisable()
	{
		this.itemsBuilding = false;
	}

	private void InitSingleItem(StarcraftFundItemData data)
	{
		Transform transform = UIManager.InstantiateToParent("UI/StarCraftFund/StarcraftFundItem", "/UIRoot/Camera/Stretch/StretchPanel/StarcraftFundPanel/ContentLists/ScrollParent", string.Format("Starcraft Fund Item {0}", this.items.Count));
		// Lets dragging a row scroll the list camera.
		transform.GetComponent<UIDragCamera>().draggableCamera = this.draggableCam;
		// Rows stack downward 85 units apart: the fourth row, at index 3, sits at y = -255.
		transform.localPosition = new Vector3(0f, (float)(-85 * this.items.Count), 0f);
		StarcraftFundItem starcraftFundItem = transform.gameObject.AddComponent<StarcraftFundItem>();
		starcraftFundItem.ApplyData(data);
		this.items.Add(starcraftFundItem);
	}

	private void ShowLoading(bool show)
	{
		this.loadingTr.gameObject.SetActive(show);
	}

	/// <summary>
	/// Counts the Picked items before the first Finished one. When both exist, it sets the list
	/// camera's y, held in the variable z, to -85 per picked item minus 40; two Picked items and
	/// then a Finished one give -210.
	/// </summary>
	private void Focus()
	{
		int num = 0;
		bool flag = false;
		foreach (StarcraftFundItemData current in StarcraftFundDataStore.Data.Items)
		{
			if (current.State == StarcraftFundItemState.Picked)
			{
				num++;
			}
			if (current.State == StarcraftFundItemState.Finished)
			{
				flag = true;
				break;
			}
		}
		if (num != 0 && flag)
		{
			float z = (float)(-85 * num - 40);
			this.draggableCam.transform.localPosition = new Vector3(this.draggableCam.transform.localPosition.x, z, this.draggableCam.transform.localPosition.z);
		}
	}
}
