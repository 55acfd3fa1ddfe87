/*
 * Plays back one recorded soldier. Init loads its stats, animation names and effect settings from
 * army config for its type and level, and builds its hp bar, aim point and shot positions. Each
 * Update then advances at most one entry of Frames once ReplayManager.RunTime reaches it and
 * applies that frame's state. It also sets up a linear move toward the next frame's position,
 * which HandleMoving advances with Time.deltaTime. While Attacking it faces its target and, every
 * attackInterval seconds, deals damage directly, by area or through a spawned bullet, subtracting
 * from other units' Hp. A Dead frame destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 兵表现
/// </summary>
public class ReplaySoldier: MonoBehaviour
{
    public int Id;
    public string Type;
    public float Hp;
    public float NextHp;
    public int MaxHp;
    public bool IsUnderAttack;
    public bool IsAttacking;
    public float[] Rotation;
    public float[] Pos;
    public float DeltaToNextFrame;
    public ReplayState State;
    public Transform TargetPoint;
    public Transform Target;
    public byte Side;
    public int Level;
    public int Defense; 
    public MoveWay MoveWay;
    public int damageType = 1; //伤害类型 默认单体伤害： 1.单体伤害 2.范围伤害
    public float damageAffectRange; // 1.17新增,范围伤害受影响的范围
    public float AoePercent; // 1.17新增， 范围伤害的伤害系数

    public string soldierId;
    public UISlider hpBar;
    public string runAniName;
    public string attack1AniName;
    public string attack2AniName;
    public string standAniName;
    public Animation animationCtrl;
    /// <summary>
    /// -1 marks that no shot has been fired yet, and s004 relies on this to fire only once.
    /// </summary>
    public float lastAttackTime = -1;
    public float attackInterval;
    public string bulletPrefabPath;
    public BulletMoveWay bulletMoveWay;
    public Vector3 lastShotPos;
    public List<Transform> shotEffectPosList; //可能有多个射击效果点
    public string shotEffectId;
    public float bulletSpeed;
    public string shotAudioId;
    public ReplayState PreviousState;
    public string selPath;
    public int airAttack;
    public int groundAttack;
    public string hitEffectId;
    public float BodyRadius;
    public Vector3 StartPos;
    public Vector3 Destination = Vector3.zero;
    /// <summary>
    /// Starts negative so HandleMoving does nothing until StartMoving sets an interval.
    /// </summary>
    public float Duration = -1;
    public float startMovingTime;
    /// <summary>
    /// Stays -1 until Init sets it to 0; DetermineNewFrame then walks it forward through Frames.
    /// </summary>
    public int CurrentFrame = -1;
    /// <summary>
    /// Shot effect objects keyed by index into shotEffectPosList, so each shot position keeps at
    /// most one live effect.
    /// </summary>
    Dictionary<int, GameObject> shotEffectCache;
    public List<ReplayManager.SoldierFrame> Frames;

    /// <summary>
    /// Type, Level, Pos, Side and Frames must be set beforehand. Update depends on the hp bar and
    /// CurrentFrame set up here.
    /// </summary>
    public void Init ()
    {
        soldierId = UtilString.GetIdFromTypeLevel(Type, Level);

        // Pos holds x then z. Ground units sit at height 0.2, and air units are lifted to 4.5
        // below.
        transform.position = new Vector3(Pos[0], 0.2f, Pos[1]);
        attackInterval = ArmyNatureInfo.GetFloat(soldierId, "attackInterval");
        bulletPrefabPath = ArmyNatureInfo.GetString(soldierId, "Bullet");
        bulletMoveWay = (BulletMoveWay)ArmyNatureInfo.GetInt(soldierId, "BulletMoveWay");
        shotEffectId = ArmyNatureInfo.GetShotEffectId(soldierId);
        bulletSpeed = ArmyNatureInfo.GetFloat(soldierId, "CannonSpeed");
        shotAudioId = ArmyNatureInfo.GetShotAudioId(soldierId);
        selPath = (string)ArmyNatureData.GetValueByKey(soldierId, "select_hierarchy");
        Defense = ArmyNatureInfo.GetInt(soldierId, "defense");
        // soldier
        airAttack = ArmyNatureInfo.GetAirAttack(soldierId);
        groundAttack = ArmyNatureInfo.GetGroundAttack(soldierId);
        MoveWay = (MoveWay)ArmyNatureInfo.GetMoveWay(soldierId);
        // aoe
        damageType = ArmyNatureInfo.GetDamageTargetType(soldierId);
        damageAffectRange = ArmyNatureInfo.GetAffectedRange(soldierId);
        // Config stores the splash factor as a percentage, so 50 becomes 0.5.
        AoePercent = ArmyNatureInfo.GetAoePercent(soldierId) / 100f;

        BodyRadius = ArmyNatureInfo.GetNavRadius(soldierId);
        hitEffectId = HitDataInfo.GetHitEffectId(Type);

        if (MoveWay == global::MoveWay.MoveAir)
        {
            transform.position = new Vector3(Pos[0], 4.5f, Pos[1]);
        }

        InitSelection();
        InitHpBar();
        InitAnimation();
        InitTargetPoint();
        InitEffectShotList();
        shotEffectCache = new Dictionary<int, GameObject>();

        CurrentFrame = 0;
    }

    /// <summary>
    /// Reuses or adds a NavMeshAgent sized to BodyRadius. Rotation updates stay off because
    /// UpdateRot sets facing directly.
    /// </summary>
    private void InitAgent()
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        if (agent == null)
        {
            agent = gameObject.AddComponent<NavMeshAgent>();
        }
        agent.enabled = true;
        agent.radius = BodyRadius;
        agent.updateRotation = false;
    }

    public void UpdatePos(Vector3 lerpPos)
    {
        transform.position = lerpPos;
    }

    /// <summary>
    /// 以duration的时间开始移动
    /// </summary>
    /// <param name="destination"></param>
    /// <param name="duration"></param>
    public void StartMoving(Vector3 start, Vector3 destination, float duration)
    {
        // A zero or negative interval, as at the last frame, leaves any current move untouched.
        // The start argument is not read: the move begins from the current position, so any
        // distance left from the previous move is covered within the new interval.
        if (duration <= 0)
        {
            return;
        }
        startMovingTime = 0;
        StartPos = transform.position;
        Destination = destination;
        Duration = duration; 
    }

    public void UpdateState(ReplayState state)
    {
        // Shot effects are cleared when leaving attack. PreviousState is tested before it is
        // reassigned below.
        if (PreviousState == ReplayState.Attacking && state != ReplayState.Attacking)
        {
            DeleteShotEffect();
        }
        PreviousState = State;
        State = state; 
        // Only Idle and Moving start an animation here. PlayAttack plays the attack animation per
        // shot, and a Dead frame is handled before this method is reached.
        switch (State)
        {
            case ReplayState.Idle:
                if (animationCtrl && !string.IsNullOrEmpty(standAniName))
                {
                    animationCtrl.CrossFade(standAniName);
                }
                break;
            case ReplayState.Moving:
                if (animationCtrl && !string.IsNullOrEmpty(runAniName))
                {
                    animationCtrl.CrossFade(runAniName);
                }
                break;
        }
    }


    public void UpdateRot(Quaternion lerpRot)
    {
        transform.rotation = lerpRot;
    }

    public void UpdateHp()
    {
        // Hp is a float, so this gives a fractional fill; for example, 30 of 120 gives 0.25.
        hpBar.value = Hp / MaxHp;
    }


    void InitHpBar()
    {
        string prefabPath;
        // Side 1 gets a different hp bar prefab from every other side.
        prefabPath = this.Side == 1 ? "Effect/SoldierHPBar.prefab" : "Effect/SoldierHpBarAttack.prefab";
        UnityEngine.Object preLoadRes = AssetManager.GetAsset(prefabPath);
        GameObject tempHpBar = (GameObject)Instantiate(preLoadRes);
        tempHpBar.transform.parent = transform;
        tempHpBar.name = string.Format("Hp {0}", transform.name);

        tempHpBar.transform.localPosition = ArmyNatureInfo.GetHpBarPos(soldierId);
        hpBar = tempHpBar.GetComponentInChildren<UISlider>();
    }

    void Update()
    {
        DetermineNewFrame();
        // Resets the bar's world rotation each frame so it stays unturned while the soldier
        // rotates.
        hpBar.transform.parent.rotation = Quaternion.identity;

        switch (State)
        {
            case ReplayState.Moving:
                HandleMoving();
                break;
            case ReplayState.Attacking:
                HandleAttackState();
                break;
            case ReplayState.Idle:
                // An Idle frame still finishes a move started by an earlier frame.
                if (startMovingTime < Duration)
                {
                    HandleMoving();
                }               
                break;
        }
    }

    void DetermineNewFrame()
    {
        // At the last frame nothing further happens, and a unit without a Dead frame keeps its
        // final state.
        if (CurrentFrame == Frames.Count - 1)
        {
            return;
        }
        // Only one frame is advanced per call, so if RunTime jumps past several frame times the
        // soldier catches up over the next Updates. For example, with frames at 0, 0.5 and 1.0,
        // RunTime 0.6 moves CurrentFrame from 0 to 1.
        if (ReplayManager.RunTime >= Frames[CurrentFrame + 1].Time)
        {
            CurrentFrame++;
            ReplayManager.SoldierFrame frame = Frames[CurrentFrame];
            // A frame without a state counts as Idle.
            ReplayState currentState = ReplayState.Idle;

            if (frame.State.HasValue)
            {
                currentState = (ReplayState)frame.State.Value;
            }


            if (currentState == ReplayState.Dead)
            {
                DestroySoldier();
                return;
            }

            UpdateState(currentState);
            if (currentState == ReplayState.Moving)
            {
                // At the last frame the frame itself is used, giving a zero interval that
                // StartMoving ignores.
                ReplayManager.SoldierFrame nextFrame = Frames.Count > CurrentFrame + 1 ? Frames[CurrentFrame + 1] : frame;
                float deltaTime = nextFrame.Time - frame.Time;

                float[] previousPos = frame.Pos;
                float[] nextPos = nextFrame.Pos;
                // Keeps the current height so air units stay at flying level; only x and z come
                // from the recording.
                Vector3 destination = new Vector3(nextPos[0], transform.position.y, nextPos[1]);

                Vector3 start = new Vector3(previousPos[0], transform.position.y, previousPos[1]);
                StartMoving(start, destination, deltaTime);

                Vector3 direction = destination - start;
                direction = new Vector3(direction.x, 0, direction.z);
                // Facing is computed on the ground plane, and a zero offset is skipped because it
                // has no direction.
                if (direction == Vector3.zero)
                {
                    return;
                }

                Quaternion rotation = Quaternion.LookRotation(direction);
                UpdateRot(rotation);
            }
            else if (currentState == ReplayState.Attacking)
            {
                ReplayManager.SoldierFrame nextFrame = Frames.Count > CurrentFrame + 1 ? Frames[CurrentFrame + 1] : frame;
                float deltaTime = nextFrame.Time - frame.Time;

                float[] previousPos = frame.Pos;
                float[] nextPos = nextFrame.Pos;
                Vector3 destination = new Vector3(nextPos[0], transform.position.y, nextPos[1]);
                Vector3 start = new Vector3(previousPos[0], transform.position.y, previousPos[1]);
                // Attacking frames also carry positions, so an attacker keeps moving while it
                // fires.
                StartMoving(start, destination, deltaTime);


               
                if (frame.Target == null)
                {
                    return;
                }
                // Target ids are looked up among soldiers first, then buildings. If neither holds
                // a live unit, Target keeps its previous value.
                if (ReplayManager.playbackSoldiers.ContainsKey(frame.Target.Value) &&
                    ReplayManager.playbackSoldiers[frame.Target.Value] != null)
                {
                    Target = ReplayManager.playbackSoldiers[frame.Target.Value].TargetPoint;
                }
                else if (ReplayManager.playbackBuildings.ContainsKey(frame.Target.Value) &&
                         ReplayManager.playbackBuildings[frame.Target.Value] != null)
                {
                    Target = ReplayManager.playbackBuildings[frame.Target.Value].TargetPoint;
                }
            }
        }
    }

    void HandleMoving()
    {
        // This also covers the initial -1, so nothing moves before StartMoving.
        if (Duration < 0.005f)
        {
            return;
        }

        startMovingTime += Time.deltaTime;
        // Vector3.Lerp clamps at 1, so once the interval has passed the soldier rests on
        // Destination. Example: with Duration 0.5 and 0.25 s elapsed, percent is 0.5, the
        // midpoint.
        float percent = startMovingTime / Duration;
        Vector3 lerpPos = Vector3.Lerp(StartPos, Destination, percent);
        UpdatePos(lerpPos);
    }


    #region Attack

    void HandleAttackState()
    {
        if (startMovingTime < Duration)
        {
            HandleMoving();
        }

        if (Target == null)
        {
            return;
        }

        // rotation
        Vector3 selfPos = transform.position;
        Vector3 targetPos = Target.position;
        var direction = targetPos - selfPos;
        // Turns toward the target on the ground plane only.
        direction = new Vector3(direction.x, 0, direction.z);
        if (direction != Vector3.zero) //还是狂机特殊一点
        {
            var tempRot = Quaternion.LookRotation(direction);
            UpdateRot(tempRot);
        }

        // lastAttackTime differs from -1 only after a shot, so s004 attacks once and afterwards
        // only turns.
        if (Type == "s004" && Math.Abs (lastAttackTime - -1) > float.Epsilon)
        {
            return;
        }
        // Fires at most once per attackInterval of game time. For example, with an interval of 1.5
        // and the last shot at 10.0, the next shot waits until 11.5.
        if (Time.time - lastAttackTime < attackInterval)
        {
            return;
        }
        lastAttackTime = Time.time;
        // Damage is computed before PlayAttack, which sets the lastShotPos used for the bullet
        // below. Without shot positions, lastShotPos keeps its old value.
        int hd = CalculateAttack();

        PlayAttack();


        // With no bullet prefab, damage lands at once. Target is another unit's TargetPoint, so
        // its parent carries the ReplayBuilding or ReplaySoldier.
        if (string.IsNullOrEmpty(bulletPrefabPath))
        {
            ReplayBuilding targetBuilding = Target.parent.GetComponent<ReplayBuilding>();
            ReplaySoldier targetSoldier = Target.parent.GetComponent<ReplaySoldier>();

            if (damageType == 2) // 处理范围伤害
            {
                // The area query receives 1 when the primary target is an air soldier and 0
                // otherwise, together with this side, the range and the target unit's position.
                var affectedCode = targetSoldier != null && targetSoldier.MoveWay == global::MoveWay.MoveAir ? 1 : 0;
                List<Transform> allObj = AoeHelper.GetAffectedUnit(Side, affectedCode, damageAffectRange,
                    Target.parent.transform.position);
                HandleAoeDamage(allObj);
            }
            else
            {
                if (targetBuilding != null)
                {
                    targetBuilding.PlayHitEffect(hitEffectId);
                    targetBuilding.Hp -= hd;
                    targetBuilding.UpdateHp();
                }
                if (targetSoldier != null)
                {
                    // A soldier hit directly gets no hit effect here, unlike a building.
                    targetSoldier.Hp -= hd;
                    targetSoldier.UpdateHp();
                }
            }
        }
        else
        {
            // The bullet is handed the precomputed damage, the target and the launch point.
            ReplayBulletUnit.SpawnBullet(bulletPrefabPath, bulletMoveWay, hd, Target, hitEffectId, lastShotPos, soldierId, Side, bulletSpeed);
        }
    }

    void HandleAoeDamage(List<Transform> trs)
    {
        // The loop variable hides this component's transform. Each entry's parent is the unit
        // root, which is checked for a soldier or a building.
        foreach (Transform transform in trs)
        {
            if (transform.parent == null)
            {
                continue;
            }
            ReplaySoldier targetSoldier = transform.parent.GetComponent<ReplaySoldier>();
            float percent;
            // The primary target takes full damage, and every other unit takes AoePercent of it.
            if (targetSoldier == Target.parent.GetComponent<ReplaySoldier>())
            {
                percent = 1;
            }
            else
            {
                percent = AoePercent;
            }
            if (targetSoldier != null)
            {
                int tempHurt = groundAttack;
                if (targetSoldier.MoveWay == global::MoveWay.MoveAir)
                {
                    tempHurt = airAttack;
                }

                tempHurt = GetSoldier2SoldierAttack(Type, tempHurt, targetSoldier);

                if (targetSoldier == Target.parent.GetComponent<ReplaySoldier>())
                {
                    targetSoldier.PlayHitEffect(hitEffectId);
                }
                // Damage is truncated to int after scaling; for example, 37 at 0.5 gives 18.
                targetSoldier.Hp -= (int)(tempHurt * percent);
                targetSoldier.UpdateHp();

            }
            else
            {
                ReplayBuilding targetBuilding = transform.parent.GetComponent<ReplayBuilding>();

                if (targetBuilding == Target.parent.GetComponent<ReplayBuilding>())
                {
                    percent = 1;
                }
                else
                {
                    percent = AoePercent;
                }

                if (targetBuilding != null)
                {
                    if (targetBuilding == Target.parent.GetComponent<ReplayBuilding>())
                    {
                        targetBuilding.PlayHitEffect(hitEffectId);
                    }
                    // Buildings take raw groundAttack, without the defense formula, scaled by the
                    // same factor.
                    targetBuilding.Hp -= (int)(groundAttack * percent);
                    targetBuilding.UpdateHp();
                }
            }
        }
    }

    /// <summary>
    /// Buildings take groundAttack unchanged. Soldiers take airAttack or groundAttack, chosen by
    /// their move way and passed through the damage formula. Anything else yields 0.
    /// </summary>
    private int CalculateAttack()
    {
        ReplayBuilding targetBuilding = Target.parent.GetComponent<ReplayBuilding>();
        if (targetBuilding != null)
        {
            return groundAttack;
        }

        ReplaySoldier targetSoldier = Target.parent.GetComponent<ReplaySoldier>();
        if (targetSoldier != null)
        {
            int tempHurt = targetSoldier.MoveWay == global::MoveWay.MoveAir
                ? airAttack
                : groundAttack;

            tempHurt = GetSoldier2SoldierAttack(Type, tempHurt, targetSoldier);

            return tempHurt;
        }
        return 0;
    }

    /// <summary>
    /// 兵打兵伤害公式
    /// </summary>
    /// <param name="attackType">攻击方类型</param>
    /// <param name="attack">攻击力</param>
    /// <param name="underAttacker">被攻击者</param>
    public static int GetSoldier2SoldierAttack(string attackType, int attack, ReplaySoldier underAttacker)
    {
        //攻击类型对被攻击者所属兵种的克制系数
        var suppressType = underAttacker.Type;
        //克制系数
        float restrainFactor = (float)Convert.ToDouble(ArmyRestrainData.GetValueByKey(attackType, suppressType));
        // The factor comes from the restrain table, keyed by attacker type and then defender type,
        // and is converted to a number.
        return DamageFormula(attack, underAttacker.Defense, restrainFactor);
    }

    //受到的伤害= max(1，floor（攻击力/（1+0.01*兵的防御力））*（克制系数））
    static private int DamageFormula(int attack, int defense, float restrainFactor)
    {
        // Divides as floats, floors, multiplies by the factor, raises the result to at least 1 and
        // floors again. Example: attack 100, defense 25 gives floor(100/1.25)=80, and times 1.5
        // that is 120. Attack 10, defense 50 gives 6, and times 0.1 that is 0.6, raised to 1.
        return UtilMath.FloorToInt(Mathf.Max(1, UtilMath.FloorToInt(attack/(1+ 0.01f*defense))*restrainFactor));
    }

    void PlayAttack()
    {
        if (animationCtrl && !string.IsNullOrEmpty(attack1AniName))
        {
            animationCtrl.CrossFade(attack1AniName);
        }

        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so any of the one or two found
        // positions can be picked.
        int shotEffectIndex = UnityEngine.Random.Range(0, shotEffectPosList.Count);//得到随机数
        Transform shotEffectPosition = shotEffectPosList[shotEffectIndex];
        lastShotPos = shotEffectPosition.position;
        PlayShotAudio();

        if (string.IsNullOrEmpty(shotEffectId))
        {
            return;
        }
        // Skips spawning while this position's cached effect still exists. Once that object is
        // destroyed, Unity compares it equal to null and a new effect is made.
        if (shotEffectCache.ContainsKey(shotEffectIndex) && shotEffectCache[shotEffectIndex] != null)
        {
            return;
        }

        GameObject temp;
        // s004 differs only in the last argument passed to EffectManager.Play.
        if (Type =="s004")
        {
            temp = EffectManager.Play(shotEffectId, shotEffectPosition, Vector3.zero, Quaternion.identity, Vector3.one, true);
        }
        else
        {
            temp = EffectManager.Play(shotEffectId, shotEffectPosition, Vector3.zero, Quaternion.identity, Vector3.one, false);
        } 
        if (shotEffectCache.ContainsKey(shotEffectIndex))
        {
            shotEffectCache[shotEffectIndex] = temp;
        }
        else
        {
            shotEffectCache.Add(shotEffectIndex, temp);
        }

    }

    void PlayShotAudio()
    {
        if (!string.IsNullOrEmpty(shotAudioId))
        {
            AudioManager.PlayOnceLimited(shotAudioId);
        }
    }

    #endregion

    public void DestroySoldier()
    {
        string dieEffectId = ArmyNatureInfo.GetString(soldierId, "DieEffect");
        string dieAudioId = ArmyNatureInfo.GetString(soldierId, "DieAudio");
        // Death effect and sound play only when both are configured; otherwise the object is
        // simply removed.
        if (string.IsNullOrEmpty(dieEffectId) || string.IsNullOrEmpty(dieAudioId))
        {
            Destroy(gameObject);
            return;
        }
        EffectManager.Play(dieEffectId, gameObject.transform, Vector3.zero, Quaternion.identity, Vector3.one, true);
        AudioManager.PlayOnce(dieAudioId);
        Destroy(gameObject);
    }

    void InitAnimation()
    {
        runAniName = ArmyNatureInfo.GetString(soldierId, "ani_run");
        attack1AniName = ArmyNatureInfo.GetString(soldierId, "ani_attack1");
        attack2AniName = ArmyNatureInfo.GetString(soldierId, "ani_attack2");
        standAniName = ArmyNatureInfo.GetString(soldierId, "ani_stand");

        // Prefers the legacy Animation on this object and falls back to the first one found in its
        // children.
        if (animation != null)
        {
            animationCtrl = animation;
        }
        else
        {
            animationCtrl = transform.GetComponentInChildren<Animation>();
        }
    }

    void InitTargetPoint()
    {
        // Other units aim at this child and reach this component through its parent. Its local
        // offset comes from the hitpos config.
        GameObject targetPointObj = new GameObject("TargetPoint");
        targetPointObj.transform.parent = transform;
        TargetPoint = targetPointObj.transform;
        Vector3 hitPos = ArmyNatureInfo.GetVector3(soldierId, "hitpos");
        targetPointObj.transform.localPosition = hitPos;
    }

    void InitEffectShotList()
    {
        shotEffectPosList = new List<Transform>();
        // Transform.Find looks up a direct child path, so each name is tried on this object, then
        // each child, then each grandchild, and the first match wins. At most two positions are
        // collected.
        Transform temp = transform.Find("ShotEffectPos");
        if (temp == null)
        {
            foreach (Transform child in transform)
            {
                temp = child.Find("ShotEffectPos");
                if (temp != null)
                {
                    break;
                }
                foreach (Transform child2 in child)
                {
                    temp = child2.Find("ShotEffectPos");
                    if (temp != null)
                    {
                        break;
                    }
                }
                // The break above only leaves the inner loop, so this check is needed to stop the
                // outer scan.
                if (temp != null)
                {
                    break;
                }
            }

        }
        if (temp != null)
        {
            shotEffectPosList.Add(temp);
        }

        temp = transform.Find("ShotEffectPos_1");
        if (temp == null)
        {
            foreach (Transform child in transform)
            {
                temp = child.Find("ShotEffectPos_1");
                if (temp != null)
                {
                    break;
                }
                foreach (Transform child2 in child)
                {
                    temp = child2.Find("ShotEffectPos_1");
                    if (temp != null)
                    {
                        break;
                    }
                }
                if (temp != null)
                {
                    break;
                }
            }

        }
        if (temp != null)
        {
            shotEffectPosList.Add(temp);
        }
    }

    void DeleteShotEffect()
    {
        if (shotEffectPosList == null || shotEffectPosList.Count == 0)
        {
            return;
        }
        foreach (Transform position in shotEffectPosList)
        {
            Transform effect = position;
            if (effect == null)
            {
                continue;
            }

            // Destroys every object attached under each shot position, which removes the effects
            // attached there.
            foreach (Transform child in effect)
            {
                if (child != null)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }

    void InitSelection()
    {
        if (string.IsNullOrEmpty(selPath))
        {
            return;
        }
        Transform selectionEffect = transform.Find(selPath);
        if (selectionEffect == null)
        {
            return;
        }
        selectionEffect.gameObject.SetActive(true);
        // Tint by side: 1 is red, 2 is yellow and any other side is cyan.
        selectionEffect.gameObject.renderer.material.SetColor("_TintColor",
                Side == 1 ? Color.red : Side == 2 ? Color.yellow : new Color(0, 1, 1, 1));
        // 出生点特效
        if (Side == 0)
        {
            // Side 0 also plays an unparented spawn effect just above its ground position.
            EffectManager.Play("e050", null, transform.position + new Vector3(0, 0.1f, 0), Quaternion.identity, Vector3.one, false);
        }
    }

    void OnDestroy()
    {
        if (hpBar != null && hpBar.transform != null && hpBar.transform.parent != null)
        {
            // Removes the hp bar's parent object along with the soldier; shot effects are cleared
            // next.
            Destroy(hpBar.transform.parent.gameObject);
        }
        DeleteShotEffect();
    }

    public void SetEndState()
    {
        // Leaves the soldier standing idle with no active shot effects.
        UpdateState(ReplayState.Idle);
        DeleteShotEffect();
    }

    public void PlayHitEffect(string hitEffectId)
    {
        var position = TargetPoint.position;

        if (!String.IsNullOrEmpty(hitEffectId))
        {
            // Played at the aim point's world position without a parent, so it stays put if the
            // unit moves or dies.
            EffectManager.Play(hitEffectId, null, position, Quaternion.identity, Vector3.one, false);
        }
    }
}
