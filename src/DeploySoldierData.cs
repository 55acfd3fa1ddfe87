/// <summary>
/// One attacking soldier waiting to be deployed: server id, type, level and hp.
/// </summary>
public class DeploySoldierData
{
    public string id;
    public string type;
    public int level;
    public int hp;

    public DeploySoldierData(string id, string type, int level, int hp)
    {
        this.id = id;
        this.type = type;
        this.level = level;
        this.hp = hp;
    }
}
