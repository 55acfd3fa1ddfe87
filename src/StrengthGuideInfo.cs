/*
 * Typed getters over the strength-guide table: each passes a row id and column key through
 * GetCellValue to StrengthGuideData and casts the cell, and GetAllIdsByType scans every row id to
 * collect the rows of one type.
 */
using UnityEngine;
using System.Collections.Generic;

public class StrengthGuideInfo  {

    public StrengthGuideInfo() {
    }

    public static object GetCellValue(string id, string key) {
        return StrengthGuideData.GetValueByKey(id, key);
    }

    /// <summary>
    /// The unboxing cast throws if the cell is null or not a boxed int, while the string getters
    /// just return null for a null cell.
    /// </summary>
    public static int GetType(string id) {
        return (int)GetCellValue(id, "type");
    }

    public static string GetTitle(string id) {
        return (string)GetCellValue(id, "title");
    }

    public static string GetIconName(string id) {
        return (string)GetCellValue(id, "icon_name");
    }

    public static string GetIconAtlas(string id) {
        return (string)GetCellValue(id, "icon_atlas");
    }

    public static int GetIconWidth(string id) {
        return (int)GetCellValue(id, "icon_width");
    }

    public static int GetIconHeight(string id) {
        return (int)GetCellValue(id, "icon_height");
    }

    public static string GetDesc(string id) {
        return (string)GetCellValue(id, "desc");
    }

    public static string GetBtnHint(string id) {
        return (string)GetCellValue(id, "btn_hint");
    }

    public static string GetActionType(string id) {
        return (string)GetCellValue(id, "action_type");
    }

    public static int GetActionArgs(string id) {
        return (int)GetCellValue(id, "action_args");
    }

    /// <summary>
    /// 根据类型获取所包含的id列表
    /// </summary>
    public static List<string> GetAllIdsByType(int type) {
        var list = new List<string>();
        foreach(string id in StrengthGuideData.GetData().Keys) {
            if(type == GetType(id)) {
                list.Add(id);
            }
        }

        // Ids sort as strings, not numbers, so "2" and "10" come out as "10", "2".
        list.Sort();
        return list;
    }
}
