/*
 * Reads per-id dialog settings from the dictionary returned by FBDialogData.GetData(), whose
 * values are cast to Dictionary<object, object> records holding "content", "position", "icon" and
 * "who". Every accessor fetches that dictionary afresh, checks the id and then the field, and
 * returns a default instead of throwing when either is missing. The "icon" field is read as a
 * positional object array: slots 0 and 1 are strings, and slots 2 and 3 are a width and a height.
 */
using System;
using System.Collections.Generic;

public class FBDialogInfo {
    /// <summary>
    /// Only the outer id is checked, so an id whose record lacks every field still counts as
    /// present.
    /// </summary>
    public static bool HasFBDialog(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return false;
        }
        return true;
    }
    public static string GetContent(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return string.Empty;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("content")) {
            return string.Empty;
        }
        return (string)pair["content"];
    }
    public static int GetPosition(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return 0;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("position")) {
            return 0;
        }
        // Convert.ToInt32 accepts any numeric type or numeric string stored under "position".
        return Convert.ToInt32(pair["position"]);
    }
    public static string GetIconFirst(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return string.Empty;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("icon")) {
            return string.Empty;
        }
        var arr = (object[])pair["icon"];
        if (arr.Length == 0) {
            return string.Empty;
        }
        return (string)arr[0];
    }
    public static string GetIconSecond(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return string.Empty;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("icon")) {
            return string.Empty;
        }
        var arr = (object[])pair["icon"];
        // Needs at least two slots, so a one-slot array such as {"a"} yields an empty string
        // rather than an index error.
        if (arr.Length <= 1) {
            return string.Empty;
        }
        return (string)arr[1];
    }
    public static int GetIconWidth(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return 450;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("icon")) {
            return 450;
        }
        var arr = (object[])pair["icon"];
        // Width lives in slot 2, so the array needs three or more entries; with {"a","b"} this
        // returns the default 450.
        if (arr.Length <= 2) {
            return 450;
        }
        return Convert.ToInt32(arr[2]);
    }
    public static int GetIconHeight(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return 200;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("icon")) {
            return 200;
        }
        var arr = (object[])pair["icon"];
        // Height is slot 3, so for {"a","b",300} GetIconWidth gives 300 but this falls back to
        // 200.
        if (arr.Length <= 3) {
            return 200;
        }
        return Convert.ToInt32(arr[3]);
    }
    public static string GetWho(string id) {
        var dic = FBDialogData.GetData();
        if (!dic.ContainsKey(id)) {
            return string.Empty;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("who")) {
            return string.Empty;
        }
        return (string)pair["who"];
    }
}
