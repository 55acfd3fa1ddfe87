/*
 * Shows pooled pop-ups for collected resources: a coloured "+amount" label with its animation,
 * plus a mineral or gas particle burst at the same world position. A dark matter burst can also be
 * shown alone. Each kind has a static queue of reusable objects, created under
 * BuildingUtil.UIPanel3d whenever its queue is empty. Particle bursts go back to their queue after
 * 1.0 s through TimeManager; labels go back only when RecycleTr is called. Awake must run before
 * any static method, because it creates the queues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceTopupEffect : MonoBehaviour 
{
    private static ResourceTopupEffect _instance;

    private static int initialPoolSize = 5;

    private static Queue<Transform> pool;
    private static Queue<Transform>  fightMineralPool;
    private static Queue<Transform>  fightGasPool;
    private static Queue<Transform>  fightDarkPool;

    void Awake()
    {
        _instance = this;
        this.transform.localPosition = Vector3.zero;
        // The holder sits at its parent's origin, scaled to 0.05 on each axis.
        this.transform.localScale = new Vector3(0.05f,0.05f,0.05f);
        InitPool();               
    }

    private static string mineralColor = "00D6FF";
    private static string gasColor = "00FF00";
    public static void Show(int amount,CommonMacro.ResourceType type,Vector3 worldPos)
    {
        // An empty queue gets one new object; nothing is created ahead of time.
        if (pool.Count == 0)
        {
            AllocateNewTr();
        }
        Transform temp = pool.Dequeue();

        temp.position = worldPos;

        temp.gameObject.SetActive(true);

        temp.GetComponentInChildren<UILabel>().text =
            string.Format("[{0}]+{1}[-]", type == CommonMacro.ResourceType.Mineral ? mineralColor : gasColor, amount);

        temp.GetComponentInChildren<Animation>().Play("CollectAmountAnim");
        // Only Gas gets the gas burst; every other type, Mineral included, gets the mineral burst.
        if (type == CommonMacro.ResourceType.Gas)
        {
            ShowGas(worldPos);
        }
        else
        {
            ShowMineral(worldPos);
        }
    }
    //显示矿石效果
    public static void ShowMineral(Vector3 worldPos)
    {
        if (fightMineralPool.Count == 0)
        {
            AllocateNewMineral();
        }
        Transform temp = fightMineralPool.Dequeue();
        temp.position = worldPos;
        temp.gameObject.SetActive(true);

        ParticleSystem[] pss = temp.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            // Emission is turned on here and off again on recycle, so a reused burst starts
            // emitting each time it is shown.
            pss[i].enableEmission = true;
        }

        // The Transform is passed as the timer's parameter, so this same object returns to the
        // mineral queue.
        TimeManager.RunAfterTime(1.0f, RecycleMineral, temp);
    }

    //显示气体效果
    public static void ShowGas(Vector3 worldPos)
    {
        if (fightGasPool.Count == 0)
        {
            AllocateNewGas();
        }
        Transform temp = fightGasPool.Dequeue();
        temp.position = worldPos;
        temp.gameObject.SetActive(true);

        ParticleSystem[] pss = temp.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].enableEmission = true;
        }

        // Gas and dark matter bursts use the same 1.0 s lifetime, each with its own queue.
        TimeManager.RunAfterTime(1.0f, RecycleGas, temp);
    }
    //显示暗物质效果
    public static void ShowDark(Vector3 worldPos)
    {
        if (fightDarkPool.Count == 0)
        {
            AllocateNewDark();
        }
        Transform temp = fightDarkPool.Dequeue();
        temp.position = worldPos;
        temp.gameObject.SetActive(true);

        ParticleSystem[] pss = temp.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].enableEmission = true;
        }

        TimeManager.RunAfterTime(1.0f, RecycleDark, temp);
    }
    /// <summary>
    /// Each Awake starts with four empty queues; objects are created only on demand.
    /// </summary>
    private static void InitPool()
    {
        pool = new Queue<Transform>();
        fightMineralPool = new Queue<Transform>();
        fightGasPool = new Queue<Transform>();
        fightDarkPool = new Queue<Transform>();
     }
    private static void AllocateNewTr()
    {
        GameObject pre = (GameObject)AssetManager.GetAsset(BuildingUtil.GetBuildingPrefabPath("ResourceTopup"));
        if (!pre)
        {
            return;
        }
        GameObject entry = Instantiate(pre) as GameObject;
        entry.transform.parent = BuildingUtil.UIPanel3d;
        pool.Enqueue(entry.transform);
        entry.name = string.Format("Resource Top up {0}", pool.Count);
		// The new object waits inactive in the queue until a Show call takes it out and activates
		// it.
		entry.SetActive(false);
	}

    //增加矿石效果
    private static void AllocateNewMineral()
    {
        GameObject pre = (GameObject)AssetManager.GetAsset("Effect/hit_jingkuang_(ring_033).prefab");
        if (!pre)
        {
            return;
        }
        GameObject go = Instantiate(pre) as GameObject;
        go.transform.parent = BuildingUtil.UIPanel3d;
        fightMineralPool.Enqueue(go.transform);

        go.name = string.Format("Mineral Top up {0}", fightMineralPool.Count);
        go.SetActive(false);
    }

    //增加气体效果
    private static void AllocateNewGas()
    {
        GameObject pre = (GameObject)AssetManager.GetAsset("Effect/hit_qiti_(ring_032).prefab");
        if (!pre)
        {
            return;
        }
        GameObject go = Instantiate(pre) as GameObject;
        go.transform.parent = BuildingUtil.UIPanel3d;
        fightGasPool.Enqueue(go.transform);

        go.name = string.Format("Gas Top up {0}", fightGasPool.Count);
        go.SetActive(false);
    }
    //增加暗物质效果
    private static void AllocateNewDark()
    {
        GameObject pre = (GameObject)AssetManager.GetAsset("Effect/hit_anwuzhi.prefab");
        if (!pre)
        {
            return;
        }
        GameObject go = Instantiate(pre) as GameObject;
        go.transform.parent = BuildingUtil.UIPanel3d;
        fightDarkPool.Enqueue(go.transform);

        go.name = string.Format("Dark Top up {0}", fightDarkPool.Count);
        go.SetActive(false);
    }
    /// <summary>
    /// Enqueues whatever it is given, so the caller must pass a label that came from Show and isn't
    /// already queued.
    /// </summary>
    public static void RecycleTr(Transform tr)
    {
        tr.gameObject.SetActive(false);
        pool.Enqueue(tr);
    }
    //矿石
    private static void RecycleMineral(object param)
    {
        // param is the Transform that ShowMineral handed to the timer.
        Transform tr = param as Transform;
        ParticleSystem[] pss = tr.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].enableEmission = false;
        }

        tr.gameObject.SetActive(false);
        fightMineralPool.Enqueue(tr);
    }
    //气体
    private static void RecycleGas(object param)
    {
        Transform tr = param as Transform;
        ParticleSystem[] pss = tr.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].enableEmission = false;
        }

        tr.gameObject.SetActive(false);
        fightGasPool.Enqueue(tr);
    }
    //暗物质
    private static void RecycleDark(object param)
    {
        Transform tr = param as Transform;
        ParticleSystem[] pss = tr.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < pss.Length; i++)
        {
            pss[i].enableEmission = false;
        }

        tr.gameObject.SetActive(false);
        fightDarkPool.Enqueue(tr);
    }
}
