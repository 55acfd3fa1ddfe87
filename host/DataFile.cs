// The data file: a built player ships Assets/StreamingAssets/Database.db; here it ships as the SQL
// text Database.sql beside it, and the host makes Database.db from it before the boot, as the
// build would (again whenever the SQL is newer).
using System.IO;
using UnityEngine;

public static class DataFile
{
    public static void Make()
    {
        string db = Path.Combine(Application.streamingAssetsPath, DataManager.DATA_BASE_FILE_NAME);
        string sql = Path.ChangeExtension(db, ".sql");
        if (File.Exists(sql) && (!File.Exists(db) || File.GetLastWriteTimeUtc(db) < File.GetLastWriteTimeUtc(sql)))
            SqliteDatabase.MakeFromScript(db, File.ReadAllText(sql));
    }
}
