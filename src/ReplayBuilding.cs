/*
 * Plays back one building's recorded battle actions. Init reads the building's stats and effect
 * data from FightBuildingDataInfo by Type and Level, builds its hp bar, target point, shot
 * positions and obstacle, and sets CurrentFrame to 0. On each Update, DetermineNewFrame steps
 * through Frames whenever ReplayManager.RunTime reaches the next frame's Time. It resolves that
 * frame's target soldier and applies its state; the Dead state destroys the building. While State
 * is Attacking, HandleAttackState allows one shot per attackInterval and may delay the hit until
 * WaitAttackAniTime after the attack animation starts. ActualAttack then damages soldiers
 * directly, singly or by area, or spawns a bullet.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReplayBuilding : MonoBehaviour
{
    #region member var

    public int Id;
    public string Type;
    public float Hp;
    public float lastAttackTime = -1.0f;
    public float AttackAnimStartTime = -1;

    public float NextHp;
    public int Level;
    public int MaxHp;
    public bool IsUnderAttack;
    public bool IsAttacking;
    public float[] Rotation;
    public float[] Pos;
    public float DeltaToNextFrame;
    public int Size;
    /// <summary>
    /// Holds a DamageType value as an int. Init overwrites it from the building data, and
    /// ActualAttack compares it with DamageType.Area to choose area damage.
    /// </summary>
    public int damageType = (byte)DamageType.Single;
    public float damageAffectRange;
    public float AoePercent;
    public Transform TargetPoint;
    public Transform Target;
    public ReplayState State;
    public int CurrentFrame = -1;
    public UISlider hpBar;
    public List<Vector3> hitEffectPosList;
    public Dictionary<int, GameObject> effectCache;
    /// <summary>
    /// Keyed by index into shotEffectTList. It is created in Init, so PlayShotEffect relies on Init
    /// having run.
    /// </summary>
    private Dictionary<int, GameObject> shotEffectCache;
    public string buildingId;

    //used while attacking
    public GameObject attackRotatePart;
    public Transform shotPosParentT;
    public string shotAudioId;
    public string bullet;
    public List<Transform> shotEffectTList;
    public string shotEffectId;
    public float attackInterval;
    public float bulletSpeed;
    public int airAttack;
    public int groundAttack;
    public BulletMoveWay moveWay;
    /// <summary>
    /// World position of the shot point chosen by the latest PlayShotEffect call, used as the
    /// bullet's spawn point. It keeps its previous value, initially Vector3.zero, when
    /// shotEffectTList is null.
    /// </summary>
    public Vector3 lastShotPos;

    //与此Replay变量相关
    public float WaitAttackAniTime;
    /// <summary>
    /// Set when an attack animation has started and its damage is still pending; ActualAttack
    /// clears it.
    /// </summary>
    public bool IsWaitAttackAni;
    //正在攻击的目标
    protected FightUnit WaitingTarget;

    #endregion

    #region API

    public List<ReplayManager.BuildingFrame> Frames;
    /// <summary>
    /// Must run before Update, because it creates the caches and shot transforms that the attack
    /// path reads. Setting CurrentFrame to 0 treats Frames[0] as already applied, so
    /// DetermineNewFrame next waits for Frames[1]. buildingId is set first because the data lookups
    /// below, including InitTargetPoint, key on it.
    /// </summary>
    public void Init()
    {
        buildingId = UtilString.GetIdFromTypeLevel(Type, Level);
        transform.position = new Vector3(Pos[0], Pos[1], Pos[2]);
        // InitHpBar and InitShotPosList both place objects relative to transform.position, so the
        // position must be set before them.
        InitHpBar();
        InitTargetPoint();
        Size = BuildingInfo.GetSize(buildingId);
        hitEffectPosList = FightBuildingDataInfo.GetHitEffectPosList(buildingId);
        effectCache = new Dictionary<int, GameObject>();
        shotEffectCache = new Dictionary<int, GameObject>();
        // Hp is a float and MaxHp an int; both start at the full value for this Type and Level.
        Hp = MaxHp = FightBuildingDataInfo.GetHp(Type, Level);
        shotAudioId = FightBuildingDataInfo.GetString(buildingId, "ShotAudio");
        bullet = FightBuildingDataInfo.GetBullet(buildingId);
        shotEffectId = FightBuildingDataInfo.GetShotEffectId(buildingId);
        attackInterval = FightBuildingDataInfo.GetAttackInterval(buildingId);
        bulletSpeed = FightBuildingDataInfo.GetFloat(buildingId, "CannonSpeed");
        airAttack = FightBuildingDataInfo.GetAirAttack(Type, Level);
        groundAttack = FightBuildingDataInfo.GetGroundAttack(Type, Level);
        moveWay = (BulletMoveWay)FightBuildingDataInfo.GetInt(buildingId, "BulletMoveWay");
        damageType = FightBuildingDataInfo.GetDamageTargetType(buildingId);
        damageAffectRange = FightBuildingDataInfo.GetAffectedRange(buildingId);
        // The data value is a percentage, so 40 becomes 0.4, and HandleAoeDamage then deals 40% of
        // the attack to units other than the main target.
        AoePercent = FightBuildingDataInfo.GetAoePercent(buildingId) / 100f;
        WaitAttackAniTime = FightBuildingDataInfo.GetFloat(buildingId, "waitAttackAniTime");
        List<Vector3> shotPosList = FightBuildingDataInfo.GetShotPosList(buildingId);
        InitShotPosList(shotPosList);

        InitObstacle();
        if (Type != "b1021")
        {
            // A destroyed component compares equal to null, so PlayShotAnim plays the Attack clip
            // only for the one excepted Type.
            Destroy(animation); // 去掉模型身上的animation 原来有speed属性 会拖慢建筑速度
        }
        CurrentFrame = 0;
    }

    //hp changed
    public void UpdateHp()
    {
        // Fraction of full hp for the slider. Hp 150 with MaxHp 200 divides as a float to 0.75.
        hpBar.value = Hp / MaxHp;
    }
    #endregion

    #region Update
    #region--VerifyTargetCallStack--
    void Update()
    {
        // The frame advance runs before the state check, so a new frame can switch the building
        // into or out of Attacking within the same Update.
        DetermineNewFrame(); // 根据时间判断是否生成新的一帧
        if (State != ReplayState.Attacking)
            return;
        // Delivers a delayed hit once more than WaitAttackAniTime seconds have passed since the
        // animation started. This does not depend on the attackInterval gate in HandleAttackState.
        if (this.IsWaitAttackAni &&
            (Time.time - AttackAnimStartTime) > WaitAttackAniTime)
        {
            // 等待动画完成
            ActualAttack();
        }
        HandleAttackState();
    }

    private void DetermineNewFrame()
    {
        // On the last frame the building keeps its final state. Only one frame is advanced per
        // Update, so a long gap in time is caught up over several Updates.
        if (CurrentFrame == Frames.Count - 1)
            return;
        if (ReplayManager.RunTime >= Frames[CurrentFrame + 1].Time)
        {
            CurrentFrame++;
            var f = Frames[CurrentFrame];
            // A frame without a state counts as Idle.
            var state = (ReplayState)(f.State ?? (byte)ReplayState.Idle);
            var targetId = f.Target;
            // Target is cleared on every new frame. It is set again only if the frame names a
            // soldier still present in playbackSoldiers, and aiming then uses that soldier's
            // TargetPoint.
            Target = null;
            if (targetId != null && ReplayManager.playbackSoldiers.ContainsKey((int)targetId)
                && ReplayManager.playbackSoldiers[(int)targetId] != null)
            {
                Target = ReplayManager.playbackSoldiers[(int)targetId].TargetPoint;
            }
            UpdateState(state);
        }
    }

    /// <summary>
    /// Example with attackInterval 1 and WaitAttackAniTime 0.3: at time 5 the animation starts and
    /// the hit is pending, Update delivers it after 5.3, and the next shot is allowed at 6. If the
    /// hit is still pending when the interval elapses, it is delivered here at once instead of
    /// starting a new animation.
    /// </summary>
    void HandleAttackState()
    {
        if (Target == null)
            return;
       
        //射速限制
        if (Time.time - lastAttackTime < attackInterval)
        {
            return;
        }
        lastAttackTime = Time.time;
        if (this.IsWaitAttackAni)
        {
            // 如果正在等待动画结束
            ActualAttack();
            return;
        }
        // A WaitAttackAniTime of zero means no delay, so damage follows the interval check
        // directly.
        if (System.Math.Abs(this.WaitAttackAniTime) > float.Epsilon)
        {
            // 等待动画结束后再伤害
            this.IsWaitAttackAni = true;
            this.AttackAnimStartTime = Time.time;
            PlayShotAnim(); // 动画表现
            return;
        }
        ActualAttack();
    }

    /// <summary>
    /// Clears the wait state first so that a later Update does not repeat the hit. PlayAttack runs
    /// before the bullet spawn because PlayShotEffect updates lastShotPos, the bullet's start
    /// point.
    /// </summary>
    void ActualAttack()
    {
        if (Target == null)
            return;
        this.IsWaitAttackAni = false;
        this.AttackAnimStartTime = -1.0f; // 为下次攻击做准备
        var damage = CalculateAttack();
        AttackPartLookAt();
        PlayAttack();
        if (string.IsNullOrEmpty(bullet))//hit the target directly
        {
            ReplaySoldier soldier = Target.parent.GetComponent<ReplaySoldier>();
            if (soldier != null)
            {
                if (damageType ==  (byte)DamageType.Area)
                {
                    // AoeHelper returns units within damageAffectRange of the hit soldier's
                    // position, and 1 is passed for a flying soldier, 0 otherwise. The damage
                    // computed above is not used on this branch, because HandleAoeDamage
                    // recomputes damage for each unit.
                    List<Transform> trs = AoeHelper.GetAffectedUnit(1,
                                (soldier.MoveWay == MoveWay.MoveAir) ? 1 : 0, damageAffectRange, soldier.transform.position);
                    HandleAoeDamage(trs);
                }
                else
                {
                    soldier.Hp -= damage;
                    soldier.UpdateHp();
                }
            }
        }
        else // spawn a bullet to the target
        {
            ReplayBulletUnit.SpawnBullet(
                bullet,
                moveWay,
                damage,
                Target,
                string.Empty,
                lastShotPos,
                buildingId,
                0,
                bulletSpeed
                                         );
        }
    }
    public void PlayShotAnim()
    {
        //attack animation
        if (animation != null)
        {
            animation.CrossFade("Attack");
        }
    }

    private void PlayAttack()
    {
        PlayShotAudio();
        PlayShotEffect();
    }

    /// <summary>
    /// Picks air or ground attack by how the target soldier moves. A target whose parent has no
    /// ReplaySoldier gets 0 damage.
    /// </summary>
    private int CalculateAttack()
    {
        ReplaySoldier soldier = Target.parent.GetComponent<ReplaySoldier>();
        if (soldier != null)
        {
            return (soldier.MoveWay == MoveWay.MoveAir) ? this.airAttack : this.groundAttack;
        }
        return 0;
    }
    /// <summary>
    /// Inits the Hp Bar, unable to use object pool when in replay mode.
    /// </summary>
    private void InitHpBar()
    {
        string path = "Effect/HPBar.prefab";
        Object prefab = AssetManager.GetAsset(path);
        GameObject go = (GameObject)Instantiate(prefab);
        go.transform.parent = BuildingUtil.UIPanel3d;
        go.name = string.Format("Building Hp {0}", transform.name);
        // The bar offset is always read for level 1, whatever Level is. It is added to the
        // building's world position and applied as a local position under BuildingUtil.UIPanel3d.
        Vector3 hpBarPos = FightBuildingDataInfo.GetHpBarPos(Type, 1);
        go.transform.localPosition = transform.position + hpBarPos;
        this.hpBar = go.GetComponentInChildren<UISlider>();
    }
    private void InitTargetPoint()
    {
        GameObject go = new GameObject("TargetPoint");
        go.transform.parent = transform;
        this.TargetPoint = go.transform;
        // Aim point, relative to the building, that soldiers and bullets use when targeting it.
        go.transform.localPosition = FightBuildingDataInfo.GetVector3(buildingId, "hitpos");
    }
    #endregion
    #endregion
    private void DestroyBuilding()
    {
        // Destroy takes effect at the end of the frame, so transform.position is still valid for
        // the explosion effect below.
        Destroy(this.gameObject);
        EffectManager.Play("e003", null, this.transform.position, Quaternion.identity,
                           Vector3.one, false);
        AudioManager.PlayOnce("m091");
    }

    void OnDestroy()
    {
        // 销毁对应的血条
        if (this.hpBar != null && this.hpBar.transform != null && this.hpBar.transform.parent != null)
        {
            // The hp bar sits under the 3D UI panel, outside this building's hierarchy, so it is
            // removed here explicitly by destroying the slider's parent.
            Destroy(this.hpBar.transform.parent.gameObject);
        }
    }

    public void PlayHitEffect(string hitEffectId)
    {
        if (hitEffectPosList == null || hitEffectPosList.Count == 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(hitEffectId))
        {
            return;
        }
        // If a live effect already occupies the randomly chosen position, this hit shows no
        // effect; no other position is tried.
        int hitEffectPosIndex = Random.Range(0, hitEffectPosList.Count);
        // 如果当前位置已经有特效,则不放
        if (effectCache.ContainsKey(hitEffectPosIndex) && effectCache[hitEffectPosIndex] != null)
        {
            return;
        }
        Vector3 hitEffectPos = transform.position + hitEffectPosList[hitEffectPosIndex];
        GameObject effectObj = EffectManager.Play(hitEffectId, null, hitEffectPos, Quaternion.identity, Vector3.one, false);
        // An existing entry is reused once its previous effect object has been destroyed and
        // compares equal to null.
        if (effectCache.ContainsKey(hitEffectPosIndex))
        {
            effectCache[hitEffectPosIndex] = effectObj;
        }
        else
        {
            effectCache.Add(hitEffectPosIndex, effectObj);
        }
    }

    private void PlayShotEffect()
    {
        if (shotEffectTList == null)
        {
            return;
        }
        int shotEffectPosIndex = Random.Range(0, shotEffectTList.Count);
        //特别对待一些有多个发射塔的建筑 哪个发射塔距离目标近 就由哪个发射塔发射效果
        if (Type == "b1009")
        {
            // For this Type the shot point nearest the target wins. The 10000 start value serves
            // as an upper bound on the distance.
            float distance = 10000f;
            for (int i = 0; i < shotEffectTList.Count; ++i)
            {
                float tmpDistance = Vector3.Distance(shotEffectTList[i].position, this.Target.position);
                if (tmpDistance >= distance)
                    continue;
                distance = tmpDistance;
                shotEffectPosIndex = i;
            }
        }
        Transform shotEffectTransform = shotEffectTList[shotEffectPosIndex];
		// Recorded before the shotEffectId check, so bullets start from the chosen shot point even
		// when the building has no shot effect.
		lastShotPos = shotEffectTransform.position;
        if (string.IsNullOrEmpty(shotEffectId))
        {
            return;
        }

        //最多存在的特效数目为发射塔的数目,如果现有特效尚未播放结束,则不播放相同的特效
        if (shotEffectCache.ContainsKey(shotEffectPosIndex) && shotEffectCache[shotEffectPosIndex] != null)
        {
            return;
        }

        GameObject shotEffectObj = EffectManager.Play(shotEffectId, shotEffectTransform, Vector3.zero, Quaternion.identity,
                                                      Vector3.one, false);
        // Turns the shot point toward the target after the effect has been parented to it.
        shotEffectTransform.LookAt(Target);
        if (shotEffectCache.ContainsKey(shotEffectPosIndex))
        {
            shotEffectCache[shotEffectPosIndex] = shotEffectObj;
        }
        else
        {
            shotEffectCache.Add(shotEffectPosIndex, shotEffectObj);
        }
    }

    private void PlayShotAudio()
    {
        if (!string.IsNullOrEmpty(shotAudioId))
        {
            AudioManager.PlayOnceLimited(shotAudioId);
        }
    }

    private void AttackPartLookAt()
    {
        if (attackRotatePart == null)
        {
            return;
        }
        // Turns about the vertical axis only: y is dropped, and the part faces along the
        // horizontal vector from the target to the building. A target straight above or below
        // gives a zero vector and leaves the rotation unchanged.
        Vector3 dir = this.transform.position - this.Target.position;
        dir = new Vector3(dir.x, 0, dir.z);
        Quaternion newRotation = attackRotatePart.transform.rotation;
        if (dir != Vector3.zero)
        {
            newRotation = Quaternion.LookRotation(dir);
        }
        attackRotatePart.transform.rotation = newRotation;
    }

    private void InitShotPosParentT()
    {
        // Shot points are parented to the rotating part when its path is set and found under the
        // building, so they turn with it. Otherwise they stay on the building and attackRotatePart
        // stays null, which makes AttackPartLookAt return without turning anything.
        string attackRotatePart = FightBuildingDataInfo.GetRotatePartPath(buildingId);
        this.shotPosParentT = transform;
        if (!string.IsNullOrEmpty(attackRotatePart))
        {
            Transform rotatePartT = transform.Find(attackRotatePart);
            if (rotatePartT == null)
            {
                return;
            }
            this.attackRotatePart = rotatePartT.gameObject;
            shotPosParentT = rotatePartT;
        }
    }

    /// <summary>
    /// Each configured offset becomes a child transform at the building position plus that offset.
    /// With no offsets, shotEffectTList stays null and PlayShotEffect returns early.
    /// </summary>
    private void InitShotPosList(List<Vector3> shotEffectPosList)
    {
        InitShotPosParentT();
        if (shotEffectPosList != null && shotEffectPosList.Count > 0)
        {
            this.shotEffectTList = new List<Transform>();
            foreach (Vector3 shotEffectPos in shotEffectPosList)
            {
                GameObject go = new GameObject("shotPos");
                go.transform.parent = shotPosParentT;
                go.transform.position = transform.position + shotEffectPos;
                this.shotEffectTList.Add(go.transform);
            }
        }
    }

    private void InitObstacle()
    {
        // Uses Size, so Init must look up the size before calling this.
        Obstacle.AddBuildObstacle(transform, Size);
    }

    /// <summary>
    /// Update building's state.
    /// </summary>
    /// <param name="replayState"></param>
    public void UpdateState(ReplayState replayState)
    {
        // Only Dead has an effect here; any other state is just stored, and Update reacts to
        // Attacking.
        this.State = replayState;
        switch (replayState)
        {
            case ReplayState.Dead:
                DestroyBuilding();
                break;
            case ReplayState.Idle:
                break;
        }
    }

    public void SetEndState()
    {
        // Forces Idle so that Update stops attacking. Unlike UpdateState, it never destroys the
        // building.
        this.State = ReplayState.Idle;
    }

    /// <summary>
    /// The soldier at Target takes full damage, and every other unit takes AoePercent of it,
    /// truncated: groundAttack 25 with AoePercent 0.4 removes 10 hp. Air or ground attack is chosen
    /// per unit, and transforms without a parent are skipped.
    /// </summary>
    protected void HandleAoeDamage(List<Transform> trs)
    {
        foreach (var t in trs)
        {
            if (t.parent == null)
                continue; 
            ReplaySoldier s = t.parent.GetComponent<ReplaySoldier>();
            float aoe;
            if (s == this.Target.parent.GetComponent<ReplaySoldier>())
            {
                aoe = 1f;
            }
            else
            {
                aoe = AoePercent;
            }
            if (s != null)
            {
                int damage = groundAttack;
                if (s.MoveWay == MoveWay.MoveAir)
                {
                    damage = airAttack;
                }
                s.Hp -= (int)(damage * aoe);
                s.UpdateHp();
            }
        }
    }
}
