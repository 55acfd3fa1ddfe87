using System.Collections.Generic;

/// <summary>
/// What a fight starts from: the attacker's soldiers waiting to deploy, the defender's soldiers and
/// buildings, and for a stage (PVE) fight its stage id.
/// </summary>
public class FightData
{
    public int FubenId { get; set; }
    public List<DeploySoldierData> AttackSoldiers = new List<DeploySoldierData>();
    public List<DefenseSoldierData> DefenseSoldiers = new List<DefenseSoldierData>();
    public List<DefenseBuildingData> DefenseBuildings = new List<DefenseBuildingData>();
}
