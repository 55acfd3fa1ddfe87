/// <summary>
/// One defending building of the fight: server id, type, level and the grid cell of its corner.
/// </summary>
public class DefenseBuildingData
{
    public string id;
    public string type;
    public int level;
    public Int2 coor;

    public DefenseBuildingData(string id, string type, int level, Int2 coor)
    {
        this.id = id;
        this.type = type;
        this.level = level;
        this.coor = coor;
    }
}
