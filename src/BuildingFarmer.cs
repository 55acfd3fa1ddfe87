/*
 * Spawns one worker per building under construction or upgrade and keeps it circling that
 * building. The worker walks to six points around the building's footprint in turn, plays a work
 * animation for about two and a half seconds at each, then heads to the next. StartFarmer stores
 * the building in a static field that NewFarmer then reads, so that field must be set before each
 * spawn. Every worker is kept in a static list, where DelFarmer and GetSpecifiedFarmer find it by
 * its building's Uid. Each frame DoMove checks whether the building has moved and, if it has,
 * stops the work coroutine and retargets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingFarmer : MonoBehaviour
{
    private const string perfabName = "n002";
    public enum IdleFarmerState
    {
        Move,   //走
        Stay,       //建筑物升级时候可执行
        Do       //采集|建造|升级
    }
    /// <summary>
    /// Starts as Stay, so a new component does not move until GoUpdatingBuilding switches it to
    /// Move.
    /// </summary>
    private IdleFarmerState state = IdleFarmerState.Stay;

    // normal values
    public float speed = 2.0F;
    public float MoveSpeed = 5.0F;
    public float TakeSpeed = 2.0F;
    private static float bX = 0.0F;
    private static float bZ = 0.0F;
    private float ANGLE_OFFSET_DEGREE = 180.0f;

    /// <summary>
    /// Shared by all instances and only meaningful for the spawn that StartFarmer is about to run.
    /// </summary>
    private static BuildingBase chosedBuilding;
    private static BuildingBase farmerHouse;

    /// <summary>
    /// 运动到目标点
    /// </summary>
    public Vector3 moveToPos;

    public Vector3 targetPos;            // 目标点
    public static int maxGirlCount = 5;  //矿工最大数目

    private string runAnimation = "run";
    private string standAnimation = "stand";
    private string idleAnimation = "idle";
    private string attackAnimation = "attack1";

    private ArrayList movePath;
    /// <summary>
    /// Registry of every spawned worker, shared across instances; entries leave it only through
    /// DelFarmer and DelAllFarmer.
    /// </summary>
    static ArrayList mFarmerList = new ArrayList();

    public BuildingBase mCreadedBuilding;
    public float mbX;
    public float mbZ;

    private string BuildingId = string.Empty;
    private BuildingBase mFarmerHouse;

    private static string FarmerHouseType = "b1011";
    private static string id = string.Empty;

    private bool AllowMove = true;
    private static bool isFarmerBacking = false;
    public Int2 mOldCoordinate;
    /// <summary>
    /// Last seen local position of the building; DoMove compares against it each frame to notice
    /// that the building has moved.
    /// </summary>
    public Vector3 mOldBuildingPos;
    /// <summary>
    /// Copied once at spawn, so the target points use the footprint size the building had at that
    /// moment.
    /// </summary>
    private int buidingSize;
    /// <summary>
    /// Next target slot, cycling from 0 to 5 in GetRandomTargetPos.
    /// </summary>
    private int index = 0;

    public static void StartFarmer(BuildingBase newCreadedBuilding)
    {
        chosedBuilding = newCreadedBuilding;
        NewFarmer();
    }

    public static Vector3 getBuidingPos(BuildingBase building)
    {
        return new Vector3(building.Coordinate.x, 0.2f, building.Coordinate.y);
    }

    private static void NewFarmer()
    {
        // Uses the city's home building as the spawn origin, and falls back to the building being
        // worked on when there is no home.
        var building = CityBuildingCtrl.Instance.Home;
        if (building == null)
        {
            building = chosedBuilding;
        }
        farmerHouse = building;

        GameObject prefab = (GameObject)AssetManager.GetAsset("Role/n002.prefab");

        GameObject newFarmer = Instantiate(prefab) as GameObject;
        int buildingSize = 0;
        buildingSize = building.Size;
        //矿工出生地
        Vector3 mPos = getBuidingPos(building);
        // Places the worker half the building's size along z from its grid coordinate; coordinate
        // (10, 20) with size 4 gives (10, 0.2, 22).
        mPos.z = mPos.z + (float)buildingSize / 2.0f;

        newFarmer.transform.parent = CityBuildingCtrl.Instance.transform;

        //矿工出生地
        newFarmer.transform.localPosition = mPos;

        BuildingFarmer farmer = newFarmer.AddComponent<BuildingFarmer>();

        farmer.mCreadedBuilding = chosedBuilding;
        farmer.buidingSize = farmer.mCreadedBuilding.Size;
        farmer.mOldCoordinate = farmer.mCreadedBuilding.Coordinate;
        farmer.mOldBuildingPos = farmer.mCreadedBuilding.transform.localPosition;
        // Sets the first target and the Move state before the worker is registered.
        farmer.GoUpdatingBuilding();
        mFarmerList.Add(farmer);
    }

    public static Soldier GetSoldier(string uid)
    {
        // Looks up the worker by building Uid and returns the Soldier component on the same
        // object.
        BuildingFarmer farmer = BuildingFarmer.GetSpecifiedFarmer(uid);

        Soldier soldier = farmer.transform.GetComponent<Soldier>();

        return soldier;
    }

    /// <summary>
    /// 升级拜访建筑物
    /// </summary>
    public void GoUpdatingBuilding()
    {
        state = IdleFarmerState.Move;
        AllowMove = true;
        ResetTargetPos();

        transform.LookAt(mCreadedBuilding.transform);
    }

    void Update()
    {
        DoMove();
    }

    public void DoMove()
    {
        // A moved building invalidates the current target, so any work in progress is cut short
        // and the cycle continues from the building's new position.
        if (mOldBuildingPos != mCreadedBuilding.transform.localPosition)
        {
            cutMoveToNext();
            mOldBuildingPos = mCreadedBuilding.transform.localPosition;
        }

        // Stay covers the arrival step and Do covers the work coroutine; both freeze movement.
        if (state == IdleFarmerState.Stay || state == IdleFarmerState.Do)
        {
            return;
        }

        if (AllowMove)
        {
            state = IdleFarmerState.Move;
            // MoveTowards returns exactly targetPos once it is within one step, which is what lets
            // the exact equality check below detect arrival.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * MoveSpeed);
            transform.LookAt(targetPos);
        }

        if (transform.position == targetPos)
        {
            OnRich();
            StartCoroutine("moveNextPos");
        }
    }

    public void OnRich()
    {
        state = IdleFarmerState.Stay;
        AllowMove = false;

        // The next slot is picked on arrival, so after the work pause the worker walks straight to
        // it.
        ResetTargetPos();

        transform.LookAt(mCreadedBuilding.transform);
    }

    private void cutMoveToNext()
    {
        // This only works because the coroutine is started by name; a coroutine started by name
        // can only be stopped by name.
        StopCoroutine("moveNextPos");
        mOldCoordinate = mCreadedBuilding.Coordinate;
        ResetTargetPos();
        ResetToMove();
    }

    private void ResetTargetPos()
    {
        Vector2 pos = GetRandomTargetPos();
        targetPos = new Vector3(pos.x, 0.2f, pos.y);
    }

    IEnumerator moveNextPos()
    {
        if (mCreadedBuilding == null)
        {
            GameObject.Destroy(this.gameObject);
            yield return null;
        }

        state = IdleFarmerState.Do;

        // Integer division makes this true only when index is 0 or 1.
        if (index / 2 == 0)
        {
            AudioManager.PlaySingleBuilding("m150");
        }

        // Three attack swings spaced one, one and half a second apart, then the run animation
        // before movement resumes.
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1);
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(1);
        PlayAnimation(attackAnimation);
        yield return new WaitForSeconds(0.5f);
        PlayAnimation(attackAnimation);
        PlayAnimation(runAnimation);

        ResetToMove();
    }

    private void ResetToMove()
    {
        AllowMove = true;
        state = IdleFarmerState.Move;
    }

    private void takeRotate()
    {
        switch (index)
        {
            case 0:
                // LookAt takes a world point, so each case aims the worker at a point on the world
                // Y axis chosen by index.
                transform.LookAt(new Vector3(0, 45, 0));
                break;
            case 1:
                transform.LookAt(new Vector3(0, 125, 0));
                break;
            case 2:
                transform.LookAt(new Vector3(0, 225, 0));
                break;
            case 3:
                transform.LookAt(new Vector3(0, 315, 0));
                break;
            case 4:
                transform.LookAt(new Vector3(0, 0, 0));
                break;
            case 5:
                transform.LookAt(new Vector3(0, 90, 0));
                break;
            default:
                break;
        }
    }

    private void PlayAnimation(string aniName)
    {
        // Plays through the legacy Animation component on the same GameObject.
        animation.Play(aniName);
    }

    public Vector2 GetRandomTargetPos()
    {
        Vector2 target = Vector2.zero;
        // The choice is not random: index walks the footprint's corners and edge midpoints in a
        // fixed order.
        switch (index)
        {
            case 0:
                target = new Vector2(0, 0);

                break;
            case 1:
                target = new Vector2(0 + buidingSize / 2f, 0);
                break;
            case 2:
                target = new Vector2(0 + buidingSize, 0);
                break;
            case 3:
                target = new Vector2(0 + buidingSize, 0 + buidingSize);
                break;
            case 4:
                target = new Vector2(0, 0 + buidingSize);
                break;
            case 5:
                target = new Vector2(0, 0 + buidingSize / 2f);
                break;
            default:
                break;
        }

        // Offsets are added to the footprint's lower-left corner; for size 4 at local position
        // (10, y, 20) that corner is (8, 18), so slot 1 yields (10, 18) and slot 3 yields (12,
        // 22).
        target += getBuildingPos();

        if (index >= 0)
        {
            index++;
            // Wraps after slot 5, so the six points repeat.
            if (index > 5)
                index = 0;
        }

        return target;
    }

    public Vector2 getBuildingPos()
    {
        // buidingSize / 2 is integer division, so an odd size such as 3 shifts the corner by 1,
        // not 1.5.
        return new Vector2(mCreadedBuilding.transform.localPosition.x - buidingSize / 2, mCreadedBuilding.transform.localPosition.z - buidingSize / 2);
    }

    public static void DelFarmer(string id)
    {
        if (mFarmerList == null || string.IsNullOrEmpty(id))
        {
            return;
        }
        for (int i = 0; i < mFarmerList.Count; i++)
        {
            BuildingFarmer farmer = mFarmerList[i] as BuildingFarmer;
            // Matches on the worked building's Uid; the break stops after the first match, which
            // also avoids skipping an entry once RemoveAt shifts the list.
            if (id == farmer.mCreadedBuilding.Uid)
            {
                mFarmerList.RemoveAt(i);
                GameObject.Destroy(farmer.gameObject);
                break;
            }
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
        // Unity defers Destroy until the end of the frame, so iterating the list here is
        // unaffected; the list is cleared afterwards.
        foreach (BuildingFarmer farmer in mFarmerList)
        {
            GameObject.Destroy(farmer.gameObject);
        }
        mFarmerList.Clear();
    }

    public static BuildingFarmer GetSpecifiedFarmer(string key)
    {
        if (mFarmerList == null)
        {
            return null;
        }
        // Returns the first worker whose building Uid equals the key, logging each Uid it checks.
        foreach (BuildingFarmer farmer in mFarmerList)
        {
            UtilLog.LogNormal("mFarmer.mCreadedBuilding.key=" + farmer.mCreadedBuilding.Uid);
            if (key == farmer.mCreadedBuilding.Uid)
            {
                return farmer;
            }
        }
        return null;
    }
}
