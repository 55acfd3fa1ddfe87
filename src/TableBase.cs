/*
 * Runs SQL built from a subclass's table and key-column names through DataManager.ExecuteQuery and
 * converts cells to typed values. GetCell calls GetRow, which calls SQLQuery, and then passes the
 * cell to ParseValue. Misses are logged through UtilLog and give null or default(T) instead of
 * throwing.
 */
using System;
using System.Collections.Generic;

public abstract class TableBase {
	public abstract string GetTableName();
	public abstract string GetIDColumnName();
	protected TableBase() {
	}
	public DataTable SQLQuery(string sql) {
		return DataManager.ExecuteQuery(sql);
	}
	/// <summary>
	/// Doubles single quotes so a value fits inside a quoted SQL literal, so it's becomes it''s.
	/// </summary>
	static string EscapeValue(string value) {
		return value==null?null:value.Replace("'","''");
	}
	/// <summary>
	/// A float cell must arrive as a boxed double, since unboxing needs the exact type. A list cell
	/// must be a JSON array string such as [[1,2]], which deserializes to List&lt;object&gt;. Other
	/// types go through Convert.ChangeType, and a failure logs and gives default(T), such as 0 for
	/// int.
	/// </summary>
	public static T ParseValue<T>(object oVal) {
		if(typeof(T)==typeof(float)) {
			object v=(float)(double)oVal;
			try {
				return (T)v;
			}
			catch(Exception) {
				UtilLog.LogError("bad cell value:"+oVal+",of type:"+typeof(T));
				return default(T);
			}
		}
		if(typeof(T)==typeof(List<object>)) {
			string sVal=(string)oVal;
			if(string.IsNullOrEmpty(sVal)) {
				UtilLog.LogError("parse database value error:"+oVal);
				return default(T);
			}
			try {
				return (T)MiniJSON.Json.Deserialize(sVal);
			}
			catch(Exception) {
				UtilLog.LogError("bad list value:"+oVal);
				return default(T);
			}
		}
		try {
			return (T)Convert.ChangeType(oVal,typeof(T));
		}
		catch(Exception) {
			UtilLog.LogError("bad type convert:"+oVal+",type:"+typeof(T));
			return default(T);
		}
	}
	public T GetCell<T>(string id,string colName) {
		DataRow row=GetRow(id);
		object oVal=null;
		if(row!=null) {
			row.TryGetValue(colName,out oVal);
		}
		if(oVal==null) {
			UtilLog.LogError("bad database cell:"+GetTableName()+","+id+","+colName);
			return default(T);
		}
		return ParseValue<T>(oVal);
	}
	public T GetCell<T>(int id,string colName) {
		return GetCell<T>(string.Empty+id,colName);
	}
	/// <summary>
	/// Only the first matching row is returned; when nothing matches, it logs and returns null.
	/// </summary>
	public DataRow GetRow(string id) {
		string sql=string.Format("select * from {0} where {1}='{2}'",GetTableName(),GetIDColumnName(),EscapeValue(id));
		DataTable res=SQLQuery(sql);
		if(res.Rows.Count<=0) {
			UtilLog.LogError("bad row:"+GetTableName()+","+id);
			return null;
		}
		return res[0];
	}
	public DataRow GetRow(int id) {
		return GetRow(string.Empty+id);
	}
	/// <summary>
	/// The ids ["1","2"] become where id in ('1','2'), and ids without a row are simply absent from
	/// the result.
	/// </summary>
	public DataTable GetMultiRow(string[] idList) {
		string[] escaped=new string[idList.Length];
		for(int i=0;i<idList.Length;i++) {
			escaped[i]=EscapeValue(idList[i]);
		}
		string ids=string.Join("','",escaped);
		ids=string.Format("'{0:s}'",ids);
		string sql=string.Format("select * from {0} where {1} in ({2})",GetTableName(),GetIDColumnName(),ids);
		return SQLQuery(sql);
	}
	public DataTable GetMultiRow(int[] idList) {
		string[] idListStr=new string[idList.Length];
		for(int i=0;i<idList.Length;i++) {
			idListStr[i]=idList[i].ToString();
		}
		return GetMultiRow(idListStr);
	}
	public DataTable GetAllRows() {
		string sql=string.Format("select * from {0}",GetTableName());
		return SQLQuery(sql);
	}
}
