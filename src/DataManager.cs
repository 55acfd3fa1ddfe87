/*
 * Holds one SQLite connection and one lazily created instance per table type. InitDatabase must
 * run before ExecuteQuery.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class DataManager : MonoBehaviour {

	public const string DATA_BASE_FILE_NAME = "Database.db";

	private static SqliteDatabase db = null;

	private static Dictionary<Type, TableBase> mTables = new Dictionary<Type, TableBase>();
	
	void OnDestroy() {
		mTables.Clear();
		db = null;
	}

	public static void InitDatabase() {
		db = new SqliteDatabase(DATA_BASE_FILE_NAME);
	}

    public static DataTable ExecuteQuery(string sql) {
        try {
            return db.ExecuteQuery(sql);
        }catch(Exception) {
            // Any query failure force-closes the connection and yields null, so callers must check
            // the result.
            db.ForceClose();
        }
        return null;
    }

    public static T GetTable<T>() where T : TableBase,new() {
		Type type = typeof(T);
		TableBase ret = null;
		mTables.TryGetValue(type, out ret);
		// Later calls return this cached instance until OnDestroy clears the cache.
		if (ret == null) {
			ret = new T();
			mTables[type] = ret;
		}
		return (T)ret;
	}
}
