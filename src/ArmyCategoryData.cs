/*
 * Holds a fixed set of fourteen army category ids, each mapped to an empty field dictionary.
 * Access follows the same GetData and GetValueByKey pattern as the other data tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArmyCategoryData : ScriptableObject
{
  static Dictionary<object, object> data;

  static ArmyCategoryData() 
  {
	Dictionary<object, object> tempdic=new Dictionary<object, object>();
	// Ids are added unsorted, and only the key set carries information.
	tempdic.Add("s018",new Dictionary<object,object>());
tempdic.Add("s019",new Dictionary<object,object>());
tempdic.Add("s012",new Dictionary<object,object>());
tempdic.Add("s010",new Dictionary<object,object>());
tempdic.Add("s011",new Dictionary<object,object>());
tempdic.Add("s016",new Dictionary<object,object>());
tempdic.Add("s015",new Dictionary<object,object>());
tempdic.Add("s005",new Dictionary<object,object>());
tempdic.Add("s004",new Dictionary<object,object>());
tempdic.Add("s007",new Dictionary<object,object>());
tempdic.Add("s006",new Dictionary<object,object>());
tempdic.Add("s001",new Dictionary<object,object>());
tempdic.Add("s003",new Dictionary<object,object>());
tempdic.Add("s002",new Dictionary<object,object>());
	data=tempdic;
  }

  public static Dictionary<object,object> GetData()
  {
    return data;
  }

  /// <summary>
  /// Because every entry is empty, this returns null for any key of a known id, and also null for
  /// any unknown id.
  /// </summary>
  public static object GetValueByKey(object id,object key)
  {
    try
	{
	  Dictionary<object,object> dr=(Dictionary<object,object>)data[id];
	  return dr[key];
	}
	catch (Exception e)
    {
      return null;
    }
  }
  
}
