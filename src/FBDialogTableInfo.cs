/*
 * Returns the "dialog" id array for an int key from FBDialogTableData, or null when the key or
 * that field is absent.
 */
using System.Collections.Generic;

public class FBDialogTableInfo {
    public static object[] GetDialog(int id) {
        var dic = FBDialogTableData.GetData();
        if (!dic.ContainsKey(id)) {
            return null;
        }
        var pair = (Dictionary<object, object>)dic[id];
        if (!pair.ContainsKey("dialog")) {
            return null;
        }
        return (object[])pair["dialog"];
    }
}
