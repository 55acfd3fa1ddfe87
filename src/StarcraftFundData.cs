/*
 * Holds one parsed fund reply: its texts, purchase state and item rows.
 */
using System.Collections.Generic;

public class StarcraftFundData
{
	public string Desc;

	public string Limitation;

	public StarcraftFundState State;

	public List<StarcraftFundItemData> Items;
}
