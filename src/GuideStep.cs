/*
 * Builds tutorial fight steps from table rows and runs them. MakeGuideStep looks up a row in
 * TeachFightStepData by id, picks a subclass from the row's "type" number through GetStepInstance,
 * and lets that subclass read its own fields in InitByTbl. The other virtual methods form the
 * step's life cycle and event hooks. Start places a guide marker, the On* handlers and HeartBeat
 * set isFinish once the step's condition is met, and Stop removes the marker. The pointing steps
 * use GuideUtil to put a hand on a world position or a UI element.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class GuideStep
{
    /// <summary>
    /// Codes stored in the table's "type" column. GetStepInstance maps each code to one subclass,
    /// e.g. 4 gives StepMoveToArea.
    /// </summary>
    const int STEP_TYPE_SELECT_ONE_TYPE_SOLDIER = 1;
    const int STEP_TYPE_SELECT_ALL_SOLDIER = 2;
    const int STEP_ATTACK_BUILD = 3;
    const int STEP_MOVE_TO_AREA = 4;
    const int STEP_WAIT_BUILD_DESTROY = 5;
    const int STEP_WAIT_ONE_TYPE_SOLDIER_DEAD = 6;
    const int STEP_ATTACK_TYPE_SOLDIER = 7;

    /// <summary>
    /// Real time since startup at construction, so it is not affected by Time.timeScale.
    /// </summary>
    protected float startTime;

    /// <summary>
    /// Set by a subclass once its goal is met. IsFinish returns it unless overridden.
    /// </summary>
    public bool isFinish = false;

    /// <summary>
    /// Set in StepAttackTypeSoldier.Stop so that its HeartBeat stops moving the hand.
    /// </summary>
    public bool isStop = false;

    public GuideStep()
    {
        startTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Returns a new, uninitialised step for a code from 1 to 7, and null for any other code. Its
    /// fields are filled afterwards by InitByTbl.
    /// </summary>
    public static GuideStep GetStepInstance(int stepType)
    {
        UtilLog.LogDebug("GetStepInstance~~~~~stepType:" + stepType);
        if (stepType == STEP_TYPE_SELECT_ONE_TYPE_SOLDIER)
        {
            return new StepSelectOneTypeSoldier();
        }

        if (stepType == STEP_TYPE_SELECT_ALL_SOLDIER)
        {
            return new StepSelectAllSoldier();
        }

        if (stepType == STEP_ATTACK_BUILD)
        {
            return new StepAttackBuild();
        }

        if (stepType == STEP_MOVE_TO_AREA)
        {
            return new StepMoveToArea();
        }

        if (stepType == STEP_WAIT_BUILD_DESTROY)
        {
            return new StepWaitBuildDestroy();
        }

        if (stepType == STEP_WAIT_ONE_TYPE_SOLDIER_DEAD)
        {
            return new StepWaitTypeSoldierDead();
        }

        if (stepType == STEP_ATTACK_TYPE_SOLDIER)
        {
            return new StepAttackTypeSoldier();
        }

        return null;
    }

    /// <summary>
    /// Returns a configured step, or null when the table entry for stepId is null. The type is read
    /// with Convert.ToInt32, so a stored string such as "3" also yields StepAttackBuild.
    /// </summary>
    public static GuideStep MakeGuideStep(int stepId)
    {
        Dictionary<object, object> stepData = null;
        var stage = TeachFightStepData.GetData();
        stepData = (Dictionary<object, object>)stage[stepId];
        if (stepData == null)
        {
            return null;
        }

        int stepType = Convert.ToInt32(stepData["type"]);
        GuideStep ret = GetStepInstance(stepType);

        // InitByTbl runs here at creation time, before any Start, so subclasses resolve their
        // target soldiers or buildings from the table at this point.
        ret.InitByTbl(stepData);

        UtilLog.LogDebug(string.Format("MakeGuideStep stepId:{0},stepType:{1}", stepId, stepType));
        return ret;
    }

    /// <summary>
    /// Subclasses read their settings from the row. The base ignores it.
    /// </summary>
    public virtual void InitByTbl(Dictionary<object, object> tblData)
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Stop()
    {

    }

    public virtual bool IsFinish()
    {
        return this.isFinish;
    }

    /// <summary>
    /// Default event hooks do nothing and return false. Each override sets isFinish when the event
    /// matches its configured type.
    /// </summary>
    public virtual bool OnSelectAllSoldier()
    {
        return false;
    }

    public virtual bool OnSelectOneTypeSoldier(string type)
    {
        return false;
    }

    public virtual bool OnGiveAttackBuildOrder(FightBuilding fb)
    {
        return false;
    }

    public virtual bool OnSoldierDead(Soldier soldier)
    {
        return false;
    }

    public virtual bool OnBuildDestroy(FightBuilding fb)
    {
        return false;
    }

    public virtual bool OnGiveChaseAttackSoldierOrder(Soldier soldier)
    {
        return false;
    }

    /// <summary>
    /// 每秒钟跳动一次
    /// </summary>
    public virtual void HeartBeat()
    {
    }
}

/// <summary>
/// Points at one soldier of a configured type and finishes when a chase attack is ordered on a
/// soldier of that type, or when the pointed soldier is null or has no HP left.
/// </summary>
class StepAttackTypeSoldier : GuideStep
{
    string soldierType;
    Vector2 point;
    float radius;
    Soldier target;

    public StepAttackTypeSoldier()
    { }

    public override void InitByTbl(Dictionary<object, object> tblData)
    {
        // With an "area" entry, the target is chosen later in Start, and x, y and radius are
        // rounded by Convert.ToInt32 before being stored as floats (e.g. 2.7 becomes 3). Without
        // it, the first defense-side soldier of the type becomes the target at once.
        this.soldierType = Convert.ToString(tblData["soldierType"]);
        if (tblData.ContainsKey("area"))//判断时候角色位置区域
        {
            object[] posInfo = (object[])tblData["area"];
            float x = Convert.ToInt32(posInfo[0]);
            float y = Convert.ToInt32(posInfo[1]);
            float r = Convert.ToInt32(posInfo[2]);
            point = new Vector2(x, y);
            radius = r;
        }
        else
        {
            List<Soldier> teams = SoldierUtil.GetSoldiersByTypeAndSide(soldierType, Side.defenseSide);
            target = teams[0];
        }
    }

    /// <summary>
    /// Matches by type only, so a chase order on any soldier of this type completes the step, not
    /// just one on the pointed target.
    /// </summary>
    public override bool OnGiveChaseAttackSoldierOrder(Soldier soldier)
    {
        if (soldier == null)
        {
            return false;
        }

        if (!soldier.Type.Equals(this.soldierType))
        {
            return false;
        }
        this.isFinish = true;
        return true ;
    }

    public override void Start()
    {

        // The area's y becomes world z. The hits are only searched while target is still null,
        // which is the case when the row had an area.
        Collider[] results = Physics.OverlapSphere(new Vector3(this.point.x, 0, this.point.y), this.radius);

        if (this.target == null)
        {
            foreach (var res in results)
            {
                var sld = SoldierUtil.GetSoldierFromCol(res);
                if (sld == null)
                {
                    continue;
                }

                UtilLog.LogDebug("has col soldier~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

                if (sld.Type.Equals(this.soldierType))
                {
                    this.target = sld;
                    break;
                }
            }
        }

        // Fallback when no soldier of the type stands inside the area: take the first defense-side
        // soldier of the type.
        if (this.target == null)
        {
            List<Soldier> teams = SoldierUtil.GetSoldiersByTypeAndSide(soldierType, Side.defenseSide);
            this.target = teams[0];
        }
        Vector3 hpPos = target.GetHpBarPos();
        GuideUtil.PutHandGuideAtPos(hpPos);
    }

    /// <summary>
    /// The dead-target check comes before the isStop check, so a stopped step can still finish;
    /// only the hand update is skipped after Stop. Re-placing the hand on every beat keeps it over
    /// a moving target.
    /// </summary>
    public override void HeartBeat()
    {
        if (isFinish)
        {
            return;
        }
        if (this.target == null || this.target.Hp <= 0)
        {
            this.isFinish = true;
            return;
        }

        if (this.isStop)
        {
            return;
        }

        Vector3 hpPos = target.GetHpBarPos();
        GuideUtil.PutHandGuideAtPos(hpPos);
    }

    public override void Stop()
    {
        this.isStop = true;
        GuideUtil.HideHand();
    }
}

/// <summary>
/// Finishes after a set number of defense-side deaths of the configured type, or once no soldiers
/// of that type are left on the defense side.
/// </summary>
class StepWaitTypeSoldierDead : GuideStep
{
    string soldierType;

    int deadAmount = 0;

    /// <summary>
    /// Overwritten in InitByTbl. The 1 only holds if no row is applied.
    /// </summary>
    int needDeadAmount = 1;

    public StepWaitTypeSoldierDead()
    {
    }

    public override void InitByTbl(Dictionary<object, object> tblData)
    {
        this.soldierType = Convert.ToString(tblData["soldierType"]);
        if (!tblData.ContainsKey("amount"))
        {
            // Without "amount", every defense-side soldier of the type alive at creation must die;
            // e.g. 4 such soldiers means 4 counted deaths.
            needDeadAmount = SoldierUtil.GetSoldiersByTypeAndSide(this.soldierType, Side.defenseSide).Count;
        }
        else
        {
            needDeadAmount = Convert.ToInt32(tblData["amount"]);
        }

    }

    /// <summary>
    /// Counts only deaths of this type that are not on the attack side; e.g. with amount 2, the
    /// second such death sets isFinish. Returns true for every soldier passed in.
    /// </summary>
    public override bool OnSoldierDead(Soldier soldier)
    {
        if (!soldierType.Equals(soldier.Type))
        {
            return true;
        }

        if (soldier.side == Side.attackSide)
        {
            return true;
        }

        this.deadAmount++;
        if (this.deadAmount >= this.needDeadAmount)
        {
            this.isFinish = true;
        }
        return true;
    }

    public override void HeartBeat()
    {
        if (this.isFinish)
        {
            return;
        }
        // Also finishes when the type has no defense-side soldiers left, so the step ends even if
        // fewer deaths were counted than needed.
        List<Soldier> teams = SoldierUtil.GetSoldiersByTypeAndSide(soldierType, Side.defenseSide);
        if (teams == null || teams.Count == 0)
        {
            this.isFinish = true;
        }

    }
}

/// <summary>
/// Finishes when a building of the configured type is destroyed.
/// </summary>
class StepWaitBuildDestroy : GuideStep
{
    string buildType;

    FightBuilding fb;

    public StepWaitBuildDestroy()
    {
    }

    public override void InitByTbl(Dictionary<object, object> tblData)
    {
        this.buildType = Convert.ToString(tblData["buildType"]);
		this.buildType = Convert.ToString(tblData["buildType"]);
       
        // With "area", the building is found by its rounded grid coordinates. Otherwise the first
        // building of the type is taken.
        if (tblData.ContainsKey("area"))//判断时候建筑物位置区域
        {
            object[] posInfo = (object[])tblData["area"];
            int i_x = Convert.ToInt32(posInfo[0]);
            int i_y = Convert.ToInt32(posInfo[1]);
            this.fb = FBManager.Instance().GetBuildingByCoor(i_x, i_y);
        }
        else
        {
            this.fb = FBManager.Instance().GetBuildingListByType(this.buildType)[0];
        }
    }

    /// <summary>
    /// Compares types only, so destroying any building of this type finishes the step.
    /// </summary>
    public override bool OnBuildDestroy(FightBuilding fb)
    {
        if (fb.BldType.Equals(this.buildType))
        {
            this.isFinish = true;
        }
        return true;
    }
}

/// <summary>
/// Points at a ground circle and finishes when a soldier not on the defense side enters a trigger
/// sphere placed there.
/// </summary>
class StepMoveToArea : GuideStep
{
    Vector2 center;
    Vector3 guidePos;
    float radius;

    GameObject sensorGObj;

    public StepMoveToArea()
    {
    }

    public override void InitByTbl(Dictionary<object, object> tblData)
    {

        // area holds centre x, centre y and radius, each rounded by Convert.ToInt32.
        object[] posInfo = (object[])tblData["area"];
        float x = Convert.ToInt32(posInfo[0]);
        float y = Convert.ToInt32(posInfo[1]);
        float r = Convert.ToInt32(posInfo[2]);
        center = new Vector2(x, y);
        radius = r;
    }

    /// <summary>
    /// Defense-side soldiers are ignored. Any other soldier finishes the step.
    /// </summary>
    public bool OnSoldierEnter(Soldier soldier)
    {
        if (soldier.side == Side.defenseSide)
        {
            return true;
        }
        this.isFinish = true;
        return true;
    }

    public void OnTriggerEnter(Collider col)
    {
        Soldier sld = SoldierUtil.GetSoldierFromCol(col);
        if (sld != null)
        {
            OnSoldierEnter(sld);
        }

    }

    /// <summary>
    /// Clones a sphere collider prefab at guidePos, sizes it to the area radius, and routes its
    /// trigger callback back to this step through the Sensor component.
    /// </summary>
    private void InitSensor()
    {
        UnityEngine.Object o = AssetManager.GetAsset("Colliders/Sphere.prefab");
        this.sensorGObj = (GameObject)GameObject.Instantiate(o);
        this.sensorGObj.transform.position = this.guidePos;
        SphereCollider sldCol = (SphereCollider)this.sensorGObj.collider;
        sldCol.radius = this.radius;
        Sensor sensor = this.sensorGObj.AddComponent<Sensor>();
        sensor.OnTriggerEnterCB = OnTriggerEnter;
    }

    public override void Start()
    {
        // guidePos has to be set before InitSensor, which places the sensor there. The table's y
        // becomes world z at height 0.
        guidePos = new Vector3(center.x, 0, center.y);
        GuideUtil.PutHandGuideAtPos(guidePos);
        this.InitSensor();
    }

    public override void Stop()
    {
        GuideUtil.HideHand();
        // Destroying the sensor stops later entries from reaching this step.
        GameObject.Destroy(sensorGObj);
    }
}

/// <summary>
/// Points at one building's HP bar and finishes when an attack is ordered on a building of the
/// configured type.
/// </summary>
class StepAttackBuild : GuideStep
{
    string buildType;

    FightBuilding fb;

    public StepAttackBuild()
    {
    }

    public override void InitByTbl(Dictionary<object, object> tblData)
    {
        this.buildType = Convert.ToString(tblData["buildType"]);

        if (tblData.ContainsKey("area"))//判断时候角色位置区域
        {
            object[] posInfo = (object[])tblData["area"];
            int i_x = Convert.ToInt32(posInfo[0]);
            int i_y = Convert.ToInt32(posInfo[1]);
            this.fb = FBManager.Instance().GetBuildingByCoor(i_x, i_y);
        }
        else
        {
            this.fb = FBManager.Instance().GetBuildingListByType(this.buildType)[0];
        }
    }

    /// <summary>
    /// Null or a different type returns false. Any building of the configured type, not only the
    /// pointed one, returns true and finishes the step.
    /// </summary>
    public override bool OnGiveAttackBuildOrder(FightBuilding fb)
    {
        if (fb == null)
        {
            return false;
        }

        if (fb.BldType.Equals(this.buildType))
        {
            this.isFinish = true;
        }
        else
        {
            return false;
        }
        return true;
    }

    public override void Start()
    {
        Vector2 pos = fb.GetV2Pos();
        Vector3 barpos = fb.HpBar.transform.position;
        // The hand goes on the HP bar of the building resolved in InitByTbl.
        GuideUtil.PutHandGuideAtPos(barpos);
    }

    public override void Stop()
    {
        GuideUtil.HideHand();
    }
}

/// <summary>
/// Finishes on the first select-all action, with the guide marker on the select-all button.
/// </summary>
class StepSelectAllSoldier : GuideStep
{
    public StepSelectAllSoldier()
    {
    }

    public override bool OnSelectAllSoldier()
    {
        this.isFinish = true;
        return true;
    }

    public override void Start()
    {
        Transform u2dTran = FightCommonUI.Instance().GetSelectAllBtn();
        GuideUtil.PutGuideOnUi(u2dTran);
    }

    public override void Stop()
    {
        GuideUtil.Hide2D();
    }

}

class StepSelectOneTypeSoldier : GuideStep
{
    string soldierType;

    Vector3 guidePos;

    Soldier target;

    public StepSelectOneTypeSoldier()
    {
        UtilLog.LogDebug("StepSelectOneTypeSoldier~~~~~~~~~~~~~~~~~~~~~");
    }

    public override void InitByTbl(Dictionary<object, object> tblData)
    {
        UtilLog.LogDebug("StepSelectOneTypeSoldier~~~~~~~~~~~~~~~~~~~~~InitByTbl");
        // Only x and y of area are used. The marker is placed at world (x, 2, y), two units up
        // from the ground point.
        List<object> posInfo = (List<object>)tblData["area"];
        this.soldierType = Convert.ToString(tblData["soldierType"]);
        float x = System.Convert.ToInt32(posInfo[0]);
        float y = System.Convert.ToInt32(posInfo[1]);
        float r = System.Convert.ToInt32(posInfo[2]);
        this.guidePos = new Vector3(x, 2, y);

    }

    /// <summary>
    /// Needs an exact string match on the selected type. Other types return false and leave the
    /// step running.
    /// </summary>
    public override bool OnSelectOneTypeSoldier(string type)
    {
        if (this.soldierType.Equals(type))
        {
            this.isFinish = true;
        }
        else
        {
            return false;
        }
        return true;
    }


    public override void Start()
    {
        UtilLog.LogDebug("StepSelectOneTypeSoldier~~~~~~~~~~~~~~~~~~~~~Start");
        GuideUtil.PutHandGuideAtPos(this.guidePos);
    }

    public override void Stop()
    {
        GuideUtil.HideHand();
    }
}
