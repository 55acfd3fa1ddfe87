/*
 * Holds a fixed table of scores keyed by string ids such as "s004_01" and returns them either as
 * the whole table or one value at a time. A static constructor fills a shared dictionary once,
 * before the first use of any static member. Each id maps to an inner dictionary with a single
 * "score" entry holding a boxed int. GetData hands out that shared dictionary itself, and
 * GetValueByKey reads one field of one id, returning null whenever the lookup fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using scg = global::System.Collections.Generic;



/// <summary>
/// Every member is static, so callers read the table through the class name and never need an
/// instance of this ScriptableObject asset.
/// </summary>
public class ArmyScoreData : ScriptableObject
{

    /// <summary>
    /// Keys and values are typed as object, so lookups compare with object.Equals: a string id such
    /// as "s004_01" matches, but the same text in another type finds nothing. The table lives for
    /// the whole process and is shared by every caller of GetData and GetValueByKey.
    /// </summary>
    private static Dictionary<System.Object,System.Object> data;
     
        /// <summary>
        /// The runtime runs this constructor once, before the first access to GetData or
        /// GetValueByKey, so the table is always filled by the time either method reads it.
        /// </summary>
        static ArmyScoreData()
        {
            // Each entry is added through the collection initializer, which calls Add, so a
            // repeated id throws ArgumentException here; that surfaces as a
            // TypeInitializationException on first use of the class and leaves the table unusable.
            // New ids therefore must be unique. Within one series the score rises by a fixed step
            // as the suffix grows: "s001_01" is 100, "s001_02" is 110, and so on up to "s001_10"
            // at 190, while the "s017" series steps by 300 from 3000 to 5700. Entries are not
            // listed in order, and enumerating a Dictionary gives no guaranteed order either.
            data = new Dictionary<System.Object,System.Object>()
            {{ "s004_01", new Dictionary<System.Object,System.Object>(){ { "score",300}}},
{ "s015_04", new Dictionary<System.Object,System.Object>(){ { "score",260}}},
{ "s006_03", new Dictionary<System.Object,System.Object>(){ { "score",480}}},
{ "s018_02", new Dictionary<System.Object,System.Object>(){ { "score",1650}}},
{ "s016_05", new Dictionary<System.Object,System.Object>(){ { "score",700}}},
{ "s012_09", new Dictionary<System.Object,System.Object>(){ { "score",1080}}},
{ "s002_06", new Dictionary<System.Object,System.Object>(){ { "score",150}}},
{ "s004_04", new Dictionary<System.Object,System.Object>(){ { "score",390}}},
{ "s001_10", new Dictionary<System.Object,System.Object>(){ { "score",190}}},
{ "s010_06", new Dictionary<System.Object,System.Object>(){ { "score",300}}},
{ "s001_08", new Dictionary<System.Object,System.Object>(){ { "score",170}}},
{ "s006_08", new Dictionary<System.Object,System.Object>(){ { "score",680}}},
{ "s018_01", new Dictionary<System.Object,System.Object>(){ { "score",1500}}},
{ "s012_01", new Dictionary<System.Object,System.Object>(){ { "score",600}}},
{ "s018_04", new Dictionary<System.Object,System.Object>(){ { "score",1950}}},
{ "s016_07", new Dictionary<System.Object,System.Object>(){ { "score",800}}},
{ "s007_04", new Dictionary<System.Object,System.Object>(){ { "score",2340}}},
{ "s003_05", new Dictionary<System.Object,System.Object>(){ { "score",350}}},
{ "s010_02", new Dictionary<System.Object,System.Object>(){ { "score",220}}},
{ "s005_06", new Dictionary<System.Object,System.Object>(){ { "score",1200}}},
{ "s001_09", new Dictionary<System.Object,System.Object>(){ { "score",180}}},
{ "s010_01", new Dictionary<System.Object,System.Object>(){ { "score",200}}},
{ "s003_03", new Dictionary<System.Object,System.Object>(){ { "score",300}}},
{ "s002_09", new Dictionary<System.Object,System.Object>(){ { "score",180}}},
{ "s004_03", new Dictionary<System.Object,System.Object>(){ { "score",360}}},
{ "s011_02", new Dictionary<System.Object,System.Object>(){ { "score",880}}},
{ "s001_04", new Dictionary<System.Object,System.Object>(){ { "score",130}}},
{ "s011_07", new Dictionary<System.Object,System.Object>(){ { "score",1280}}},
{ "s018_03", new Dictionary<System.Object,System.Object>(){ { "score",1800}}},
{ "s007_02", new Dictionary<System.Object,System.Object>(){ { "score",1980}}},
{ "s006_01", new Dictionary<System.Object,System.Object>(){ { "score",400}}},
{ "s003_04", new Dictionary<System.Object,System.Object>(){ { "score",325}}},
{ "s010_09", new Dictionary<System.Object,System.Object>(){ { "score",360}}},
{ "s016_06", new Dictionary<System.Object,System.Object>(){ { "score",750}}},
{ "s005_03", new Dictionary<System.Object,System.Object>(){ { "score",960}}},
{ "s017_01", new Dictionary<System.Object,System.Object>(){ { "score",3000}}},
{ "s012_10", new Dictionary<System.Object,System.Object>(){ { "score",1140}}},
{ "s003_06", new Dictionary<System.Object,System.Object>(){ { "score",375}}},
{ "s015_02", new Dictionary<System.Object,System.Object>(){ { "score",220}}},
{ "s015_08", new Dictionary<System.Object,System.Object>(){ { "score",340}}},
{ "s016_08", new Dictionary<System.Object,System.Object>(){ { "score",850}}},
{ "s016_03", new Dictionary<System.Object,System.Object>(){ { "score",600}}},
{ "s005_10", new Dictionary<System.Object,System.Object>(){ { "score",1520}}},
{ "s002_02", new Dictionary<System.Object,System.Object>(){ { "score",110}}},
{ "s016_10", new Dictionary<System.Object,System.Object>(){ { "score",950}}},
{ "s004_08", new Dictionary<System.Object,System.Object>(){ { "score",510}}},
{ "s003_02", new Dictionary<System.Object,System.Object>(){ { "score",275}}},
{ "s012_07", new Dictionary<System.Object,System.Object>(){ { "score",960}}},
{ "s007_06", new Dictionary<System.Object,System.Object>(){ { "score",2700}}},
{ "s010_10", new Dictionary<System.Object,System.Object>(){ { "score",380}}},
{ "s005_07", new Dictionary<System.Object,System.Object>(){ { "score",1280}}},
{ "s007_03", new Dictionary<System.Object,System.Object>(){ { "score",2160}}},
{ "s005_05", new Dictionary<System.Object,System.Object>(){ { "score",1120}}},
{ "s016_09", new Dictionary<System.Object,System.Object>(){ { "score",900}}},
{ "s011_04", new Dictionary<System.Object,System.Object>(){ { "score",1040}}},
{ "s018_05", new Dictionary<System.Object,System.Object>(){ { "score",2100}}},
{ "s019_01", new Dictionary<System.Object,System.Object>(){ { "score",2000}}},
{ "s006_07", new Dictionary<System.Object,System.Object>(){ { "score",640}}},
{ "s010_04", new Dictionary<System.Object,System.Object>(){ { "score",260}}},
{ "s011_09", new Dictionary<System.Object,System.Object>(){ { "score",1440}}},
{ "s012_03", new Dictionary<System.Object,System.Object>(){ { "score",720}}},
{ "s005_09", new Dictionary<System.Object,System.Object>(){ { "score",1440}}},
{ "s001_02", new Dictionary<System.Object,System.Object>(){ { "score",110}}},
{ "s016_02", new Dictionary<System.Object,System.Object>(){ { "score",550}}},
{ "s001_03", new Dictionary<System.Object,System.Object>(){ { "score",120}}},
{ "s017_04", new Dictionary<System.Object,System.Object>(){ { "score",3900}}},
{ "s006_10", new Dictionary<System.Object,System.Object>(){ { "score",760}}},
{ "s018_08", new Dictionary<System.Object,System.Object>(){ { "score",2550}}},
{ "s011_08", new Dictionary<System.Object,System.Object>(){ { "score",1360}}},
{ "s012_06", new Dictionary<System.Object,System.Object>(){ { "score",900}}},
{ "s017_07", new Dictionary<System.Object,System.Object>(){ { "score",4800}}},
{ "s006_05", new Dictionary<System.Object,System.Object>(){ { "score",560}}},
{ "s002_07", new Dictionary<System.Object,System.Object>(){ { "score",160}}},
{ "s012_08", new Dictionary<System.Object,System.Object>(){ { "score",1020}}},
{ "s007_05", new Dictionary<System.Object,System.Object>(){ { "score",2520}}},
{ "s016_01", new Dictionary<System.Object,System.Object>(){ { "score",500}}},
{ "s015_05", new Dictionary<System.Object,System.Object>(){ { "score",280}}},
{ "s019_04", new Dictionary<System.Object,System.Object>(){ { "score",2600}}},
{ "s015_03", new Dictionary<System.Object,System.Object>(){ { "score",240}}},
{ "s019_07", new Dictionary<System.Object,System.Object>(){ { "score",3200}}},
{ "s001_06", new Dictionary<System.Object,System.Object>(){ { "score",150}}},
{ "s003_10", new Dictionary<System.Object,System.Object>(){ { "score",475}}},
{ "s007_10", new Dictionary<System.Object,System.Object>(){ { "score",3420}}},
{ "s007_01", new Dictionary<System.Object,System.Object>(){ { "score",1800}}},
{ "s016_04", new Dictionary<System.Object,System.Object>(){ { "score",650}}},
{ "s017_06", new Dictionary<System.Object,System.Object>(){ { "score",4500}}},
{ "s001_01", new Dictionary<System.Object,System.Object>(){ { "score",100}}},
{ "s004_07", new Dictionary<System.Object,System.Object>(){ { "score",480}}},
{ "s012_05", new Dictionary<System.Object,System.Object>(){ { "score",840}}},
{ "s004_10", new Dictionary<System.Object,System.Object>(){ { "score",570}}},
{ "s019_10", new Dictionary<System.Object,System.Object>(){ { "score",3800}}},
{ "s012_02", new Dictionary<System.Object,System.Object>(){ { "score",660}}},
{ "s015_06", new Dictionary<System.Object,System.Object>(){ { "score",300}}},
{ "s018_09", new Dictionary<System.Object,System.Object>(){ { "score",2700}}},
{ "s006_02", new Dictionary<System.Object,System.Object>(){ { "score",440}}},
{ "s005_01", new Dictionary<System.Object,System.Object>(){ { "score",800}}},
{ "s001_07", new Dictionary<System.Object,System.Object>(){ { "score",160}}},
{ "s002_01", new Dictionary<System.Object,System.Object>(){ { "score",100}}},
{ "s004_02", new Dictionary<System.Object,System.Object>(){ { "score",330}}},
{ "s018_06", new Dictionary<System.Object,System.Object>(){ { "score",2250}}},
{ "s002_03", new Dictionary<System.Object,System.Object>(){ { "score",120}}},
{ "s002_04", new Dictionary<System.Object,System.Object>(){ { "score",130}}},
{ "s010_03", new Dictionary<System.Object,System.Object>(){ { "score",240}}},
{ "s019_05", new Dictionary<System.Object,System.Object>(){ { "score",2800}}},
{ "s003_07", new Dictionary<System.Object,System.Object>(){ { "score",400}}},
{ "s010_08", new Dictionary<System.Object,System.Object>(){ { "score",340}}},
{ "s010_07", new Dictionary<System.Object,System.Object>(){ { "score",320}}},
{ "s007_09", new Dictionary<System.Object,System.Object>(){ { "score",3240}}},
{ "s019_08", new Dictionary<System.Object,System.Object>(){ { "score",3400}}},
{ "s017_08", new Dictionary<System.Object,System.Object>(){ { "score",5100}}},
{ "s015_07", new Dictionary<System.Object,System.Object>(){ { "score",320}}},
{ "s015_09", new Dictionary<System.Object,System.Object>(){ { "score",360}}},
{ "s019_09", new Dictionary<System.Object,System.Object>(){ { "score",3600}}},
{ "s005_02", new Dictionary<System.Object,System.Object>(){ { "score",880}}},
{ "s006_06", new Dictionary<System.Object,System.Object>(){ { "score",600}}},
{ "s003_09", new Dictionary<System.Object,System.Object>(){ { "score",450}}},
{ "s003_01", new Dictionary<System.Object,System.Object>(){ { "score",250}}},
{ "s015_01", new Dictionary<System.Object,System.Object>(){ { "score",200}}},
{ "s017_10", new Dictionary<System.Object,System.Object>(){ { "score",5700}}},
{ "s018_07", new Dictionary<System.Object,System.Object>(){ { "score",2400}}},
{ "s002_05", new Dictionary<System.Object,System.Object>(){ { "score",140}}},
{ "s010_05", new Dictionary<System.Object,System.Object>(){ { "score",280}}},
{ "s005_04", new Dictionary<System.Object,System.Object>(){ { "score",1040}}},
{ "s011_03", new Dictionary<System.Object,System.Object>(){ { "score",960}}},
{ "s018_10", new Dictionary<System.Object,System.Object>(){ { "score",2850}}},
{ "s004_06", new Dictionary<System.Object,System.Object>(){ { "score",450}}},
{ "s012_04", new Dictionary<System.Object,System.Object>(){ { "score",780}}},
{ "s007_08", new Dictionary<System.Object,System.Object>(){ { "score",3060}}},
{ "s007_07", new Dictionary<System.Object,System.Object>(){ { "score",2880}}},
{ "s019_06", new Dictionary<System.Object,System.Object>(){ { "score",3000}}},
{ "s017_03", new Dictionary<System.Object,System.Object>(){ { "score",3600}}},
{ "s011_01", new Dictionary<System.Object,System.Object>(){ { "score",800}}},
{ "s011_10", new Dictionary<System.Object,System.Object>(){ { "score",1520}}},
{ "s011_05", new Dictionary<System.Object,System.Object>(){ { "score",1120}}},
{ "s005_08", new Dictionary<System.Object,System.Object>(){ { "score",1360}}},
{ "s002_08", new Dictionary<System.Object,System.Object>(){ { "score",170}}},
{ "s006_04", new Dictionary<System.Object,System.Object>(){ { "score",520}}},
{ "s002_10", new Dictionary<System.Object,System.Object>(){ { "score",190}}},
{ "s017_02", new Dictionary<System.Object,System.Object>(){ { "score",3300}}},
{ "s004_05", new Dictionary<System.Object,System.Object>(){ { "score",420}}},
{ "s001_05", new Dictionary<System.Object,System.Object>(){ { "score",140}}},
{ "s017_09", new Dictionary<System.Object,System.Object>(){ { "score",5400}}},
{ "s004_09", new Dictionary<System.Object,System.Object>(){ { "score",540}}},
{ "s019_02", new Dictionary<System.Object,System.Object>(){ { "score",2200}}},
{ "s015_10", new Dictionary<System.Object,System.Object>(){ { "score",380}}},
{ "s019_03", new Dictionary<System.Object,System.Object>(){ { "score",2400}}},
{ "s006_09", new Dictionary<System.Object,System.Object>(){ { "score",720}}},
{ "s003_08", new Dictionary<System.Object,System.Object>(){ { "score",425}}},
{ "s011_06", new Dictionary<System.Object,System.Object>(){ { "score",1200}}},
{ "s017_05", new Dictionary<System.Object,System.Object>(){ { "score",4200}}},
};

        }

        /// <summary>
        /// Returns the shared dictionary itself rather than a copy, so anything a caller adds,
        /// removes or replaces in it is seen by every later call to GetData and GetValueByKey.
        /// </summary>
        public static Dictionary<System.Object,System.Object> GetData()
        {
            // The outer values are typed as object, so a caller has to cast each one to
            // Dictionary<object, object> before reading its "score" entry, as GetValueByKey does.
            return data;
        }
  
        /// <summary>
        /// Looks up the id in the outer table, then the key in that id's inner dictionary. With the
        /// current data the only key that yields a value is "score": GetValueByKey("s004_01",
        /// "score") returns a boxed 300, while GetValueByKey("s004_01", "hp") and any id not in the
        /// table return null. The result is a boxed int, so it must be unboxed as int, for example
        /// (int)value, before any widening; casting the object straight to long throws
        /// InvalidCastException.
        /// </summary>
        public static System.Object GetValueByKey(System.Object id, System.Object key)
        {
            // Every failure path is turned into a null result instead of an exception, so callers
            // have to check for null before unboxing; a null return cannot tell a missing id from
            // a missing key.
            try
            {
                // The outer indexer throws KeyNotFoundException for an unknown id and
                // ArgumentNullException for a null id; both are caught below. The cast succeeds
                // for every entry built in the static constructor, and it would throw
                // InvalidCastException only if a caller had replaced an entry through GetData with
                // some other type.
                Dictionary<System.Object,System.Object> iData = (Dictionary<System.Object,System.Object>)ArmyScoreData.data[id];
                // The inner indexer throws KeyNotFoundException when the id exists but has no
                // entry under this key, and ArgumentNullException for a null key; either one leads
                // to the null return below.
                return iData[key];
            }
            catch(Exception e)
            {
                // Reached for any exception raised in the try block, whether the id or key is
                // missing, null, or of a non-matching type, so every failed lookup looks the same
                // to the caller.
                return null;
            }
        }
    }
