/*
 * Holds node names and full scene-hierarchy paths for the arena UI, plus a static table that
 * routes click events by full path to ArenaCtrl handler methods. Every NAME constant equals the
 * trailing one or two segments of its PATH twin, so it can be resolved against the parent node,
 * while the PATH gives the whole route from /UIRoot. The click table keys on PATH values only,
 * because several NAME values such as "close", "add", "content", "qianye" and "houye" repeat
 * across panels. The ArenaRanking list and the arena_paihangbang list share the same six visit
 * handlers.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Only constants and one static field live here, so the class is used through its type name and
/// never needs an instance.
/// </summary>
public class UIArena {		
	/// <summary>
	/// ArenaRanking panel group; its gotoarena and close buttons have no entry in clickEventTable,
	/// so clicks on them are not dispatched through this table.
	/// </summary>
	public const string NAME_MAIN_ARENAFIRSTTEN_PANEL							= "ArenaRanking";
	public const string PATH_MAIN_ARENAFIRSTTEN_PANEL 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking";
	public const string NAME_MAIN_ARENAFIRSTTEN_GOTOARENA							= "gotoarena";
	public const string PATH_MAIN_ARENAFIRSTTEN_GOTOARENA						= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/gotoarena";	
	public const string NAME_MAIN_ARENAFIRSTTEN_CLOSE							= "close";
	public const string PATH_MAIN_ARENAFIRSTTEN_CLOSE							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/close";
	public const string NAME_MAIN_ARENAFIRSTTEN_CONTENT							= "content";
	public const string PATH_MAIN_ARENAFIRSTTEN_CONTENT							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content";
	/// <summary>
	/// A two-segment name relative to the content node: ".../ArenaRanking/content" + "/" +
	/// "item0/visit" yields exactly PATH_MAIN_ARENAFIRSTTEN_VISIT0, and the same holds for items 1
	/// to 5.
	/// </summary>
	public const string NAME_MAIN_ARENAFIRSTTEN_VISIT0 							= "item0" + "/" + "visit";
	public const string PATH_MAIN_ARENAFIRSTTEN_VISIT0 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content/item0/visit";
	public const string NAME_MAIN_ARENAFIRSTTEN_VISIT1 							= "item1" + "/" + "visit";
	public const string PATH_MAIN_ARENAFIRSTTEN_VISIT1 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content/item1/visit";
	public const string NAME_MAIN_ARENAFIRSTTEN_VISIT2 							= "item2" + "/" + "visit";
	public const string PATH_MAIN_ARENAFIRSTTEN_VISIT2 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content/item2/visit";
	public const string NAME_MAIN_ARENAFIRSTTEN_VISIT3 							= "item3" + "/" + "visit";
	public const string PATH_MAIN_ARENAFIRSTTEN_VISIT3 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content/item3/visit";
	public const string NAME_MAIN_ARENAFIRSTTEN_VISIT4 							= "item4" + "/" + "visit";
	public const string PATH_MAIN_ARENAFIRSTTEN_VISIT4 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content/item4/visit";
	public const string NAME_MAIN_ARENAFIRSTTEN_VISIT5 							= "item5" + "/" + "visit";
	public const string PATH_MAIN_ARENAFIRSTTEN_VISIT5 							= "/UIRoot/Camera/Stretch/StretchPanel/ArenaRanking/content/item5/visit";	

	/// <summary>
	/// Root of the Arena panel; every path from here down shares the prefix
	/// "/UIRoot/Camera/Stretch/StretchPanel/Arena".
	/// </summary>
	public const string NAME_MAIN_ARENA_PANEL									= "Arena";
	public const string PATH_MAIN_ARENA_PANEL 									= "/UIRoot/Camera/Stretch/StretchPanel/Arena";
	/// <summary>
	/// The loading node is a direct child of the Arena panel and has no click handler in the table.
	/// </summary>
	public const string NAME_MAIN_ARENA_LOADING									= "loading";
	public const string PATH_MAIN_ARENA_LOADING									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/loading";
	/// <summary>
	/// A two-segment name relative to the Arena panel: "Arena" + "/bg/Btn" gives
	/// PATH_MAIN_ARENA_BTN, and the five buttons below hang under this node.
	/// </summary>
	public const string NAME_MAIN_ARENA_BTN										= "bg" + "/" + "Btn";
	public const string PATH_MAIN_ARENA_BTN 									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/bg/Btn";
	/// <summary>
	/// This close button sits under bg/Btn, not directly under Arena, so its NAME must be resolved
	/// against the bg/Btn node; the same bare "close" also names nodes in ArenaRanking,
	/// buyarenatime and the reward popup.
	/// </summary>
	public const string NAME_MAIN_ARENA_CLOSE									= "close";
	public const string PATH_MAIN_ARENA_CLOSE 									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/bg/Btn/close";
	/// <summary>
	/// The myfight, reward, paihangbang and zhanbao buttons each map to their own ArenaCtrl handler
	/// in the table.
	/// </summary>
	public const string NAME_MAIN_ARENA_MYFIGHT 								= "myfight";
	public const string PATH_MAIN_ARENA_MYFIGHT 								= "/UIRoot/Camera/Stretch/StretchPanel/Arena/bg/Btn/myfight";
	public const string NAME_MAIN_ARENA_REWARD 									= "reward";
	public const string PATH_MAIN_ARENA_REWARD 									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/bg/Btn/reward";
	public const string NAME_MAIN_ARENA_PAIHANGBANG 							= "paihangbang";
	public const string PATH_MAIN_ARENA_PAIHANGBANG 							= "/UIRoot/Camera/Stretch/StretchPanel/Arena/bg/Btn/paihangbang";
	public const string NAME_MAIN_ARENA_ZHANBAO 								= "zhanbao";
	public const string PATH_MAIN_ARENA_ZHANBAO 								= "/UIRoot/Camera/Stretch/StretchPanel/Arena/bg/Btn/zhanbao";
	
	/// <summary>
	/// The arena_myrank sub-panel holds the ClassesBtns row, whose add, savebushu and visitmybushu
	/// buttons are all routed in clickEventTable.
	/// </summary>
	public const string NAME_MAIN_ARENA_MYRANK									= "arena_myrank";
	public const string PATH_MAIN_ARENA_MYRANK									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank";
	public const string NAME_MAIN_ARENA_MYRANK_BTN								= "ClassesBtns";
	public const string PATH_MAIN_ARENA_MYRANK_BTN								= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/ClassesBtns";
	public const string NAME_MAIN_ARENA_MYRANK_BTN_ADD							= "add";
	public const string PATH_MAIN_ARENA_MYRANK_BTN_ADD							= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/ClassesBtns/add";
	public const string NAME_MAIN_ARENA_MYRANK_BTN_SAVEBUSHU					= "savebushu";
	public const string PATH_MAIN_ARENA_MYRANK_BTN_SAVEBUSHU					= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/ClassesBtns/savebushu";
	public const string NAME_MAIN_ARENA_MYRANK_BTN_VISITMYBUSHU					= "visitmybushu";
	public const string PATH_MAIN_ARENA_MYRANK_BTN_VISITMYBUSHU					= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/ClassesBtns/visitmybushu";
	
	/// <summary>
	/// buyarenatime is a child of arena_myrank, beside ClassesBtns; its add button shares the name
	/// "add" with ClassesBtns/add but has a different path, so the two route to
	/// Arena_MyRank_BuyTime_Add and Arena_MyRank_Add respectively.
	/// </summary>
	public const string NAME_MAIN_ARENA_MYRANK_BUYTIME							= "buyarenatime";
	public const string PATH_MAIN_ARENA_MYRANK_BUYTIME							= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/buyarenatime";
	public const string NAME_MAIN_ARENA_MYRANK_BUYTIME_ADD						= "add";
	public const string PATH_MAIN_ARENA_MYRANK_BUYTIME_ADD						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/buyarenatime/add";
	/// <summary>
	/// Together with add, the sub, close and buy buttons give four buyarenatime entries in the
	/// table, each bound to its own BuyTime handler.
	/// </summary>
	public const string NAME_MAIN_ARENA_MYRANK_BUYTIME_SUB						= "sub";
	public const string PATH_MAIN_ARENA_MYRANK_BUYTIME_SUB						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/buyarenatime/sub";
	public const string NAME_MAIN_ARENA_MYRANK_BUYTIME_CLOSE					= "close";
	public const string PATH_MAIN_ARENA_MYRANK_BUYTIME_CLOSE					= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/buyarenatime/close";
	public const string NAME_MAIN_ARENA_MYRANK_BUYTIME_BUY						= "buy";
	public const string PATH_MAIN_ARENA_MYRANK_BUYTIME_BUY						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_myrank/buyarenatime/buy";
		
	/// <summary>
	/// The arena_reward sub-panel holds a table of eight reward buttons, a content node and a
	/// reward popup.
	/// </summary>
	public const string NAME_MAIN_ARENAREWARD									= "arena_reward";
	public const string PATH_MAIN_ARENAREWARD									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward";
	public const string NAME_MAIN_ARENAREWARD_TABLE								= "table";
	public const string PATH_MAIN_ARENAREWARD_TABLE								= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table";
	/// <summary>
	/// Rows reward1 to reward8 each map to their own handler, Arena_Reward_Reward1 to
	/// Arena_Reward_Reward8, so adding a ninth row needs both a new constant pair and a new table
	/// entry.
	/// </summary>
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD1						= "reward1";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD1						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward1";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD2						= "reward2";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD2						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward2";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD3						= "reward3";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD3						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward3";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD4						= "reward4";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD4						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward4";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD5						= "reward5";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD5						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward5";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD6						= "reward6";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD6						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward6";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD7						= "reward7";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD7						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward7";
	public const string NAME_MAIN_ARENAREWARD_TABLE_REWARD8						= "reward8";
	public const string PATH_MAIN_ARENAREWARD_TABLE_REWARD8						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/table/reward8";
	/// <summary>
	/// Only getreward under this content node has a click handler.
	/// </summary>
	public const string NAME_MAIN_ARENAREWARD_CONTENT							= "content";
	public const string PATH_MAIN_ARENAREWARD_CONTENT							= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/content";
	public const string NAME_MAIN_ARENAREWARD_CONTENT_GETREWARD					= "getreward";
	public const string PATH_MAIN_ARENAREWARD_CONTENT_GETREWARD					= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/content/getreward";
	/// <summary>
	/// Although named CONTENT_SHOWREWARD, this node sits directly under arena_reward, beside
	/// content: "arena_reward" + "/reward" gives the PATH, whereas appending "reward" to
	/// PATH_MAIN_ARENAREWARD_CONTENT would give a path that does not match.
	/// </summary>
	public const string NAME_MAIN_ARENAREWARD_CONTENT_SHOWREWARD				= "reward";
	public const string PATH_MAIN_ARENAREWARD_CONTENT_SHOWREWARD				= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/reward";
	/// <summary>
	/// The popup's close button is routed to Arena_Reward_ShowReward_Close, so its path must stay
	/// exactly as written to match the table key.
	/// </summary>
	public const string NAME_MAIN_ARENAREWARD_CONTENT_SHOWREWARD_CLOSE			= "close";
	public const string PATH_MAIN_ARENAREWARD_CONTENT_SHOWREWARD_CLOSE			= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_reward/reward/close";	
	
	/// <summary>
	/// The arena_paihangbang sub-panel has qianye and houye buttons plus six visitable list items
	/// under content.
	/// </summary>
	public const string NAME_MAIN_PAIHANGBANG									= "arena_paihangbang";
	public const string PATH_MAIN_PAIHANGBANG									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang";
	/// <summary>
	/// qianye and houye are routed to Arena_Paihangbang_SY and Arena_Paihangbang_HY; the zhanbao
	/// panel reuses the same two names, but its paths differ, so there is no key clash.
	/// </summary>
	public const string NAME_MAIN_PAIHANGBANG_QY								= "qianye";
	public const string PATH_MAIN_PAIHANGBANG_QY								= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/qianye";
	public const string NAME_MAIN_PAIHANGBANG_HY								= "houye";
	public const string PATH_MAIN_PAIHANGBANG_HY								= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/houye";
	public const string NAME_MAIN_PAIHANGBANG_CONTENT							= "content";
	public const string PATH_MAIN_PAIHANGBANG_CONTENT							= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content";	
	/// <summary>
	/// As in ArenaRanking, these names are relative to the content node; each item N here and item
	/// N in ArenaRanking call the same Arena_Paihangbang_VisitN handler.
	/// </summary>
	public const string NAME_MAIN_PAIHANGBANG_ITEM0_VISIT						= "item0" + "/" + "visit";
	public const string PATH_MAIN_PAIHANGBANG_ITEM0_VISIT						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content/item0/visit";
	public const string NAME_MAIN_PAIHANGBANG_ITEM1_VISIT						= "item1" + "/" + "visit";
	public const string PATH_MAIN_PAIHANGBANG_ITEM1_VISIT						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content/item1/visit";
	public const string NAME_MAIN_PAIHANGBANG_ITEM2_VISIT						= "item2" + "/" + "visit";
	public const string PATH_MAIN_PAIHANGBANG_ITEM2_VISIT						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content/item2/visit";
	public const string NAME_MAIN_PAIHANGBANG_ITEM3_VISIT						= "item3" + "/" + "visit";
	public const string PATH_MAIN_PAIHANGBANG_ITEM3_VISIT						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content/item3/visit";
	public const string NAME_MAIN_PAIHANGBANG_ITEM4_VISIT						= "item4" + "/" + "visit";
	public const string PATH_MAIN_PAIHANGBANG_ITEM4_VISIT						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content/item4/visit";
	public const string NAME_MAIN_PAIHANGBANG_ITEM5_VISIT						= "item5" + "/" + "visit";
	public const string PATH_MAIN_PAIHANGBANG_ITEM5_VISIT						= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_paihangbang/content/item5/visit";
		
	/// <summary>
	/// The arena_zhanbao sub-panel defines only its qianye and houye buttons, routed to
	/// Arena_Zhanbao_SY and Arena_Zhanbao_HY.
	/// </summary>
	public const string NAME_MAIN_ZHANBAO										= "arena_zhanbao";
	public const string PATH_MAIN_ZHANBAO										= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_zhanbao";
	public const string NAME_MAIN_ZHANBAO_QY									= "qianye";
	public const string PATH_MAIN_ZHANBAO_QY									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_zhanbao/qianye";
	public const string NAME_MAIN_ZHANBAO_HY									= "houye";
	public const string PATH_MAIN_ZHANBAO_HY									= "/UIRoot/Camera/Stretch/StretchPanel/Arena/arena_zhanbao/houye";
	
	/// <summary>
	/// Maps an exact full-path string to a UIStaticEvent.EventHandler that wraps an ArenaCtrl
	/// method. Because Hashtable is non-generic, a lookup returns object and must be cast, and a
	/// path with no entry returns null. The collection initializer calls Add for each pair, so a
	/// repeated path would throw during static initialization and make the whole class unusable.
	/// Panels, content nodes, loading, bg/Btn, gotoarena and the ArenaRanking close button have no
	/// entry here.
	/// </summary>
	public static Hashtable clickEventTable = new Hashtable
	{
		{PATH_MAIN_ARENA_CLOSE, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Close)},
		{PATH_MAIN_ARENA_MYFIGHT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyFight)},
		{PATH_MAIN_ARENA_REWARD, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward)},
		{PATH_MAIN_ARENA_PAIHANGBANG, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang)},
		{PATH_MAIN_ARENA_ZHANBAO, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Zhanbao)},
	
		{PATH_MAIN_ARENA_MYRANK_BTN_ADD, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_Add)},
		{PATH_MAIN_ARENA_MYRANK_BTN_SAVEBUSHU, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_SaveBuShu)},
		{PATH_MAIN_ARENA_MYRANK_BTN_VISITMYBUSHU, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_VisitMyBuShu)},
		
		{PATH_MAIN_ARENAREWARD_CONTENT_GETREWARD, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_GetReward)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD1, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward1)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD2, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward2)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD3, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward3)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD4, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward4)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD5, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward5)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD6, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward6)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD7, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward7)},
		{PATH_MAIN_ARENAREWARD_TABLE_REWARD8, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_Reward8)},
		{PATH_MAIN_ARENAREWARD_CONTENT_SHOWREWARD_CLOSE, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Reward_ShowReward_Close)},
		
		
		{PATH_MAIN_PAIHANGBANG_QY, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_SY)},
		{PATH_MAIN_PAIHANGBANG_HY, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_HY)},
		{PATH_MAIN_PAIHANGBANG_ITEM0_VISIT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit0)},
		{PATH_MAIN_PAIHANGBANG_ITEM1_VISIT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit1)},
		{PATH_MAIN_PAIHANGBANG_ITEM2_VISIT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit2)},
		{PATH_MAIN_PAIHANGBANG_ITEM3_VISIT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit3)},
		{PATH_MAIN_PAIHANGBANG_ITEM4_VISIT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit4)},
		{PATH_MAIN_PAIHANGBANG_ITEM5_VISIT, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit5)},
		
		{PATH_MAIN_ZHANBAO_QY, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Zhanbao_SY)},
		{PATH_MAIN_ZHANBAO_HY, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Zhanbao_HY)},
		
		{PATH_MAIN_ARENA_MYRANK_BUYTIME_ADD, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_BuyTime_Add)},
		{PATH_MAIN_ARENA_MYRANK_BUYTIME_SUB, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_BuyTime_Sub)},
		{PATH_MAIN_ARENA_MYRANK_BUYTIME_CLOSE, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_BuyTime_Close)},
		{PATH_MAIN_ARENA_MYRANK_BUYTIME_BUY, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_MyRank_BuyTime_Buy)},
		
		{PATH_MAIN_ARENAFIRSTTEN_VISIT0, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit0)},
		{PATH_MAIN_ARENAFIRSTTEN_VISIT1, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit1)},
		{PATH_MAIN_ARENAFIRSTTEN_VISIT2, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit2)},
		{PATH_MAIN_ARENAFIRSTTEN_VISIT3, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit3)},
		{PATH_MAIN_ARENAFIRSTTEN_VISIT4, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit4)},
		{PATH_MAIN_ARENAFIRSTTEN_VISIT5, new UIStaticEvent.EventHandler(ArenaCtrl.Arena_Paihangbang_Visit5)}		
	};	
}
