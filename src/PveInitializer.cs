/*
 * Sets up PVE fights as a FightInitializer; after the base defender setup, it stores the
 * "fuben_id" entry in FightData.FubenId.
 */
using System;
using System.Collections.Generic;


public class PveInitializer : FightInitializer
{
	public PveInitializer()
	{
	}
	
	protected override void	InitAttackerData(Dictionary<string, object> dict)
	{
		base.InitAttackerData(dict);
	}
	
	protected override void InitDefenderData(Dictionary<string, object> dict)
	{
		base.InitDefenderData(dict);
		FightData.FubenId = Convert.ToInt32(dict["fuben_id"]);
	}
}
