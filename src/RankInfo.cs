/*
 * Looks up rank rows from a static table loaded from RankData, keyed by integer level, where each
 * row is a dictionary holding name, jungong, pvpExtraReward and iconName values. Methods taking a
 * jungong total first map it to a level with GetLevelByJungong and then read that level's row.
 * GetExpProgressByJungong instead reads the next level's jungong threshold to report progress
 * toward it.
 */
using UnityEngine;
using System.Collections.Generic;



public class RankInfo
{
    /// <summary>
    /// Filled once by a static initializer when the class is first used; GetMax reports its row
    /// count.
    /// </summary>
    static public Dictionary<object, object> data = RankData.GetData();

    static public int GetMax()
    {
        return data.Count;
    }

    static public string GetName( int id )
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
        return (string)dic["name"];
    }

    static public int GetJunGong(int id)
    {
        // Returns 0 only when id is above the row count.
        if (data.Count < id) return 0;
        Dictionary<object, object> dic = (Dictionary<object, object>)data[id];

        return (int)dic["jungong"];
    }

    static public string GetNameByJungong(int jungong)
    {
        int id = GetLevelByJungong(jungong);
        return GetNameByLevel(id);
    }

    static public float GetExtraRewardByJungong(int jungong)
    {
        int id = GetLevelByJungong(jungong);
        return GetExtraRewardByLevel(id);
    }

    static public string GetRankIconByJunGong( int jungong )
    {
        int id = GetLevelByJungong(jungong);
        return GetRankIconByLevel( id );
    }

    static public string GetNameByLevel(int level)
    {
        if (data.Count < level) return string.Empty;
        Dictionary<object, object> dic = (Dictionary<object, object>)data[level];
        if (dic.Count <= 0)
        {
            UtilLog.LogError("Wrong goodId!");
            return string.Empty;
        }

        return (string)dic["name"];
    }

   static public float GetExtraRewardByLevel(int level)
   {
       Dictionary<object, object> dic = (Dictionary<object, object>)data[level];
       if (dic.Count <= 0)
       {
           UtilLog.LogError("Wrong goodId");
           return 0.0f;
       }

       // The stored fraction is scaled to a percentage, so 0.05 becomes 5.
       return (float)(dic["pvpExtraReward"]) * 100;
   }

   static public int GetJungongByLevel(int level)
   {
       Dictionary<object, object> dic = (Dictionary<object, object>)data[level];
       if (dic.Count <= 0)
       {
           UtilLog.LogError("Wrong goodId!");
           return -1;
       }

       return (int)dic["jungong"];
   }

   static public float GetPvpExtraReward(int level)
   {
       Dictionary<object, object> dic = (Dictionary<object, object>)data[level];
       if (dic.Count <= 0)
       {
           UtilLog.LogError("Wrong goodId!");
           return -1;
       }

       // Converts through double, so any numeric boxed value is accepted, and returns the unscaled
       // fraction.
       return (float)System.Convert.ToDouble(dic["pvpExtraReward"]);
   }

   static public float GetExpProgressByJungong( int jungong )
   {
       int level = GetLevelByJungong( jungong );
       // At or past the last level, progress is reported as full.
       if( data.Count <= level )
       {
           return 1;
       }

       Dictionary<object, object> dic = (Dictionary<object, object>)data[level + 1];
       if( dic == null || dic.Count <= 0 )
       {
           UtilLog.LogError("Wrong goodId!");
           return 1;
       }

       // Progress is the total divided by the next level's threshold, so 150 against a threshold
       // of 200 gives 0.75.
       return (float)jungong / (float)(int)dic["jungong"];
   }

   static public int GetLevelByJungong( int jungong )
   {
       int low = 1;
       // Binary search over levels 1 to Count-1, relying on thresholds rising with level.
       int high = data.Count - 1;
       int middle = 0;
       int singleJungong = 0;

       while( low < high )
       {
           middle = ( low + high ) / 2;

           singleJungong = GetJungongByLevel( middle );
           if( jungong == singleJungong )
           {
               return middle;
           }
           else if( jungong < singleJungong )
           {
               high = middle - 1;
           }
           else
           {
               low = middle + 1;
           }
       }

       // The search can stop one level off, so these checks move the index up or down. With
       // thresholds 0, 100, 300 and 600 at levels 1 to 4 and a total of 250, the loop ends at 3,
       // and since 250 is below 300 the result is 2.
       int index = low;
       if( jungong >= GetJungongByLevel( index + 1 ) )
       {
           index++;
       }

       if( jungong < GetJungongByLevel( index ) )
       {
           index--;
       }

       // Keeps the result from exceeding the row count.
       index = index < data.Count ? index : data.Count;
       return index;
   }

    static public string GetRankIconByLevel( int id )
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
        return (string)dic["iconName"];
    }
}
