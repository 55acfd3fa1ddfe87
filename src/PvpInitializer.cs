/*
 * Sets up PVP fights; its attacker and defender setup only call the FightInitializer base methods.
 */
using System.Collections.Generic;

public class PvpInitializer : FightInitializer
{
	public PvpInitializer()
	{
	}
	
	protected override void	InitAttackerData(Dictionary<string, object> dict)
	{
		base.InitAttackerData(dict);
	}
	
	protected override void InitDefenderData(Dictionary<string, object> dict)
	{
		base.InitDefenderData(dict);
	}
}
