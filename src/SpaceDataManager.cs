/*
 * Caches star ownership data and the player's transmit points for the space view in a lazily
 * created singleton. InitData sends two requests through SpaceRpc. The OnRefreshStars,
 * OnUpdateStars and OnRefreshPoint handlers take the decoded replies, update the cache and ask
 * SpacePanel to redraw if a panel exists. Readers get the dictionary or Star copies, with
 * Star.Null standing in for missing data. Clear drops the instance, so the next GetInstance starts
 * with no data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpaceDataManager
{
    /// <summary>
    /// Star is a struct, so GetStar and the list methods return copies, and changing a copy leaves
    /// the cache unchanged.
    /// </summary>
    public struct Star
    {
        public int id;
        public int ownerID;
        public string ownerName;
        public int productivity;
        public string type;
        public int lastCollectTime;
        /// <summary>
        /// Any id of 0 or less counts as null, not only the -1 that Null uses.
        /// </summary>
        public static bool IsNull(Star star)
        {
            return star.id <= 0;
        }
        public static Star Null
        {
            get {
                return new Star{ id=-1 };
            }
        }
    }

    /// <summary>
    /// Null until the first star payload arrives, which is exactly what IsDataAvailable reports.
    /// </summary>
    private Dictionary<int, Star> allStarsData;
    private int transmitPoint;
    private int updateIntervalTime;
    /// <summary>
    /// leftUpdateTime holds the seconds-left value from the last point refresh, and
    /// updateIntervalTime holds the server time at which it arrived.
    /// </summary>
    private int leftUpdateTime;
    
    SpaceDataManager()
    {
    }
    private static SpaceDataManager mInstance = null;
    public static SpaceDataManager GetInstance()
    {
        if (mInstance == null)
            mInstance = new SpaceDataManager();
        
        return mInstance;
    }

    public static void Clear()
    {
        mInstance = null;
    }
    
    public void InitData()
    {
        SpaceRpc.C2SGetSpaceData();
        SpaceRpc.C2SGetTransmitPoint();
    }

    public bool IsDataAvailable()
    {
        if (allStarsData == null)
            return false;

        return true;
    }

    public Dictionary<int, Star> GetAllStarsData()
    {
        return allStarsData;
    }

    public int GetTransmitPoint()
    {
        return transmitPoint;
    }

    public int GetUpdatePointLeftTime()
    {
        // Counts down from the received value. With 300 left at server time 1000, a query at 1100
        // gives 200. At 1400 the result would be -100, so -1 is returned. Exactly 0 is returned as
        // 0.
        int leftTime = leftUpdateTime - (TimeManager.GetServerTime()-updateIntervalTime);
        if (leftTime < 0)
            return -1;
        else
            return leftTime;
    }

    /// <summary>
    /// The local struct starts unassigned, so C# requires every field to be set before the return,
    /// and any new Star field must be filled here. A missing key throws KeyNotFoundException.
    /// </summary>
    private Star ParseOneStar(int id, Dictionary<string, System.Object> info)
    {
        Star star;
        star.id = id;
        star.ownerID = Convert.ToInt32(info["owner"]);
        star.ownerName = (string)info["name"];
        star.type = (string)info["type"];
        star.productivity = Convert.ToInt32(info["productivity"]);
        star.lastCollectTime = Convert.ToInt32(info["startT"]);

        return star;
    }
    

    public void OnRefreshStars(System.Object data)
    {
        // Replaces the whole cache, so stars absent from this payload disappear. Keys arrive as
        // strings and become int ids.
        allStarsData = new Dictionary<int, Star>();
        Dictionary<string, System.Object> result = (Dictionary<string, System.Object>)data;
        foreach (KeyValuePair<string, System.Object> pair in result)
        {            
            Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)pair.Value;
            Star star = ParseOneStar(Convert.ToInt32(pair.Key), info);
            this.allStarsData[star.id] = star;
        }

        SpacePanel panel = SpacePanel.GetInstance();
        if (panel != null)
            panel.UpdateStars();
    }

    public void OnUpdateStars(System.Object data)
    {
        // The payload is a two-item list: the star id, then its info dictionary. If no full
        // refresh has run yet, the dictionary is created here, so one update makes IsDataAvailable
        // true with a single star.
        List<System.Object> updateData = (List<System.Object>)data;
        int starID = Convert.ToInt32(updateData[0]);
        Dictionary<string, System.Object> info = (Dictionary<string, System.Object>)updateData[1];
        Star star = ParseOneStar(starID, info);
        if (allStarsData == null)
        {
            allStarsData = new Dictionary<int, Star>();
        }
        allStarsData[star.id] = star;

        SpacePanel panel = SpacePanel.GetInstance();
        if (panel != null)
            panel.UpdateStars();
    }

    public void OnRefreshPoint(System.Object data)
    {
        // The payload is [points, seconds left]. The current server time is saved so
        // GetUpdatePointLeftTime can count down from it.
        List<System.Object> point = (List<System.Object>)data;
        transmitPoint = Convert.ToInt32(point[0]);
        leftUpdateTime = Convert.ToInt32(point[1]);
        updateIntervalTime = TimeManager.GetServerTime();

        SpacePanel panel = SpacePanel.GetInstance();
        if (panel != null)
            panel.UpdatePoint();
    }

    public Dictionary<int, Star> GetStarsInRange(int xMin, int xMax, int yMin, int yMax)
    {
        Dictionary<int, Star> retStars = new Dictionary<int, Star>();
        if (this.allStarsData == null || this.allStarsData.Count <= 0)
            return retStars;

        // Positions come from TableSpace for every cached id. A short result is only logged, and
        // the rows that did come back are still used.
        int[] needStars = new List<int>(this.allStarsData.Keys).ToArray();
        DataTable starInfos = DataManager.GetTable<TableSpace>().GetStars(needStars);
        if (needStars.Length != starInfos.Rows.Count)
        {
            UtilLog.LogException("stars got is less than want to get:" + needStars.Length + "," + starInfos.Rows.Count);
        }
        foreach (DataRow row in starInfos.Rows)
        {
            int id = Convert.ToInt32(row["id"]);
            System.Object posObj = row["pos"];
            List<System.Object> pos = TableBase.ParseValue<List<System.Object>>(posObj);
            int x = Convert.ToInt32(pos[0]);
            int y = Convert.ToInt32(pos[1]);
            // The bounds are inclusive: with xMin -10 and xMax 10, a star at x = 10 is kept and
            // one at x = 11 is skipped.
            if (x < xMin
                || x > xMax
                || y < yMin
                || y > yMax)
                continue;

            retStars[id] = allStarsData[id];
        }

        return retStars;
    }

    public Star GetStar(int starID)
    {
        if (allStarsData == null)
            return Star.Null;

        if (!allStarsData.ContainsKey(starID))
            return Star.Null;
  
        return allStarsData[starID];
    }

    public Star RandomStar()
    {
        if (allStarsData == null)
            return Star.Null;
        
        List<Star> allStars = new List<Star>(allStarsData.Values);
        return UtilCollections.RandomChoice(allStars);
    }

    /// <summary>
    /// Scans all stars one by one. No match gives an empty list, and the method never returns null.
    /// </summary>
    public List<Star> GetStarsOfUser(int userID)
    {
        List<Star> myStars = new List<Star>();
        if (allStarsData == null)
            return myStars;

        foreach (Star star in allStarsData.Values)
        {
            if (star.ownerID == userID)
            {
                myStars.Add(star);
            }
        }
        return myStars;
    }

    public List<Star> GetMyStars()
    {
        int myUserID = UserData.GetUserID();
        return GetStarsOfUser(myUserID);
    }
}
