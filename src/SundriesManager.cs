/*
 * Keeps a static list of sundries objects built from server data, along with a root object that is
 * created when first needed. Init adds this component to the root, and its Awake starts a
 * one-second loop that refreshes the progress bar of each item whose state is not zero. Server
 * callbacks parse type, status, cost time, cost resources and coordinates into a SundryInfo. The
 * initial list creates one object per entry, while GetStartOrStopRemove replaces the info of an
 * existing object. Requests 1072, 1073 and 1074 each send only the item's sid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SundriesManager : MonoBehaviour
{
    public static List<Sundries> sundries = new List<Sundries>();
    public const string PATH_SUNDRIES = "Building/";

    public static bool isRefreshable = true;

    static Transform sundriesRoot = null;
    /// <summary>
    /// Created on first access under 3dUiRoot/3dUiPanel; Clear destroys it and resets the field, so
    /// the next access builds a new root.
    /// </summary>
    public static Transform SundriesRoot
    {
        get
        {
            if (sundriesRoot == null)
            {
                sundriesRoot = new GameObject("SundriesRoot").transform;
                sundriesRoot.transform.parent = GameObject.Find("3dUiRoot/3dUiPanel").transform;
            }
            return sundriesRoot;
        }
    }

    public static void Init()
    {
        SundriesRoot.gameObject.AddComponent<SundriesManager>();
    }

    public static void Clear()
    {
        // Walking backwards keeps the indices valid if an item leaves the list during the loop.
        for (int i = sundries.Count - 1; i >= 0; i--)
        {
            sundries[i].CompletelyClear();
        }
        // Destroying the root also stops the refresh coroutine running on its component.
        Destroy(SundriesRoot.gameObject);
        sundriesRoot = null;
    }

    public static void Hide()
    {

    }

    public static List<Sundries> GetRemovingSundries()
    {
        List<Sundries> result = new List<Sundries>();
        for (int i = 0; i < sundries.Count; i++)
        {
            // A state above zero counts as removing; SundriesUI shows the cancel button for these
            // items.
            if (sundries[i].MyInfo.state > 0)
            {
                result.Add(sundries[i]);
            }
        }
        return result;
    }

    public static int GetRemovingSundriesCount()
    {
        List<Sundries> result = new List<Sundries>();
        for (int i = 0; i < sundries.Count; i++)
        {
            if (sundries[i].MyInfo.state > 0)
            {
                result.Add(sundries[i]);
            }
        }
        return result.Count;
    }

    public static void CreateOneSundries(SundryInfo info)
    {
        // The prefab path is Building/ plus the model column for the type plus .prefab, so model
        // tree01 gives Building/tree01.prefab.
        string path = PATH_SUNDRIES + SundriesData.GetValueByKey(info.type, "model").ToString() + ".prefab";

        GameObject go = Instantiate(AssetManager.GetAsset(path)) as GameObject;
        go.name = info.sid;
        Sundries item = go.AddComponent<Sundries>();
        item.MyInfo = info;

        sundries.Add(item);
    }

    public static void CompletelyClearOne(string id)
    {
        // GetSundiresById returns null for an unknown id, so the id must already be in the list.
        GetSundiresById(id).CompletelyClear();
    }

    void Awake()
    {
        StartCoroutine(RefreshProcessBar());
    }

    static Sundries GetSundiresById(string id)
    {
        for (int i = 0; i < sundries.Count; i++)
        {
            if (sundries[i].MyInfo.sid.Equals(id))
            {
                return sundries[i];
            }
        }
        return null;
    }
    IEnumerator RefreshProcessBar()
    {
        // The loop ends once isRefreshable is false, and this class does not restart it.
        while (isRefreshable)
        {
            for (int i = 0; i < sundries.Count; i++)
            {
                if (sundries[i].MyInfo.state == 0)
                {
                    continue;
                }
                sundries[i].RefreshProcessBar();
            }
            yield return new WaitForSeconds(1f);
        }
    }



    public static void OnClientGetSundriesInfo(object args)
    {
        UtilLog.LogDebug("sundries init");

        List<object> content = (List<object>)args;
        // The first entry of the payload maps each sid to a dictionary with type, status,
        // cost_time, cost_resource and coordinate keys.
        Dictionary<string, object> ufoDic = (Dictionary<string, object>)content[0];

        foreach (var item in ufoDic)
        {
            SundryInfo info = new SundryInfo();

            info.sid = item.Key;

            Dictionary<string, object> ufodic = (Dictionary<string, object>)item.Value;


            info.type = Convert.ToString(ufodic["type"]);
            info.state = Convert.ToInt32(ufodic["status"]);
            info.maxTime = Convert.ToInt32(ufodic["cost_time"]);

            info.cost_Res = new Dictionary<string, int>();
            Dictionary<string, object> cost_ResDic = (Dictionary<string, object>)ufodic["cost_resource"];
            foreach (var sub in cost_ResDic)
            {
                info.cost_Res.Add(sub.Key, Convert.ToInt32(sub.Value));
            }

            List<object> pos = (List<object>)ufodic["coordinate"];
            float x = Convert.ToSingle(pos[0]);
            float y = Convert.ToSingle(pos[1]);
            // The coordinates are placed on the ground plane at a fixed height of 0.2: pos[0]
            // becomes x and pos[1] becomes z, so [12, 30] gives (12, 0.2, 30).
            info.position = new Vector3(x, 0.2f, y);

            CreateOneSundries(info);
        }
    }

    public static void GetStartOrStopRemove(object args)
    {
        List<object> content = (List<object>)args;
        string sid = (string)content[0];
        Dictionary<string, object> ufodic = (Dictionary<string, object>)content[1];
        SundryInfo info = new SundryInfo();

        info.sid = sid;

        info.type = Convert.ToString(ufodic["type"]);
        info.state = Convert.ToInt32(ufodic["status"]);
        info.maxTime = Convert.ToInt32(ufodic["cost_time"]);

        info.cost_Res = new Dictionary<string, int>();
        Dictionary<string, object> cost_ResDic = (Dictionary<string, object>)ufodic["cost_resource"];
        foreach (var sub in cost_ResDic)
        {
            info.cost_Res.Add(sub.Key, Convert.ToInt32(sub.Value));
        }

        List<object> pos = (List<object>)ufodic["coordinate"];
        float x = Convert.ToSingle(pos[0]);
        float y = Convert.ToSingle(pos[1]);
        info.position = new Vector3(x, 0.2f, y);
        // The whole info of the existing object is replaced, so the sid must already have been
        // created from the initial list.
        GetSundiresById(sid).MyInfo = info;

        // The countdown object is shown only while the state is above zero.
        GetSundiresById(sid).CountDown.gameObject.SetActive(info.state > 0);
        MainInfo.UpdateProductList(UserData.Instance.ProductUsedList, UserData.Instance.ProductTotalList);

        UtilLog.LogDebug("do sundries = " + info.sid);
        SundriesUI.RefreshBtnState();
    }

    public static void GetSureRemoveDone(object args)
    {
        List<object> content = (List<object>)args;
        string sid = (string)content[0];
        CompletelyClearOne(sid);
    }

    public static void SendRemove(Sundries go)
    {
        int type = 1072;
        List<object> args = new List<object>();
        args.Add(go.MyInfo.sid);
        TcpRpc.Call(type, args);
    }

    public static void SendCancelRemove(Sundries go)
    {
        int type = 1073;
        List<object> args = new List<object>();
        args.Add(go.MyInfo.sid);
        TcpRpc.Call(type, args);
    }

    public static void RemoveDone(Sundries go)
    {
        int type = 1074;
        List<object> args = new List<object>();
        args.Add(go.MyInfo.sid);
        TcpRpc.Call(type, args);
    }
}
