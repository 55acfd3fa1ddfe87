using System.Collections.Generic;
using WeaponDataStructure;

/// <summary>
/// The bonuses of one side's equipped weapons, listed by the unit type they affect.
/// </summary>
public class BuffContainer
{
    Dictionary<string, List<Buff>> buffMap = new Dictionary<string, List<Buff>>();

    /// <summary>
    /// The bonuses for a unit type, or null when it has none.
    /// </summary>
    public List<Buff> GetBuffList(string type)
    {
        List<Buff> list;
        buffMap.TryGetValue(type, out list);
        return list;
    }

    public void AddBuff(string type, Buff buff)
    {
        List<Buff> list;
        if (!buffMap.TryGetValue(type, out list))
        {
            list = new List<Buff>();
            buffMap[type] = list;
        }
        list.Add(buff);
    }

    /// <summary>
    /// Adds the bonus of a weapon (its id in the weapon table) for every type its buff affects.
    /// </summary>
    public void AddWeapon(string weaponId)
    {
        TableWeapon weaponTable = DataManager.GetTable<TableWeapon>();
        int buffId = weaponTable.GetCell<int>(weaponId, TableWeapon.COL_BUFF_ID);
        float percentValue = weaponTable.GetCell<float>(weaponId, TableWeapon.COL_PERCENT_VALUE);
        float fixedValue = weaponTable.GetCell<float>(weaponId, TableWeapon.COL_FIXED_VALUE);

        TableBuff buffTable = DataManager.GetTable<TableBuff>();
        FuncType funcType = (FuncType)buffTable.GetCell<int>(buffId, TableBuff.COL_EFFECT);
        int formula = buffTable.GetCell<int>(buffId, TableBuff.COL_FORMULA);
        List<object> affects = buffTable.GetCell<List<object>>(buffId, TableBuff.COL_AFFECT);
        if (affects == null)
        {
            return;
        }
        Buff buff = new Buff(funcType, formula, percentValue, fixedValue);
        foreach (object type in affects)
        {
            AddBuff((string)type, buff);
        }
    }
}
