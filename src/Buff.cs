using UnityEngine;
using WeaponDataStructure;

/// <summary>
/// One fight bonus from an equipped weapon (its buff row): which value it raises (funcType) and by
/// how much, a fraction of the value when formula is 1 (percentValue, 0.125 = +12.5%), else a fixed
/// amount (fixedValue). Do applies it to a unit as it enters the fight.
/// </summary>
public class Buff
{
    public FuncType funcType;
    public int formula;
    public float percentValue;
    public float fixedValue;

    public Buff(FuncType funcType, int formula, float percentValue, float fixedValue)
    {
        this.funcType = funcType;
        this.formula = formula;
        this.percentValue = percentValue;
        this.fixedValue = fixedValue;
    }

    float Raise(float value)
    {
        return formula == 1 ? value * (1 + percentValue) : value + fixedValue;
    }

    public void Do(FightUnit unit)
    {
        switch (funcType)
        {
            case FuncType.AttackRance:
                unit.ModiAttackRadius(Raise(unit.AttackRadius));
                break;
            case FuncType.Attack:
                unit.GroundAttack = (int)Raise(unit.GroundAttack);
                unit.AirAttack = (int)Raise(unit.AirAttack);
                break;
            case FuncType.Defense:
                unit.Defense = (int)Raise(unit.Defense);
                break;
            case FuncType.Life:
                // Units enter the fight with this bonus, so the current hp grows with the maximum.
                unit.MaxHp = (int)Raise(unit.MaxHp);
                unit.hp = (int)Raise(unit.hp);
                unit.RefreshHpBar();
                break;
            case FuncType.AttackSpeed:
                // Faster attacks mean a shorter interval: +25% speed divides it by 1.25.
                float interval = formula == 1 ? unit.attackInterval / (1 + percentValue) : unit.attackInterval - fixedValue;
                unit.attackInterval = Mathf.Max(Time.fixedDeltaTime, interval);
                unit.attackIntervalFrame = (int)(unit.attackInterval / Time.fixedDeltaTime);
                break;
            case FuncType.MoveSpeed:
                if (unit is Soldier)
                {
                    ((Soldier)unit).speed = Raise(((Soldier)unit).speed);
                }
                break;
            case FuncType.AOEAttack:
                unit.aoeExtraDamage = (int)Raise(unit.aoeExtraDamage);
                break;
        }
    }
}
