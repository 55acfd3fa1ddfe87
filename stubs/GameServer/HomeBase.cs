// Game server stand-in: the VIP levels' free finishing of the home base's jobs, read from the vip
// table of the game's data file (Assets/StreamingAssets/Database.sql): an upgrade with less time
// left than the level's freeBuildTime, or a training queue with less than its freeTrainTime, ends
// at once for no gold (VipInfo, as BuildingBase.TryFinishImmediately and TrainArmyCtrl show it).
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

internal sealed partial class GameSession
{
    /// <summary>VIP level to [freeBuildTime, freeTrainTime].</summary>
    static Dictionary<int, int[]> vipFreeTimes;

    /// <summary>Seconds left under which a VIP level finishes an upgrade (build) or a training
    /// queue for free; 0 for a level the table has not.</summary>
    static int VipFreeSeconds(int vipLevel, bool build)
    {
        lock (typeof(GameSession))
        {
            if (vipFreeTimes == null)
                vipFreeTimes = ReadVipFreeTimes();
        }
        int[] times;
        return vipFreeTimes.TryGetValue(vipLevel, out times) ? times[build ? 0 : 1] : 0;
    }

    static Dictionary<int, int[]> ReadVipFreeTimes()
    {
        Dictionary<int, int[]> times = new Dictionary<int, int[]>();
        using (SqliteConnection db = GameData.OpenDatabase())
        {
            if (db == null)
                return times;
            SqliteCommand select = db.CreateCommand();
            select.CommandText = "select level, freeBuildTime, freeTrainTime from vip";
            using (SqliteDataReader r = select.ExecuteReader())
            {
                while (r.Read())
                    times[r.GetInt32(0)] = new[] { r.GetInt32(1), r.GetInt32(2) };
            }
        }
        return times;
    }
}
