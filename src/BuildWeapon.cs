/*
 * Targeting and firing loop for building weapons. Collider enter and exit events keep a map of
 * enemy soldiers this weapon can hit. SelectTarget picks a target from that map, and SCUpdate
 * fires on it once the owner's attack interval has passed. On each SCUpdate call, a delayed hit
 * set up by an attack animation is checked first, before the interval gate.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class BuildWeapon : Weapon
{
    /// <summary>
    /// Keyed by soldier Id, so a repeated enter event for the same soldier overwrites its entry
    /// rather than adding a second one.
    /// </summary>
    protected Dictionary<int, Soldier> inRangeSoldierMap = new Dictionary<int, Soldier>();
    
    protected BuildWeapon()
    {
    }


    /// <summary>
    /// Air soldiers need AirAttack above zero and ground soldiers need GroundAttack above zero; a
    /// soldier with any other move way passes.
    /// </summary>
    protected bool CheckCanAttackByMoveWay(Soldier soldier)
    {
        if(soldier.moveWay == MoveWay.MoveAir && AirAttack <= 0)
        {
            return false;
        }
        if (soldier.moveWay == MoveWay.MoveGround && GroundAttack <= 0)
        {
            return false;
        }
        return true; ;
    }
    

    
    protected bool IsFightUnitAttackable(FightUnit fightUnit)
    {
        if (fightUnit == null)
        {
            return false;
        }
        
        if (fightUnit.side == this.owner.side || fightUnit.UnitType != FightUnitType.Soldier)
        {
            return false;
        }

        Soldier soldier = (Soldier)fightUnit;

        bool canAttack = CheckCanAttackByMoveWay(soldier);
        if (!canAttack)
        {
            return false;
        }

        return true;
    }

    public override void OnColliderEnter(Collider col)
    {
        FightUnit fightUnit = FightUnit.GetGObjFightUnit(col);
        if (!IsFightUnitAttackable(fightUnit))
        {
            return;
        }
        Soldier soldier = (Soldier)fightUnit;
        inRangeSoldierMap[soldier.Id] = soldier;
    }

    public override void OnColliderExit(Collider col)
    {
        FightUnit fightUnit = FightUnit.GetGObjFightUnit(col);
        if (!IsFightUnitAttackable(fightUnit))
        {
            return;
        }

        Soldier soldier = (Soldier)fightUnit;
        inRangeSoldierMap.Remove(soldier.Id);
    }

    protected bool InAttackRange(FightUnit fightUnit)
    {
        Soldier soldier = (Soldier)fightUnit;
        return inRangeSoldierMap.ContainsKey(soldier.Id);
    }

    protected float CalcSoldierSelectWeight(Soldier soldier)
    {
        // Lower weight wins, so near and weak soldiers are preferred; Hp 100 at distance 4 gives
        // 30 * 16 = 480.
        float w = soldier.Hp * 0.3f ;
        return (soldier.GetV2Pos() - owner.GetV2Pos()).sqrMagnitude * w;
    }

    protected override void SelectTarget()
    {
        // The current target is kept while it is alive and still in the map; only otherwise is a
        // new one chosen.
        if (target != null)
        {
            if (target.Hp <= 0 || !InAttackRange(target))
            {
                target = null;
            }
        }
        if (target != null)
        {
            return;
        }
        // A soldier whose weight reaches this start value is never picked, and with an empty map
        // the target stays null.
        float minWeight = 100000000;
        float w = 0;
        foreach(KeyValuePair<int, Soldier> kv in inRangeSoldierMap){
            Soldier soldier = kv.Value;
			if (soldier == null) {
				continue;
			}
            if (soldier.Hp <= 0)
            {
                continue;
            }
            w = CalcSoldierSelectWeight(soldier);
            if (w < minWeight)
            {
                target = soldier;
                minWeight = w;
            }
        }
    }

    public override void SCUpdate()
    {
        if (IsWaitAttackAni && Time.fixedTime - AttackAnimStartTime > WaitAttackAniTime)
        {
            if (WaitingTarget != null && WaitingTarget.Hp > 0)
            {
                ActualAttack(WaitingTarget);
            }
        }
        
        
        frame++;
        // The gate uses the owner's interval and last attack frame: with an interval of 45 and a
        // last attack at frame 100, the next shot is tried at frame 145.
        if (GetFrameCnt() - owner.lastAttackFrame < owner.attackIntervalFrame)
        {
            return;
        }

        SelectTarget();
        if (this.owner is FightBuilding)
        {
            ((FightBuilding)this.owner).OnTargetChanged(target);
        }

        if (target == null)
        {
            return;
        }

        if (target.Hp <= 0)
        {
            return;
        }


        AttackTarget(target);
        owner.lastAttackFrame = frame;

    }

}
