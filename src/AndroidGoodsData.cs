/*
 * Holds a fixed in-code table of six purchasable goods, keyed by id string, each a dictionary of
 * named fields. The static constructor fills the table once. GetData hands out the shared table
 * itself, not a copy, and GetValueByKey reads one field of one entry. Values come back as boxed
 * ints or strings, so callers must cast them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from ScriptableObject but is used only through its static members.
/// </summary>
public class AndroidGoodsData : ScriptableObject
{
  /// <summary>
  /// Maps each id to its field dictionary and is assigned only after every entry has been added.
  /// </summary>
  static Dictionary<object, object> data;

  /// <summary>
  /// Runs once before the class is first used. A duplicate key passed to Add here would throw and
  /// leave the type unusable.
  /// </summary>
  static AndroidGoodsData() 
  {
	Dictionary<object, object> tempdic=new Dictionary<object, object>();
	Dictionary<object, object> _d_0=new Dictionary<object, object>();
_d_0.Add("waresid",7);
_d_0.Add("type",2);
_d_0.Add("price",3000);
_d_0.Add("subject","月卡");
_d_0.Add("gift",0);
_d_0.Add("coolpadid",1);
_d_0.Add("icon_width",84);
_d_0.Add("desc","超值月卡，每天上线，返还 [00ff00]100[-] 军费，30 天返 [00ff00]3000[-] 军费。");
_d_0.Add("gold",0);
_d_0.Add("order",1);
_d_0.Add("icon_height",84);
_d_0.Add("good_icon","yueka");
// Each id's digits match its waresid: a007 has waresid 7, a003 has 3, and so on.
tempdic.Add("a007",_d_0);
Dictionary<object, object> _d_1=new Dictionary<object, object>();
_d_1.Add("waresid",3);
_d_1.Add("type",1);
_d_1.Add("price",10000);
_d_1.Add("subject","1050 军费");
_d_1.Add("gift",50);
_d_1.Add("coolpadid",4);
_d_1.Add("icon_width",84);
_d_1.Add("desc","购买1000军费，额外赠送 [00ff00]5%[-]（即50 军费）");
// For type 1 entries, price is ten times gold. Here 1000 gold gives price 10000, and the bonus is
// listed separately in gift as 50.
_d_1.Add("gold",1000);
_d_1.Add("order",4);
_d_1.Add("icon_height",84);
_d_1.Add("good_icon","icon_cash3");
tempdic.Add("a003",_d_1);
Dictionary<object, object> _d_2=new Dictionary<object, object>();
_d_2.Add("waresid",5);
_d_2.Add("type",1);
_d_2.Add("price",50000);
_d_2.Add("subject","5500 军费");
_d_2.Add("gift",500);
_d_2.Add("coolpadid",5);
_d_2.Add("icon_width",84);
_d_2.Add("desc","购买5000军费，额外赠送 [00ff00]10%[-]（即500 军费）");
_d_2.Add("gold",5000);
_d_2.Add("order",3);
_d_2.Add("icon_height",84);
_d_2.Add("good_icon","icon_cash4");
tempdic.Add("a005",_d_2);
Dictionary<object, object> _d_3=new Dictionary<object, object>();
_d_3.Add("waresid",1);
_d_3.Add("type",1);
_d_3.Add("price",1000);
_d_3.Add("subject","100 军费");
_d_3.Add("gift",0);
_d_3.Add("coolpadid",2);
_d_3.Add("icon_width",84);
_d_3.Add("desc","");
_d_3.Add("gold",100);
_d_3.Add("order",6);
_d_3.Add("icon_height",84);
_d_3.Add("good_icon","icon_cash1");
tempdic.Add("a001",_d_3);
Dictionary<object, object> _d_4=new Dictionary<object, object>();
_d_4.Add("waresid",2);
_d_4.Add("type",1);
_d_4.Add("price",5000);
_d_4.Add("subject","500 军费");
_d_4.Add("gift",0);
_d_4.Add("coolpadid",3);
_d_4.Add("icon_width",84);
_d_4.Add("desc","");
_d_4.Add("gold",500);
_d_4.Add("order",5);
_d_4.Add("icon_height",84);
_d_4.Add("good_icon","icon_cash2");
tempdic.Add("a002",_d_4);
Dictionary<object, object> _d_5=new Dictionary<object, object>();
_d_5.Add("waresid",6);
_d_5.Add("type",1);
_d_5.Add("price",100000);
_d_5.Add("subject","12500 军费");
_d_5.Add("gift",2500);
_d_5.Add("coolpadid",6);
_d_5.Add("icon_width",84);
_d_5.Add("desc","购买10000军费，额外赠送 [00ff00]25%[-]（即2500 军费）");
_d_5.Add("gold",10000);
_d_5.Add("order",2);
_d_5.Add("icon_height",84);
_d_5.Add("good_icon","icon_cash5");
tempdic.Add("a006",_d_5);
	data=tempdic;
  }

  public static Dictionary<object,object> GetData()
  {
    return data;
  }

  /// <summary>
  /// Any failure is caught and yields null: an unknown id, a missing key, a null argument, or an
  /// entry that is not a dictionary. A null result therefore cannot tell a missing field apart from
  /// a stored null.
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
