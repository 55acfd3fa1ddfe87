/*
 * Holds a fixed, in-code table that maps the numbers 1 through 60 to records with a single
 * "dialog" field, an array of string ids. GetData hands out the table itself, and GetValueByKey
 * reads one field of one record and turns any lookup failure into null. FBDialogTableInfo reads
 * the table through GetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from ScriptableObject, yet every member is static, so the data is reached through the
/// type rather than through an asset instance.
/// </summary>
public class FBDialogTableData : ScriptableObject {
    /// <summary>
    /// Built once when the type is first used and shared by all callers. Keys are boxed int values,
    /// so lookups must also pass an int: a boxed 3 matches entry 3 through Int32 equality, while a
    /// long 3L or the string "3" finds nothing. In each "dialog" array, the first number in every
    /// string repeats the key as two digits and the last number counts up from 01. For example,
    /// entry 3 holds four ids ending _01 to _04. Array lengths range from one (entries 22 and 27)
    /// to eight (entry 44).
    /// </summary>
    static Dictionary<object, object> data = new Dictionary<object, object>() {
{1, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_01_01","fuben_01_02","fuben_01_03"} }} }
,
{2, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_02_01","fuben_02_02","fuben_02_03"} }} }
,
{3, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_03_01","fuben_03_02","fuben_03_03","fuben_03_04"} }} }
,
{4, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_04_01","fuben_04_02","fuben_04_03"} }} }
,
{5, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_05_01","fuben_05_02","fuben_05_03","fuben_05_04","fuben_05_05"} }} }
,
{6, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_06_01","fuben_06_02","fuben_06_03","fuben_06_04"} }} }
,
{7, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_07_01","fuben_07_02"} }} }
,
{8, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_08_01","fuben_08_02","fuben_08_03"} }} }
,
{9, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_09_01","fuben_09_02","fuben_09_03"} }} }
,
{10, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_10_01","fuben_10_02","fuben_10_03","fuben_10_04","fuben_10_05"} }} }
,
{11, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_11_01","fuben_11_02","fuben_11_03","fuben_11_04"} }} }
,
{12, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_12_01","fuben_12_02","fuben_12_03"} }} }
,
{13, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_13_01","fuben_13_02","fuben_13_03"} }} }
,
{14, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_14_01","fuben_14_02","fuben_14_03","fuben_14_04"} }} }
,
{15, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_15_01","fuben_15_02","fuben_15_03","fuben_15_04"} }} }
,
{16, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_16_01","fuben_16_02","fuben_16_03","fuben_16_04"} }} }
,
{17, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_17_01","fuben_17_02","fuben_17_03","fuben_17_04"} }} }
,
{18, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_18_01","fuben_18_02","fuben_18_03"} }} }
,
{19, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_19_01","fuben_19_02","fuben_19_03","fuben_19_04"} }} }
,
{20, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_20_01","fuben_20_02","fuben_20_03","fuben_20_04","fuben_20_05","fuben_20_06","fuben_20_07"} }} }
,
{21, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_21_01","fuben_21_02","fuben_21_03","fuben_21_04"} }} }
,
{22, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_22_01"} }} }
,
{23, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_23_01","fuben_23_02","fuben_23_03","fuben_23_04"} }} }
,
{24, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_24_01","fuben_24_02","fuben_24_03","fuben_24_04"} }} }
,
{25, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_25_01","fuben_25_02","fuben_25_03","fuben_25_04"} }} }
,
{26, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_26_01","fuben_26_02","fuben_26_03"} }} }
,
{27, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_27_01"} }} }
,
{28, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_28_01","fuben_28_02"} }} }
,
{29, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_29_01","fuben_29_02","fuben_29_03","fuben_29_04","fuben_29_05"} }} }
,
{30, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_30_01","fuben_30_02","fuben_30_03"} }} }
,
{31, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_31_01","fuben_31_02","fuben_31_03","fuben_31_04","fuben_31_05"} }} }
,
{32, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_32_01","fuben_32_02","fuben_32_03"} }} }
,
{33, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_33_01","fuben_33_02","fuben_33_03","fuben_33_04"} }} }
,
{34, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_34_01","fuben_34_02","fuben_34_03","fuben_34_04"} }} }
,
{35, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_35_01","fuben_35_02","fuben_35_03"} }} }
,
{36, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_36_01","fuben_36_02","fuben_36_03"} }} }
,
{37, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_37_01","fuben_37_02","fuben_37_03","fuben_37_04","fuben_37_05"} }} }
,
{38, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_38_01","fuben_38_02","fuben_38_03","fuben_38_04","fuben_38_05"} }} }
,
{39, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_39_01","fuben_39_02","fuben_39_03","fuben_39_04","fuben_39_05"} }} }
,
{40, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_40_01","fuben_40_02","fuben_40_03","fuben_40_04","fuben_40_05","fuben_40_06"} }} }
,
{41, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_41_01","fuben_41_02","fuben_41_03"} }} }
,
{42, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_42_01","fuben_42_02"} }} }
,
{43, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_43_01","fuben_43_02"} }} }
,
{44, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_44_01","fuben_44_02","fuben_44_03","fuben_44_04","fuben_44_05","fuben_44_06","fuben_44_07","fuben_44_08"} }} }
,
{45, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_45_01","fuben_45_02","fuben_45_03"} }} }
,
{46, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_46_01","fuben_46_02","fuben_46_03"} }} }
,
{47, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_47_01","fuben_47_02"} }} }
,
{48, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_48_01","fuben_48_02"} }} }
,
{49, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_49_01","fuben_49_02"} }} }
,
{50, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_50_01","fuben_50_02","fuben_50_03","fuben_50_04"} }} }
,
{51, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_51_01","fuben_51_02","fuben_51_03"} }} }
,
{52, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_52_01","fuben_52_02","fuben_52_03"} }} }
,
{53, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_53_01","fuben_53_02","fuben_53_03","fuben_53_04"} }} }
,
{54, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_54_01","fuben_54_02","fuben_54_03"} }} }
,
{55, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_55_01","fuben_55_02","fuben_55_03","fuben_55_04"} }} }
,
{56, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_56_01","fuben_56_02"} }} }
,
{57, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_57_01","fuben_57_02"} }} }
,
{58, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_58_01","fuben_58_02","fuben_58_03","fuben_58_04"} }} }
,
{59, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_59_01","fuben_59_02","fuben_59_03","fuben_59_04","fuben_59_05"} }} }
,
{60, new Dictionary<object,object>() { {"dialog", new object[]{"fuben_60_01","fuben_60_02","fuben_60_03","fuben_60_04","fuben_60_05"} }} }
};
    /// <summary>
    /// Returns the shared dictionary instance itself rather than a copy, so anything a caller adds,
    /// removes or edits is seen by every later reader, including GetValueByKey.
    /// </summary>
    public static Dictionary<object, object> GetData() {
        return data;
    }

    /// <summary>
    /// Looks up record id and then field key. A missing id or key throws KeyNotFoundException and a
    /// null id throws ArgumentNullException, and the catch turns each into null. For example, (3,
    /// "dialog") returns the four-string array, while (61, "dialog") and (3, "content") both return
    /// null.
    /// </summary>
    public static object GetValueByKey(object id, object key) {
        try {
            // The cast holds for all sixty shown records, each a Dictionary<object, object>.
            // "dialog" is the only field any of them has.
            var result = (Dictionary<object,object>)data[id];
            return result[key];
        }
        catch (Exception) {
            // Callers cannot tell an absent entry from one stored as null, because both come back
            // as null.
            return null;
        }
    }
}
