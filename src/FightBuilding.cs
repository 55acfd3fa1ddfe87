/*
 * Turns a building type and level into a defensive combat unit. Init reads its stats from the
 * building data tables and centres the object on its grid footprint. It then builds, in order, the
 * shot points, a hidden HP bar, the weapon and its range sensor (only for buildings that attack),
 * the obstacle entries and the aim point. Each physics step, FixedUpdate runs SCUpdate, which
 * drives the weapon while the building is alive; once Hp reaches zero it waits half a second of
 * fixed frames, then unregisters and destroys the building with its destruction effect and sound.
 * Target changes arrive through OnTargetChanged, which updates ReplayState and reports it to the
 * fight logic.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightBuilding : FightUnit
{
    public string BldType;
    public GameObject attackRotatePart;
    Transform shotEffectPosT;
    Transform shotEffectPosT1;
    /// <summary>
    /// Offsets from the building's position where hit effects may appear; effectCache tracks
    /// indices into this list.
    /// </summary>
    public List<Vector3> hitEffectPosList;

    public Obstacle obstacle;
    public FightUnit Target;
    public Animation Anim;

    string destroyEffectId = "e003";
    string destroyAudioId = "m091";

    public int Size { get; set; }
    public Int2 Coor { get; set; }
    public Int2 WorldCoor { get; set; }

    public int Defense { get; set; }

    public ReplayState ReplayState { get; set; }

    WeaponSensor weaponSensor;

    /// <summary>
    /// This is the same test InitWeapon uses, so a building with neither air nor ground attack gets
    /// no weapon and no sensor.
    /// </summary>
    public bool IsTower()
    {
        return GroundAttack != 0 || AirAttack != 0;
    }

    /// <summary>
    /// Keeps the sensor sphere in step with AttackRadius. It needs the sensor made by
    /// InitWeaponSensor, which calls this once to apply the starting range.
    /// </summary>
    public override void ModiAttackRadius(float range)
    {
        AttackRadius = range;
        ChangeSensorColRadius();
    }

    void ChangeSensorColRadius() 
    {
        // The cast requires the sensor prefab's collider to be a SphereCollider. The radius is in
        // the sensor's local units, and the sensor sits at the building's origin.
        SphereCollider col = (SphereCollider)weaponSensor.collider;
        col.radius = AttackRadius;
    }
  
    /// <summary>
    /// Frame number at which a dead building is removed; zero means the countdown has not started
    /// yet.
    /// </summary>
    int destroySelfFrame = 0;

    protected void InitWeapon()
    {
        if (GroundAttack == 0 && AirAttack == 0)
        {
            return;
        }
        // The weapon must exist before the sensor is made, because the sensor copies this
        // reference.
        weapon = Weapon.SpawnWeapon(this);

        InitWeaponSensor();
    }

    protected void InitWeaponSensor()
    {
        string path = string.Format("Building/WeaponSensor.prefab");
        Object obj = AssetManager.GetAsset(path);
        GameObject sensorGobj = (GameObject)Object.Instantiate(obj);
        weaponSensor = sensorGobj.GetComponent<WeaponSensor>();
        weaponSensor.weapon = weapon;
        // The sensor gets its own layer, so the physics layer settings decide which colliders it
        // reacts to.
        weaponSensor.gameObject.layer = LayerMask.NameToLayer("BuildingSensor");
        weaponSensor.transform.parent = transform;
        weaponSensor.transform.localPosition =  Vector3.zero;
        // Applies the radius already loaded by Init to the new collider.
        ModiAttackRadius(AttackRadius);
    }

    protected void InitHpBar()
    {
        string path = string.Format("Effect/HPBar.prefab");
        Object obj = AssetManager.GetAsset(path);

        GameObject hpBarGobj =  (GameObject)Object.Instantiate(obj);
        // The bar is parented to the shared 3D UI panel rather than to the building, so OnDestroy
        // has to remove it separately.
        hpBarGobj.transform.parent = BuildingUtil.UIPanel3d;
        hpBarGobj.name = string.Format("Building Hp {0}", transform.name);

        // The offset depends on type and level and is added to the building's world position, so
        // Init must place the building first.
        Vector3 hpBarPos = FightBuildingDataInfo.GetHpBarPos(BldType, Level);
        hpBarGobj.transform.localPosition = transform.position + hpBarPos;
        this.HpBar = hpBarGobj.GetComponentInChildren<UISlider>();
        hpBarTr = hpBarGobj.transform;
        // Starts hidden; RefreshHpBar shows it once hp drops below MaxHp.
        hpBarTr.gameObject.SetActive(false);
    }

    public bool IsSoldierInside(Soldier soldier)
    {
        Vector2 soldierPos = soldier.GetV2Pos();

        // Both coordinates are rounded to whole cells before the test.
        int soldierX = Mathf.RoundToInt(soldierPos.x);
        int soldierY = Mathf.RoundToInt(soldierPos.y);

        // The footprint from WorldCoor to WorldCoor + Size is widened by half a cell on each side.
        // With WorldCoor (10,10) and Size 3, x must lie in [9.5, 13.5), so rounded x values 10 to
        // 13 count as inside, while a soldier at 13.6 rounds to 14 and does not.
        bool b = (soldierX >= WorldCoor.x - 0.5f && soldierX < WorldCoor.x + Size + 0.5f
                && soldierY >= WorldCoor.y - 0.5f && soldierY < WorldCoor.y + Size + 0.5f);
        return b;
    }

    public override void PlayHitEffect(string hitEffectId)
    {
        if (hitEffectPosList == null || hitEffectPosList.Count == 0) return;
        if (hitEffectId == null || hitEffectId.Length == 0)
        {
            return;
        }
        // Random.Range with ints excludes the upper bound, so idx is always a valid list index.
        int idx = Random.Range(0, hitEffectPosList.Count);
        // If that position is still playing an earlier effect, this hit shows no effect at all; no
        // other index is tried.
        if (effectCache.Contains(idx)) return;
        Vector3 effectPos = (transform.position + hitEffectPosList[idx]);
        if (hitEffectId != null && hitEffectId.Length > 0)
        {
            EffectManager.PlayFightEffect(hitEffectId, null, effectPos, Quaternion.identity, Vector3.one);

            float playTime = EffectInfo.GetPlayTime(hitEffectId);
            // The index stays busy for the effect's play time, after which FreePosition releases
            // it.
            effectCache.Add(idx);
            TimeManager.RunAfterTime(playTime, FreePosition, idx);
        }
    }

    /// <summary>
    /// Indices of hitEffectPosList that are currently showing an effect.
    /// </summary>
    public List<int> effectCache = new List<int>();
    void FreePosition(object param)
    {
        // The index comes back boxed, as the parameter that was handed to
        // TimeManager.RunAfterTime.
        int idx = System.Convert.ToInt32(param);
        effectCache.Remove(idx);
    }

    public override void PlayShotEffect()
    {
        if (shotEffectTList == null || Target == null) return;

        int idx = Random.Range(0, shotEffectTList.Count);

        //if Ball, select to target nearest
        Transform shotTrans = shotEffectTList[Random.Range(0, shotEffectTList.Count)];

        // For this one building type, the random pick is replaced by the shot point closest to the
        // target. The value 10000 is only a starting bound that any real distance beats.
        if (BldType == "b1009")
        {
            float closet = 10000f;
            foreach (var t in shotEffectTList)
            {
                float d1 = Vector3.Distance(t.position, Target.transform.position);
                if (d1 >= closet) continue;

                closet = d1;
                shotTrans = t;

            }
        } 

        // The chosen point is turned to face the target, and its position is kept for
        // GetLastShotPos.
        shotTrans.LookAt(Target.transform);
        lastShotPos = shotTrans.position;
        if (shotEffectId != null && shotEffectId.Length > 0)
        {
            // The effect is parented to the shot point with no offset. Unlike the base version,
            // this plays no shot audio; PlayShotAudio does that.
            EffectManager.PlayFightEffect(shotEffectId, shotTrans, Vector3.zero, Quaternion.identity, Vector3.one);
        }
    }

    public void PlayShotAnim()
    {
        // Init destroys the Animation component for every building type but one, so only that type
        // can reach the cross-fade.
        if (animation != null)
        {
            animation.CrossFade("Attack");
        }
    }

    protected override void OnHpChange(int oldHp)
    {
        // The Hp setter calls this after clamping and refreshing the bar, passing the value from
        // before the change.
        FightCtrl.OnBuildHpChange(this, oldHp);
    }

    private void InitObstacle()
    {
        // Size must already be set by Init. The footprint is registered both with Obstacle (kept
        // in obstacle) and with BuildingUtil.
        obstacle = Obstacle.AddBuildObstacle(this.transform, Size);
        BuildingUtil.AddBuildingObstacle(this.gameObject, Size);
    }

    protected override void InitShotPosParentT()
    {
        // If the data names a rotating part, the shot points hang under it so they turn with it,
        // and AttackPartLookAt aims it.
        string rotatePartPath = FightBuildingDataInfo.GetRotatePartPath(StrId);
        base.InitShotPosParentT();
        if (rotatePartPath != null && rotatePartPath.Length > 0)
        {
            Transform t = transform.Find(rotatePartPath);
            if (t == null) 
            {
                // A path that is not found is only logged, and the shot points stay under the
                // building transform that the base method set.
                UtilLog.LogNormal("rotatePartPath:" + rotatePartPath);
                return;
            }
            attackRotatePart = t.gameObject;
            shotPosParentT = t;
        }
    }

    protected void InitShotPosList(List<Vector3> shotEffectPosList)
    {
        // The parent is chosen first, because the shot points created below are attached to it.
        InitShotPosParentT();
        // With no offsets, shotEffectTList is left unset and PlayShotEffect does nothing.
        if (shotEffectPosList != null && shotEffectPosList.Count > 0)
        {
            shotEffectTList = new List<Transform>();
            foreach (var pos in shotEffectPosList)
            {
                GameObject tmp = new GameObject("shotPos");
                tmp.transform.parent = shotPosParentT;
                // Offsets are local to the parent, so on a rotating part they follow its rotation.
                tmp.transform.localPosition = pos;
                shotEffectTList.Add(tmp.transform);
            }
        }
    }

    public void Init(string bldType, int level, int x, int y)
    {
        this.UnitType = FightUnitType.Build;
        // StrId combines type and level and keys most of the data lookups below, so it is set
        // first.
        StrId = UtilString.GetIdFromTypeLevel(bldType, level);
        BldType = bldType;
        // Default aim point until InitTargetPoint replaces it with a child object.
        targetPointT = transform;

        Level = level;
        Coor = new Int2(x, y);
        Defense = 0;
        Size = BuildingInfo.GetSize(StrId);

        int hp = FightBuildingDataInfo.GetHp(bldType, level);
        this.hp = MaxHp = hp;
        side = Side.defenseSide;
        AirAttack = FightBuildingDataInfo.GetAirAttack(bldType, level);
        GroundAttack = FightBuildingDataInfo.GetGroundAttack(bldType, level);
        attackInterval = FightBuildingDataInfo.GetAttackInterval(StrId);
        // Seconds are converted to fixed steps and truncated: an interval of 1 s at a 0.02 s step
        // gives 50 frames.
        attackIntervalFrame = (int)(attackInterval / (Time.fixedDeltaTime));

        shotEffectId = FightBuildingDataInfo.GetShotEffectId(StrId);
        shotAudioId = FightBuildingDataInfo.GetString(StrId, "ShotAudio");
        hitEffectPosList = FightBuildingDataInfo.GetHitEffectPosList(StrId);

        AttackRadius = FightBuildingDataInfo.GetFloat(StrId, "range");
        bulletSpeed = FightBuildingDataInfo.GetFloat(StrId, "CannonSpeed");
        damageType = FightBuildingDataInfo.GetDamageTargetType(StrId);
        damageAffectRange = FightBuildingDataInfo.GetAffectedRange(StrId);
        // The table stores a percentage, so 30 becomes 0.3.
        AoePercent = FightBuildingDataInfo.GetAoePercent(StrId) / 100f;
        HitEffectId = HitDataInfo.GetHitEffectId(bldType);
        HitAudio = FightBuildingDataInfo.GetHitAudio(StrId);
        WaitAttackAniTime = FightBuildingDataInfo.GetFloat(StrId, "waitAttackAniTime");
        
        destroyEffectId = FightBuildingDataInfo.GetDestroyEffect(StrId);
        if (string.IsNullOrEmpty(destroyEffectId))
        {
            destroyEffectId = "e003";
        }
        float halfSize = Size / 2f;

        Int2 worldCoor = new Int2(x, y);
        WorldCoor = worldCoor;
        // The object sits at the centre of its footprint: x 10, y 20 and Size 3 give halfSize 1.5,
        // a position of (11.5, 0.2, 21.5) and a Radius of 1.5.
        Vector3 pos = new Vector3(worldCoor.x + halfSize, 0.2f, worldCoor.y + halfSize);
        transform.position = pos;

        Radius = halfSize;
        destroyAudioId = FightBuildingDataInfo.GetString(StrId, "DamageAudio");

        List<Vector3> shotPosList = FightBuildingDataInfo.GetShotPosList(StrId);
        // The helper order matters: the HP bar needs the final position, the sensor needs the
        // weapon, the obstacle needs Size, and InitTargetPoint overrides the default targetPointT.
        InitShotPosList(shotPosList);
        InitHpBar();
        InitWeapon();
        InitObstacle();
        InitTargetPoint();
        if (BldType != "b1021")
        {
            Object.Destroy(animation);
        }   
    }

    protected void InitTargetPoint()
    {
        GameObject tmpGO = new GameObject("TargetPoint");
        tmpGO.transform.parent = transform;
        targetPointT = tmpGO.transform;

        // The aim point's local offset comes from the type's hitpos entry, so the point moves with
        // the building.
        tmpGO.transform.localPosition =
            FightBuildingDataInfo.GetVector3(StrId, "hitpos");
    }
    /// <summary>
    ///  pos is the soldier pos. point the Attack Rotate Part head to point the target pos( which is opposite to the soldier pos).
    /// </summary>
    public void AttackPartLookAt(Vector2 targetPos)
    {
        if (attackRotatePart == null) return;
        Vector2	origin = GetV2Pos();
        // Mirrors targetPos through the building centre on the ground plane: centre (10,10) and
        // targetPos (12,10) give (8,10).
        Vector2 target = origin + origin - targetPos;
        float y = attackRotatePart.transform.position.y;
        // Using the part's own height keeps LookAt from tilting it up or down.
        Vector3 targetPos3 = new Vector3(target.x, y, target.y);
        attackRotatePart.transform.LookAt(targetPos3);
    }

    public void FixedUpdate()
    {
        // Game logic runs on the fixed step, which is why frame counts in this class are derived
        // from Time.fixedDeltaTime.
        SCUpdate();
    }

    public override void SCUpdate()
    {
		// Nothing updates unless a fight controller and its logic exist.
		if(FightCtrl.instance == null || FightCtrl.instance.fightLogic == null)
			return;
		
        if (Hp <= 0)
        {
            if (destroySelfFrame == 0)
            {
                // The first dead tick only starts the countdown, half a second ahead; at a 0.02 s
                // step that is 25 frames.
                destroySelfFrame = FightCtrl.instance.Frame + (int)(0.5f / (Time.fixedDeltaTime));
                return;
            }

            if (FightCtrl.instance.Frame < destroySelfFrame)
            {
                return;
            }
            // After the delay, the building leaves FBManager's registry. Unity defers Destroy to
            // the end of the frame, so transform.position can still be read for the effect below.
            FBManager.Instance().Remove(Id);
            Object.Destroy(gameObject);
            EffectManager.PlayFightEffect(destroyEffectId, null, transform.position, Quaternion.identity, Vector3.one);
            AudioManager.PlayFightAudio(destroyAudioId);
            return;
        }

		// The weapon acts only while the building is alive and the fight has not reached its end
		// stage.
		if(weapon != null && FightCtrl.instance.fightLogic.stage != FightStage.end)
	        weapon.SCUpdate();
    }

    void OnDestroy()
    {
        // The bar lives outside this object's hierarchy, so without this it would outlive the
        // building.
        if (HpBar)
        {
            Object.Destroy(HpBar.transform.parent.gameObject);
        }
    }

    public void Init()
    {
    }
    public void OnTargetChanged(FightUnit newTarget)
    {
        if (FightCtrl.instance == null)
            return;

        // Target is always stored, but state is reported only when the target actually changes, so
        // repeated calls with the same target send nothing.
        bool changed = (newTarget != Target);
        Target = newTarget;
        if (changed)
        {
            if (newTarget == null)
            {
                // Losing the target means Idle; gaining one means Attacking.
                ReplayState = ReplayState.Idle;
            }
            else
            {
                ReplayState = ReplayState.Attacking;
            }

            FightCtrl.instance.fightLogic.KeyState(this, null);
        }
    }
}
