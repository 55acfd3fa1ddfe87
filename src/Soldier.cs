/*
 * Runs one combat unit through a fight. Init loads its stats from ArmyNatureInfo by type and level
 * and builds its target point, shot points and NavMoveHandler. InitSensor and InitHpBar add the
 * range trigger and the health bar. Each tick, SCUpdate either tears down a dead soldier or prunes
 * its in-range map, runs AIUpdate to pick or revise an Order, and then advances that order, its
 * current Action and movement. The sensor callbacks and the Add methods fill the attacker lists
 * and in-range map, which CanAttack filters and the AI reads. Setting order or action also
 * refreshes the mirrored OrderType, ActionType and replay state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Soldier : FightUnit {

    /// <summary>
    /// Soldiers that have hit this one, added only through AddAttackMeSoldier after CanAttack
    /// passes. GetAttackMeSoldier returns the first usable entry, and only ClearAttackMeSoldier
    /// empties the list.
    /// </summary>
    public List<Soldier> attackMeSoldierList = new List<Soldier>();
    /// <summary>
    /// Buildings that have hit this one, filled by AddAttackMeBuilding and read by
    /// GetAttackMeBuilding and DetectUnderAttackStatus.
    /// </summary>
    public List<FightBuilding> AttackMeBuildings = new List<FightBuilding>();
    /// <summary>
    /// Attackable soldiers currently inside the range sensor, keyed by Id. Entries are added on
    /// trigger enter and removed on exit, and dead ones are dropped every seventh frame by
    /// AttackRangeMapUpdate.
    /// </summary>
    public Dictionary<int, Soldier> inAttackRangeMap = new Dictionary<int, Soldier>();
	
    public int lastAttackMeSoldierId;
    /// <summary>
    /// Frame of the latest hit. UpdateAttackSideOrder switches to a guard order while fewer than 15
    /// frames have passed since it, and a value of 0 turns that check off.
    /// </summary>
    public int lastAttackedFrame;

    /// <summary>
    /// Mirror of order.orderType kept by the order setter; it is Null when no order is set.
    /// </summary>
    public OrderType OrderType;
    public FightUnit target;
    private Order _order;
    /// <summary>
    /// Assigning null resets OrderType to Null, and any other order copies its orderType, so
    /// OrderType stays in step as long as orders are replaced through this property.
    /// </summary>
    public Order order
    {
        get { return _order; }
        set
        {
            _order = value;
            if (_order == null)
            {
                OrderType = OrderType.Null;
            }
            else
            {
                OrderType = value.orderType;
            }
        }
    }

    private Action _action;
    public ActionType ActionType;
    /// <summary>
    /// The setter stores the new action and calls OnActionChanged before ActionType is updated.
    /// OnActionChanged reads _action, so it sees the new action even though ActionType still holds
    /// the old value at that moment.
    /// </summary>
    public Action action
    {
        get { return _action; }
        set
        {
            _action = value;
            OnActionChanged();
            if (_action != null)
            {
                ActionType = _action.actionType;
            }
            else
            {
                ActionType = ActionType.Null;
            }
        }
    }
    public string Type { get; set; }

    /// <summary>
    /// Spot recorded from transform.position whenever a defense order is created.
    /// </summary>
    public Vector3 originalPos = Vector3.zero;
    public NavMoveHandler moveHandler;
    public NavMeshAgent Agent;
    public bool isHelpSoldier;

    private ObstDetector obstDetector;
    public Vector2 detectorDirection;
    private float detectorOffsetLen;//指挥器的初始位置偏移长度

	
    /// <summary>
    /// Realtime stamp of the last Give...Order call. UpdateAttackSideOrder leaves orders alone for
    /// 0.5 seconds after it, and 0 means no order was ever given.
    /// </summary>
    private float lastGiveOrderTime = 0;

    /// <summary>
    /// Set twice in Init: first to half the data size so melee reach can be widened, then replaced
    /// by the nav radius.
    /// </summary>
    public float BodyRadius = 0.5f;

    /// <summary>
    /// Selects which defense order NewDefenseOrder and UpdateDefenseOrder create, and which icon
    /// child the command icon enables.
    /// </summary>
    public SoldierCommandState commandState = SoldierCommandState.Defense;
    public float createTime = -1f;

    private bool isSelect;
    public MoveWay moveWay;

    public AttackType attackType;
    public Vector3 targetPointPos;
    public Sensor attackRangeSensor;

    public Animation animationCtrl;
    public Animator animatorCtrl;
    /// <summary>
    /// Zero, one or two shot points found by InitEffectShotList; the shot effects pick one at
    /// random.
    /// </summary>
    private List<Transform> shotEffectPosList;
    private string dieAudioId;
 
    public float speed;
    //aoe伤害的额外值，须手动编辑
    public int extraAoeDamage;

    //子弹prefab路径
    public string bulletPrefabPath;
    public int population;
    //子弹移动方式
    public BulletMoveWay bulletMoveWay;
    /// <summary>
    /// Replaced in Init by the list SoldierAudioInfo returns for this type.
    /// </summary>
    private List<string> orderAudios = new List<string>();
    public List<string> OrderAudios { get { return orderAudios; } }
    public Int2 ScaledPos { get; set; }
    /// <summary>
    /// Ignores null or dead soldiers, soldiers already listed and soldiers this one cannot attack,
    /// so the list holds each attacker once.
    /// </summary>
    public void AddAttackMeSoldier(Soldier soldier)
    {
        if (soldier == null || soldier.Hp <= 0)
        {
            return;
        }
        if (!attackMeSoldierList.Contains(soldier))
        {
            if (CanAttack(soldier))
            {
                attackMeSoldierList.Add(soldier);
            }
        }
    }
    /// <summary>
    /// Applies the same filtering as AddAttackMeSoldier, but for buildings.
    /// </summary>
    public void AddAttackMeBuilding(FightBuilding fb)
    {
        if (fb == null || fb.Hp <= 0)
        {
            return;
        }
        if (!AttackMeBuildings.Contains(fb))
        {
            if (CanAttack(fb))
            {
                AttackMeBuildings.Add(fb);
            }
        }
    }

    private float waitAttackAniTime;
    private float waitAttackAniEndTime;
    private string runAniName;
    private string attack1AniName;
    private string attack2AniName;
    private string standAniName;

    /// <summary>
    /// Last clip started through the Animation component. Run and stand skip the cross-fade when
    /// already in that state, so their clip is not restarted on every call.
    /// </summary>
    private SoldierAnimationState animState;

    /// <summary>
    /// Picks one shot point at random and records its position in lastShotPos even when there is no
    /// effect to play. An empty shot list leaves lastShotPos unchanged.
    /// </summary>
    public override void PlayShotEffect()
    {
        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }

        int index = UnityEngine.Random.Range(0, shotEffectPosList.Count);
        Transform myTr = shotEffectPosList[index];
        lastShotPos = myTr.position;
        if (shotEffectId == null || shotEffectId.Length == 0)
        {
            return;
        }
        EffectManager.PlayFightEffect(shotEffectId, myTr, Vector3.zero, Quaternion.identity, Vector3.one, false);
    }
	
    /// <summary>
    /// Uses the same random shot-point choice as PlayShotEffect, but it also skips a destroyed
    /// point and does not update lastShotPos.
    /// </summary>
    private void PlayExplodeEffect()
    {
        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }

        int index = UnityEngine.Random.Range(0, shotEffectPosList.Count);
        Transform myTr = shotEffectPosList[index];
        if (myTr == null)
        {
            return;
        }
        if (shotEffectId == null || shotEffectId.Length == 0)
        {
            return;
        }
        // 播放爆炸效果
		
        EffectManager.PlayFightEffect(shotEffectId, myTr, Vector3.zero, Quaternion.identity, Vector3.one, true);		
    }
	
    public override void PlayHitEffect(string hitEffectId)
    {
        // The effect spawns BodyRadius above the target point in world space and is not parented
        // to the soldier. For example, a target point at height 1 with radius 0.5 gives height
        // 1.5.
        Vector3 pos = targetPointT.position + new Vector3(0f, BodyRadius, 0f);

        if (hitEffectId != null && hitEffectId.Length != 0)
        {
            EffectManager.PlayFightEffect(hitEffectId, null, pos, Quaternion.identity, Vector3.one, false);
        }
    }

    public float GetAttackInterval()
    {
        return attackInterval;
    }

    public float GetWaitAttackAniEndTime()
    {
        return waitAttackAniEndTime;
    }

    public float GetWaitAttackAniTime()
    {
        return waitAttackAniTime;
    }

    /// <summary>
    /// Only a drop in hp notifies the guide. Every change, up or down, is reported to FightCtrl
    /// with the old value.
    /// </summary>
    protected override void OnHpChange(int oldHp)
    {
        if (oldHp > hp)
        {
            FightGuide.OnUnderAttack(this);
        }
        FightCtrl.OnSoldierHpChange(this, oldHp);
    }
	
    /// <summary>
    /// Needs the Animation controller and a run clip name. The state check keeps the current clip
    /// playing through repeated calls while running.
    /// </summary>
    public void PlayRunAni()
    {
        if (animationCtrl == null)
        {
            return;
        }

        if (runAniName != null && runAniName.Length != 0)
        {
            if (animState != SoldierAnimationState.Run)
            {
                animationCtrl.CrossFade(runAniName);
                animState = SoldierAnimationState.Run;
            }
        }
    }

    /// <summary>
    /// The Animator path uses the integer AnimState parameter: 0 is stand, 1 run, 2 ground attack
    /// and 3 air attack.
    /// </summary>
    private void PlayRunAniByAnimator()
    {
        animatorCtrl.SetInteger("AnimState", 1);
    }

    public void PlayStandAni()
    {
        if (animationCtrl == null)
        {
            return;
        }

        if (standAniName != null && standAniName.Length != 0)
        {
            if (animState != SoldierAnimationState.Idle)
            {
                animationCtrl.CrossFade(standAniName);
                animState = SoldierAnimationState.Idle;
            }
        }
    }

    private void PlayStandAniByAnimator()
    {
        animatorCtrl.SetInteger("AnimState", 0);
    }

    /// <summary>
    /// Does not check the current state, so each call starts a new cross-fade. Random.Range with
    /// int bounds (0, 2) returns 0 or 1, so when a second clip exists each clip is chosen about
    /// half the time; without one, the first clip is always used.
    /// </summary>
    public void PlayAttackAni()
    {
        if (animationCtrl == null)
        {
            return;
        }

        if (attack1AniName != null && attack1AniName.Length != 0)
        {
            if (attack2AniName != null && attack2AniName.Length != 0 && UnityEngine.Random.Range(0, 2) == 1)
            {
                animationCtrl.CrossFade(attack2AniName);
                animState = SoldierAnimationState.Atk2;
            }
            else
            {
                animationCtrl.CrossFade(attack1AniName);
                animState = SoldierAnimationState.Atk1;
            }
        }
    }

    /// <summary>
    /// Plays the effect first, then the die audio; SCUpdate calls this once hp reaches zero.
    /// </summary>
    protected void PlayDie()
    {
        PlayDieEffect();
        PlayDieAudio();
    }
	
    public void PlayAttack()
    {
        PlayAttackAni();
		
        // Type "s004" uses the explode effect instead of the shot effect.
        if (Type == "s004")
        {
            PlayExplodeEffect();
        }
        else
        {
            PlayShotEffect();
        }
		
        PlayShotAudio();
        PlayShotAudio();
    }

    /// <summary>
    /// An Animator, if present, takes priority over the Animation clips. animState is set to Atk1
    /// even when no clip name is configured.
    /// </summary>
    public void PlayGroundAttack()
    {
        if (animatorCtrl != null)
        {
            PlayGroundAtkByAnimator();
            return;
        }
        if (animationCtrl == null)
        {
            return;
        }
        animState = SoldierAnimationState.Atk1;
        if (attack1AniName != null && attack1AniName.Length != 0)
        {
            animationCtrl.CrossFade(attack1AniName);
        }
    }

    private void PlayGroundAtkByAnimator()
    {
        animatorCtrl.SetInteger("AnimState", 2);
    }

    /// <summary>
    /// Makes the same effect choice as PlayAttack and plays one shot audio, without starting any
    /// animation.
    /// </summary>
    public void PlayAttackEffect()
    {
        if (Type == "s004")
        {
            PlayExplodeEffect();
        }
        else
        {
            PlayShotEffect();
        }
		
        PlayShotAudio();
    }

    /// <summary>
    /// Works like PlayGroundAttack, but uses Animator state 3 and the second attack clip.
    /// </summary>
    public void PlayAirAttack()
    {
        if (animatorCtrl != null)
        {
            PlayAirAtkByAnimator();
            return;
        }
        animState = SoldierAnimationState.Atk2;
        if (attack2AniName != null && attack2AniName.Length != 0)
        {
            animationCtrl.CrossFade(attack2AniName);
        }
    }

    private void PlayAirAtkByAnimator()
    {
        animatorCtrl.SetInteger("AnimState", 3);
    }

	
    /// <summary>
    /// Destroys every child object under each shot point, such as effects left attached there; the
    /// shot points themselves stay.
    /// </summary>
    public void DeleteShotEffect()
    {
        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }
        foreach (Transform attackPoint in shotEffectPosList)
        {
            if (attackPoint == null)
            {
                continue;
            }

            foreach (Transform go in attackPoint)
            {
                if (go != null)
                {
                    UnityEngine.Object.Destroy(go.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Looks for "ShotEffectPos" on this transform, then on each child, then on each grandchild,
    /// stopping at the first match, and repeats the same search for "ShotEffectPos_1".
    /// Transform.Find with a plain name checks only the direct children of the transform it is
    /// called on, hence the nested loops; points deeper than grandchildren are not found.
    /// </summary>
    private void InitEffectShotList()
    {
        shotEffectPosList = new List<Transform>();
        Transform myTr = transform.Find("ShotEffectPos");
        if (myTr == null)
        {
            foreach (Transform child in transform)
            {
                myTr = child.Find("ShotEffectPos");
                if (myTr != null)
                {
                    break;
                }

                foreach (Transform grand in child)
                {
                    myTr = grand.Find("ShotEffectPos");
                    if (myTr != null)
                    {
                        break;
                    }
                }
                // The inner break leaves only the grandchild loop, so this second check is what
                // stops the child loop once a match is found.
                if (myTr != null)
                {
                    break;
                }

            }
        }

        if (myTr != null)
        {
            shotEffectPosList.Add(myTr);
        }

        myTr = transform.Find("ShotEffectPos_1");
        if (myTr == null)
        {
            foreach (Transform child in transform)
            {
                myTr = child.Find("ShotEffectPos_1");
                if (myTr != null)
                {
                    break;
                }

                foreach (Transform grand in child)
                {
                    myTr = grand.Find("ShotEffectPos_1");
                    if (myTr != null)
                    {
                        break;
                    }
                }
                if (myTr != null)
                {
                    break;
                }

            }
        }
        if (myTr != null)
        {
            shotEffectPosList.Add(myTr);
        }
    }
    //士兵初始化接口
    public void Init(string type, int level)
    {
        // Must run before the soldier is used. It fills stats for the id built from type and
        // level, then creates animation names, the target point, shot points and the move handler.
        // The side is always set to attackSide here.
        orderAudios = SoldierAudioInfo.GetSoldierOrderAudio(type);

        this.Type = type;
        this.Level = level;
        this.StrId = UtilString.GetIdFromTypeLevel(type, level);

        population = ArmyNatureInfo.GetInt(this.StrId, "population");
        hp = MaxHp = ArmyNatureInfo.GetSoldierHp(this.StrId);
        GroundAttack = ArmyNatureInfo.GetGroundAttack(this.StrId);
        AirAttack = ArmyNatureInfo.GetAirAttack(this.StrId);
        // Half the data size serves only to widen melee reach just below and is overwritten by the
        // nav radius later on. For example, size 1 gives 0.5, and an attackNear unit with attack
        // radius 1.2 ends up with 1.7.
        BodyRadius = ArmyNatureInfo.GetSoldierSize(this.StrId) / 2.0f;
        AttackRadius = ArmyNatureInfo.GetAttackRadius(this.StrId);
        Defense = ArmyNatureInfo.GetInt(this.StrId, "defense");
        attackType = (AttackType)ArmyNatureInfo.GetAttackType(this.StrId);
        if (attackType == AttackType.attackNear)
        {
            // AttackRadius is widened by BodyRadius here only if attackType, read from data just
            // above, is attackNear.
            AttackRadius += BodyRadius;
        }
        int moveWayI = ArmyNatureInfo.GetMoveWay(this.StrId);
        this.moveWay = (MoveWay)moveWayI;
        attackInterval = ArmyNatureInfo.GetFloat(this.StrId, "attackInterval");
        // Converts the interval into physics frames and truncates. For example, 1.0 s at a 0.02 s
        // fixed step gives 50 frames, and 0.05 s gives 2.5, truncated to 2.
        attackIntervalFrame = (int)(attackInterval / Time.fixedDeltaTime);
        // A data value of 0 falls back to ground movement.
        if (this.moveWay == 0) this.moveWay = MoveWay.MoveGround;
        this.side = Side.attackSide;

        bulletPrefabPath = ArmyNatureInfo.GetString(StrId, "Bullet");
        bulletMoveWay = (BulletMoveWay)(byte)ArmyNatureInfo.GetInt(this.StrId, "BulletMoveWay");
        bulletSpeed = ArmyNatureInfo.GetFloat(this.StrId, "CannonSpeed");
        this.UnitType = FightUnitType.Soldier;

        BodyRadius = ArmyNatureInfo.GetNavRadius(this.StrId);
        // Air units are lifted to height 4.5, and InitSensor later places their sensor 3 units
        // below the body.
        if (moveWay == MoveWay.MoveAir)
        {
            transform.position = new Vector3(transform.position.x, 4.5f, transform.position.z);
        }

        waitAttackAniTime = ArmyNatureInfo.GetFloat(this.StrId, "waitAttackAniTime");
        waitAttackAniEndTime = ArmyNatureInfo.GetFloat(this.StrId, "waitAttackAniEndTime");

        speed = ArmyNatureInfo.GetSpeed(this.StrId);
        shotEffectId = ArmyNatureInfo.GetShotEffectId(this.StrId);

        HitEffectId = HitDataInfo.GetHitEffectId(this.Type);
		
        shotAudioId = ArmyNatureInfo.GetShotAudioId(this.StrId);
        hitAudioId = ArmyNatureInfo.GetHitAudioId(this.StrId);
        dieAudioId = ArmyNatureInfo.GetString(this.StrId, "DieAudio");
        damageType = ArmyNatureInfo.GetDamageTargetType(this.StrId);
        damageAffectRange = ArmyNatureInfo.GetAffectedRange(this.StrId);
        // The data holds a percentage, so 50 becomes 0.5.
        AoePercent = ArmyNatureInfo.GetAoePercent(this.StrId) / 100f;
        // InitAnimation and InitTargetPoint look up data by StrId, which is set above, so these
        // calls must stay after it.
        InitAnimation();
        InitTargetPoint();
        InitObstDetector();

        InitEffectShotList();
        InitMoveHandler();
    }


    public SoldierAnimationState AnimState { get { return animState; } }
    public ReplayState ReplayState { get; set; }
    /// <summary>
    /// True while the soldier's Id has an entry in the range map. The soldier must be non-null,
    /// since its Id is read.
    /// </summary>
    public bool InAttackRange(Soldier soldier)
    {
        return inAttackRangeMap.ContainsKey(soldier.Id);
    }

    /// <summary>
    /// If a bar already exists, destroys it and builds the replacement one frame later in
    /// InitHpBarDelay; otherwise builds it now. The prefab depends on side, the position comes from
    /// data while hpBarPos is still zero, and the bar starts hidden.
    /// </summary>
    public void InitHpBar()
    {
        if (hpBarTr != null)
        {
            GameObject.Destroy(hpBarTr.gameObject);
            StartCoroutine(InitHpBarDelay());
            return;
        }
        string prefab = (side == Side.attackSide) ? "Effect/SoldierHpBarAttack.prefab" : "Effect/SoldierHPBar.prefab";
        string path = string.Format(prefab);

        UnityEngine.Object hpBarPrefab = AssetManager.GetAsset(path);
        GameObject hpBarGo = (GameObject)GameObject.Instantiate(hpBarPrefab);
        hpBarGo.transform.parent = this.transform;
        hpBarGo.name = string.Format("Hp {0}", transform.name);
        if (hpBarPos == Vector3.zero)
        {
            hpBarPos = ArmyNatureInfo.GetHpBarPos(StrId);
        }
        hpBarGo.transform.localPosition = hpBarPos;
        this.HpBar = hpBarGo.GetComponentInChildren<UISlider>();
        // hpBarTr is the slider's parent, the object that Update keeps upright and ShowSelection
        // toggles.
        hpBarTr = HpBar.transform.parent;
        hpBarTr.gameObject.SetActive(false);
    }

    IEnumerator InitHpBarDelay()
    {
        // Waits one frame because Unity's Destroy takes effect only after the current frame's
        // update, so the old bar is gone before the new one is created.
        yield return null;

        string prefab = (side == Side.attackSide) ? "Effect/SoldierHpBarAttack.prefab" : "Effect/SoldierHPBar.prefab";
        string path = string.Format(prefab);

        UnityEngine.Object hpBarPrefab = AssetManager.GetAsset(path);
        GameObject hpBarGo = (GameObject)GameObject.Instantiate(hpBarPrefab);
        hpBarGo.transform.parent = this.transform;
        hpBarGo.name = string.Format("Hp {0}", transform.name);
        if (hpBarPos == Vector3.zero)
        {
            hpBarPos = ArmyNatureInfo.GetHpBarPos(StrId);
        }
        hpBarGo.transform.localPosition = hpBarPos;
        this.HpBar = hpBarGo.GetComponentInChildren<UISlider>();
        hpBarTr = HpBar.transform.parent;
        hpBarTr.gameObject.SetActive(false);
    }

    /// <summary>
    /// Requires InitHpBar to have set hpBarTr.
    /// </summary>
    public Vector3 GetHpBarPos()
    {
        return hpBarTr.transform.position;
    }

    protected void InitMoveHandler()
    {
        // Adds a new NavMoveHandler component on each call. CanAttack on another soldier reads
        // that soldier's moveHandler.moveWay, so targets must have run Init.
        this.moveHandler = this.gameObject.AddComponent<NavMoveHandler>();
        this.moveHandler.Init(this);
    }

    protected void InitObstDetector()
    {
    }

    public ObstDetector GetObstDetector()
    {
        return obstDetector;
    }

    /// <summary>
    /// Creates a child named "TargetPoint" at the local offset stored under "hitpos". Hit and die
    /// effects are placed from this point.
    /// </summary>
    protected void InitTargetPoint()
    {
        GameObject targetPoint = new GameObject("TargetPoint");
        targetPoint.transform.parent = this.transform;
        this.targetPointT = targetPoint.transform;

        this.targetPointPos = ArmyNatureInfo.GetVector3(this.StrId, "hitpos");
        targetPoint.transform.localPosition = this.targetPointPos;
    }



    protected void PlayDieAudio()
    {
        if (dieAudioId != null && dieAudioId.Length != 0)
        {
            AudioManager.PlayFightAudio(dieAudioId);
        }
    }

    /// <summary>
    /// Reads the effect id from data at death and attaches the effect to the target point.
    /// </summary>
    protected void PlayDieEffect()
    {
        string dieEffectId = ArmyNatureInfo.GetString(StrId, "DieEffect");
        if (dieEffectId == null || dieEffectId.Length == 0)
        {
            return;
        }
        UtilLog.LogNormal("PlayDieEffect:" + dieEffectId);
        EffectManager.PlayFightEffect(dieEffectId, targetPointT, Vector3.zero, Quaternion.identity, Vector3.one, true);
    }

    /// <summary>
    /// On the same side, buildings are never targets, and a soldier is a target only when this
    /// soldier is a doctor and the other is not. Across sides, a doctor targets nothing. Soldier
    /// targets then need AirAttack &gt; 0 if airborne or GroundAttack &gt; 0 if grounded, and
    /// buildings need GroundAttack &gt; 0. For example, a non-doctor with GroundAttack 10 and
    /// AirAttack 0 can hit an enemy ground soldier or building but not an air soldier.
    /// </summary>
    public bool CanAttack(FightUnit fightUnit)
    {
        if (this.side == fightUnit.side)
        {
            if (fightUnit.UnitType == FightUnitType.Build)
            {
                return false;
            }
            
            // The cast assumes that any same-side unit that is not a building is a Soldier.
            Soldier targetSoldier = (Soldier)fightUnit;
            if (!IsDoctor() || (IsDoctor() && targetSoldier.IsDoctor()))
            {
                return false;
            }
        }
        else
        {
            // 对方的单位，如果是医生，则是打不动的
            if (IsDoctor())
            {
                return false;
            }
        }

        if (fightUnit.UnitType == FightUnitType.Soldier)
        {
            Soldier soldier = (Soldier)fightUnit;
            // The target's move handler decides whether it counts as air or ground, so the target
            // soldier must be initialised.
            if (soldier.moveHandler.moveWay == MoveWay.MoveAir && AirAttack <= 0)
            {
                return false;
            }

            if (soldier.moveHandler.moveWay == MoveWay.MoveGround && GroundAttack <= 0)
            {
                return false;
            }
        }else
        {
            if (this.IsDoctor())
            {
                return false;
            }

            if (this.GroundAttack <= 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Trigger-enter callback from the range sensor; units without a FightUnitComponent, or that
    /// cannot be attacked, are ignored. If the current order is moving to attack a building and
    /// that building enters range, the attack action starts at once. Other non-soldiers are not
    /// tracked.
    /// </summary>
    public void OnAttackRangeEnter(Collider col)
    {
        FightUnitComponent fightUnitComponent = col.transform.GetComponent<FightUnitComponent>();
        if (!fightUnitComponent)
        {
            return;
        }
        FightUnit fightUnit = fightUnitComponent.fightUnit;
        if (!CanAttack(fightUnit))
        {
            return;
        }
        if (order != null && order.orderType == OrderType.MoveToAttackBuild)
        {
            //第一次接触到建筑物时，开始攻击建筑物
            if (fightUnitComponent.fightUnit == order.target)
            {
                action = new AttackBuildAction(this, order.target);
                return;
            }
        }
        if (fightUnit.UnitType != FightUnitType.Soldier)
        {
            return;
        }
        Soldier soldier = (Soldier)fightUnit;
        // Indexer assignment, so a repeat enter for the same Id replaces the entry instead of
        // throwing.
        inAttackRangeMap[fightUnit.Id] = soldier;
    }

    /// <summary>
    /// Removal uses the same CanAttack filter as entry. A unit that was never added leaves the map
    /// unchanged.
    /// </summary>
    public void OnAttackRangeExit(Collider col)
    {
        FightUnitComponent fightUnitComponent = col.transform.GetComponent<FightUnitComponent>();
        if (!fightUnitComponent)
        {
            return;
        }
        FightUnit fightUnit = fightUnitComponent.fightUnit;
        if (!CanAttack(fightUnit))
        {
            return;
        }
        inAttackRangeMap.Remove(fightUnit.Id);
    }

    /// <summary>
    /// Doctors are the types "s002" and "s006". NewAttackOrder, NewDefenseOrder and
    /// UpdateDefenseOrder repeat the same test inline.
    /// </summary>
    public bool IsDoctor()
    {
        return Type.Equals("s002") || Type.Equals("s006");
    }

    /// <summary>
    /// The sensor radius equals AttackRadius, widened by half for defenders in Attack state except
    /// type "s002"; for example, radius 4 becomes 6. The sensor collider must be a SphereCollider.
    /// </summary>
    private void ChangeSensorColRadius()
    {
        var sc = (SphereCollider)attackRangeSensor.collider;
        sc.radius = AttackRadius;
        if (commandState == SoldierCommandState.Attack
            && !Type.Equals("s002")
            && side == Side.defenseSide)
        {
            sc.radius = 1.5f * sc.radius;
        }
    }

    /// <summary>
    /// Spawns the sphere prefab as a child, hooks its trigger callbacks to the range methods and
    /// puts it on a layer chosen by side and doctor status. Side, moveWay and AttackRadius must
    /// already be set.
    /// </summary>
    public void InitSensor()
    {
        var prefab = AssetManager.GetAsset("Colliders/Sphere.prefab");

        GameObject gameObject = (GameObject)GameObject.Instantiate(prefab);
        gameObject.transform.parent = this.transform;
        gameObject.transform.localPosition = Vector3.zero;
        if (moveWay == MoveWay.MoveAir)
        {
            gameObject.transform.localPosition = new Vector3(0, -3, 0);
        }

        attackRangeSensor = gameObject.AddComponent<Sensor>();
        attackRangeSensor.OnTriggerEnterCB = this.OnAttackRangeEnter;
        attackRangeSensor.OnTriggerExitCB = this.OnAttackRangeExit;

        gameObject.layer = side == Side.attackSide
                               ? LayerMask.NameToLayer(IsDoctor() ? "AtkDoctorSensor" : "AtkSoldierSensor")
                               : LayerMask.NameToLayer(IsDoctor() ? "DefDoctorSensor" : "DefSoldierSensor");

        ChangeSensorColRadius();
    }

    //修改攻击范围
    public override void ModiAttackRadius(float range)
    {
        // Updates the sensor immediately, so InitSensor must have run before this is called.
        this.AttackRadius = range;
        ChangeSensorColRadius();
    }

    public void Start()
    {
        // Uses the Animation found through the Component.animation shortcut first, falling back to
        // the first Animation on itself or a child. The Animator is looked up only on this object.
        if (animation != null)
        {
            animationCtrl = animation;
        }
        else
        {
            animationCtrl = transform.GetComponentInChildren<Animation>();
        }

        animatorCtrl = transform.GetComponent<Animator>();

        PlayStandAni();
    }

    //移动
    public void Move(Vector2 pos)
    {
        // A float is unequal to itself only when it is NaN, so a NaN coordinate aborts the move.
        // The 2D point maps to world x and z with the height kept, and the soldier is placed there
        // directly rather than pathed.
        if (pos.x != pos.x || pos.y != pos.y)
        {
            return;
        }
        Vector3 destV3 = new Vector3(pos.x, cachedTr.position.y, pos.y);
        cachedTr.position = destV3;
    }

    void Awake()
    {
        // Cached transform used by Move and ChangeFaceDirection. Awake runs when the component is
        // created, before Start.
        this.cachedTr = transform;
    }

    void Update()
    {
        // Resets the world rotation every frame, so the bar and icon stay unrotated as the soldier
        // turns.
        if (HpBar != null)
        {
            HpBar.transform.parent.rotation = Quaternion.identity;
        }
        if (commandStateIcon != null)
        {
            commandStateIcon.rotation = Quaternion.identity;
        }
    }
	
    //设置为追击敌方单位
    public void GiveChaseAttackSoldierOrder(Soldier targetSoldier, bool isManual = false)
    {
        // A range of -1 leaves the order's own range in place.
        GiveChaseAttackSoldierOrder(targetSoldier, -1, isManual);
    }
    public void GiveChaseAttackSoldierOrder(Soldier targetSoldier, float range, bool isManual = false)
    {
		
        // Each give-order method stamps the time, stops current movement, installs the order and
        // reports it to FightCtrl. The stamp gives the order a 0.5 second grace period in
        // UpdateAttackSideOrder.
        lastGiveOrderTime = Time.realtimeSinceStartup;
        this.moveHandler.Stop();
        var order = new ChaseAttackSoldierOrder(this, targetSoldier, true);
        // Only positive ranges override, so 0 and -1 both keep the default.
        if (range > 0)
        {
            order.SetTargetRange(range);
        }
        this.order = order;
        order.IsManual = isManual;
        FightCtrl.OnOperateSoldier(this, order);
        TeachFightGuide.OnGiveChaseAttackSoldierOrder(targetSoldier);
    }

    public void GiveMoveOrder(Vector2 target, bool isManual = false)
    {
        lastGiveOrderTime = Time.realtimeSinceStartup;
        this.moveHandler.Stop();
        MoveToOrder order = new MoveToOrder(this, target);
        this.order = order;
        order.IsManual = isManual;
        FightCtrl.OnOperateSoldier(this, order);
    }

    public void GiveAttackBuildOrder(FightBuilding fb, bool isManual = false)
    {
        // Null or unattackable buildings return without touching the current order or the time
        // stamp.
        if (fb == null)
        {
            return;
        }
        if (!CanAttack(fb))
        {
            return;
        }
        lastGiveOrderTime = Time.realtimeSinceStartup;
        this.moveHandler.Stop();
        MoveToAttackBuild attackBuilding = new MoveToAttackBuild(this, fb);
        this.order = attackBuilding;
        attackBuilding.IsManual = isManual;
        FightCtrl.OnOperateSoldier(this, order);
        TeachFightGuide.OnGiveAttackBuildOrder(fb);
    }

    private void InitAnimation()
    {
        runAniName = ArmyNatureInfo.GetString(StrId, "ani_run");
        attack1AniName = ArmyNatureInfo.GetString(StrId, "ani_attack1");
        attack2AniName = ArmyNatureInfo.GetString(StrId, "ani_attack2");
        standAniName = ArmyNatureInfo.GetString(StrId, "ani_stand");
    }

    /// <summary>
    /// Returns the building with the smallest squared 2D distance, starting from a cap of 100000.
    /// Buildings farther than about 316 units are skipped, and null comes back if none is closer.
    /// The &lt;= comparison lets a later building win a tie.
    /// </summary>
    private FightBuilding FindNearestFightBuilding()
    {

        float minDist = 100000;
        FightBuilding nearestBuilding = null;
        FightBuilding build = null;
        foreach (KeyValuePair<int, FightBuilding> item in FBManager.Instance().fightBuildingMap)
        {
            build = item.Value;
            Vector2 sub = GetV2Pos() - build.GetV2Pos();
            if (sub.sqrMagnitude <= minDist)
            {
                minDist = sub.sqrMagnitude;
                nearestBuilding = build;
            }
        }

        return nearestBuilding;
    }

    /// <summary>
    /// Turns the 2D direction into a rotation about the up axis by mapping y to world z, so (0, 1)
    /// faces +z. The direction is stored without normalising.
    /// </summary>
    public void ChangeFaceDirection(Vector2 direction)
    {
        this.detectorDirection = direction;
        Quaternion destQ = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.y));
        this.cachedTr.rotation = destQ;
    }
    public void OldChangeDetectorDirection(Vector2 direction)
    {
        if (this.obstDetector == null)
        {
            return;
        }
        this.detectorDirection = direction.normalized;
        this.obstDetector.transform.position = this.transform.position + new Vector3(detectorDirection.x * detectorOffsetLen, this.transform.position.y, detectorDirection.y * detectorOffsetLen);
    }

    /// <summary>
    /// Stores the normalised direction and turns the detector to look one step along it in the xz
    /// plane. Does nothing while no detector exists.
    /// </summary>
    public void ChangeDetectorDirection(Vector2 direction)
    {
        if (this.obstDetector == null)
        {
            return;
        }
        this.detectorDirection = direction.normalized;
        Vector3 curPos = this.obstDetector.transform.position;
        Vector3 lookAtPos = new Vector3(curPos.x + direction.x, curPos.y, curPos.z + direction.y);
        this.obstDetector.transform.LookAt(lookAtPos);
    }

    /// <summary>
    /// Runs only on frames divisible by 7, such as 0, 7 and 14. Keys are collected first and
    /// removed afterwards, because removing from a Dictionary while enumerating it throws.
    /// </summary>
    private void AttackRangeMapUpdate()
    {
        if (FightCtrl.instance.Frame % 7 != 0)
        {
            return;
        }
        LinkedList<int> delKeys = new LinkedList<int>();
        foreach (KeyValuePair<int, Soldier> item in inAttackRangeMap)
        {
            Soldier soldier = item.Value;
            if (soldier.Hp <= 0)
            {
                delKeys.AddLast(item.Key);
            }
        }
        foreach (int key in delKeys)
        {
            inAttackRangeMap.Remove(key);
        }
    }

    /// <summary>
    /// A dead soldier is destroyed and removed, its death effects are played, and the tick stops.
    /// Otherwise, in a fight, pruning, AI, order and action run in that order, so the action sees
    /// this tick's order; movement always runs last.
    /// </summary>
    public override void SCUpdate()
    {
        if (Hp <= 0)
        {
            GameObject.Destroy(this.gameObject);
            SoldierUtil.DeleteSoldier(this);
            PlayDie();
            return;
        }
        if (FightCtrl.instance != null)
        {
            AttackRangeMapUpdate();
            AIUpdate();
            OrderUpdate();
            ActionUpdate();
        }
        MoveUpdate();
    }

    private void FindTargetSoldier()
    {
    }

    // 根据士兵类型，决定是导哪种单位
    private void NewAttackOrder()
    {
        // Doctors always heal. Other soldiers hold position when the fight is not in auto AI. In
        // auto AI, a soldier without ground attack guards and any other heads for the nearest
        // building, which is null if the search finds none.
        if (Type.Equals("s002") || Type.Equals("s006"))
        {
            order = new HealOrder(this);
        }
        else
        {
            if (!FightCtrl.instance.isAutoAI)
            {
                order = new PositionDefenseOrder(this);
                return;
            }
			
            if(GroundAttack == 0)
            {
                order = new GuardOrder(this);
            }
            else
            {
                FightBuilding fb = FindNearestFightBuilding();
                order = new MoveToAttackBuild(this, fb);
            }
        }
    }

    private void NewDefenseOrder()
    {
        // The current position becomes the spot for defense orders.
        originalPos = transform.position;
        if (Type.Equals("s002") || Type.Equals("s006"))
        {
            order = new HealOrder(this);
        }
        else
        {
            if (commandState == SoldierCommandState.Defense)
            {
                order = new GuardDefenseOrder(this);
            }
            else if (commandState == SoldierCommandState.Attack)
            {
                order = new PositionDefenseOrder(this);
            }
            else
            {
                order = new AgressiveDefenseOrder(this);
            }
        }
    }

    /// <summary>
    /// Drops the references held by the old order and action, clears the attacker list, and then
    /// builds a new defense order from commandState, making the same choice as NewDefenseOrder.
    /// </summary>
    public void UpdateDefenseOrder()
    {
        if (order != null)
        {
            order.target = null;
            order.targetSoldier = null;
            order = null;
        }
        if (action != null)
        {
            action.target = null;
            action = null;
        }
        ClearAttackMeSoldier();

        originalPos = transform.position;
        if (Type.Equals("s002") || Type.Equals("s006"))
        {
            order = new HealOrder(this);
        }
        else
        {
            if (commandState == SoldierCommandState.Defense)
            {
                order = new GuardDefenseOrder(this);
            }
            else if (commandState == SoldierCommandState.Attack)
            {
                order = new PositionDefenseOrder(this);
            }
            else
            {
                order = new AgressiveDefenseOrder(this);
            }
        }
    }
    /// <summary>
    /// The fight logic decides first, and the side-specific fallback runs only when it returns
    /// null. Without FightCtrl, the fallback runs directly.
    /// </summary>
    private void NewOrder()
    {
        if (FightCtrl.instance)
        {
            order = FightCtrl.instance.fightLogic.NewOrder(this);
            if (order != null)
                return;
        }
        if (this.side == Side.defenseSide)
        {
            NewDefenseOrder();
        }
        else
        {
            NewAttackOrder();
        }
    }

    /// <summary>
    /// Returns the first listed attacker that is non-null and still attackable, or null; entries
    /// are not removed here.
    /// </summary>
    public Soldier GetAttackMeSoldier()
    {
        if(attackMeSoldierList.Count > 0) {
            Soldier soldier = null;
            foreach (Soldier s in attackMeSoldierList) {
                if (s == null) {
                    continue;
                }
                if(CanAttack(s)) {
                    soldier = s;
                    break;
                }
            }
            return soldier;
        }
        return null;
    }

    public FightBuilding GetAttackMeBuilding()
    {
        if (AttackMeBuildings.Count > 0)
        {
            FightBuilding fbuilding = null;
            foreach (FightBuilding b in AttackMeBuildings)
            {
                if (b == null)
                {
                    continue;
                }
                if (CanAttack(b))
                {
                    fbuilding = b;
                    break;
                }
            }
            return fbuilding;
        }
        return null;
    }

    public void ClearAttackMeSoldier()
    {
        attackMeSoldierList.Clear();
    }

    /// <summary>
    /// On finding an attacker, replaces the order with a chase, drops the current action and
    /// records the attacker's Id.
    /// </summary>
    private bool UnderAttackCheck()
    {
        Soldier attackMeSoldier = GetAttackMeSoldier();
        if (attackMeSoldier != null)
        {
            order = new ChaseAttackSoldierOrder(this, attackMeSoldier, true);
            action = null;
            lastAttackMeSoldierId = attackMeSoldier.Id;
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Guard and heal orders are never revised here, and nothing changes within 0.5 s of a given
    /// order. A soldier that is not already chasing and has an attacker switches to chasing it.
    /// Otherwise, since &amp;&amp; binds before ||, a non-doctor with anyone in range, or any
    /// soldier hit fewer than 15 frames ago (for example hit at frame 100, now at 110), stops and
    /// guards.
    /// </summary>
    private void UpdateAttackSideOrder()
    {
        if (order.orderType == OrderType.Guard
            || order.orderType == OrderType.Heal
            || (lastGiveOrderTime != 0 && Time.realtimeSinceStartup < lastGiveOrderTime + 0.5f))
        {
            return;
        }
        if (order.orderType != OrderType.ChaseAttackSoldier)
        {
            if (UnderAttackCheck())
            {
                return;
            }
        }
        int currFrame = FightCtrl.instance.Frame;
        if (!IsDoctor() && inAttackRangeMap.Count > 0
            || (lastAttackedFrame != 0 && currFrame - lastAttackedFrame < 15))
        {
            order = new GuardOrder(this);
            action = null;
            moveHandler.Stop();
        }
    }

    private void UpdateOrder()
    {
        // Without FightCtrl, no revision happens.
        if (FightCtrl.instance)
        {
            if (side == Side.attackSide)
            {
                UpdateAttackSideOrder();
            }
            else
            {
                UpdateDefenseSideOrder();
            }
            return;
        }
    }

    private void UpdateDefenseSideOrder()
    {
        
    }

    /// <summary>
    /// Attack-side soldiers first react to attackers. An existing order is only revised. A new
    /// order is created only when FightCtrl allows one, and each creation is counted on FightCtrl.
    /// </summary>
    public void AIUpdate()
    {
        if (side == Side.attackSide)
        {
            DetectUnderAttackStatus();
        }

        if (order != null)
        {
            UpdateOrder();
            return;
        }

        if (FightCtrl.instance == null)
        {
            return;
        }

        if (!FightCtrl.instance || FightCtrl.instance.CanRequestNewOrder())
        {
            NewOrder();
            FightCtrl.instance.IncrCurrFrameOrderCount();
        }
    }

    /// <summary>
    /// Runs only in auto AI and never overrides a manual order. A current target that is still
    /// among the attackers is kept; otherwise the first attackable soldier is chased. Only if there
    /// is none is the same done for buildings, with a building target kept while it stays listed.
    /// </summary>
    private void DetectUnderAttackStatus()
    {
        if (!FightCtrl.instance.isAutoAI)
        {
            return;
        }

        if (order != null && order.IsManual)
        {
            return;
        }
        if (target != null && target is Soldier
            && attackMeSoldierList != null && attackMeSoldierList.Contains((Soldier)target))
        {
            return;
        }
        Soldier s = GetAttackMeSoldier();
        if (s != null && CanAttack(s))
        {
            target = s;
            GiveChaseAttackSoldierOrder(s);
            return;
        }
        if (target is FightBuilding
            && AttackMeBuildings != null && AttackMeBuildings.Contains((FightBuilding)target))
        {
            return;
        }
        FightBuilding b = GetAttackMeBuilding();
        if (b != null && CanAttack(b))
        {
            target = b;
            GiveAttackBuildOrder(b);
            return;
        }
    }

    public void OrderUpdate()
    {
        if (order == null)
        {
            return;
        }

        order.SCUpdate();
    }

    public void ActionUpdate()
    {
        // The action runs only while an order exists, so an action left without an order does not
        // advance.
        if (order == null || action == null)
        {
            return;
        }

        action.SCUpdate();
    }

    public void MoveUpdate()
    {
        if (moveHandler == null)
        {
            return;
        }

        moveHandler.SCUpdate();
    }

    /***SoldierCommander FixedUpdate***/
    public void FixedUpdate()
    {
        // Without FightCtrl, the soldier ticks itself at the fixed step; with it, SCUpdate is not
        // called from here.
        if (FightCtrl.instance == null)
        {
            SCUpdate();
        }
    }

    /// <summary>
    /// Reads the hierarchy path of the selection marker from data; a missing entry logs an error
    /// and returns before anything else changes. The marker is tinted through the shader property
    /// _TintColor. Outside a fight, the hp bar and command icon follow the selection, so hpBarTr
    /// must exist there.
    /// </summary>
    public void ShowSelection(bool show, Color col)
    {
        isSelect = show;

        String selectName = (String)ArmyNatureData.GetValueByKey(StrId, "select_hierarchy");
        if (string.IsNullOrEmpty(selectName))
        {
            UtilLog.LogError("no select of:" + StrId);
            return;
        }
        else
        {
            Transform selectTrans = this.transform.Find(selectName);
            if (selectTrans != null)
            {
                selectTrans.gameObject.SetActive(show);
                if (show)
                {
                    selectTrans.gameObject.renderer.material.SetColor("_TintColor", col);
                }
            }
        }

        if (FightCtrl.instance)
        {
            return;
        }
        hpBarTr.gameObject.SetActive(show);

        ShowCommandStateIcon(show);
    }

    public void ShowSelection(bool show)
    {
        // The default selection colour is opaque cyan.
        ShowSelection(show, new Color(0, 1, 1, 1));
    }

    public Transform commandStateIcon;
    /// <summary>
    /// States missing from this table map to an empty name, so no icon child matches and all are
    /// hidden.
    /// </summary>
    public static Dictionary<SoldierCommandState, string> commandStateIconNameTable = new Dictionary<SoldierCommandState, string>
    {
        {SoldierCommandState.Defense,"Defense"},
        {SoldierCommandState.Attack,"Attack"}
    };

    /// <summary>
    /// Stores the state even without an icon; the icon's children are switched only if the icon
    /// already exists.
    /// </summary>
    public void SetCommandState(SoldierCommandState state)
    {
        commandState = state;
        if (commandStateIcon == null)
        {
            return;
        }
        String activatedChildName = GetCommandStateIconName(commandState);
        foreach (Transform child in commandStateIcon)
        {
            bool bActive = (child.name == activatedChildName);
            child.gameObject.SetActive(bActive);
        }
    }

    public string GetCommandStateIconName(SoldierCommandState state)
    {
        string iconName = null;
        commandStateIconNameTable.TryGetValue(state, out iconName);
        if (iconName == null)
        {
            return string.Empty;
        }
        return iconName;
    }

    /// <summary>
    /// Hiding never creates the icon. Showing creates it on first use, one unit above the hp bar
    /// position, then enables only the child named for the current state.
    /// </summary>
    public void ShowCommandStateIcon(bool show)
    {
        if (!show)
        {
            if (commandStateIcon != null)
            {
                commandStateIcon.gameObject.SetActive(false);
            }
            return;
        }
        if (commandStateIcon == null)
        {
            UnityEngine.Object prefab = AssetManager.GetAsset("UI/Army/CommandStateIcon.prefab");
            GameObject go = (GameObject)GameObject.Instantiate(prefab);
            go.transform.parent = this.transform;
            go.name = string.Format("CommandStateIcon {0}", transform.name);
            commandStateIcon = go.transform;
            if (hpBarPos == Vector3.zero)
            {
                hpBarPos = ArmyNatureInfo.GetHpBarPos(StrId);
            }
            Vector3 ipos = new Vector3(hpBarPos.x, hpBarPos.y + 1f, hpBarPos.z);
            commandStateIcon.localPosition = ipos;
        }
        commandStateIcon.gameObject.SetActive(true);
        String activatedChildName = GetCommandStateIconName(commandState);
        foreach (Transform child in commandStateIcon)
        {
            bool bActive = (child.name == activatedChildName);
            child.gameObject.SetActive(bActive);
        }
    }


    public void ActiveAttackRangeSensor(bool act)
    {
        if (attackRangeSensor != null)
        {
            attackRangeSensor.gameObject.SetActive(act);
        }
    }

    public void ShowHud(bool isShow)
    {

    }

    /// <summary>
    /// True only when the type-specific check for a soldier or a building passes. Null and other
    /// unit types give false.
    /// </summary>
    public bool TargetLimitCheckOut(FightUnit target)
    {
        if (target != null)
        {
            switch (target.UnitType)
            {
                case FightUnitType.Soldier:
                    if (CheckTargetLimitSoldier(target))
                    {
                        return true;
                    }
                    break;
                case FightUnitType.Build:
                    if (CheckTargetLimitBuilding(target))
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }

        return false;
    }

    public void OnTargetChanged(FightUnit newTarget)
    {
        target = newTarget;
    }

    /// <summary>
    /// Skipped without FightCtrl or fight logic. A null or Null-typed action maps to Idle, moves
    /// and chases to Moving, and attacks to Attacking; other types keep the previous state. The
    /// soldier is then reported to the fight logic.
    /// </summary>
    private void OnActionChanged()
    {
        if (FightCtrl.instance == null)
        {
            return;
        }
        if (FightCtrl.instance.fightLogic == null)
        {
            return;
        }
        if (_action == null || _action.actionType == ActionType.Null)
        {
            ReplayState = ReplayState.Idle;
        }
        else
        {
            switch (_action.actionType)
            {
                case global::ActionType.MoveTo:
                case global::ActionType.ChaseSoldier:
                    ReplayState = ReplayState.Moving;
                    break;
                case global::ActionType.AttackBuild:
                case global::ActionType.AttackSoldier:
                    ReplayState = ReplayState.Attacking;
                    break;
                default:
                    break;
            }
        }

        FightCtrl.instance.fightLogic.KeyState(null, this);
    }
}
