/*
 * Holds a fixed in-memory score table keyed by strings of the form N_MM and serves lookups by key
 * and field name. The static constructor builds it once, and every entry has only a score field.
 * GetValueByKey returns null for any key or field it cannot find.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponScoreData : ScriptableObject {

    /// <summary>
    /// The one shared dictionary; GetData hands out this same instance, so a caller that edits it
    /// changes what every later lookup sees.
    /// </summary>
    static Dictionary<object, object> data;

    /// <summary>
    /// Runs once before the class is first used, so data is filled before GetData or GetValueByKey
    /// can read it.
    /// </summary>
    static WeaponScoreData() {
        // The 50 entries cover N from 1 to 5 and MM from 01 to 10, listed in no particular order.
        // Within a group, score is base + (MM-1) x base/10, where base is 125 for N=1 and doubles
        // per group up to 2000 for N=5; for example, 3_07 is 500 + 6 x 50 = 800. Group 1 steps by
        // 12.5 with halves rounded up, so 1_02 is 138. Each group's last score, 1.9 x base, stays
        // below the next group's first, 2 x base, so scores rise strictly when ordered by N then
        // MM.
        data = new Dictionary<object, object>(){
                {
					"1_05",
					new Dictionary<object,object>(){ 
        			{	"score", 175}				}
                
				},
{
					"5_08",
					new Dictionary<object,object>(){ 
        			{	"score", 3400}				}
                
				},
{
					"1_07",
					new Dictionary<object,object>(){ 
        			{	"score", 200}				}
                
				},
{
					"2_10",
					new Dictionary<object,object>(){ 
        			{	"score", 475}				}
                
				},
{
					"5_07",
					new Dictionary<object,object>(){ 
        			{	"score", 3200}				}
                
				},
{
					"2_08",
					new Dictionary<object,object>(){ 
        			{	"score", 425}				}
                
				},
{
					"1_06",
					new Dictionary<object,object>(){ 
        			{	"score", 188}				}
                
				},
{
					"5_05",
					new Dictionary<object,object>(){ 
        			{	"score", 2800}				}
                
				},
{
					"1_10",
					new Dictionary<object,object>(){ 
        			{	"score", 238}				}
                
				},
{
					"2_09",
					new Dictionary<object,object>(){ 
        			{	"score", 450}				}
                
				},
{
					"3_05",
					new Dictionary<object,object>(){ 
        			{	"score", 700}				}
                
				},
{
					"3_04",
					new Dictionary<object,object>(){ 
        			{	"score", 650}				}
                
				},
{
					"4_04",
					new Dictionary<object,object>(){ 
        			{	"score", 1300}				}
                
				},
{
					"3_02",
					new Dictionary<object,object>(){ 
        			{	"score", 550}				}
                
				},
{
					"4_07",
					new Dictionary<object,object>(){ 
        			{	"score", 1600}				}
                
				},
{
					"5_06",
					new Dictionary<object,object>(){ 
        			{	"score", 3000}				}
                
				},
{
					"4_03",
					new Dictionary<object,object>(){ 
        			{	"score", 1200}				}
                
				},
{
					"3_07",
					new Dictionary<object,object>(){ 
        			{	"score", 800}				}
                
				},
{
					"4_08",
					new Dictionary<object,object>(){ 
        			{	"score", 1700}				}
                
				},
{
					"4_01",
					new Dictionary<object,object>(){ 
        			{	"score", 1000}				}
                
				},
{
					"2_07",
					new Dictionary<object,object>(){ 
        			{	"score", 400}				}
                
				},
{
					"1_08",
					new Dictionary<object,object>(){ 
        			{	"score", 213}				}
                
				},
{
					"5_09",
					new Dictionary<object,object>(){ 
        			{	"score", 3600}				}
                
				},
{
					"3_09",
					new Dictionary<object,object>(){ 
        			{	"score", 900}				}
                
				},
{
					"5_03",
					new Dictionary<object,object>(){ 
        			{	"score", 2400}				}
                
				},
{
					"4_09",
					new Dictionary<object,object>(){ 
        			{	"score", 1800}				}
                
				},
{
					"4_02",
					new Dictionary<object,object>(){ 
        			{	"score", 1100}				}
                
				},
{
					"3_01",
					new Dictionary<object,object>(){ 
        			{	"score", 500}				}
                
				},
{
					"2_06",
					new Dictionary<object,object>(){ 
        			{	"score", 375}				}
                
				},
{
					"1_03",
					new Dictionary<object,object>(){ 
        			{	"score", 150}				}
                
				},
{
					"5_04",
					new Dictionary<object,object>(){ 
        			{	"score", 2600}				}
                
				},
{
					"2_04",
					new Dictionary<object,object>(){ 
        			{	"score", 325}				}
                
				},
{
					"2_05",
					new Dictionary<object,object>(){ 
        			{	"score", 350}				}
                
				},
{
					"2_03",
					new Dictionary<object,object>(){ 
        			{	"score", 300}				}
                
				},
{
					"1_02",
					new Dictionary<object,object>(){ 
        			{	"score", 138}				}
                
				},
{
					"1_09",
					new Dictionary<object,object>(){ 
        			{	"score", 225}				}
                
				},
{
					"2_02",
					new Dictionary<object,object>(){ 
        			{	"score", 275}				}
                
				},
{
					"2_01",
					new Dictionary<object,object>(){ 
        			{	"score", 250}				}
                
				},
{
					"3_08",
					new Dictionary<object,object>(){ 
        			{	"score", 850}				}
                
				},
{
					"5_01",
					new Dictionary<object,object>(){ 
        			{	"score", 2000}				}
                
				},
{
					"4_06",
					new Dictionary<object,object>(){ 
        			{	"score", 1500}				}
                
				},
{
					"4_10",
					new Dictionary<object,object>(){ 
        			{	"score", 1900}				}
                
				},
{
					"5_02",
					new Dictionary<object,object>(){ 
        			{	"score", 2200}				}
                
				},
{
					"1_04",
					new Dictionary<object,object>(){ 
        			{	"score", 163}				}
                
				},
{
					"5_10",
					new Dictionary<object,object>(){ 
        			{	"score", 3800}				}
                
				},
{
					"3_10",
					new Dictionary<object,object>(){ 
        			{	"score", 950}				}
                
				},
{
					"3_06",
					new Dictionary<object,object>(){ 
        			{	"score", 750}				}
                
				},
{
					"4_05",
					new Dictionary<object,object>(){ 
        			{	"score", 1400}				}
                
				},
{
					"3_03",
					new Dictionary<object,object>(){ 
        			{	"score", 600}				}
                
				},
{
					"1_01",
					new Dictionary<object,object>(){ 
        			{	"score", 125}				}
                
				},
            };
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, and each value is an inner dictionary keyed by
    /// field name.
    /// </summary>
    public static Dictionary<object, object> GetData() {
        return data;
    }

    /// <summary>
    /// Lookups need the exact string key: "1_05" finds 175, but "1_5" or the int 105 miss. Any
    /// miss, of id or field, throws KeyNotFoundException inside the try and comes back as null, so
    /// callers cannot tell a missing entry from a missing field.
    /// </summary>
    public static object GetValueByKey(object id, object key) {
        try {
            // Every entry uses this inner dictionary type, and a value of any other type would
            // also land in the catch.
            var col = (Dictionary<object, object>)data[id];
            // The score comes back as a boxed int, so callers must unbox it with (int) or convert
            // it; casting it straight to float or long throws.
            return col[key];
        } catch (System.Exception) {
            return null;
        }
    }
}
