/*
 * Builds a fixed table of six chapters, keyed 1 to 6, once in the static constructor; each chapter
 * maps chapter_name, chapter_desc and rewardIdList to a text or an array of reward ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class FubenChapterData : ScriptableObject 
{
	/// <summary>
	/// Keys are boxed ints, so a lookup must pass an int: a boxed long 1 does not equal the boxed
	/// int 1 and finds nothing.
	/// </summary>
	private static Dictionary<object, object> data;

	static FubenChapterData()
	{
		data = new Dictionary<object, object>();
		data[1] = new Dictionary<object, object>(){
			{"chapter_desc", "      接到联邦组织命令，调查查尔星系，清扫查尔星系的入侵者和反叛军。"},
			{"chapter_name", "查尔星系"},
			{"rewardIdList", new object[]{474, 475, 476}},
		};
		data[2] = new Dictionary<object, object>(){
			{"chapter_desc", "      系统根据虫族的信息素追踪到卡迪亚星系，并在这里发现了虫族的殖民星，他们已经感染了一部份星球，为了不让感染扩散，必须消灭全部的感染者。"},
			{"chapter_name", "卡迪亚星系"},
			{"rewardIdList", new object[]{477, 478, 479}},
		};
		data[3] = new Dictionary<object, object>(){
			{"chapter_desc", "      您的朋友雷诺加入了反叛军的行列，这样对联邦来说非常不利，摧毁那些叛军基地，趁他们还没壮大到足以威胁联邦的统治。"},
			{"chapter_name", "加索星系"},
			{"rewardIdList", new object[]{480, 481, 482}},
		};
		data[4] = new Dictionary<object, object>(){
			{"chapter_desc", "      联邦的没落使我们的立场变得微妙，维托星系是一个还没有归属权的地方，也许我们可以到那里碰碰运气。"},
			{"chapter_name", "维托星系"},
			{"rewardIdList", new object[]{483, 484, 485}},
		};
		data[5] = new Dictionary<object, object>(){
			{"chapter_desc", "      与更多的人建立同盟关系有助于对抗神族、虫族和其他入侵者，在本来属于我们的地方打架，真是老虎不发威就当我们是hello kitty？"},
			{"chapter_name", "艾尔来客"},
			{"rewardIdList", new object[]{486, 487, 488}},
		};
		data[6] = new Dictionary<object, object>(){
			{"chapter_desc", "      同时与两边为敌很不明智，我们选择帮助更容易沟通的一方，事实上也没有人能与异虫谈判成功过。"},
			{"chapter_name", "大决战"},
			{"rewardIdList", new object[]{489, 490, 491}},
		};
	}

	public static Dictionary<object, object> GetData()
	{
		// Returns the live dictionary, not a copy, so any change a caller makes is seen by every
		// other reader.
		return data;
	}
	
	public static object GetValueByKey(object id, object key)
	{
		// A missing id or key, or an entry that is not a dictionary, lands in the catch and yields
		// null instead of throwing.
		try{
			Dictionary<object, object> tempDictionary = (Dictionary<object, object>) data[id];
			return tempDictionary[key];
		} catch(System.Exception)
		{
			return null;
		}
	}
}
