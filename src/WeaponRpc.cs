/*
 * Static wrappers send weapon requests by calling TcpRpc.Call with a numeric id and an argument
 * list, or with null when there are no arguments. Static handlers unpack the first element of an
 * incoming list as a string-keyed dictionary and pass it to WeaponSystem, one handler each for
 * full data, blueprint data and incremental changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponRpc
{
    //=============================================================================================
    //C2S
    //=============================================================================================

    /// <summary>
    /// 请求武器数据，如果已经被修改过数据，服务端会发送所有数据，
    /// 如果数据没有被修改过，则服务端不发任何数据。
    /// </summary>
    public static void C2SRequestWeaponData()
    {
        TcpRpc.Call(1062, null);
    }
    /// <summary>
    /// 将武器装备到指定位置
    /// </summary>
    /// <param name="weaponID">Weapon ID.</param>
    /// <param name="pos">Position.</param>
    public static void C2SPutOnWeapon(string weaponID, int pos)
    {
        // Arguments go in a fixed order: the weapon's server id first, then the position.
        List<object> send_list = new List<object>() 
        { 
            weaponID,
            pos
        };
        TcpRpc.Call(1064, send_list);
    }


    public static void C2STakeOffWeapon(string weaponID)
    {
        List<object> send_list = new List<object>() 
        { 
            weaponID
        };
        TcpRpc.Call(1065, send_list);
    }


    public static void C2SPictureResearch(int iQuality, int cnt)
    {
        // Quality is sent as its decimal string, so 3 becomes "3", the same form that quality keys
        // take in the dictionaries WeaponUserData parses.
        List<object> send_list = new List<object>()
        { 
            string.Empty+iQuality,
            cnt
        };
        TcpRpc.Call(1066, send_list);
    }

    public static void C2SAllPictureResearch()
    {
        TcpRpc.Call(1087, null);
    }

    public static void C2SGoldResearch(int cnt)
    {
        List<object> send_list = new List<object>()
        { 
            cnt 
        };
        TcpRpc.Call(1070, send_list);
    }

    public static void C2SMerge(List<string> srcIDList, string dstID)
    {
        // The ids are copied into a List<object> so that they travel as one nested list after the
        // target id.
        List<object> srcIDs = new List<object>();
        foreach (string id in srcIDList)
        {
            srcIDs.Add(id);
        }
        List<object> send_list = new List<object>()
        { 
            dstID,srcIDs 
        };
        TcpRpc.Call(1067, send_list);
    }

    public static void C2SExchange(int iQuality)
    {
        List<object> send_list = new List<object>()
        { 
            string.Empty+iQuality
        };
        TcpRpc.Call(1068, send_list);
    }



    //=============================================================================================
    //S2C
    //=============================================================================================
    public static void S2CUpdateWeaponData(object param)
    {
        // Only the first element is read; it must be a string-keyed dictionary or the cast throws.
        List<object> recv_list = (List<object>)param;
        Dictionary<string, object> allData = (Dictionary<string, object>)(recv_list[0]);
        WeaponSystem.OnUpdateWeaponData(allData);
    }

    public static void S2CUpdatePicture(object param)
    {
        List<object> recv_list = (List<object>)param;
        Dictionary<string, object> pictureData = (Dictionary<string, object>)(recv_list[0]);
        WeaponSystem.OnUpdatePictureData(pictureData);
    }

    public static void S2CModifyWeapon(object param)
    {
        List<object> recv_list = (List<object>)param;
        // Same unpacking as the other handlers; the dictionary must carry "tips", because
        // WeaponUserData.ModifyData reads it unconditionally.
        Dictionary<string, object> modiData = (Dictionary<string, object>)(recv_list[0]);
        WeaponSystem.OnModifyData(modiData);
    }
    
}
