using System.Collections.Generic;

/// <summary>
/// One resource that the attacker robs from the defender's buildings of the listed types. The
/// robbed amount follows the hp those buildings have lost: resource * lostHp / totalHp, rounded
/// down. IsShow tells when the amount has grown since the last Show, so the pickup effect plays
/// once per gain.
/// </summary>
public class RobManager
{
    int totalHp;
    int subHp;
    int resource;
    int shownAmount;
    List<string> validTypes;

    /// <summary>
    /// totalHp is the hp counted so far (buildings add theirs through AddHp).
    /// </summary>
    public RobManager(int totalHp, List<string> validTypes)
    {
        this.totalHp = totalHp;
        this.validTypes = validTypes;
    }

    public bool IsValidType(string type)
    {
        return validTypes.Contains(type);
    }

    public void AddHp(int hp, string type)
    {
        if (IsValidType(type))
        {
            totalHp += hp;
        }
    }

    public void InitResource(int resource)
    {
        this.resource = resource;
        subHp = 0;
        shownAmount = 0;
    }

    /// <summary>
    /// Counts hp lost by a building of the listed types; the loss never passes the total.
    /// </summary>
    public void SubHp(int hp, string type)
    {
        if (!IsValidType(type) || hp <= 0)
        {
            return;
        }
        subHp += hp;
        if (subHp > totalHp)
        {
            subHp = totalHp;
        }
    }

    public int GetRobAmount()
    {
        if (totalHp <= 0)
        {
            return 0;
        }
        return (int)((long)resource * subHp / totalHp);
    }

    public bool IsShow()
    {
        return GetRobAmount() > shownAmount;
    }

    public void Show()
    {
        shownAmount = GetRobAmount();
    }
}
