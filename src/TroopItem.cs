using UnityEngine;

/// <summary>
/// A row of the troop review list with two slots, Item1 and Item2, each showing the icon, name,
/// level and amount of a soldier type or a defence building; an empty slot is hidden.
/// </summary>
public class TroopItem : MonoBehaviour
{
	public void InitData(TroopItemData first, TroopItemData second)
	{
		ShowSlot(transform.Find("Item1"), first);
		ShowSlot(transform.Find("Item2"), second);
	}

	/// <summary>
	/// Fills only the second slot, leaving the first as it is.
	/// </summary>
	public void InitSecondItem(TroopItemData second)
	{
		ShowSlot(transform.Find("Item2"), second);
	}

	static void ShowSlot(Transform slot, TroopItemData data)
	{
		slot.gameObject.SetActive(!data.IsEmpty);
		if (data.IsEmpty)
		{
			return;
		}
		string name;
		if (data.Building != null)
		{
			name = BuildingInfo.GetName(data.Building.Id);
		}
		else
		{
			name = (string)SoldierBuildInfo.GetCellValue(data.Type, "name");
		}
		slot.Find("Icon").GetComponent<UISprite>().spriteName = data.Type;
		slot.Find("Name").GetComponent<UILabel>().text = name;
		slot.Find("Level").GetComponent<UILabel>().text = string.Format("Lv {0}", data.Level);
		UILabel num = slot.Find("Num").GetComponent<UILabel>();
		num.gameObject.SetActive(data.Building == null);
		num.text = string.Format("x{0}", data.Amount);
	}
}
