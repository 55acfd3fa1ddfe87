using System.Collections.Generic;

/// <summary>
/// The fight's weapon bonuses for each side, made fresh by InitInstance when a fight starts. The
/// server sends a side's "buff" as the list of its equipped weapon ids; each new soldier of the side
/// gets the bonuses for its type (SoldierUtil.NewAttackSoldier, NewDefenseSoldier).
/// </summary>
public class BuffManager
{
    static BuffManager instance;

    public BuffContainer attackSoldierBuffContainer = new BuffContainer();
    public BuffContainer defenseSoldierBuffContainer = new BuffContainer();

    public static void InitInstance()
    {
        instance = new BuffManager();
    }

    public static BuffManager Instance()
    {
        return instance;
    }

    public void HandleAttackSideBuff(object buff)
    {
        AddWeapons(attackSoldierBuffContainer, buff);
    }

    public void HandleDefenseSideBuff(object buff)
    {
        AddWeapons(defenseSoldierBuffContainer, buff);
    }

    static void AddWeapons(BuffContainer container, object buff)
    {
        List<object> weaponIds = buff as List<object>;
        if (weaponIds == null)
        {
            return;
        }
        foreach (object weaponId in weaponIds)
        {
            if (weaponId is string)
            {
                container.AddWeapon((string)weaponId);
            }
        }
    }
}
