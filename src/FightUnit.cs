/*
 * Holds the stats and presentation ids shared by combat units, and the Hp rules they all go
 * through. Setting Hp clamps it to the range 0 to MaxHp, refuses any change once the unit is dead,
 * refreshes the HP bar and then calls the virtual OnHpChange. The remaining virtual methods are
 * hooks that subclasses such as FightBuilding override. The target limit checks look up the type
 * part of StrId in TargetLimitData.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightUnit : MonoBehaviour
{
    public int ReplayId;
    public string StrId;

	public int Id;
    public string ServerId;

    public  FightUnitType UnitType { get; set; }

    public int Size;
    public Transform cachedTr;
    public FightUnitComponent fightUnitComp { get; set; }

	public UISlider HpBar;
	protected Transform hpBarTr;

    public int MaxHp;
    public int hp;

    public Transform targetPointT;		//used to find target that where fight unit 's target attack point

    public float bulletSpeed;
    
    public float WaitAttackAniTime;

    public int Level { get; set; }
    public float damageAffectRange;
    public float AoePercent;
    public int Defense;
    public int AirAttack;
    public int GroundAttack;
    public int aoeExtraDamage;
    public Side side;
    public int lastAttackFrame;
    public float attackInterval;
    public int attackIntervalFrame;
    public float Radius;
    public float AttackRadius;
    protected Vector3 lastShotPos;
    protected string shotEffectId;
    protected string shotAudioId;
    protected string hitAudioId;
    public string HitEffectId;
    public string HitAudio;
    protected Transform shotPosParentT;

    protected List<Transform> shotEffectTList;
    protected Vector3 hpBarPos = Vector3.zero;
    public Weapon weapon;
    
    public int damageType = 1;

    /// <summary>
    /// Only the collider's own object is searched; returns null when it carries no
    /// FightUnitComponent.
    /// </summary>
    public static FightUnit GetGObjFightUnit(Collider col)
    {
        FightUnitComponent comp = col.GetComponent<FightUnitComponent>();
        if (comp == null)
            return null;
        return comp.fightUnit;
    }

    protected virtual void OnHpChange(int oldHp)
    {

    }

    public void RefreshHpBar()
    {
		if (HpBar == null) return;

		// Fraction of full health: hp 25 of MaxHp 100 gives 0.25.
		HpBar.value = hp*1f / MaxHp;
		
		if(FightCtrl.instance == null)
			return;
		
		// Visibility is managed only during a fight: the bar hides at full health and shows below
		// it.
		if(hp >= MaxHp)
		{
			if(hpBarTr.gameObject.activeInHierarchy)
				hpBarTr.gameObject.SetActive(false);
		}
		else
		{
			if(!hpBarTr.gameObject.activeInHierarchy)
				hpBarTr.gameObject.SetActive(true);
		}
    }

    public int Hp
    {
        get
        { 
            return hp; 
        }
        set
        {
            int oldHp = hp;
			
			// A dead unit cannot be healed or revived.
			if(oldHp <= 0) return;
			
			// Healing at full health is ignored and fires no OnHpChange.
			if(hp == MaxHp && value > hp) return;
			
            // Values are clamped: with MaxHp 100 and hp 30, setting -10 stores 0 and setting 150
            // stores 100.
            hp = value;
            if (hp < 0)
            {
                hp = 0;
            }
			if(hp > MaxHp)
			{
				hp = MaxHp;
			}
            RefreshHpBar();
            // Subclasses are notified after the bar refreshes; setting the same value still fires
            // this.
            OnHpChange(oldHp);
        }
    }

    protected bool CheckTargetLimitSoldier(FightUnit target)
    {
        // The type is the part of StrId before the first underscore, so abc_2 gives abc; a table
        // value above zero allows the target.
        string[] tmpArr = target.StrId.Split('_');
        string targetTypeId = tmpArr[0];

        tmpArr = StrId.Split('_');

        string thisTypeId = tmpArr[0];

        if (System.Convert.ToSingle(TargetLimitData.GetValueByKey(thisTypeId, targetTypeId)) > 0f)
        {
            return true;
        }

        return false;
    }

    protected bool CheckTargetLimitBuilding(FightUnit target)
    {
        string[] tmpArr = StrId.Split('_');
        string thisType = tmpArr[0];
        // Looks up this unit's type against one fixed column, so every building target gets the
        // same answer.
        if (System.Convert.ToSingle(TargetLimitData.GetValueByKey(thisType, "s002")) > 0f)
        {
            return true;
        }

        return false;
        
    }

    public virtual void ModiAttackRadius(float range)
    { }

    public void HandleBuffList(List<Buff> buffList)
    {
        if (buffList == null) return;
        UtilLog.LogDebug("Buff not null~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + StrId);
        // Buffs are applied to this unit in list order.
        foreach (var buf in buffList)
        {
            buf.Do(this);
        }
    }

    public virtual void PlayHitEffect(string effectId)
    { 
        
    }

    protected virtual void InitShotPosParentT()
    {
        shotPosParentT = transform;
    }

    public virtual void PlayShotEffect()
    {
        UtilLog.LogNormal("parent PlayShotEffect~~~~~~~~~~");
        // Plays the shot sound for any non-null id, while PlayShotAudio also skips empty ids.
        if (shotAudioId != null)
        {
            AudioManager.PlayFightAudio(shotAudioId);
        }
    }

    public virtual void PlayShotAudio()
    {
        if (shotAudioId != null && shotAudioId.Length > 0)
        {
            AudioManager.PlayFightAudio(shotAudioId);
        }
    }

    public virtual Vector3 GetLastShotPos()
    {
        return lastShotPos;
    }

    public virtual Vector2 GetV2Pos()
    {
        // Maps world x and z onto the 2D plane and drops the height.
        Vector3 pos = transform.position;
        return new Vector2(pos.x, pos.z);
    }

    public virtual void SCUpdate()
    { }
}
