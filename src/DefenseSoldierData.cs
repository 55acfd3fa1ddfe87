using UnityEngine;

/// <summary>
/// One defending soldier of the fight: server id, type, level, hp, ground position (x, z) and the
/// command state it starts in (SoldierCommandState as an int).
/// </summary>
public class DefenseSoldierData
{
    public string id;
    public string type;
    public int level;
    public int hp;
    public Vector2 worldPos;
    public int aiState;

    public DefenseSoldierData(string id, string type, int level, int hp, Vector2 worldPos, int aiState)
    {
        this.id = id;
        this.type = type;
        this.level = level;
        this.hp = hp;
        this.worldPos = worldPos;
        this.aiState = aiState;
    }
}
