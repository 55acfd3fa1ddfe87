/*
 * One fund row. Awake finds its labels and registers the claim button, ApplyData shows an item's
 * level, amount and button look, and a click checks the fund and item state before asking the
 * store to claim the item.
 */
using UnityEngine;

public class StarcraftFundItem : MonoBehaviour
{
	public UILabel Level;

	public UILabel Fund;

	public Transform GetBtn;

	private StarcraftFundItemData starcraftFundItemData;

	private void Awake()
	{
		this.Level = base.transform.Find("Level").GetComponent<UILabel>();
		this.Fund = base.transform.Find("Fund").GetComponent<UILabel>();
		this.GetBtn = base.transform.Find("GetBtn");
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(this.GetBtn), new UIEventManager.UIEventCallback(this.GetFund), null, -1);
	}

	/// <summary>
	/// Checks run in order: fund not bought, item already Picked, then UnFinish with the required
	/// level shown. Any other state sends the claim with the item id.
	/// </summary>
	private void GetFund(object args)
	{
		if (StarcraftFundDataStore.Data.State != StarcraftFundState.Buyed)
		{
			TinyTip.ShowTips("需先购买星际基金");
			return;
		}
		if (this.starcraftFundItemData.State == StarcraftFundItemState.Picked)
		{
			TinyTip.ShowTips("您已经领取过啦");
			return;
		}
		if (this.starcraftFundItemData.State == StarcraftFundItemState.UnFinish)
		{
			TinyTip.ShowTips(string.Format("主基地需达到{0}级", this.starcraftFundItemData.Level));
			return;
		}
		StarcraftFundDataStore.PickFund(this.starcraftFundItemData.Id);
	}

	public void ApplyData(StarcraftFundItemData data)
	{
		this.starcraftFundItemData = data;
		this.Level.text = this.starcraftFundItemData.Level.ToString();
		this.Fund.text = this.starcraftFundItemData.Fund.ToString();
		// button_01 is used only for Finished items, and the label shows the claimed text only for
		// Picked items.
		this.GetBtn.Find("Bg").GetComponent<UISprite>().spriteName = ((this.starcraftFundItemData.State != StarcraftFundItemState.Finished) ? "button_04" : "button_01");
		this.GetBtn.Find("Label").GetComponent<UILabel>().text = ((this.starcraftFundItemData.State != StarcraftFundItemState.Picked) ? "领取" : "已领取");
	}
}
