/*
 * Runs the crystal-carrying workers around the main home, both in the city and in battle. Each
 * worker walks to a point drawn from the CrystalFarmerTargets table, pauses to pick up a crystal,
 * walks to a spot beside the home, pauses to drop it and repeats, cycling through Move, Get, Back
 * and Put. How many workers are spawned depends on the home's level. The mode, the home and the
 * count are static and shared by every worker, so starting a mode or calling RunningBack changes
 * how all existing workers behave. In Fighting mode every worker turns toward home at higher speed
 * and destroys itself on arrival.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FarmerCrystal : MonoBehaviour
{
    private const string perfabName = "n002";

    public enum IdleFarmerState
    {
        Move,   //走
        Back,
        Stay,    //建筑物升级时候可执行
        Get,
        Put      //采集|建造|升级
    }

    public enum FarmerType
    {
        Peace,
        ReadyFight,
        Fighting,
    }

    /// <summary>
    /// Starts as Stay; NewFarmer calls GoToRandomCrystal right after adding the component, which
    /// starts the movement.
    /// </summary>
    private IdleFarmerState state = IdleFarmerState.Stay;

    // normal values
    public float speed = 2.0F;
    public float MoveSpeed = 5.0F;
    public float TakeSpeed = 2.0F;
    private static float bX = 0.0F;
    private static float bZ = 0.0F;

    private static BuildingBase _myHome;
    public static BuildingBase MyHome
    {
        set
        {
            _myHome = value;
        }
        get
        {
            return _myHome;
        }
    }

    /// <summary>
    /// Home used in battle modes, while MyHome is used in Peace mode; CheckNull chooses between
    /// them by farmerType.
    /// </summary>
    private static FightBuilding mainFightHome;

    public Vector3 targetPos;            // 目标点
    /// <summary>
    /// Copy of the last return target, compared in DoMove while the worker heads back.
    /// </summary>
    public Vector3 targetPosOld;            // 目标点
    public static int maxFarmerCount = 1;  //矿工最大数目（根据等级会增加）
    private static int mainHomeLevel = 1;

    private string runAnimation = "run";
    private string standAnimation = "stand";
    private string idleAnimation = "idle";
    private string attackAnimation = "attack1";

    static ArrayList mFarmerList = new ArrayList();

    public float mbX;
    public float mbZ;

    private bool AllowMove = true;
    /// <summary>
    /// Shared by all workers; DoMove, InitMaxCount, CheckNull and ResetBackToMainHomePos all branch
    /// on it.
    /// </summary>
    private static FarmerType farmerType = FarmerType.Peace;

    //战斗需求
    public static void StartFightFarmer(FightBuilding mainFightHome)
    {
        if (IsHideFightFarmer())
        {
            return;
        }
        // Set before InitMaxCount so the count is read from the battle home.
        farmerType = FarmerType.ReadyFight;

        FarmerCrystal.mainFightHome = mainFightHome;

        InitMaxCount();

        //加矿工
        for (int i = 0; i < maxFarmerCount; i++)
        {
            // The count was set by InitMaxCount just above; NewFarmer spawns nothing if the home
            // is missing.
            NewFarmer();
        }
    }

    //演武场，和重温战斗的时候，隐藏掉矿工
    public static bool IsHideFightFarmer()
    {
        return FightCtrl.fightType == FightCtrl.FightType.EvpFight ||
            FightCtrl.fightType == FightCtrl.FightType.TeachFight;
    }

    public static void RunningBack()
    {
        // Affects every worker at once: on its next DoMove each one turns home at speed 20 and is
        // destroyed on arrival.
        farmerType = FarmerType.Fighting;
    }

    //升级没有战斗需求
    public static void StartFarmer(BuildingBase mainHome)
    {
        if (IsHideFightFarmer())
        {
            return;
        }
        farmerType = FarmerType.Peace;
        MyHome = mainHome;

        InitMaxCount();
        //加矿工
        for (int i = 0; i < FarmerCrystal.maxFarmerCount; i++)
        {
            NewFarmer();
        }
    }

    /// <summary>
    /// Unlike the overload, this skips the hidden-fight check and takes the home from
    /// CityBuildingCtrl.
    /// </summary>
    public static void StartFarmer()
    {
        farmerType = FarmerType.Peace;
        MyHome = CityBuildingCtrl.Instance.Home;
        InitMaxCount();
        //加矿工
        for (int i = 0; i < maxFarmerCount; i++)
        {
            NewFarmer();
        }
    }

    public static int GetRandomIndex()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields a key from 1
        // to the table count inclusive.
        int randomIndex = UnityEngine.Random.Range(1, CrystalFarmerTargets.GetData().Count + 1);
        return randomIndex;
    }

    public static Vector2 getRandomCrystalTargetPos(int index)
    {
        var dir = (object[])CrystalFarmerTargets.GetValueByKey(index, "Farmer_Target");
        // Values are converted through double, so integer and floating entries both become the x
        // and z of the point.
        Vector2 target = new Vector2((float)Convert.ToDouble(dir[0]), (float)Convert.ToDouble(dir[1]));
        return target;
    }

    public static float getRandomCrystalTargetRotate(int index)
    {
        var dir = (object[])CrystalFarmerTargets.GetValueByKey(index, "Farmer_Direction");
        float rotate = (float)Convert.ToDouble((float)dir[0]);
        return rotate;
    }

    //根据地图等级初始化最大红矿个数
    public static void InitMaxCount()
    {
        // If the relevant home is missing, mainHomeLevel keeps its previous value and the previous
        // count is reused.
        if (farmerType == FarmerType.Peace)
        {
            if (MyHome)
            {
                mainHomeLevel = MyHome.Level;
            }
        }
        else
        {
            if (mainFightHome)
            {
                mainHomeLevel = mainFightHome.Level;
            }
        }
        // Level maps to count: levels 1 to 4 give 1, 5 and 6 give 2, then each level adds one up
        // to 12 at level 16 and above; level 9 gives 5. A level below 1 leaves maxFarmerCount
        // unchanged.
        if (mainHomeLevel >= 1 && mainHomeLevel <= 4)
        {
            maxFarmerCount = 1;
        }
        else if (mainHomeLevel >= 5 && mainHomeLevel <= 6)
        {
            maxFarmerCount = 2;
        }
        else if (mainHomeLevel == 7)
        {
            maxFarmerCount = 3;
        }
        else if (mainHomeLevel == 8)
        {
            maxFarmerCount = 4;
        }
        else if (mainHomeLevel == 9)
        {
            maxFarmerCount = 5;
        }
        else if (mainHomeLevel == 10)
        {
            maxFarmerCount = 6;
        }
        else if (mainHomeLevel == 11)
        {
            maxFarmerCount = 7;
        }
        else if (mainHomeLevel == 12)
        {
            maxFarmerCount = 8;
        }
        else if (mainHomeLevel == 13)
        {
            maxFarmerCount = 9;
        }
        else if (mainHomeLevel == 14)
        {
            maxFarmerCount = 10;
        }
        else if (mainHomeLevel == 15)
        {
            maxFarmerCount = 11;
        }
        else if (mainHomeLevel >= 16)
        {
            maxFarmerCount = 12;
        }
    }

    public static Vector3 GetRandomRedDirPos()
    {
        //范围检车
        int randomIndex = UnityEngine.Random.Range(5, 45);
        int randomIndex2 = UnityEngine.Random.Range(5, 45);
        return new Vector3(randomIndex, 0.2f, randomIndex2);
    }

    public static Vector3 getBuidingPos(BuildingBase building)
    {
        return new Vector3(building.Coordinate.x, 0.2f, building.Coordinate.y);
    }

    public static Vector3 getBuidingPos(FightBuilding building)
    {
        return new Vector3(building.Coor.x, 0.2f, building.Coor.y);
    }

    //此函数会频繁调用 小心
    public static bool CheckNull()
    {
        // Uses Unity's overloaded bool test, so a destroyed home also counts as missing.
        if (farmerType == FarmerType.Peace)
        {
            if (!MyHome)
            {
                return true;
            }
        }
        else
        {
            if (!mainFightHome)
            {
                return true;
            }
        }
        return false;
    }

    private static void NewFarmer()
    {
        if (CheckNull())
            return;
        GameObject prefab = (GameObject)AssetManager.GetAsset("Role/n002.prefab"); ;
        GameObject newFarmer = Instantiate(prefab) as GameObject;
        // Only Peace-mode workers get a parent; in battle the object stays at the scene root,
        // where localPosition is its world position.
        if (farmerType == FarmerType.Peace)
        {
            if (CityBuildingCtrl.Instance)
            {
                newFarmer.transform.parent = CityBuildingCtrl.Instance.transform;
            }
            else if (FightCtrl.instance)
            {
                newFarmer.transform.parent = FightCtrl.instance.transform;
            }
        }

        newFarmer.transform.localPosition = GetRandomRedDirPos();
        FarmerCrystal farmer = newFarmer.AddComponent<FarmerCrystal>();
        mFarmerList.Add(farmer);
        farmer.GoToRandomCrystal();

        // Workers spawned while a fight is being exited start inactive; ShowAllFarmers activates
        // them again.
        if (FightCtrl.IsExitingFight)
        {
            farmer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends the worker straight to the return spot beside the home, as if it were already carrying
    /// a crystal.
    /// </summary>
    public void GoMainHomeBuilding()
    {
        state = IdleFarmerState.Back;
        AllowMove = true;
        ResetBackToMainHomePos();

        transform.LookAt(targetPos);
    }

    /// <summary>
    /// 首次开始 以及每次被打断后 的归宿
    /// </summary>
    private void ResetBackToMainHomePos()
    {
        //要判断下主基地是否为空
        if (CheckNull())
            return;
        // The return spot is offset from the home's grid coordinate by a third of its size in x
        // and half its size in z; size 3 at (10, 20) gives (11, 0.2, 21.5).
        if (farmerType == FarmerType.Peace)
        {
            Vector3 pos = getBuidingPos(MyHome);
            pos.z = pos.z + MyHome.Size / 2.0f;
            pos.x = pos.x + MyHome.Size / 3.0f;
            targetPos = pos;
            targetPosOld = pos;
        }
        else
        {
            Vector3 pos = getBuidingPos(mainFightHome);
            pos.z = pos.z + mainFightHome.Size / 2.0f;
            pos.x = pos.x + mainFightHome.Size / 3.0f;
            targetPos = pos;
            targetPosOld = pos;
        }
    }

    /// <summary>
    /// 随机去目的地
    /// </summary>
    public void GoToRandomCrystal()
    {
        state = IdleFarmerState.Move;
        AllowMove = true;
        ResetTargetPos();
        transform.LookAt(targetPos);
    }

    void Update()
    {
        DoMove();
    }

    public void DoMove()
    {
        if (CheckNull())
        {
            return;
        }
        // Overrides the state on every frame, including a pickup or drop in progress, so the
        // worker heads home immediately.
        if (farmerType == FarmerType.Fighting)
        {
            if (state != IdleFarmerState.Back)
            {
                // The target is reset only on the first frame the switch is seen.
                ResetBackToMainHomePos();
            }
            state = IdleFarmerState.Back;
            MoveSpeed = 20.0f;
        }
        // These states belong to the pause coroutine, which ends by calling ResetToMove.
        if (state == IdleFarmerState.Stay || state == IdleFarmerState.Put || state == IdleFarmerState.Get)
        {
            return;
        }
        else if (state == IdleFarmerState.Back)
        {
            // While the worker heads back, the return spot is recomputed from the home whenever
            // the stored target differs from the home's local position.
            if (farmerType == FarmerType.Peace)
            {
                if (targetPosOld != MyHome.transform.localPosition)
                {
                    ResetBackToMainHomePos();
                }
            }
            else
            {
                if (targetPosOld != mainFightHome.transform.localPosition)
                {
                    ResetBackToMainHomePos();
                }
            }
        }

        if (AllowMove)
        {
            // MoveTowards lands exactly on targetPos, which the equality check below relies on.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * MoveSpeed);
            transform.LookAt(targetPos);
        }

        if (transform.position == targetPos)
        {
            if (farmerType == FarmerType.Fighting)
            {
                // The destroyed worker stays in mFarmerList; the null checks in DelAllFarmer and
                // ShowAllFarmers skip such entries.
                GameObject.Destroy(this.gameObject);
            }
            else
            {
                OnRich();
                // The coroutine switches state to Get or Put before its first yield, so the early
                // return above stops it from being restarted next frame.
                StartCoroutine("moveNextPos");
            }
        }
    }

    /// <summary>
    /// 根据运送状态开始显示晶体
    /// </summary>
    void ShowJinTi()
    {
        bool isShow = false;
        // The crystal and its effect are shown while picking up and hidden after a drop; any other
        // state also hides them.
        if (state == IdleFarmerState.Get)
        {
            isShow = true;
        }
        else if (state == IdleFarmerState.Put)
        {
            isShow = false;
        }
        transform.FindChild("n002_jingti").gameObject.SetActive(isShow);
        transform.FindChild("UI_wurenkou_01").gameObject.SetActive(isShow);
    }

    public void OnRich()
    {
        AllowMove = false;
    }

    /// <summary>
    /// Stops the pause coroutine, picks a new table point, then lets ResetToMove choose the next
    /// leg from the current state.
    /// </summary>
    private void cutMoveToNext()
    {
        StopCoroutine("moveNextPos");
        ResetTargetPos();
        ResetToMove();
    }

    private void ResetTargetPos()
    {
        //求第几组随机值
        int randomIndex = GetRandomIndex();
        //通过第几组方位号 获取配表随机值
        Vector3 target = new Vector3(getRandomCrystalTargetPos(randomIndex)[0], 0.2f, getRandomCrystalTargetPos(randomIndex)[1]);
        targetPos = target;
    }

    IEnumerator moveNextPos()
    {
        // Arriving while Back means a drop; arriving while Move means a pickup.
        if (state == IdleFarmerState.Back)
        {
            state = IdleFarmerState.Put;
        }
        else if (state == IdleFarmerState.Move)
        {
            state = IdleFarmerState.Get;
        }
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1);
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1);
        PlayAnimation(attackAnimation);

        // Toggled after two seconds, partway through the pause.
        ShowJinTi();
        yield return new WaitForSeconds(1);
        PlayAnimation(attackAnimation);
        PlayAnimation(runAnimation);
        ResetToMove();
    }

    private void ResetToMove()
    {
        // Get leads to the home and Put to a new table point; in any other state, such as Back
        // during Fighting, only movement is re-enabled.
        if (state == IdleFarmerState.Get)
        {
            ResetBackToMainHomePos();

            state = IdleFarmerState.Back;
        }
        else if (state == IdleFarmerState.Put)
        {
            ResetTargetPos();
            state = IdleFarmerState.Move;
        }
        AllowMove = true;
    }

    private void PlayAnimation(string aniName)
    {
        animation.Play(aniName);
    }

    public static void DelFarmer(string id)
    {
        if (mFarmerList == null || string.IsNullOrEmpty(id))
        {
            return;
        }
        for (int i = 0; i < mFarmerList.Count; i++)
        {
            FarmerCrystal farmer = mFarmerList[i] as FarmerCrystal;
        }
    }

    /// <summary>
    /// 换主基地后，清空矿工.
    /// </summary>
    public static void DelAllFarmer()
    {
        UtilLog.LogNormal("DelAllFarmer");
        if (mFarmerList == null)
        {
            return;
        }

        foreach (FarmerCrystal farmer in mFarmerList)
        {
            // Entries already destroyed, such as workers that reached home in Fighting mode,
            // compare as false and are skipped.
            if (farmer)
            {
                GameObject.Destroy(farmer.gameObject);
            }
        }
        mFarmerList.Clear();
    }

    public static FarmerCrystal GetSpecifiedFarmer(string key)
    {
        if (mFarmerList == null)
        {
            return null;
        }
        foreach (FarmerCrystal farmer in mFarmerList)
        {
        }
        return null;
    }

    public static void ShowAllFarmers()
    {
        // Reactivates workers that NewFarmer hid while a fight was being exited, skipping
        // destroyed entries.
        foreach (FarmerCrystal farmer in FarmerCrystal.mFarmerList)
        {
            if (farmer)
            {
                farmer.gameObject.SetActive(true);

            }
        }
    }

}
