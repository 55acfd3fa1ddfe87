/*
 * Builds a fixed two-level lookup table once, in the static constructor, and exposes it through
 * two static methods. The outer table maps the boxed ints 1 to 8 to inner tables. Each inner table
 * maps the strings mainlevel3 to mainlevel20 to four-element object arrays, and maps lowlevel and
 * highlevel to single ints. GetData returns the whole outer table, while GetValueByKey resolves
 * one id and one key and returns null if either lookup fails. No instance state is involved: every
 * caller reads the one static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArenaData : ScriptableObject
{
    /// <summary>
    /// Holds the outer table. Both keys and values are typed as object, so every reader must cast;
    /// the inner tables are Dictionary&lt;object, object&gt; and the entries are boxed ints or
    /// object arrays.
    /// </summary>
    private static Dictionary<object, object> data;

    static ArenaData()
    {
        // The table is filled in this local and only stored in the static field at the end, so the
        // field is either null or complete.
        Dictionary<object, object> dictionary = new Dictionary<object, object>();


        // Each of dictionary2 to dictionary9 is the same instance as dictionary, so every Add
        // below lands in the one outer table.
        Dictionary<object, object> dictionary2 = dictionary;
        // The key is a boxed int, and lookups compare it with Equals. A caller passing int 1 finds
        // this tier, but a long 1 or the string "1" does not, and GetValueByKey then returns null.
        object key = 1;


        // Inner table for tier 1. Insertion order (mainlevel20 before mainlevel17, mainlevel18
        // after lowlevel) does not matter, because entries are only read by key. There is no
        // mainlevel1 or mainlevel2, so asking for them yields null.
        Dictionary<object, object> value = new Dictionary<object, object>();


        // Every level array in every tier holds four boxed ints: the first is larger than the
        // second, and the last two are 0. Here mainlevel9 gives 20000 and 15000. Within a tier
        // both figures grow with the level number, for example from 5000 at mainlevel3 to 47500 at
        // mainlevel20.
        value.Add("mainlevel9",     new object[] {20000, 15000, 0, 0});
        value.Add("mainlevel8",     new object[] {17500, 13000, 0, 0});
        value.Add("mainlevel7",     new object[] {15000, 11000, 0, 0});
        value.Add("mainlevel6",     new object[] {12500, 9000, 0, 0});
        value.Add("mainlevel5",     new object[] {10000, 7000, 0, 0});
        value.Add("mainlevel4",     new object[] {7500, 5000, 0, 0});
        value.Add("mainlevel3",     new object[] {5000, 3000, 0, 0});
        value.Add("mainlevel20",    new object[] {47500, 37000, 0, 0});
        value.Add("mainlevel17",    new object[] {40000, 31000, 0, 0});
        value.Add("mainlevel16",    new object[] {37500, 29000, 0, 0});
        value.Add("mainlevel15",    new object[] {35000, 27000, 0, 0});
        value.Add("mainlevel14",    new object[] {32500, 25000, 0, 0});
        value.Add("mainlevel13",    new object[] {30000, 23000, 0, 0});
        value.Add("mainlevel12",    new object[] {27500, 21000, 0, 0});
        value.Add("mainlevel11",    new object[] {25000, 19000, 0, 0});
        value.Add("mainlevel10",    new object[] {22500, 17000, 0, 0});
        // lowlevel and highlevel are plain boxed ints, not arrays. Across the eight tiers the
        // pairs are 1-1, 2-2, 3-3, 4-10, 11-50, 51-100, 101-300 and 301-999999, so each tier
        // starts one above the previous tier's highlevel, with no gaps or overlaps.
        value.Add("lowlevel",       1);
        value.Add("mainlevel18",    new object[] {42500, 33000, 0, 0});
        value.Add("mainlevel19",    new object[] {45000, 35000, 0, 0});
        value.Add("highlevel",      1);
        dictionary2.Add(key, value);


        Dictionary<object, object> dictionary3 = dictionary;
        object key2 = 2;
        // A new inner dictionary is needed for each tier. Reusing the previous one would make the
        // first Add of "mainlevel9" throw ArgumentException for a duplicate key.
        value = new Dictionary<object, object>();
        // Each higher tier number carries smaller figures for the same level. Here mainlevel9
        // falls from 20000/15000 in tier 1 to 6700/5000, and it keeps falling to 1400/1000 in tier
        // 8.
        value.Add("mainlevel9",     new object[] {6700, 5000, 0, 0});
        value.Add("mainlevel8",     new object[] {5900, 4400, 0, 0});
        value.Add("mainlevel7",     new object[] {5000, 3700, 0, 0});
        value.Add("mainlevel6",     new object[] {4200, 3000, 0, 0});
        value.Add("mainlevel5",     new object[] {3400, 2400, 0, 0});
        value.Add("mainlevel4",     new object[] {2500, 1700, 0, 0});
        value.Add("mainlevel3",     new object[] {1700, 1000, 0, 0});
        value.Add("mainlevel20",    new object[] {15900, 12400, 0, 0});
        value.Add("mainlevel17",    new object[] {13400, 10400, 0, 0});
        value.Add("mainlevel16",    new object[] {12500, 9700, 0, 0});
        value.Add("mainlevel15",    new object[] {11700, 9000, 0, 0});
        value.Add("mainlevel14",    new object[] {10900, 8400, 0, 0});
        value.Add("mainlevel13",    new object[] {10000, 7700, 0, 0});
        value.Add("mainlevel12",    new object[] {9200, 7000, 0, 0});
        value.Add("mainlevel11",    new object[] {8400, 6400, 0, 0});
        value.Add("mainlevel10",    new object[] {7500, 5700, 0, 0});
        value.Add("lowlevel",       2);
        value.Add("mainlevel18",    new object[] {14200, 11000, 0, 0});
        value.Add("mainlevel19",    new object[] {15000, 11700, 0, 0});
        value.Add("highlevel",      2);
        dictionary3.Add(key2, value);


        Dictionary<object, object> dictionary4 = dictionary;
        object key3 = 3;
        value = new Dictionary<object, object>();
        value.Add("mainlevel9",     new object[] {5000, 3800, 0, 0});
        value.Add("mainlevel8",     new object[] {4400, 3300, 0, 0});
        value.Add("mainlevel7",     new object[] {3800, 2800, 0, 0});
        value.Add("mainlevel6",     new object[] {3200, 2300, 0, 0});
        value.Add("mainlevel5",     new object[] {2500, 1800, 0, 0});
        value.Add("mainlevel4",     new object[] {1900, 1300, 0, 0});
        value.Add("mainlevel3",     new object[] {1300, 800, 0, 0});
        value.Add("mainlevel20",    new object[] {11900, 9300, 0, 0});
        value.Add("mainlevel17",    new object[] {10000, 7800, 0, 0});
        value.Add("mainlevel16",    new object[] {9400, 7300, 0, 0});
        value.Add("mainlevel15",    new object[] {8800, 6800, 0, 0});
        value.Add("mainlevel14",    new object[] {8200, 6300, 0, 0});
        value.Add("mainlevel13",    new object[] {7500, 5800, 0, 0});
        value.Add("mainlevel12",    new object[] {6900, 5300, 0, 0});
        value.Add("mainlevel11",    new object[] {6300, 4800, 0, 0});
        value.Add("mainlevel10",    new object[] {5700, 4300, 0, 0});
        value.Add("lowlevel",       3);
        value.Add("mainlevel18",    new object[] {10700, 8300, 0, 0});
        value.Add("mainlevel19",    new object[] {11300, 8800, 0, 0});
        value.Add("highlevel",      3);
        dictionary4.Add(key3, value);


        Dictionary<object, object> dictionary5 = dictionary;
        object key4 = 4;
        value = new Dictionary<object, object>();
        value.Add("mainlevel9",     new object[] {3400, 2500, 0, 0});
        value.Add("mainlevel8",     new object[] {3000, 2200, 0, 0});
        value.Add("mainlevel7",     new object[] {2500, 1900, 0, 0});
        value.Add("mainlevel6",     new object[] {2100, 1500, 0, 0});
        value.Add("mainlevel5",     new object[] {1700, 1200, 0, 0});
        value.Add("mainlevel4",     new object[] {1300, 900, 0, 0});
        value.Add("mainlevel3",     new object[] {900, 500, 0, 0});
        value.Add("mainlevel20",    new object[] {8000, 6200, 0, 0});
        value.Add("mainlevel17",    new object[] {6700, 5200, 0, 0});
        value.Add("mainlevel16",    new object[] {6300, 4900, 0, 0});
        value.Add("mainlevel15",    new object[] {5900, 4500, 0, 0});
        value.Add("mainlevel14",    new object[] {5500, 4200, 0, 0});
        value.Add("mainlevel13",    new object[] {5000, 3900, 0, 0});
        value.Add("mainlevel12",    new object[] {4600, 3500, 0, 0});
        value.Add("mainlevel11",    new object[] {4200, 3200, 0, 0});
        value.Add("mainlevel10",    new object[] {3800, 2900, 0, 0});
        value.Add("lowlevel",       4);
        value.Add("mainlevel18",    new object[] {7100, 5500, 0, 0});
        value.Add("mainlevel19",    new object[] {7500, 5900, 0, 0});
        // Tier 4 is the first whose lowlevel and highlevel differ, spanning 4 to 10 instead of a
        // single value.
        value.Add("highlevel",      10);
        dictionary5.Add(key4, value);


        Dictionary<object, object> dictionary6 = dictionary;
        object key5 = 5;
        value = new Dictionary<object, object>();
        value.Add("mainlevel9",     new object[] {2500, 1900, 0, 0});
        value.Add("mainlevel8",     new object[] {2200, 1700, 0, 0});
        value.Add("mainlevel7",     new object[] {1900, 1400, 0, 0});
        value.Add("mainlevel6",     new object[] {1600, 1200, 0, 0});
        value.Add("mainlevel5",     new object[] {1300, 900, 0, 0});
        value.Add("mainlevel4",     new object[] {1000, 700, 0, 0});
        value.Add("mainlevel3",     new object[] {700, 400, 0, 0});
        value.Add("mainlevel20",    new object[] {6000, 4700, 0, 0});
        value.Add("mainlevel17",    new object[] {5000, 3900, 0, 0});
        value.Add("mainlevel16",    new object[] {4700, 3700, 0, 0});
        value.Add("mainlevel15",    new object[] {4400, 3400, 0, 0});
        value.Add("mainlevel14",    new object[] {4100, 3200, 0, 0});
        value.Add("mainlevel13",    new object[] {3800, 2900, 0, 0});
        value.Add("mainlevel12",    new object[] {3500, 2700, 0, 0});
        value.Add("mainlevel11",    new object[] {3200, 2400, 0, 0});
        value.Add("mainlevel10",    new object[] {2900, 2200, 0, 0});
        value.Add("lowlevel",       11);
        value.Add("mainlevel18",    new object[] {5400, 4200, 0, 0});
        value.Add("mainlevel19",    new object[] {5700, 4400, 0, 0});
        // From tier 5 on, the spans widen: 11 to 50 here, then 51 to 100 and 101 to 300.
        value.Add("highlevel",      50);
        dictionary6.Add(key5, value);


        Dictionary<object, object> dictionary7 = dictionary;
        object key6 = 6;
        value = new Dictionary<object, object>();
        value.Add("mainlevel9",     new object[] {2000, 1500, 0, 0});
        value.Add("mainlevel8",     new object[] {1800, 1300, 0, 0});
        value.Add("mainlevel7",     new object[] {1500, 1100, 0, 0});
        value.Add("mainlevel6",     new object[] {1300, 900, 0, 0});
        value.Add("mainlevel5",     new object[] {1000, 700, 0, 0});
        value.Add("mainlevel4",     new object[] {800, 500, 0, 0});
        value.Add("mainlevel3",     new object[] {500, 300, 0, 0});
        value.Add("mainlevel20",    new object[] {4800, 3700, 0, 0});
        value.Add("mainlevel17",    new object[] {4000, 3100, 0, 0});
        value.Add("mainlevel16",    new object[] {3800, 2900, 0, 0});
        value.Add("mainlevel15",    new object[] {3500, 2700, 0, 0});
        value.Add("mainlevel14",    new object[] {3300, 2500, 0, 0});
        value.Add("mainlevel13",    new object[] {3000, 2300, 0, 0});
        value.Add("mainlevel12",    new object[] {2800, 2100, 0, 0});
        value.Add("mainlevel11",    new object[] {2500, 1900, 0, 0});
        value.Add("mainlevel10",    new object[] {2300, 1700, 0, 0});
        value.Add("lowlevel",       51);
        value.Add("mainlevel18",    new object[] {4300, 3300, 0, 0});
        value.Add("mainlevel19",    new object[] {4500, 3500, 0, 0});
        value.Add("highlevel",      100);
        dictionary7.Add(key6, value);


        Dictionary<object, object> dictionary8 = dictionary;
        object key7 = 7;
        value = new Dictionary<object, object>();
        value.Add("mainlevel9",     new object[] {1700, 1300, 0, 0});
        value.Add("mainlevel8",     new object[] {1500, 1100, 0, 0});
        value.Add("mainlevel7",     new object[] {1300, 1000, 0, 0});
        value.Add("mainlevel6",     new object[] {1100, 800, 0, 0});
        value.Add("mainlevel5",     new object[] {900, 600, 0, 0});
        value.Add("mainlevel4",     new object[] {700, 500, 0, 0});
        value.Add("mainlevel3",     new object[] {500, 300, 0, 0});
        value.Add("mainlevel20",    new object[] {4000, 3100, 0, 0});
        value.Add("mainlevel17",    new object[] {3400, 2600, 0, 0});
        value.Add("mainlevel16",    new object[] {3200, 2500, 0, 0});
        value.Add("mainlevel15",    new object[] {3000, 2300, 0, 0});
        value.Add("mainlevel14",    new object[] {2800, 2100, 0, 0});
        value.Add("mainlevel13",    new object[] {2500, 2000, 0, 0});
        value.Add("mainlevel12",    new object[] {2300, 1800, 0, 0});
        value.Add("mainlevel11",    new object[] {2100, 1600, 0, 0});
        value.Add("mainlevel10",    new object[] {1900, 1500, 0, 0});
        value.Add("lowlevel",       101);
        value.Add("mainlevel18",    new object[] {3600, 2800, 0, 0});
        value.Add("mainlevel19",    new object[] {3800, 3000, 0, 0});
        value.Add("highlevel",      300);
        dictionary8.Add(key7, value);


        Dictionary<object, object> dictionary9 = dictionary;
        object key8 = 8;
        value = new Dictionary<object, object>();
        value.Add("mainlevel9",     new object[] {1400, 1000, 0, 0});
        value.Add("mainlevel8",     new object[] {1200, 900, 0, 0});
        value.Add("mainlevel7",     new object[] {1000, 800, 0, 0});
        value.Add("mainlevel6",     new object[] {900, 600, 0, 0});
        value.Add("mainlevel5",     new object[] {700, 500, 0, 0});
        value.Add("mainlevel4",     new object[] {500, 400, 0, 0});
        value.Add("mainlevel3",     new object[] {400, 200, 0, 0});
        value.Add("mainlevel20",    new object[] {3200, 2500, 0, 0});
        value.Add("mainlevel17",    new object[] {2700, 2100, 0, 0});
        value.Add("mainlevel16",    new object[] {2500, 2000, 0, 0});
        value.Add("mainlevel15",    new object[] {2400, 1800, 0, 0});
        value.Add("mainlevel14",    new object[] {2200, 1700, 0, 0});
        value.Add("mainlevel13",    new object[] {2000, 1600, 0, 0});
        value.Add("mainlevel12",    new object[] {1900, 1400, 0, 0});
        value.Add("mainlevel11",    new object[] {1700, 1300, 0, 0});
        value.Add("mainlevel10",    new object[] {1500, 1200, 0, 0});
        value.Add("lowlevel",       301);
        value.Add("mainlevel18",    new object[] {2900, 2200, 0, 0});
        value.Add("mainlevel19",    new object[] {3000, 2400, 0, 0});
        // The largest highlevel in the table. Nothing in this class checks values against it; it
        // is returned like any other entry.
        value.Add("highlevel",      999999);
        dictionary9.Add(key8, value);

        // Publishes the finished table. The static constructor runs once, before the first call to
        // GetData or GetValueByKey.
        ArenaData.data = dictionary;
    }

    /// <summary>
    /// Returns the live outer table, not a copy. Anything a caller adds or removes is seen
    /// afterwards by GetValueByKey and by every other caller. Values must be cast to
    /// Dictionary&lt;object, object&gt; before their entries can be read.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return ArenaData.data;
    }

    /// <summary>
    /// Looks up the tier by id, then the entry by key, and returns the boxed value. For example,
    /// GetValueByKey(4, "highlevel") returns boxed 10, and GetValueByKey(4, "mainlevel3") returns
    /// object[] {900, 500, 0, 0}. That array is an object[], so casting it to int[] throws; unbox
    /// each element instead.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            // The indexer throws KeyNotFoundException for an id not in 1 to 8 and
            // ArgumentNullException for a null id. The cast would throw InvalidCastException if a
            // caller had stored a non-dictionary through GetData.
            Dictionary<object, object> dictionary = (Dictionary<object, object>)ArenaData.data[id];
            // A key absent from the tier, such as "mainlevel1", throws here and is caught below.
            return dictionary[key];
        }
        catch (Exception)
        {
        }
        // Reached only when something above threw. Every failure becomes null, so a caller cannot
        // tell a missing id from a missing key; a stored null value would also look the same.
        return null;
    }

    /// <summary>
    /// Instances carry no data of their own; the table is static, so every instance and every
    /// static call share the same contents.
    /// </summary>
    public ArenaData()
    {
    }
}
