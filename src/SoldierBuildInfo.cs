/*
 * Answers questions about soldier types from SoldierBuildData. It gives the soldier ids a building
 * type offers, in menu order, and each soldier's order, audio, maxlevel, stats and model
 * transform. All single-cell reads go through GetCellValue, so a missing id or column arrives as
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

/// Soldier建筑
public class SoldierBuildInfo
{

    /// <summary>
    /// Each range getter divides by this. At 1 the stored value comes back unchanged, so 0.55 stays
    /// 0.55.
    /// </summary>
    private static float MaxVal = 1f;
    /// <summary>
    /// 通过建筑类型获得兵种id(建筑中的右键菜单)
    /// </summary>
    public static List<string> GetSoldierIds(string buildType)
    {
        List<string> tempList = new List<string>();
        foreach (var item in SoldierBuildData.GetData())
        {
            var temp = (Dictionary<object, object>)item.Value;
            if ((string)temp["bldType"] == buildType)
            {
                tempList.Add((string)item.Key);
            }
        }
        
        //按排列顺序排序
        if (tempList.Count > 1)
        {
            // Bubble sort by order: each outer pass moves the largest remaining order to position
            // i. Whatever order the scan yields, b1007's ids with orders s001=1, s002=4, s003=2,
            // s004=3, s005=5 end as s001, s003, s004, s002, s005.
            for (int i = tempList.Count - 1; i > 0; i--)
            {
                for (int j = 0; j < i; j++)
                {
                    // GetUIOrder does a fresh table lookup on each comparison. Equal orders are
                    // never swapped, so ties keep the scan order.
                    if (GetUIOrder(tempList[j]) > GetUIOrder(tempList[j + 1]))
                    {
                        string toMove = tempList[j];
                        tempList[j] = tempList[j + 1];
                        tempList[j + 1] = toMove;
                    }
                }
            }
        }
        
        return tempList;
    }

    public static object GetCellValue(string id, string key)
    {
        return SoldierBuildData.GetValueByKey(id, key);
    }

    /// <summary>
    /// SoldierBuild建筑中热菜单项中的排列
    /// </summary>
    public static int GetUIOrder(string id)
    {
        // An unknown id gives null, and Convert.ToInt32 turns null into 0, so such an id sorts
        // first.
        return System.Convert.ToInt32(GetCellValue(id, "order"));
    }

    /// <summary>
    /// 获得兵种的建筑类型
    /// </summary>
    public static string GetBuildType(string id)
    {
        return (string)GetCellValue(id, "bldType");
    }

    /**
     * 训练完成
     **/
    public static string GetFinishTrainAudio(string id)
    {
        return (string)GetCellValue(id, "audio");
    }

    /**
     * 兵种可补满的数量
     * */
    public static int GetMaxLevel(string id)
    {
        // Every row in the table holds 10; an unknown id gives 0.
        return System.Convert.ToInt32(GetCellValue(id, "maxlevel"));
    }

    /// <summary>
    /// 生命值
    /// </summary>
    public static float GetLifeRange(string id)
    {
        return (float)System.Convert.ToDouble(GetCellValue(id, "life")) / MaxVal;
    }

    /// <summary>
    /// 速度
    /// </summary>
    public static float GetSpeedRange(string id)
    {
        return (float)System.Convert.ToDouble(GetCellValue(id, "speed")) / MaxVal;
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public static float GetAttackRange(string id)
    {
        return (float)System.Convert.ToDouble(GetCellValue(id, "attack")) / MaxVal;
    }

    /// <summary>
    /// 辅助
    /// </summary>
    public static float GetAssistRange(string id)
    {
        return (float)System.Convert.ToDouble(GetCellValue(id, "assist")) / MaxVal;
    }

    /// <summary>
    /// 防御
    /// </summary>
    public static float GetDefenseRange(string id)
    {
        return (float)System.Convert.ToDouble(GetCellValue(id, "defense")) / MaxVal;
    }

    /// <summary>
    /// 模型位置
    /// </summary>
    public static Vector3 GetModelPos(string id)
    {
        object[] pos = (object[])GetCellValue(id, "model_pos");
        // Convert.ToInt32 rounds each element, so s015's -68.4 becomes -68. An unknown id leaves
        // pos null, and this line throws.
        Vector3 returndata = new Vector3(System.Convert.ToInt32(pos[0]), System.Convert.ToInt32(pos[1]), System.Convert.ToInt32(pos[2]));
        return returndata;
    }

    /// <summary>
    /// 模型大小
    /// </summary>
    public static Vector3 GetModelScale(string id)
    {
        object[] pos = (object[])GetCellValue(id, "model_scale");
        Vector3 returndata = new Vector3(System.Convert.ToInt32(pos[0]), System.Convert.ToInt32(pos[1]), System.Convert.ToInt32(pos[2]));
        return returndata;
    }

    /// <summary>
    /// 模型角度
    /// </summary>
    public static Quaternion GetModelRot(string id)
    {
        object[] pos = (object[])GetCellValue(id, "model_rot");
        Vector3 returndata = new Vector3(System.Convert.ToInt32(pos[0]), System.Convert.ToInt32(pos[1]), System.Convert.ToInt32(pos[2]));
        // Setting eulerAngles takes the three numbers as degrees, for example 28, 133, 338 for
        // most rows.
        return new Quaternion { eulerAngles = returndata };
    }
}
