/*
 * Maps numeric RPC ids to client code. RPC_SERVER_* constants name requests the client sends, and
 * RPC_CLIENT_* constants name messages that arrive from the server. The two sets are numbered
 * independently, so one value can appear in both with different meanings. Incoming messages go
 * through Dispatch, which logs the id and the payload as JSON, looks the id up in the static
 * s2cRpcTab dictionary and calls the matching lambda. Each lambda hands the payload object
 * unchanged to one static handler on a feature class. Fight start and end messages use separate
 * static RpcClient* methods that are not table entries, and all state is static and built once
 * when the type is first initialised.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using NewbieGuide;
/// <summary>
/// Inherits MonoBehaviour but declares only constants and static members, so every call here works
/// without a scene instance. Each id is a compile-time constant, so client and server must agree on
/// every number.
/// </summary>
public class RpcDispatch : UnityEngine.MonoBehaviour {
	//------------本地只保留客户端rpc（C to S）--------
	///////////////////////主界面上的rpc///////////////////////////
	public const int RPC_SERVER_UPDATE_HOME = 1001;
	/// <summary>
	/// Building requests take 1001 to 1008 in declaration order. The value 1001 is also
	/// RPC_CLIENT_UPDATE_USERDATA, so a server id passed to Dispatch would be read as a client id
	/// and routed to UserData.S2CUpdateUserData.
	/// </summary>
	public const int RPC_SERVER_MOVE_BUILDING = 1002;
	public const int RPC_SERVER_UPDATE_BUILDING= 1003;
	public const int RPC_SERVER_CREATE_BUILDING = 1004;
	public const int RPC_SERVER_UPGRADE_BUILDING = 1005;
	public const int RPC_SERVER_CANCEL_UPGRADE = 1006;
	public const int RPC_SERVER_FINISH_UPGRADE = 1007;
	/// <summary>
	/// Last id of the main-screen block; the barracks and research block continues the same
	/// sequence at 1009 with no gap.
	/// </summary>
	public const int RPC_SERVER_BUILDING_COLLECT = 1008;
	
	//-------------兵营和研究院-----------------------------
	public const int RPC_SERVER_BEGIN_RESEARCH = 1009;
	/// <summary>
	/// Research cancel and finish follow begin-research at 1010 and 1011, and training uses 1012 to
	/// 1014, so each start, undo and finish trio differs by one.
	/// </summary>
	public const int RPC_SERVER_CANCEL_RESEARCH = 1010;
	public const int RPC_SERVER_FINISH_RESEARCH = 1011;
	public const int RPC_SERVER_DO_TRAIN_ARMY = 1012;
	public const int RPC_SERVER_UNDO_TRAIN_ARMY = 1013;
	public const int RPC_SERVER_FINISH_TRAIN_ARMY = 1014;
    /// <summary>
    /// Refreshing training info is request 1015, while the table routes the training push
    /// RPC_CLIENT_UPDATE_TRAIN_INFO (1004) to TrainArmyCtrl.UpdateTrainInfo, so request and push
    /// numbers for one feature do not match.
    /// </summary>
    public const int RPC_SERVER_REFRESH_TRAIN_INFO = 1015;
    public const int RPC_SERVER_UPDATE_RESEARCH_INFO = 1016;
	
	//-------------------设置质点和出兵RPC--------------------------------------
	public const int RPC_SERVER_SET_MASS_POINT = 1017;
	/// <summary>
	/// Formation-related requests are spread out: 1017 and 1018 here, and
	/// RPC_SERVER_SET_SOLDIER_STATE at 1035 further down.
	/// </summary>
	public const int RPC_SERVER_SET_SOLDIER_POS = 1018;

	//---------------------邮箱的RPC消息-----------------------
	public const int RPC_SERVER_EMAIL_INFO = 1019;
	/// <summary>
	/// Mail requests run 1019 to 1023. The new-mail count request is 1023, but the table handles
	/// the count push as RPC_CLIENT_EMAIL_NEW_NUM (1007) in EmailInbox.S2CNewNum.
	/// </summary>
	public const int RPC_SERVER_EMAIL_READ = 1020;
	public const int RPC_SERVER_EMAIL_GM_ASK = 1021;
	public const int RPC_SERVER_EMAIL_ACCESSORY = 1022;
	public const int RPC_SERVER_EMAIL_NEW_NUM = 1023;

	//------------------------改名的RPC消息---------------------
	public const int RPC_SERVER_CHANGE_NICKNAME = 1024;

	//---------------------获取PVP好友和敌人列表消息------------------------------
	public const int RPC_SERVER_GET_PVP_ALLLIST = 1025;
	//---------------------新手引导记录内容---------------------------------------
	public const int RPC_SERVER_SET_NEWBIE_GUIDE_INFO = 1026;
	/// <summary>
	/// Get follows set at 1027; the table keys guide updates from the server by
	/// RPC_CLIENT_UPDATE_NEWBIE_GUIDE (1012) and sends them to NewbieGuideRpc.UpdateNewbieGuide.
	/// </summary>
	public const int RPC_SERVER_GET_NEWBIE_GUIDE_INFO = 1027;
	
	//---------------------做商品的RPC-------------------------------------
	public const int RPC_SERVER_BUY_GOOD = 1028;
	/// <summary>
	/// The goods cooldown request is 1029; the table routes RPC_CLIENT_GOOD_CD_TIME (1014) to
	/// CashShop.UpdateGoodServerInfo.
	/// </summary>
	public const int RPC_SERVER_GET_GOOD_CDTIME = 1029;

/////////////竞技场/////////////
	//获取战报
	public const int RPC_SERVER_GET_ARENA_MESSAGE = 1030;
	//获取排行
	public const int RPC_SERVER_GET_ARENA_RANKING = 1031;
	//战报详情
	public const int RPC_SERVER_GET_ARENA_REPORT = 1032;
	//领取竞技场奖励
	public const int RPC_SERVER_GET_ARENA_REWARD = 1033;
	//购买竞技场挑战
	public const int RPC_SERVER_BUY_ARENA_FIGHT = 1034;

//////////////////////
	//修改士兵阵型
	public const int RPC_SERVER_SET_SOLDIER_STATE = 1035;
	//军衔排行
	public const int RPC_SERVER_GET_MILITARY_RANK_DATA = 1036;
	//联盟排行
	public const int RPC_SERVER_GET_ALLIANCE_RANK_DATA = 1037;
	//消费排行
	public const int RPC_SERVER_GET_CONSUME_RANK_DATA = 1038;

	//签到相关
    public const int RPC_SERVER_SIGNED_REWARD_SIGN = 1039;
    /// <summary>
    /// Resign and get-signed-reward continue at 1040 and 1041 after the plain sign at 1039.
    /// </summary>
    public const int RPC_SERVER_SIGNED_REWARD_RESIGN = 1040;
    public const int RPC_SERVER_SIGNED_REWARD_GET_SIGNEDREWARD = 1041;

    //登陆奖励
    public const int RPC_SERVER_LOGIN_REWARD_INFO = 1042;
    /// <summary>
    /// Reward info and claim form the 1042/1043 pair; the table routes RPC_CLIENT_LOGIN_REWARD_INFO
    /// (1025) to LoginReward.S2CLoginReward.
    /// </summary>
    public const int RPC_SERVER_LOGIN_REWARD_GET = 1043;

    //登陆活动
    public const int RPC_SERVER_LOGIN_ACTIVITY_INFO = 1045;

    //拜访领地
    public const int RPC_SERVER_VISIT_HOME = 1046;

    //获取公告
    public const int RPC_SERVER_GET_NOTICE_INFO = 1047;

    //CDK奖励领取
    public const int RPC_SERVER_LOGIN_CDK_GET = 1048;

    //扔个提示是否是新手
    public const int RPC_SERVER_SET_NEWBIE_GUIDE_LOG = 1049;

	// 获取对手复仇列表
	public const int RPC_SERVER_BATTLE_REVANGE_LIST = 1050;

    //充值排行
    public const int RPC_SERVER_GET_CHARGE_RANK_DATA = 1051;

    //荣誉红button数据拉取
    public const int RPC_SERVER_GET_EVP_INFO = 1052;
    /// <summary>
    /// The honor ranking request 1053 pairs with info at 1052; the table sends client ids 1043 and
    /// 1044 to EvpCtrl.ClientGetEvpInfo and EvpCtrl.ClientGetEvpRanking.
    /// </summary>
    public const int RPC_SERVER_GET_EVP_RANKING = 1053;

    /// <summary>
    /// Reset continues the honor block at 1054 after the two fetch ids.
    /// </summary>
    public const int RPC_SERVER_RESET_EVP = 1054;

    //获取云购返回订单号
    public const int RPC_SERVER_REQ_ORDER_CODE = 1055;

    //签到活动之连续签到领奖
    public const int RPC_SERVER_LIANXU_SIGNED_REWARD = 1056;

    //军衔等级新奖励系统
    public const int RPC_SERVER_PICK_TODAY_JUNXIAN_REWARD = 1057;
    /// <summary>
    /// Today's and first military-rank reward claims take 1057 and 1058.
    /// </summary>
    public const int RPC_SERVER_PICK_FIRST_JUNXIAN_REWARD = 1058;

    //获取机器人列表
    public const int RPC_SERVER_GET_ROBOT_LIST = 1059;
    /// <summary>
    /// Invite view and invite fight use 1060 and 1061, right after the robot-list request at 1059.
    /// The table routes the robot list push RPC_CLIENT_ROBOT_LIST (1052) to
    /// PvpFightChoose.OnGetRobotAllList.
    /// </summary>
    public const int RPC_SERVER_INVITE_VIEW = 1060;
    public const int RPC_SERVER_INVITE_FIGHT = 1061;

    //武器系统rpc
    public const int RPC_SERVER_WEAPON_GET_DATA = 1062;
    /// <summary>
    /// Weapon requests go from 1062 straight to 1064 and then run through 1068.
    /// </summary>
    public const int RPC_SERVER_WEAPON_PUT_ON = 1064;
    public const int RPC_SERVER_WEAPON_TAKE_OFF = 1065;
    public const int RPC_SERVER_WEAPON_PICTURE_RESEARCH = 1066;
    public const int RPC_SERVER_WEAPON_MERGE = 1067;
    public const int RPC_SERVER_WEAPON_EXCHANGE = 1068;
    /// <summary>
    /// Declared before 1069 but valued 1070, so values in this class do not follow declaration
    /// order. Choose a new id by checking every value in its set, not the last line of a block.
    /// </summary>
    public const int RPC_SERVER_WEAPON_GOLD_RESEARCH = 1070;

    /// <summary>
    /// A single compass draw is 1069; the ten-draw request is RPC_SERVER_GOLDENCOMPASS_BUY_TEN at
    /// 1082 further down.
    /// </summary>
    public const int RPC_SERVER_GOLDENCOMPASS = 1069;

    //获取昵称根据玩家名称
    public const int RPC_SERVER_GET_NICKNAME = 1071;

    //防守编辑阵型接口
    public const int RPC_SERVER_ARENA_DEF_SAVE = 1077;
    /// <summary>
    /// Defense formation info and cooldown clear follow save as 1078 and 1079. The table routes
    /// RPC_CLIENT_GET_ARENA_DEF (1064) to VisitCtrl.GetJsonVisitArena.
    /// </summary>
    public const int RPC_SERVER_ARENA_DEF_INFO = 1078;
    public const int RPC_SERVER_ARENA_DEF_CLEAR_CD = 1079;

    /// <summary>
    /// The bulk weapon research id 1087 sits with the weapon block, far from single-picture
    /// research at 1066.
    /// </summary>
    public const int RPC_SERVER_WEAPON_ALL_PICTURE_RESEARCH = 1087;

    //------------本地只保留客户端rpc（C to S）--------
	//////////////////////////////PVE///////////////////////////////////////
	public const int RPC_SERVER_GET_PVEFUBEN = 2001;
	//发放PVE副本奖励
	public const int RPC_SERVER_GET_PVEFUBEN_REWARD = 2002;
	
	/////////////////////////////聊天/////////////////////////////////////
	//发送聊天消息
	public const int RPC_SERVER_SENT_CHAT_MESSAGE = 2003;

	///////////////////////////////任务商店//////////////////////////////////////
	//获取玩家可见的所有任务列表(全量)
	public const int RPC_SERVER_GET_ACTIVE_MISSION = 2005;

	//完成任务
	public const int RPC_SERVER_FINISH_MISSION = 2006;
	//领取任务完成奖励
	public const int RPC_SERVER_PICK_MISSION_REWARD = 2007;
	
	
	//-----------------------------联盟相关功能接口-----------------
	//创建联盟
	public const int RPC_SERVER_ALLIANCE_CREATE = 2011;
	//加入联盟
	public const int RPC_SERVER_ALLIANCE_JOIN = 2012;
	//解散联盟
	public const int RPC_SERVER_ALLIANCE_DISMISS = 2013;
	//离开联盟
	public const int RPC_SERVER_ALLIANCE_LEAVE = 2014;
	//踢人
	public const int RPC_SERVER_ALLIANCE_KICK = 2015;
	//任命
	public const int RPC_SERVER_ALLIANCE_APPOINT = 2016;
	//批准
	public const int RPC_SERVER_ALLIANCE_APPROVE = 2017;
	//拒绝
	public const int RPC_SERVER_ALLIANCE_DISAPPROVE = 2018;
	//获取加入联盟的请求列表
	public const int RPC_SERVER_ALLIANCE_GET_JOIN_REQ_LIST = 2019;
	//搜索联盟
	public const int RPC_SERVER_ALLIANCE_SEARCH = 2020;
	//随机N个联盟
	public const int RPC_SERVER_ALLIANCE_GET_RANDOM_N = 2021;
	//修改联盟
	public const int RPC_SERVER_ALLIANCE_MODIFY = 2022;
	//查看联盟详情
	public const int RPC_SERVER_ALLIANCE_VIEW = 2023;
	//签到
	public const int RPC_SERVER_ALLIANCE_DAILY_SIGN = 2024;
	//领取签到奖励
	public const int RPC_SERVER_ALLIANCE_PICK_DAILY_SIGN_REWARD = 2025;
	//获取def and officer签到情况
	public const int RPC_SERVER_ALLIANCE_GET_DAILY_SIGN_INFO = 2026;
	//查看指定联盟信息
	public const int RPC_SERVER_ALLIANCE_VIEW_BY_AID = 2027;
	//申请总裁
	public const int RPC_SERVER_ALLIANCE_APPLY_PRESIDENT = 2028;
	//查看总裁申请状态
	public const int RPC_SERVER_ALLIANCE_APPLY_PRESIDENT_STATUS = 2029;
	
	////////每日任务RPC：/////////
	//请求每日任务接口
	public const int RPC_SERVER_DAILY_MISSION_GET = 2030;
	//完成每日任务
	public const int RPC_SERVER_DAILY_MISSION_FINISH = 2031;
	//领取奖励
	public const int RPC_SERVER_DAILY_MISSION_PICK_REWARD = 2032;
	//重置每日任务
	public const int RPC_SERVER_DAILY_MISSION_RESET = 2033;
	////刷新每日任务
	public const int RPC_SERVER_DAILY_MISSION_REFRESH = 2034;
	
	//精灵对话快捷语
	public const int RPC_SERVER_CHAT_SHORTCUT = 2035;
	
	////////treatment///////////
	public const int RPC_SERVER_HELP_SOLDIER_TIMES = 2040;

    //7日活动
    public const int RPC_SERVER_7DAY_EVENT_STATUS = 2050;
    /// <summary>
    /// Seven-day event requests run 2050 to 2053; the matching pushes use client ids 2037 to 2041,
    /// all handled by SevenDaysEvent.
    /// </summary>
    public const int RPC_SERVER_7DAY_EVENT = 2051;
    public const int RPC_SERVER_7DAY_TARGET_DAY_REWARD = 2052;
    public const int RPC_SERVER_7DAY_TARGET_FINAL_REWARD = 2053;

    //首冲活动
    public const int RPC_SERVER_GET_FIRST_CHARGE_STATUS = 2060;
    /// <summary>
    /// First charge requests use 2060 to 2062 and its pushes use 2050 to 2052. So 2050 and 2051
    /// mean the seven-day event among requests but first charge among pushes.
    /// </summary>
    public const int RPC_SERVER_GET_FIRST_CHARGE_REWARD_LIST = 2061;
    public const int RPC_SERVER_PICK_FIRST_CHARGE_REWARD = 2062;

    //银币大亨相关
    public const int RPC_SERVER_YUEKA_INFO = 2070;
    /// <summary>
    /// Monthly card info and claim are 2070 and 2071; the card pushes on the client side are 2060
    /// and 2061, handled by MonthCard.
    /// </summary>
    public const int RPC_SERVER_YUKA_PICK_REWARD = 2071;

    //总充值活动相关
    public const int RPC_SERVER_TOTAL_PAY_INFO = 2080;
    /// <summary>
    /// Total pay requests are 2080 and 2081, while total pay pushes use 2070 to 2072, the same
    /// numbers the monthly card has among requests.
    /// </summary>
    public const int RPC_SERVER_TOTAL_PAY_PICK_REWARD = 2081;

    //以下是太空广场数据
    public const int RPC_SERVER_GET_SPACE_DATA = 2090;
    // 获取传送点数据
    public const int RPC_SERVER_GET_TRANSMIT_POINT = 2091;
    /// <summary>
    /// Space square requests use 2090 to 2094. The values 2090 to 2092 carry matching names in both
    /// sets, but client 2093 is a kuangzhan maintenance status rather than a collect.
    /// </summary>
    public const int RPC_SERVER_GIVEUP_STAR = 2092;
    public const int RPC_SERVER_SPACE_COLLECT = 2093;
    public const int RPC_SERVER_BUY_TRANSMIT_POINT = 2094;
    // 成就RPC
    public const int RPC_SERVER_GET_ACHIEVE_DATA = 2100;
    /// <summary>
    /// Achievement requests are 2100 and 2101, and the achievement pushes are 1060 to 1062, so the
    /// two directions sit in different ranges.
    /// </summary>
    public const int RPC_SERVER_PICK_ACHIEVE_PRIZE = 2101;
    /// <summary>
    /// Declared among 2100-range ids but valued 1080, back in the 1000 range.
    /// </summary>
    public const int RPC_SERVER_SHARE_PVP = 1080;

    //折扣商店
    public const int RPC_SERVER_DRAW_DISCOUNT = 1075;
    /// <summary>
    /// Discount shop ids 1075 and 1076 sit just below the defense formation ids 1077 to 1079.
    /// </summary>
    public const int RPC_SERVER_BUY_DISCOUNT_GOODS = 1076;

    //黄金罗盘抽取10次
    public const int RPC_SERVER_GOLDENCOMPASS_BUY_TEN = 1082;

    /// <summary>
    /// The discount prize claim is 1081, declared after the ten-draw at 1082.
    /// </summary>
    public const int RPC_SERVER_PICK_DISCOUNT_PRIZE = 1081;

    //购买星际计划
    public const int RPC_SERVER_PURCHASE_STARCRAFT_FUND = 2105;
    /// <summary>
    /// Starcraft fund requests are 2105 to 2107. Among client ids, 2105 is the alliance president
    /// status, 2106 the first-victory status and 2107 the single-day consume reward.
    /// </summary>
    public const int RPC_SERVER_GET_STARCRAFT_DATA = 2106;
    public const int RPC_SERVER_PICK_STARCRAFT_FUND = 2107;
    /// <summary>
    /// Special soldier ids 1083 and 1084 and the money plane ids 1085 and 1086 fill the 1000 range
    /// up to the building speed-up use at 1089.
    /// </summary>
    public const int RPC_SERVER_UNIVERS_SPSOLDIER_RES = 1083;
    public const int RPC_SERVER_UNIVERS_SPSOLDIER_TRAIN = 1084;

    public const int RPC_SERVER_PLANE_OF_MONEY_BUY = 1085;
    public const int RPC_SERVER_PLANE_OF_MONEY_REWARD_SUCCESS = 1086;
    //单日消费领奖请求
    public const int RPC_SERVER_SINGLE_DAY_CONSUME_REWARD = 2111;
    // 建筑加速使用
    public const int RPC_SERVER_BUILDING_SPEED_UP_USED = 1089;
    //------------本地只保留客户端rpc（S to C）--------

    //更建筑改成更用户数据
    public const int RPC_CLIENT_UPDATE_USERDATA = 1001;
    //移动建筑
    public const int RPC_CLIENT_MOVE_BUILDING = 1002;
    //更新建筑
    public const int RPC_CLIENT_UPDATE_BUILDING = 1003;

    ////////////////////////兵营和研究院/////////////////
    //更新训练信息
    public const int RPC_CLIENT_UPDATE_TRAIN_INFO = 1004;

    //////////////////////////////邮箱//////////////////
    //更新邮箱信息
    public const int RPC_CLIENT_EMAIL_INFO = 1005;

    //更新保护时间
    public const int RPC_CLIENT_UPDATE_PROTECT_TIME = 1006;

    //邮箱新邮件数量
    public const int RPC_CLIENT_EMAIL_NEW_NUM = 1007;

    //AccountInfo界面改名消息推送
    public const int RPC_CLIENT_NICKNAME_CHANGE = 1008;
	/// <summary>
	/// Two nickname pushes sit side by side: the table sends 1008 to
	/// AccountInformation.OnNicknameChange and 1009 to AccountInformation.OnChangeNickname.
	/// </summary>
	public const int RPC_CLIENT_CHANGE_NICKNAME = 1009;

    //获取PVP所有好友和敌人列表消息
    public const int RPC_CLIENT_GET_PVP_ALLLIST = 1010;

	/// <summary>
	/// Declared with the 1000-range pushes but valued 2106; the table sends it to
	/// PvpFightChoose.OnGetFirstVictoryStatus.
	/// </summary>
	public const int RPC_CLIENT_GET_FIRST_VICTORY_STATUS = 2106;

    //客户端请求公告信息回调
    public const int RPC_CLIENT_ON_GET_NOTICE_INFO = 1011;

    //更新新手引导
    public const int RPC_CLIENT_UPDATE_NEWBIE_GUIDE = 1012;

    ///////////////////商城相关RPC/////////////////
    public const int RPC_CLIENT_BUY_GOOD_RESULT = 1013;
    /// <summary>
    /// The table sends the purchase result 1013 and this cooldown push 1014 to
    /// CashShop.OnBuyGoodResult and CashShop.UpdateGoodServerInfo.
    /// </summary>
    public const int RPC_CLIENT_GOOD_CD_TIME = 1014;
    public const int RPC_CLIENT_GET_ARENA_MESSAGE = 1016;

    public const int RPC_CLIENT_GET_ARENA_RANKING = 1017;

    public const int RPC_CLIENT_BUY_ARENA_FIGHT = 1018;
    /// <summary>
    /// Valued 1015 but declared after 1018. The table sends it to Arena.ClientBuyArenaResult, while
    /// 1018 goes to ArenaCtrl.ClientBuyArenaFight, a different class.
    /// </summary>
    public const int RPC_CLIENT_BUY_ARENA_RESULT = 1015;

    public const int RPC_CLIENT_GET_ARENA_REWARD = 1019;
    /// <summary>
    /// Report 1020 goes to ArenaCtrl.ClientGetArenaReport, and reward 1019 goes to
    /// Arena.ClientGetArenaReward.
    /// </summary>
    public const int RPC_CLIENT_GET_ARENA_REPORT = 1020;

    //军衔排行
    public const int RPC_CLIENT_ON_GET_MILITARY_RANK_DATA = 1021;
    //联盟排行
    public const int RPC_CLIENT_ON_GET_ALLIANCE_RANK_DATA = 1022;
    //消费排行
    public const int RPC_CLIENT_ON_GET_CONSUME_RANK_DATA = 1023;


    //登陆奖励
    public const int RPC_CLIENT_LOGIN_REWARD_INFO = 1025;

    //登陆活动
    public const int RPC_CLIENT_LOGIN_ACTIVITY_INFO = 1026;

    //拜访领地
    public const int RPC_CLIENT_VISIT_HOME = 1027;

    //竞技场第一名
    public const int RPC_CLIENT_GET_ARENA_FIRST = 1028;

    /// <summary>
    /// The table routes the popup server message at 1036 to Main.S2CMessage; the helper-soldier
    /// pushes follow at 1037 and 1038.
    /// </summary>
    public const int RPC_CLIENT_GET_SHOW_SERVER_MSG = 1036;
    /////treatment//////
    public const int RPC_CLIENT_HELP_SOLDIERS = 1037;
    /// <summary>
    /// Helper soldier pushes go to two classes: 1037 to FightCtrl.UpdateHelpSoldiers and 1038 to
    /// FightRpc.UpdateUIHelpSoldierTimes. The matching request, RPC_SERVER_HELP_SOLDIER_TIMES, is
    /// 2040.
    /// </summary>
    public const int RPC_CLIENT_HELP_SOLDIER_TIMES = 1038;

    /// <summary>
    /// The table passes CDK reward data on 1039 to LoginCDKReward.AnalyzeServerCtrCDKData.
    /// </summary>
    public const int RPC_CLIENT_REWAED_CDK = 1039;

    /// <summary>
    /// The table routes each 1040 push to SoldierUtil.RpcNewDonateSoldier. Troops given at 1046 is
    /// declared next, although VIP, ranking, honor and product ids 1041 to 1045 come after it.
    /// </summary>
    public const int RPC_CLIENT_NEW_DONATE_SOLDIER = 1040;

    //赠送部队情况（接收者已收到的部队，本玩家赠送的部队）
    public const int RPC_CLIENT_TROOPS_GIVEN = 1046;

    //VIP
    public const int RPC_CLIENT_ON_GET_VIP_INFO = 1041;

    //充值排行
    public const int RPC_CLIENT_ON_GET_CHARGE_RANK_DATA = 1042;

    //荣誉红button数据拉取
    public const int RPC_CLIENT_GET_EVP_INFO = 1043;
    /// <summary>
    /// Honor ranking push 1044 pairs with info 1043, and both go to EvpCtrl.
    /// </summary>
    public const int RPC_CLIENT_GET_EVP_RANKING = 1044;

    //产品列表信息
    public const int RPC_CLIENT_PRODUCT_LIST = 1045;

    //界面弹出提示框
    public const int RPC_CLIENT_DIALOG_MSG = 1048;

    //客户端返回订单信息
    public const int RPC_CLIENT_ORDER_CODE = 1049;

    //签到活动之连续签到领奖
    public const int RPC_CLIENT_LIANXU_SIGNED_REWARD = 1050;

    //先锋信息
    public const int RPC_CLIENT_VANGUARD_INFO_GET = 1051;

    //机器人列表
    public const int RPC_CLIENT_ROBOT_LIST = 1052;

    //武器系统
    public const int RPC_CLIENT_WEAPON_PICTURE_INFO = 1053;
    /// <summary>
    /// Weapon pushes 1053 to 1055 all go to WeaponRpc, for picture update, modify and full weapon
    /// data.
    /// </summary>
    public const int RPC_CLIENT_WEAPON_MODIFY = 1054;
    public const int RPC_CLIENT_WEAPON_GET_DATA = 1055;

    //获取昵称根据玩家名称
    public const int RPC_CLIENT_GET_NICKNAME = 1056;

    //防守阵型编辑
    public const int RPC_CLIENT_GET_ARENA_DEF = 1064;

    //拆迁
    public const int RPC_CLIENT_GET_ALLSUNDRIES = 1057; // 获取杂货场数据
    /// <summary>
    /// The table sends all three demolition pushes, 1057 to 1059, to SundriesManager.
    /// </summary>
    public const int RPC_CLIENT_GET_START_STOP_REMOVE = 1058; // 获取启动停止数据
    public const int RPC_CLIENT_GET_DONE_REMOVE = 1059; // 获取收集数据，拆迁完成

    /// <summary>
    /// Numbered 1072 to 1074, after the 1064 to 1066 range used by the defense formation, honor
    /// limit and building speed-up pushes.
    /// </summary>
    public const int RPC_CLIENT_SEND_REMOVE_ONE = 1072; // 单个开始拆迁
    public const int RPC_CLIENT_SEND_CANCEL_REMOVE = 1073; // 单个取消拆迁
    public const int RPC_CLIENT_SEND_DONE_REMOVE = 1074; // 单个完成拆迁


    //------------本地只保留客户端rpc（S to C）--------
    //////////////////////////////PVE///////////////////////////////////////
    //获取PVE副本数据
    public const int RPC_CLIENT_GET_PVEFUBEN = 2001;
    //发放PVE副本奖励
    public const int RPC_CLIENT_GET_PVEFUBEN_REWARD = 2002;

    /////////////////////////////聊天/////////////////////////////////////
    //发送聊天消息
    public const int RPC_CLIENT_SENT_CHAT_MESSAGE = 2003;
    //聊天广播给用户
    public const int RPC_CLIENT_RECEIVE_CHAT_MESSAGE = 2004;

    /////////////////////////////总信息推送消息//////////////////////////

    //全资源数据推送接口，push
    public const int RPC_CLIENT_BASE_DATA_CHANGE = 2007;
	
    /////////////////////////////任务商店//////////////////////////////////////
    //获取所有任务（全量）
    public const int RPC_CLIENT_GET_ACTIVE_MISSION = 2008;
	//任务数据更新接口（增量）
	public const int RPC_CLIENT_UPDATE_MISSION = 2009;
	//删除任务
	public const int RPC_CLIENT_DELETE_MISSION = 2010;
	
	
	/////////////////////////////////联盟相关功能接口/////////////////////////////////
	//创建联盟
	public const int RPC_CLIENT_ALLIANCE_CREATE = 2011;
	//加入联盟
	public const int RPC_CLIENT_ALLIANCE_JOIN = 2012;
	//解散联盟
	public const int RPC_CLIENT_ALLIANCE_DISMISS = 2013;
	//离开联盟
	public const int RPC_CLIENT_ALLIANCE_LEAVE = 2014;
	//踢人
	public const int RPC_CLIENT_ALLIANCE_KICK = 2015;
	//任命
	public const int RPC_CLIENT_ALLIANCE_APPOINT = 2016;
	//批准
	public const int RPC_CLIENT_ALLIANCE_APPROVE = 2017;
	//拒绝
	public const int RPC_CLIENT_ALLIANCE_DISAPPROVE = 2018;
	//获取加入联盟的请求列表
	public const int RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST = 2019;
	//搜索联盟
	public const int RPC_CLIENT_ALLIANCE_SEARCH = 2020;
	//随机N个联盟
	public const int RPC_CLIENT_ALLIANCE_GET_RANDOM_N = 2021;
	//修改联盟
	public const int RPC_CLIENT_ALLIANCE_MODIFY = 2022;
	//查看联盟详情
	public const int RPC_CLIENT_ALLIANCE_VIEW = 2023;
	//申请新的
	public const int RPC_CLIENT_ALLIANCE_APPLY = 2024;
	//签到
	public const int RPC_CLIENT_ALLIANCE_DAILY_SIGN = 2025;
	//领取签到奖励
	public const int RPC_CLIENT_ALLIANCE_PICK_DAILY_SIGN_REWARD = 2026;
	//获取def and officer签到情况
	public const int RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO = 2027;
	
	//采集相关推送 
	public const int RPC_CLIENT_USER_ALLIANCE_INFO =  2028 ; 
	
	//申请治疗
	public const int RPC_CLIENT_ALLIANCE_REQ_TREAT =  2029 ; 
	
	//查看指定联盟信息
	public const int RPC_CLIENT_ALLIANCE_VIEW_BY_AID = 2030;
	//查看总裁申请状态
	public const int RPC_CLIENT_ALLIANCE_APPLY_PRESIDENT_STATUS = 2105;
	
	
	
	/////////////////每日任务消息推送接口定义
	//每日任务全量消息(只会在拉取任务阶段推送)
	public const int RPC_CLIENT_DAILY_MISSION_MISSION_LIST = 2031;
	//更新任务接口(下发具体某个任务更新)
	public const int RPC_CLIENT_DAILY_MISSION_UPDATE_MISSION = 2032;
	//删除任务
	public const int RPC_CLIENT_DAILY_MISSION_DELETE_MISSION = 2033;
	
	//Tooltips
	public const int RPC_CLIENT_SHOW_TINY_TIPS = 2034;
	
	// 对手列表
	public const int RPC_CLIENT_BATTLE_REVANGE_LIST = 2035;

    //精灵快捷语
    public const int RPC_CLIENT_CHAT_SHORTCUT = 2036;

    //7日活动全返接口定义
    public const int RPC_CLIENT_7DAY_TARGET_GET_STATUS = 2037;
    /// <summary>
    /// Seven-day pushes 2038 to 2041 go to SevenDaysEvent handlers for full info, one item, a day
    /// reward status and the final reward status.
    /// </summary>
    public const int RPC_CLIENT_7DAY_TARGET_GET_INFO = 2038;
    public const int RPC_CLIENT_UPDATE_7DAY_TARGET_ITEM = 2039;
    public const int RPC_CLIENT_UPDATE_REWARD_STATUE = 2040;
    public const int RPC_CLIENT_UPDATE_FINAL_REWARD_STATUE = 2041;

    //首冲活动
    public const int RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS = 2050;
    /// <summary>
    /// First charge pushes 2050 to 2052 go to FirstCharge for status, reward list and feedback
    /// time.
    /// </summary>
    public const int RPC_CLIENT_ON_GET_FIRST_CHARGE_REWARD_LIST = 2051;
    public const int RPC_CLENT_ON_GET_FEEDBACK_TIME = 2052;

    //月卡
    public const int RPC_CLIENT_ON_GET_YUEKA_SHOW = 2060;
    public const int RPC_CLIENTON_GET_YUEKA_INFO = 2061;

    //=========================
    // 弱宇宙战争
    //=========================
    public const int RPC_CLIENT_WB_UNIVERSE_INFO = 10001;
    // 推送弱宇宙战争地图信息
    public const int RPC_CLIENT_WB_UNIVERSE_MAP_INFO = 10003;
    
    //累计充值
    public const int RPC_CLIENT_TOTAL_PAY_SHOW = 2070;
    /// <summary>
    /// Total pay pushes 2070 to 2072 go to ChargeRewards for show status, reward list and reward
    /// status.
    /// </summary>
    public const int RPC_CLIENT_TOTAL_PAY_REWARD_LIST = 2071;
    public const int RPC_CLIENT_TOTAL_PAY_INFO = 2072;

    //太空广场
    public const int RPC_CLIENT_GET_SPACE_DATA = 2090;
    // 获取传送点数据
    public const int RPC_CLIENT_GET_TRANSMIT_POINT = 2091;
    /// <summary>
    /// Star give-up and kuangzhan maintenance status arrive on 2092 and 2093, and the table sends
    /// both to SpaceRpc.
    /// </summary>
    public const int RPC_CLIENT_GIVEUP_STAR = 2092;
    public const int RPC_CLIENT_KUANGZHAN_MAINTAIN_STATUS = 2093;
    // 成就推送
    public const int RPC_CLIENT_UPDATE_ACHIEVE = 1060;
    /// <summary>
    /// Achievement pushes 1060 to 1062 go to TaskCtrl. The arena remaining-count push at 1063 goes
    /// to MainSceneAccesories.UpdateArenaCount.
    /// </summary>
    public const int RPC_CLIENT_DEL_ACHIEVE = 1061;
    public const int RPC_CLIENT_ON_GET_ACHIEVE_DATA = 1062;
    public const int RPC_CLIENT_ON_GET_ARENA_REMAIN_COUNT = 1063;

    //星际计划
    public const int RPC_CLIENT_ON_GET_STARCRAFT_DATA = 2100;
    /// <summary>
    /// Starcraft fund data and count pushes are 2100 and 2101, the same values the achievement
    /// requests have, and both go to StarcraftFundDataStore.
    /// </summary>
    public const int RPC_CLIENT_ON_GET_STARCRAFT_COUNT = 2101;

    //公共领奖返回接口定义
    public const int RPC_CLIENT_ON_COMMON_PICK_REWARD = 2055;

    //荣誉排行周限购特惠
    public const int RPC_CLIENT_ON_GET_EVP_LIMIT = 1065;

    //单日消费领奖请求
    public const int RPC_CLIENT_SINGLE_DAY_CONSUME_REWARD = 2107;

    // 建筑加速
    public const int RPC_CLIENT_BUILDING_SPEED_UP = 1066;

    /// <summary>
    /// Keyed by RPC_CLIENT_* id. Each value is a lambda that passes the raw payload to one static
    /// handler without inspecting it, so the payload's shape is that handler's concern. The
    /// collection initializer calls Add for every entry, so a repeated id throws during type
    /// initialisation and leaves the whole class unusable. Entry order has no effect on lookup, and
    /// a new push needs a unique client id plus one entry here.
    /// </summary>
    public static Dictionary<int, RpcFunc> s2cRpcTab = new Dictionary<int, RpcFunc>(){
		{RPC_CLIENT_UPDATE_USERDATA, (object rpcParam)=>
            UserData.S2CUpdateUserData(rpcParam)},
        {RPC_CLIENT_BASE_DATA_CHANGE, (object rpcParam)=>
            UserData.S2CBaseDataChange(rpcParam)},
		//更新用户种族联盟信息
		{RPC_CLIENT_USER_ALLIANCE_INFO, (object rpcParam)=>
			UserData.UpdateUserAllianceInfo(rpcParam)},
		
		{RPC_CLIENT_UPDATE_BUILDING, (object rpcParam)=>
            CityBuildingCtrl.S2CUpdateBuilding(rpcParam)},
		{RPC_CLIENT_MOVE_BUILDING, (object rpcParam)=>
            CityBuildingCtrl.S2CMoveBuilding(rpcParam)},

		{RPC_CLIENT_UPDATE_TRAIN_INFO, (object rpcParam)=>
            TrainArmyCtrl.UpdateTrainInfo(rpcParam)},
        //获取PVE副本数据，RPC消息回调
		{RPC_CLIENT_GET_PVEFUBEN, (object rpcParam)=>
            FightChooseCtrl.RefleshPVEFubenData(rpcParam)},
		
		{RPC_CLIENT_SENT_CHAT_MESSAGE, (object rpcParam)=>
            Chat.OnSendMessageResult(rpcParam)},
		{RPC_CLIENT_RECEIVE_CHAT_MESSAGE, (object rpcParam)=>
            Chat.OnReceiveMessage(rpcParam)},
		
		
		{RPC_CLIENT_EMAIL_INFO, (object rpcParam)=>
            Email.OnReceiveMessage(rpcParam)},
		{RPC_CLIENT_UPDATE_PROTECT_TIME, (object rpcParam)=>
			UserData.SetProtectTime(rpcParam)},
		{RPC_CLIENT_GET_PVP_ALLLIST, (object rpcParam)=>
			PvpFightChoose.OnGetPvpAllList(rpcParam)},
		//服务器推送获取竞技场首个胜利状态
		{RPC_CLIENT_GET_FIRST_VICTORY_STATUS, (object rpcParam)=>
			PvpFightChoose.OnGetFirstVictoryStatus(rpcParam)},
		
		//获取pvp所有机器人列表（pvp大厅查看所有机器人需要）
		{RPC_CLIENT_ROBOT_LIST, (object rpcParam)=>
			PvpFightChoose.OnGetRobotAllList(rpcParam)},
		
		{RPC_CLIENT_NICKNAME_CHANGE, (object rpcParam)=>
			AccountInformation.OnNicknameChange(rpcParam)},
		
		{RPC_CLIENT_CHANGE_NICKNAME, (object rpcParam)=>
			AccountInformation.OnChangeNickname(rpcParam)},
		
		/////////////任务相关///////////////
		{RPC_CLIENT_GET_ACTIVE_MISSION, (object rpcParam)=>
            MissionCtrl.S2CInitMission(rpcParam)},
		{RPC_CLIENT_DELETE_MISSION, (object rpcParam)=>
			MissionCtrl.S2CDeleteMission(rpcParam)},
		{RPC_CLIENT_UPDATE_MISSION, (object rpcParam)=>
			MissionCtrl.S2CUpdateMission(rpcParam)},

        //邮箱新邮件数量
        {RPC_CLIENT_EMAIL_NEW_NUM, (object rpcParam) =>
            EmailInbox.S2CNewNum(rpcParam) },

        //更新新手引导
		{RPC_CLIENT_UPDATE_NEWBIE_GUIDE, (object rpcParam)=>
            NewbieGuideRpc.UpdateNewbieGuide(rpcParam)},

        //购买商品
        {RPC_CLIENT_BUY_GOOD_RESULT, (object rpcParam)=>
            CashShop.OnBuyGoodResult(rpcParam) },
        {RPC_CLIENT_GOOD_CD_TIME, (object rpcParam)=>
            CashShop.UpdateGoodServerInfo(rpcParam) },

        //竞技场获取战报
        {RPC_CLIENT_GET_ARENA_MESSAGE, (object rpcParam)=>
            ArenaCtrl.ClientGetArenaMessage(rpcParam) },
        {RPC_CLIENT_GET_ARENA_RANKING, (object rpcParam) =>
            ArenaCtrl.ClientGetArenaRanking(rpcParam) },
        //竞技场获取战报详情
        {RPC_CLIENT_GET_ARENA_REPORT, (object rpcParam) =>
            ArenaCtrl.ClientGetArenaReport(rpcParam) },

        /************联盟相关**************/
		//查看联盟详情
		{RPC_CLIENT_ALLIANCE_VIEW, (object rpcParam) =>
			AllianceDataStore.UpdateAllianceInfo(rpcParam)},
		
        //申请总裁变更服务器推送
        { RPC_CLIENT_ALLIANCE_APPLY_PRESIDENT_STATUS, (object rpcParam) =>
            AllianceDataStore.UpdateApplyPresidentStatus(rpcParam) },
        //修改联盟
        {RPC_CLIENT_ALLIANCE_MODIFY, (object rpcParam) =>
			AllianceDataStore.OnModifyAllianceReturn(rpcParam)},
		//随机N个
		{RPC_CLIENT_ALLIANCE_GET_RANDOM_N, (object rpcParam) =>
			AllianceDataStore.OnGetRandomAllianceReturn(rpcParam)},
		//创建联盟
		{RPC_CLIENT_ALLIANCE_CREATE, (object rpcParam) =>
			AllianceDataStore.OnCreateAllianceReturn(rpcParam)},
		//搜索联盟信息
		{RPC_CLIENT_ALLIANCE_SEARCH, (object rpcParam) =>
			AllianceDataStore.OnSearchAllianceReturn(rpcParam)},
		
        //加入联盟
		{RPC_CLIENT_ALLIANCE_JOIN, (object rpcParam) =>
			AllianceDataStore.OnAllianceJoinReturn(rpcParam)},
        //获取请求列表
        {RPC_CLIENT_ALLIANCE_GET_JOIN_REQ_LIST, (object rpcParam) =>
			AllianceDataStore.OnRequestListReturn(rpcParam)},
        //解散联盟
        {RPC_CLIENT_ALLIANCE_DISMISS, (object rpcParam) =>
			AllianceDataStore.OnAllianceDismiss(rpcParam)},
		//离开联盟(Office主体触发)
		{RPC_CLIENT_ALLIANCE_LEAVE, (object rpcParam) =>
			AllianceDataStore.OnAllianceMemberLeave(rpcParam)},
		//踢人(leader主体触发)
		{RPC_CLIENT_ALLIANCE_KICK, (object rpcParam) =>
			AllianceDataStore.OnAllianceMemberKicked(rpcParam)},
		//任命(leader主体触发)
		{RPC_CLIENT_ALLIANCE_APPOINT, (object rpcParam) =>
			AllianceDataStore.OnAllianceMemberAppointed(rpcParam)},
		//批准(office主体触发)
		{RPC_CLIENT_ALLIANCE_APPROVE, (object rpcParam) =>
			AllianceDataStore.OnAllianceRequestApprove(rpcParam)},
		//拒绝(office主体触发)
		{RPC_CLIENT_ALLIANCE_DISAPPROVE, (object rpcParam) =>
			AllianceDataStore.OnAllianceRequestReject(rpcParam)},
		
		//收到请求(通知联盟office)
		{RPC_CLIENT_ALLIANCE_APPLY, (object rpcParam) =>
			AllianceDataStore.OnAllianceNewRequest(rpcParam)},
		//请求处理(通知其他office同事)
        {RPC_CLIENT_ALLIANCE_REQ_TREAT , (object rpcParam)=>
			AllianceDataStore.OnRequestProcessedOfficer(rpcParam)},
		//获取签到信息
		{RPC_CLIENT_ALLIANCE_GET_DAILY_SIGN_INFO, (object rpcParam) =>
			AllianceDataStore.OnCheckinInfoReturn(rpcParam)},
		//签到
		{RPC_CLIENT_ALLIANCE_DAILY_SIGN, (object rpcParam) =>
			AllianceDataStore.OnCheckinReturn(rpcParam)},
		//领取签到奖励
		{RPC_CLIENT_ALLIANCE_PICK_DAILY_SIGN_REWARD, (object rpcParam) =>
			AllianceDataStore.OnRewardPickReturn(rpcParam)},

        //竞技场重新挑战
        {RPC_CLIENT_BUY_ARENA_FIGHT, (object rpcParam) =>
			 ArenaCtrl.ClientBuyArenaFight(rpcParam)},
        {RPC_CLIENT_BUY_ARENA_RESULT, (object rpcParam) =>
            Arena.ClientBuyArenaResult(rpcParam) },

        //领取竞技场奖励
        { RPC_CLIENT_GET_ARENA_REWARD, (object rpcParam) =>
            Arena.ClientGetArenaReward(rpcParam) },
        { RPC_CLIENT_GET_ARENA_FIRST, (object rpcParam) =>
            Arena.ClientGetArenaFirst(rpcParam) },
        //消费排行
        {RPC_CLIENT_ON_GET_CONSUME_RANK_DATA, (object rpcParam) =>
            Ranking.InitConsumeData(rpcParam) },
        //军衔排行
        {RPC_CLIENT_ON_GET_MILITARY_RANK_DATA, (object rpcParam) =>
            Ranking.InitMilitaryData(rpcParam) },
        //联盟排行
        {RPC_CLIENT_ON_GET_ALLIANCE_RANK_DATA, (object rpcParam) =>
            Ranking.InitAllianceData(rpcParam) },
		//充值排行
        {RPC_CLIENT_ON_GET_CHARGE_RANK_DATA, (object rpcParam) =>
            Ranking.InitChargeData(rpcParam) },

		//弱宇宙战争相关推送
		{RPC_CLIENT_WB_UNIVERSE_INFO, (object rpcParam) =>
			StarSystem.S2CSSInfo(rpcParam) },

		//主界面右下角弹出公告
		{RPC_CLIENT_GET_SHOW_SERVER_MSG, (object rpcParam) =>
			Main.S2CMessage(rpcParam)},
		
		{RPC_CLIENT_WB_UNIVERSE_MAP_INFO, (object rpcParam) =>
			StarSystemMap.S2CMapArea(rpcParam)},

        //每日任务接口
        {RPC_CLIENT_DAILY_MISSION_MISSION_LIST, (object rpcParam) =>
            MissionCtrl.S2CUpdateDailyMission(rpcParam)},
        {RPC_CLIENT_DAILY_MISSION_UPDATE_MISSION, (object rpcParam) =>
            MissionCtrl.S2CUpdateOneDailyMission(rpcParam)},
		{RPC_CLIENT_DAILY_MISSION_DELETE_MISSION, (object rpcParam) =>
			MissionCtrl.S2CDeleteDailyMission(rpcParam)},
		//查看指定联盟信息
		{RPC_CLIENT_ALLIANCE_VIEW_BY_AID, (object rpcParam) =>
			Ranking.OnViewAllianceReturn(rpcParam)},

        //登陆奖励
        {RPC_CLIENT_LOGIN_REWARD_INFO, (object rpcParam) =>
            LoginReward.S2CLoginReward(rpcParam)},
        //treatment
        {RPC_CLIENT_HELP_SOLDIERS, (object rpcParam) =>
            FightCtrl.UpdateHelpSoldiers(rpcParam)},
        //登陆活动
        {RPC_CLIENT_LOGIN_ACTIVITY_INFO, (object rpcParam) =>
            LoginActivity.S2CActivityData(rpcParam)},

        //客户端请求公告信息回调
        { RPC_CLIENT_ON_GET_NOTICE_INFO, (object rpcParam) =>
            Notice.InitNoticeData(rpcParam) },


		{RPC_CLIENT_HELP_SOLDIER_TIMES, (object rpcParam) =>
			FightRpc.UpdateUIHelpSoldierTimes(rpcParam)},

        {RPC_CLIENT_SHOW_TINY_TIPS, (object rpcParam) =>
            TinyTip.OnServerShowTips(rpcParam)},

        //CDK领取
        {RPC_CLIENT_REWAED_CDK, (object rpcParam) =>
            LoginCDKReward.AnalyzeServerCtrCDKData(rpcParam)},

        //拜访领地
        {RPC_CLIENT_VISIT_HOME, (object rpcParam) =>
            VisitCtrl.ClientVisitHome(rpcParam)},

        //报复列表
        {RPC_CLIENT_BATTLE_REVANGE_LIST, (object rpcParam) =>
            EmailBattleReport.S2CRevangeList(rpcParam)},

        //精灵快捷教学
        {RPC_CLIENT_CHAT_SHORTCUT, (object rpcParam) =>
            Chat.OnReceiveChatShortCut(rpcParam) },

        //治疗兵营伤兵推送（每加入一个伤兵）
        {RPC_CLIENT_NEW_DONATE_SOLDIER, (object rpcParam) =>
            SoldierUtil.RpcNewDonateSoldier(rpcParam)},

        //赠送部队情况
        {RPC_CLIENT_TROOPS_GIVEN, (object rpcParam) =>
            Chat.OnTroopsGiven(rpcParam)},

        //VIP
        {RPC_CLIENT_ON_GET_VIP_INFO, (object rpcParam) =>
            VipCtrl.InitVipData(rpcParam)},

        //7天活动开启
        {RPC_CLIENT_7DAY_TARGET_GET_STATUS, (object rpcParam) =>
            SevenDaysEvent.OnSevenDayEventStatusReturn(rpcParam) },
        {RPC_CLIENT_7DAY_TARGET_GET_INFO, (object rpcParam) =>
            SevenDaysEvent.OnSevenDaysEventReturn(rpcParam) },
        {RPC_CLIENT_UPDATE_7DAY_TARGET_ITEM, (object rpcParam) =>
            SevenDaysEvent.OnSevenDaysItemUpdate(rpcParam) },
        {RPC_CLIENT_UPDATE_REWARD_STATUE, (object rpcParam) =>
            SevenDaysEvent.OnSevenDaysEventRewardChanged(rpcParam) },
        {RPC_CLIENT_UPDATE_FINAL_REWARD_STATUE, (object rpcParam) =>
            SevenDaysEvent.OnSevenDaysFinalRewardStatusUpdate(rpcParam) },

        //首冲
        {RPC_CLIENT_ON_GET_FIRST_CHARGE_STATUS, (object rpcParam) =>
            FirstCharge.InitStatus(rpcParam) },
        {RPC_CLIENT_ON_GET_FIRST_CHARGE_REWARD_LIST, (object rpcParam) =>
            FirstCharge.InitRewardList(rpcParam) },
        { RPC_CLENT_ON_GET_FEEDBACK_TIME, (object rpcParam) =>
            FirstCharge.InitFeedbackTime(rpcParam) },

        //界面弹出提示框
        {RPC_CLIENT_DIALOG_MSG, (object rpcParam) =>
            Main.S2CAlertMessage(rpcParam)},

        //荣誉
        {RPC_CLIENT_GET_EVP_INFO, (object rpcParam) =>
            EvpCtrl.ClientGetEvpInfo(rpcParam) },
        {RPC_CLIENT_ON_GET_EVP_LIMIT, (object rpcParam) =>
            EvpLimit.OnGetEvpLimit(rpcParam) },
        {RPC_CLIENT_GET_EVP_RANKING, (object rpcParam) =>
            EvpCtrl.ClientGetEvpRanking(rpcParam) },

        //客户端返回订单信息
        {RPC_CLIENT_ORDER_CODE, (object rpcParam) =>
            ThirdPlatformPay.OnRpcGetOrderCode(rpcParam) },

        //签到活动之连续签到领奖
        {RPC_CLIENT_LIANXU_SIGNED_REWARD,  (object rpcParam) =>
            LoginSignedReward.OnGetLianXuSignReward(rpcParam) },

        //产品列表信息
        {RPC_CLIENT_PRODUCT_LIST, (object rpcParam) =>
            UserData.SetProductList(rpcParam) },

        //月卡
        { RPC_CLIENT_ON_GET_YUEKA_SHOW, (object rpcParam) =>
            MonthCard.InitShowState(rpcParam) },
        {RPC_CLIENTON_GET_YUEKA_INFO, (object rpcParam) =>
            MonthCard.InitRewardsInfo(rpcParam) },


        //总活动
        {RPC_CLIENT_TOTAL_PAY_SHOW, (object rpcParam) =>
            ChargeRewards.InitShowStatus(rpcParam) },
        {RPC_CLIENT_TOTAL_PAY_REWARD_LIST, (object rpcParam) =>
            ChargeRewards.InitRewardsInfo(rpcParam) },
        {RPC_CLIENT_TOTAL_PAY_INFO, (object rpcParam) =>
            ChargeRewards.InitRewardsStatus(rpcParam) },

		//总裁的先锋信息
		{RPC_CLIENT_VANGUARD_INFO_GET, (object rpcParam) =>
			AllianceVanguardMgr.OnVanguardInfoGet(rpcParam) },

        //武器信息同步
        {RPC_CLIENT_WEAPON_PICTURE_INFO,  (object rpcParam)=>
            WeaponRpc.S2CUpdatePicture(rpcParam)},
        {RPC_CLIENT_WEAPON_MODIFY,  (object rpcParam)=>
            WeaponRpc.S2CModifyWeapon(rpcParam)},
        {RPC_CLIENT_WEAPON_GET_DATA,  (object rpcParam)=>
            WeaponRpc.S2CUpdateWeaponData (rpcParam)},

        //获取昵称根据玩家名称
        {RPC_CLIENT_GET_NICKNAME, (object rpcParam) =>
            AccountInformation.OnClientGetNickNmae(rpcParam)},

        //获取防守阵型信息
        { RPC_CLIENT_GET_ARENA_DEF, (object rpcParam) =>
            VisitCtrl.GetJsonVisitArena(rpcParam) },

        //PVE 推送 获取所有收集物信息
        { RPC_CLIENT_GET_ALLSUNDRIES, (object rpcParam) =>
            SundriesManager.OnClientGetSundriesInfo(rpcParam) },
        //PVE 推送 启动 停止 清理 rmove 返回数据刷新 界面
        { RPC_CLIENT_GET_START_STOP_REMOVE, (object rpcParam) =>
            SundriesManager.GetStartOrStopRemove(rpcParam)},
        //PVE 获取拆迁完成数据
        { RPC_CLIENT_GET_DONE_REMOVE, (object rpcParam) =>
            SundriesManager.GetSureRemoveDone(rpcParam) },

        // 推送杂物收集相关数据
        { RPC_CLIENT_GET_PVEFUBEN_REWARD, (object rpcParam) =>
            FightChooseCtrl.GetPveReward(rpcParam) },

        //=================太空广场=======================
        // 获取太空数据
        { RPC_CLIENT_GET_SPACE_DATA, (object rpcParam) =>
            SpaceRpc.S2CGetSpaceData(rpcParam) },
        // 成就数据更新推动
        { RPC_CLIENT_ON_GET_ACHIEVE_DATA, (object rpcParam) =>
            TaskCtrl.InitAchieveData(rpcParam) },
        { RPC_CLIENT_UPDATE_ACHIEVE, (object rpcParam) =>
            TaskCtrl.UpdateAchieveData(rpcParam) },
        { RPC_CLIENT_DEL_ACHIEVE, (object rpcParam) =>
            TaskCtrl.DelAchieveData(rpcParam) },

        { RPC_CLIENT_GET_TRANSMIT_POINT, (object rpcParam) =>
            SpaceRpc.S2CGetTransmitPoint(rpcParam) },
        
        { RPC_CLIENT_GIVEUP_STAR, (object rpcParam) =>
            SpaceRpc.S2CUpdateStar(rpcParam) },
        { RPC_CLIENT_KUANGZHAN_MAINTAIN_STATUS, (object rpcParam) =>
            SpaceRpc.S2CKuangzhanMaintain(rpcParam) },

        // 竞技场剩余挑战数 变化通知
        { RPC_CLIENT_ON_GET_ARENA_REMAIN_COUNT, (object rpcParam) =>
            MainSceneAccesories.UpdateArenaCount(rpcParam) },

        //星际计划推送
        { RPC_CLIENT_ON_GET_STARCRAFT_DATA, (object rpcParam) =>
            StarcraftFundDataStore.OnStarcraftFundDataReturned(rpcParam) },
        { RPC_CLIENT_ON_GET_STARCRAFT_COUNT, (object rpcParam) =>
            StarcraftFundDataStore.OnStarcraftFundCountReturned(rpcParam) },

        //公共领奖返回
        { RPC_CLIENT_ON_COMMON_PICK_REWARD, (object rpcParam) =>
            LoginRewardCtr.OnCommonPickReward(rpcParam) },


        //单日消费领奖
        {RPC_CLIENT_SINGLE_DAY_CONSUME_REWARD, (object rpcParam) =>
            SingledayConsume.GetSuccessedReward(rpcParam) },

        // 建筑加速购买推送
        {RPC_CLIENT_BUILDING_SPEED_UP, ( rpcParam ) 
            => { BuildingSpeedUp.ClientGetBuildingSpeedMessage( rpcParam ); }},
            
    };

    /// RPC handler
    public static void RpcClientLogin(object rpcData) {
        // Forwards the login result to Login.S2CLogin. Like the other RpcClient* methods, it is
        // not an s2cRpcTab entry, so Dispatch never reaches it and callers must reference it
        // directly.
        Login.S2CLogin(rpcData);
    }

    public static void RpcClientPVP(object rpcData) {
        // Forwards the PVP start payload unchanged to FightRpc.StartPVP.
        FightRpc.StartPVP(rpcData);
    }
	
	public static void RpcClientChallengeFight(object rpcData){
        // Logs at debug level before forwarding, so the log shows the start even if
        // StartChallengeFight throws.
        UtilLog.LogDebug("RpcClientChallengeFight~~~~~~~~~~~~~~~");
		FightRpc.StartChallengeFight(rpcData);
	}
	
	public static void RpcClientEndChallengeFight(object rpcData){
        // Challenge fights end through the same FightRpc.EndFight as PVP, PVE, arena and EVP
        // fights, so a change there affects every mode.
        UtilLog.LogDebug("RpcClientEndChallengeFight~~~~~~~~~~~~~~~~");
		FightRpc.EndFight(rpcData);
	}

    /// <summary>
    /// Forwards the PVE start payload to FightRpc.StartPVE.
    /// </summary>
    public static void RpcClientPVE(object rpcData) {
        FightRpc.StartPVE(rpcData);
    }
	/// <summary>
	/// Forwards the arena start payload to FightRpc.StartArena.
	/// </summary>
	public static void RpcClientArena(object rpcData) {
		FightRpc.StartArena(rpcData);
	}

    /// <summary>
    /// Forwards the EVP start payload to FightRpc.StartEvp.
    /// </summary>
    public static void RpcClientEVP(object rpcData) {
		FightRpc.StartEvp(rpcData);
	}

    /// <summary>
    /// Takes no payload, unlike the other handlers. It therefore does not match the one-argument
    /// form every s2cRpcTab lambda has and would need a wrapper lambda to be stored there.
    /// </summary>
    public static void RpcClientExitFight() {
        FightRpc.ExitFight();
    }

    public static void RpcClientPVPEndFight(object rpcData) {
        // Only the PVP ending logs at normal level; the PVE, arena and EVP endings forward
        // silently to the same FightRpc.EndFight.
        UtilLog.LogNormal("ClientPVPEndFight~~~~~~~~~~~");
        FightRpc.EndFight(rpcData);
    }

    public static void RpcClientPVEEndFight(object rpcData) {
        // Same forwarding as the PVP ending, without the log line.
        FightRpc.EndFight(rpcData);
    }

    public static void RpcClientArenaEndFight(object rpcData) {
        FightRpc.EndFight(rpcData);
    }

    public static void RpcClientEvpEndFight(object rpcData) {
        FightRpc.EndFight(rpcData);
    }

    public static void RpcClientPvpNext(object rpcData) {
        // The next-opponent payload goes to FightChooseCtrl.DealRandomPlayer rather than to
        // FightRpc.
        FightChooseCtrl.DealRandomPlayer(rpcData);
    }

    public static void RpcClientStartKuangzhan(object rpcData) {
        // Kuangzhan fight start and end are handled by SpaceSystem instead of FightRpc, so they do
        // not pass through the shared EndFight path.
        SpaceSystem.S2CStartKuanzhanFight(rpcData);
    }

    public static void RpcClientEndKuangzhan(object rpcData) {
        SpaceSystem.S2CEndKuangzhanFight(rpcData);
    }

	/// <summary>
	/// Entry point for server pushes: rpcId picks the handler in s2cRpcTab, and rpcParam is passed
	/// on as received. For example, id 1013 (RPC_CLIENT_BUY_GOOD_RESULT) reaches
	/// CashShop.OnBuyGoodResult, while an id with no entry, say 9999, is logged as an error and
	/// dropped without throwing.
	/// </summary>
	public static void Dispatch(int rpcId, object rpcParam) {
		// Serialises the whole payload to JSON for the log on every call, before the lookup, so
		// unknown ids are logged together with their payload.
		UtilLog.LogNormal(string.Format("OnClientInvoke: {0} - {1}", rpcId, Json.Serialize(rpcParam)));
		RpcFunc f = null;
		// TryGetValue leaves f null when the id is absent, so the null check below covers both an
		// unknown id and an entry whose value is null.
		s2cRpcTab.TryGetValue(rpcId, out f);
		if(f == null ) {
			// An unknown id ends the call here, and no exception reaches the caller.
			UtilLog.LogError("no rpc func of rpcid:" + rpcId);
            return;
		}
        // Any exception a handler throws is caught and logged with the id, so the caller can keep
        // dispatching later messages. The failed message is not retried, and any state the handler
        // changed before throwing stays as it was left.
        try {
            f(rpcParam);
        } catch(Exception e) {
            // Concatenating the exception uses its ToString, so the log line carries its type,
            // message and stack trace.
            UtilLog.LogError("rpc error of rpcid:" + rpcId + ";reason:" + e);
        }
	}
}
