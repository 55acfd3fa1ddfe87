/*
 * Each of the three classes serves one screen of the UI and holds two things: the scene hierarchy
 * paths of that screen's objects as string constants, and a click table built once in a static
 * constructor. Each table maps a button's full path, from the root object down to the button, to a
 * UIStaticEvent.EventHandler wrapping a static method on a screen class such as Login, LoginReward
 * or PveBattleResult. Each PATH constant is the parent path plus a slash and the NAME constant, so
 * renaming a scene object means changing both. Reading a const never runs a static constructor, so
 * constants can be used before any table exists.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Login screen paths. The login panel holds two sibling groups, a name and password control group
/// and an SDK control group, and each group has its own login button.
/// </summary>
public class UILogin  
{
	/// <summary>
	/// Shared parent of the login panel. For example, this string plus "/" plus NAME_LOGIN_PANEL
	/// gives PATH_LOGIN_PANEL.
	/// </summary>
	public const string ROOT_LOGIN_PATH = "/UIRoot/Camera/Stretch/StretchPanel";

	public const string NAME_LOGIN_PANEL = "LoginPanel";
	public const string PATH_LOGIN_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel";

	//控件工具入口名
	public const string NAME_LOGIN_COTROL_NODE = "LoginControl";
	/// <summary>
	/// The group holding the name field, the password field and the plain login button.
	/// </summary>
	public const string PATH_LOGIN_COTROL_NODE = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl";
	//sdk控件工具入口名
	public const string NAME_LOGIN_SDKCOTROL_NODE = "SDKLoginCtrl";
	/// <summary>
	/// Sibling of LoginControl under the same LoginPanel, holding the SDK login button.
	/// </summary>
	public const string PATH_LOGIN_SDKCOTROL_NODE = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/SDKLoginCtrl";

	public const string NAME_LOGIN_PANEL_LOGINBT = "LoginBt";
	public const string PATH_LOGIN_PANEL_LOGINBT = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl/LoginBt";

	/// <summary>
	/// This is the same node name as NAME_LOGIN_PANEL_LOGINBT. The two buttons are told apart only
	/// by their parent group, so the click table keys on the full paths, which differ.
	/// </summary>
	public const string NAME_LOGIN_PANEL_SDKLOGINBT = "LoginBt";
	public const string PATH_LOGIN_PANEL_SDKLOGINBT =
		"/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/SDKLoginCtrl/LoginBt";

	// 用户名
	public const string NAME_LOGIN_NAME_INPUT = "Name";
	/// <summary>
	/// The input fields have no entry in clickEventTable; these constants only locate the nodes.
	/// </summary>
	public const string PATH_LOGIN_NAME_INPUT = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl/Name";
	
	// 密码
	public const string NAME_LOGIN_PASSWOR_INPUT = "Password";
	public const string PATH_LOGIN_PASSWOR_INPUT = "/UIRoot/Camera/Stretch/StretchPanel/LoginPanel/LoginControl/Password";

	/// <summary>
	/// A non-generic table whose keys are path strings and whose values are delegates stored as
	/// object, so a reader must cast each value back to UIStaticEvent.EventHandler. String keys
	/// match by value, so a lookup succeeds only for a path equal character for character to the
	/// key.
	/// </summary>
	public static System.Collections.Hashtable clickEventTable;

	/// <summary>
	/// Runs once, before the first access to a non-const static member or the first instance. That
	/// guarantees the table is filled before clickEventTable can be read.
	/// </summary>
	static UILogin()
	{
		// The table is filled in a local and assigned last. Hashtable.Add throws ArgumentException
		// on a repeated key, and an exception here fails type initialization, so later use of the
		// class throws TypeInitializationException.
		System.Collections.Hashtable n = new System.Collections.Hashtable();
		n.Add(PATH_LOGIN_PANEL_LOGINBT, new UIStaticEvent.EventHandler(Login.LoginBtOnClick));
		// The plain and SDK login buttons share one handler, Login.LoginBtOnClick.
		n.Add(PATH_LOGIN_PANEL_SDKLOGINBT, new UIStaticEvent.EventHandler(Login.LoginBtOnClick));
		clickEventTable = n;
	}
}

/// <summary>
/// Paths and the click table for the daily reward, code exchange, sign-in and activity hub panels.
/// </summary>
public class UILoginReward : MonoBehaviour 
{
	/// <summary>
	/// The reward panel paths just below start from /NoticeUIRoot instead of this root. The code
	/// exchange, sign-in and activity paths extend this string.
	/// </summary>
	public const string ROOT_LOGINREWARD_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
	
	// 奖励面板
	public const string NAME_LOGINREWARD_PANEL = "LoginReward";
	/// <summary>
	/// The daily reward panel and its buttons live in the separate /NoticeUIRoot tree. Their paths
	/// have the same shape as the /UIRoot ones but a different first segment.
	/// </summary>
	public const string PATH_LOGINREWARD_PANEL = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward";
	
	// 奖励按钮
	public const string NAME_LOGINREWARD_REWARD_BT = "RewardBt";
	public const string PATH_LOGINREWARD_REWARD_BT = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/RewardBt";
	
	// 关闭按钮
	public const string NAME_LOGINREWARD_CLOSE_BT = "CloseBt";
	public const string PATH_LOGINREWARD_CLOSE_BT = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/CloseBt";

	/// <summary>
	/// A label node with no click entry.
	/// </summary>
	public const string NAME_LOGINREWARD_CNT_LEBEL = "CNT";
	public const string PATH_LOGINREWARD_CNT_LEBEL = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/CNT";
	
	// 开启宝箱面板
	public const string NAME_LOGINREWARD_REWARD_BAOCANG = "BaoCang";
	/// <summary>
	/// A chest sub-panel nested inside LoginReward, so its GetItBt path is one level deeper than
	/// the reward and close buttons.
	/// </summary>
	public const string PATH_LOGINREWARD_REWARD_BAOCANG = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang";
	
	// 开启宝箱按钮
	public const string NAME_LOGINREWARD_REWARD_GETBT = "GetItBt";
	public const string PATH_LOGINREWARD_REWARD_GETBT = "/NoticeUIRoot/Camera/Stretch/StretchPanel/LoginReward/BaoCang/GetItBt";
	

	//cdk兑换面板
	public const string NAME_CDKREWARD_PANEL= "LoginCDKReward";
	/// <summary>
	/// Code exchange panel. CdkInput only has a locating path, while its reward and close buttons
	/// route to LoginCDKReward.
	/// </summary>
	public const string PATH_CDKREWARD_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward";
	//cdk兑换领取
	public const string NAME_CDKREWARD_REWARD_BT = "RewardBt";
	public const string PATH_CDKREWARD_REWARD_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/RewardBt";
	//cdk兑换去掉按钮
	public const string NAME_CDKREWARD_CLOSE_BT = "CloseBt";
	public const string PATH_CDKREWARD_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CloseBt";
	//cdk兑换码输入框
	public const string NAME_CDKREWARD_INPUT = "CdkInput";
	public const string PATH_CDKREWARD_INPUT = "/UIRoot/Camera/Stretch/StretchPanel/LoginCDKReward/CdkInput";

	//签到奖励
	public const string NAME_LOGINREWARD_SIGNED_PANEL = "LoginSignedReward";
	public const string PATH_LOGINREWARD_SIGNED_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward";
	/// <summary>
	/// Several panels call their close button "CloseBt", so only the full path separates them. For
	/// example, this one and the Detail close button below reach different LoginSignedReward
	/// handlers.
	/// </summary>
	public const string NAME_LOGINREWARD_SIGNED_CLOSE_BT = "CloseBt";
	public const string PATH_LOGINREWARD_SIGNED_CLOSE_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/CloseBt";
	//签到信息说明
	public const string NAME_LOGINREWARD_SIGNED_INFO_BT = "InfoBt";
	public const string PATH_LOGINREWARD_SIGNED_INFO_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/InfoBt";
	//签到grid
	public const string NAME_LOGINREWARD_SIGNED_GRID = "Grid";
	/// <summary>
	/// The sign-in list grid, its item and the list camera have no click entries and are only
	/// located by these paths.
	/// </summary>
	public const string PATH_LOGINREWARD_SIGNED_GRID = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid";
	//签到griditem
	public const string NAME_LOGINREWARD_SIGNED_GRID_ITEM = "LoginSignedRwardItem";
	public const string PATH_LOGINREWARD_SIGNED_GRID_ITEM = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Grid/LoginSignedRwardItem";
	
	public const string NAME_LOGINREWARD_SIGNED_LISTCAMERA = "ListCamera";
	public const string PATH_LOGINREWARD_SIGNED_LISTCAMERA = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ListCamera";
	//详细说明
	public const string NAME_LOGINREWARD_SIGNED_DETAIL = "Detail";
	/// <summary>
	/// Detail sub-panel inside the sign-in panel, opened from the handler behind InfoBt and closed
	/// through its own CloseBt.
	/// </summary>
	public const string PATH_LOGINREWARD_SIGNED_DETAIL = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail";
	public const string NAME_LOGINREWARD_SIGNED_DETAIL_CLOSEBT = "CloseBt";
	public const string PATH_LOGINREWARD_SIGNED_DETAIL_CLOSEBT = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/Detail/CloseBt";
	
	//连续签到随机数面板
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG = "ChouJiang";
	/// <summary>
	/// Sub-panel for consecutive sign-in, holding close, confirm, three reward buttons and a tip
	/// label.
	/// </summary>
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang";
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG_CLOSE = "CloseBt";
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG_CLOSE = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/CloseBt";
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG_CERTAIN = "certain";
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG_CERTAIN = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/certain";
	//签到抽奖领取
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG_REWARD1 = "reward1";
	/// <summary>
	/// reward1, reward2 and reward3 are separate keys that share one handler.
	/// </summary>
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG_REWARD1 = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward1";
	//签到抽奖领取
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG_REWARD2 = "reward2";
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG_REWARD2 = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward2";
	//签到抽奖领取
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG_REWARD3 = "reward3";
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG_REWARD3 = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/reward3";
	public const string NAME_LOGINREWARD_SIGNED_CHOUJIANG_TIP = "tip";
	public const string PATH_LOGINREWARD_SIGNED_CHOUJIANG_TIP = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/ChouJiang/tip";
	public const string NAME_LOGINREWARD_SIGNED_LIANXUQIANDAO = "lianxuqiandao";
	/// <summary>
	/// This node sits directly under LoginSignedReward, not under ChouJiang, and routes to
	/// OnLianXuQianDaoClick.
	/// </summary>
	public const string PATH_LOGINREWARD_SIGNED_LIANXUQIANDAO = "/UIRoot/Camera/Stretch/StretchPanel/LoginSignedReward/lianxuqiandao";
	
	
	//登陆活动系统
	// 登陆活动
	public const string NAME_LOGIN_ACTIVITY_PANEL= "LoginActivityPanel";
	/// <summary>
	/// Activity hub panel. Its buttons fall into three groups, WelfareCenter, DaliyActivities and
	/// WonderfulSkill, and every button path extends one of those group paths.
	/// </summary>
	public const string PATH_LOGIN_ACTIVITY_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel";
	public const string NAME_LOGIN_ACTIVITY_PANEL_BG= "Bg";
	public const string PATH_LOGIN_ACTIVITY_PANEL_BG = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Bg";
	//关闭按钮
	public const string NAME_LOGIN_ACTIVITY_PANEL_CLOSEBT= "CloseBt";
	public const string PATH_LOGIN_ACTIVITY_PANEL_CLOSEBT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/CloseBt";
	
	//活动面板格子
	public const string NAME_LOGIN_ACTIVITY_PANEL_GRID = "Grid";
	public const string PATH_LOGIN_ACTIVITY_PANEL_GRID = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/Grid";

	//福利中心
	public const string PATH_ACTIVITY_WELFARE_CENTER = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter";
	//充值立即购买
	public const string NAME_LOGIN_ACTIVITY_CHARGE_BT= "ChargeBtn";
	public const string PATH_LOGIN_ACTIVITY_CHARGE_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter/ChargeBtn";
	//充值返利排行
	public const string NAME_ACTIVITY_CHARGE_REWARDS_BTN= "ChargeRewardsBtn";
	public const string PATH_ACTIVITY_CHARGE_REWARDS_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter/ChargeRewardsBtn";
	//黄金指南针
	public const string NAME_LOGIN_ACTIVITY_GOLDENG_BT= "GoldenCompassBtn";
	public const string PATH_LOGIN_ACTIVITY_GOLDENG_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter/GoldenCompassBtn";	
	
	public const string NAME_ACTIVITY_MONTH_CARD_BTN = "MonthCardBtn";
	public const string PATH_ACTIVITY_MONTH_CARD_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter/MonthCardBtn";
	//资源补给按钮
	public const string NAME_ACTIVITY_RESOURCE_SUPPLY_BTN= "ResourceSupplyBtn";
	public const string PATH_ACTIVITY_RESOURCE_SUPPLY_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter/ResourceSupplyBtn";
	//福利辉石商城
	public const string NAME_ACTIVITY_WELFARE_GIFT_BTN = "WelfareGiftBtn";
	public const string PATH_ACTIVITY_WELFARE_GIFT_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WelfareCenter/WelfareGiftBtn";	

	//日常活动
	public const string PATH_ACTIVITY_DALIY_ACTIVITIVIES = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities";
	//每日奖励大厅
	public const string NAME_LOGIN_ACTIVITY_REWARD_BT= "LoginRewardBt";
	public const string PATH_LOGIN_ACTIVITY_REWARD_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/LoginRewardBt";
	
	//cdk兑换大厅
	public const string NAME_LOGIN_ACTIVITY_CDK_BT= "LoginCDKBt";
	public const string PATH_LOGIN_ACTIVITY_CDK_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/LoginCDKBt";

	//签到大厅
	public const string NAME_LOGIN_ACTIVITY_SIGNED_BT= "LoginSignedBt";
	public const string PATH_LOGIN_ACTIVITY_SIGNED_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/LoginSignedBt";
	
	//新闻
	public const string NAME_LOGIN_ACTIVITY_NEWS_BT = "NewsBtn";
	public const string PATH_LOGIN_ACTIVITY_NEWS_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/NewsBtn";
	
	//任务
	public const string NAME_LOGIN_ACTIVITY_RENWU_BT = "RenwuBtn";
	public const string PATH_LOGIN_ACTIVITY_RENWU_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/RenwuBtn";
	
	// 折扣促销
	public const string NAME_LOGIN_ACTIVITY_DISCOUNT_SALE_BTN = "DiscountSaleBtn";
	public const string PATH_LOGIN_ACTIVITY_DISCOUNT_SALE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/DiscountSaleBtn";

	//活动精品技能
	public const string PATH_ACTIVITY_WONDERFUL_SKILL = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill";
	//解决方案
	public const string NAME_LOGIN_ACTIVITY_EVP_BT= "EvpBtn";
	public const string PATH_LOGIN_ACTIVITY_EVP_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/EvpBtn";
	//黑帮战
	public const string NAME_LOGIN_ACTIVITY_FIGHTSQ_BT = "FightSquareBtn";
	public const string PATH_LOGIN_ACTIVITY_FIGHTSQ_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/FightSquareBtn";
	//PVP宝箱
	public const string NAME_LOGIN_ACTIVITY_PVP_BT = "PvpBtn";
	public const string PATH_LOGIN_ACTIVITY_PVP_BT = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/PvpBtn";
	//领取PVE宝箱
	public const string NAME_LOGIN_ACTIVITY_PVE_BT = "PveBtn";
	public const string PATH_LOGIN_ACTIVITY_PVE_BT= "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/PveBtn";
	
	//科技活动
	public const string NAME_ACTIVITY_RESEARCH_BTN = "ResearchBtn";
	public const string PATH_ACTIVITY_RESEARCH_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/ResearchBtn";
	//军科活动
	public const string NAME_ACTIVITY_MILITARY_TECH_BTN = "MilitaryTechBtn";
	public const string PATH_ACTIVITY_MILITARY_TECH_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/MilitaryTechBtn";
	//军盟积分榜
	public const string NAME_ACTIVITY_ALLIANCE_LIST_BTN = "AllianceListBtn";
	public const string PATH_ACTIVITY_ALLIANCE_LIST_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/AllianceListBtn";
	//军衔晋升
	public const string NAME_ACTIVITY_RANK_UPGRADE_BTN = "RankUpgradeBtn";
	public const string PATH_ACTIVITY_RANK_UPGRADE_BTN = "/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/RankUpgradeBtn";
	
	/// <summary>
	/// Same shape as UILogin.clickEventTable: path string keys, delegate values, filled once by the
	/// static constructor.
	/// </summary>
	public static System.Collections.Hashtable clickEventTable;
	
	static UILoginReward()
	{
		// Every key added below is a distinct path. Adding a new button whose path repeats an
		// existing key would make Add throw and break type initialization.
		System.Collections.Hashtable n = new System.Collections.Hashtable();
		// Reward, chest and close buttons of the /NoticeUIRoot reward panel route to LoginReward.
		n.Add(PATH_LOGINREWARD_REWARD_BT, new UIStaticEvent.EventHandler(LoginReward.OnRewardOnClick));	
		n.Add(PATH_LOGINREWARD_REWARD_GETBT, new UIStaticEvent.EventHandler(LoginReward.OnBaoCangClick));	
		n.Add(PATH_LOGINREWARD_CLOSE_BT, new UIStaticEvent.EventHandler(LoginReward.OnCloseClick));	
		
		//cdk
		n.Add(PATH_CDKREWARD_REWARD_BT, new UIStaticEvent.EventHandler(LoginCDKReward.OnRewardClick));	
		n.Add(PATH_CDKREWARD_CLOSE_BT, new UIStaticEvent.EventHandler(LoginCDKReward.OnCloseClick));	
		
		//签到
		n.Add(PATH_LOGINREWARD_SIGNED_CLOSE_BT, new UIStaticEvent.EventHandler(LoginSignedReward.OnCloseClick));	
		
		//活动
		n.Add(PATH_LOGIN_ACTIVITY_PANEL_BG, new UIStaticEvent.EventHandler(LoginActivity.OnCloseClick));	
		n.Add(PATH_LOGIN_ACTIVITY_PANEL_CLOSEBT, new UIStaticEvent.EventHandler(LoginActivity.OnCloseClick));	
		n.Add(PATH_LOGINREWARD_SIGNED_DETAIL_CLOSEBT, new UIStaticEvent.EventHandler(LoginSignedReward.OnDetailCloseClick));	
		n.Add(PATH_LOGINREWARD_SIGNED_INFO_BT, new UIStaticEvent.EventHandler(LoginSignedReward.OnShowInfoClick));	
		
		//活动
		n.Add(PATH_LOGIN_ACTIVITY_REWARD_BT, new UIStaticEvent.EventHandler(LoginActivity.OnLoginRewardClick));	
		
		n.Add(PATH_LOGIN_ACTIVITY_SIGNED_BT, new UIStaticEvent.EventHandler(LoginActivity.OnLoginSignClick));	
		
		n.Add(PATH_LOGIN_ACTIVITY_CDK_BT, new UIStaticEvent.EventHandler(LoginActivity.OnCdkRewardClick));	
	
		n.Add(PATH_LOGIN_ACTIVITY_EVP_BT, new UIStaticEvent.EventHandler(LoginActivity.OnEvpBtnClick));	
	
		
		//连续抽奖
		n.Add(PATH_LOGINREWARD_SIGNED_LIANXUQIANDAO, new UIStaticEvent.EventHandler(LoginSignedReward.OnLianXuQianDaoClick));	
		// The confirm ("certain") and close buttons of ChouJiang share OnLianXuQianDaoCloseClick.
		n.Add(PATH_LOGINREWARD_SIGNED_CHOUJIANG_CERTAIN, new UIStaticEvent.EventHandler(LoginSignedReward.OnLianXuQianDaoCloseClick));	
		n.Add(PATH_LOGINREWARD_SIGNED_CHOUJIANG_CLOSE, new UIStaticEvent.EventHandler(LoginSignedReward.OnLianXuQianDaoCloseClick));	
		// All three reward buttons map to the same delegate, so the delegate alone does not say
		// which button was pressed.
		n.Add(PATH_LOGINREWARD_SIGNED_CHOUJIANG_REWARD1, new UIStaticEvent.EventHandler(LoginSignedReward.OnGetLianXuQianDaoRewardClick));			
		n.Add(PATH_LOGINREWARD_SIGNED_CHOUJIANG_REWARD2, new UIStaticEvent.EventHandler(LoginSignedReward.OnGetLianXuQianDaoRewardClick));			
		n.Add(PATH_LOGINREWARD_SIGNED_CHOUJIANG_REWARD3, new UIStaticEvent.EventHandler(LoginSignedReward.OnGetLianXuQianDaoRewardClick));			

		// From here every entry routes to LoginActivity, covering buttons from the WelfareCenter,
		// DaliyActivities and WonderfulSkill groups in mixed order.
		n.Add(PATH_ACTIVITY_CHARGE_REWARDS_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnChargeRewardsBtnClick));			
		n.Add(PATH_ACTIVITY_MONTH_CARD_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnMonthCardBtnClick));	
		n.Add(PATH_LOGIN_ACTIVITY_NEWS_BT, new UIStaticEvent.EventHandler(LoginActivity.OnNewsBtClick));
		n.Add(PATH_LOGIN_ACTIVITY_RENWU_BT, new UIStaticEvent.EventHandler(LoginActivity.OnRenWuBtClick));
		n.Add(PATH_LOGIN_ACTIVITY_FIGHTSQ_BT, new UIStaticEvent.EventHandler(LoginActivity.OnFightSquareBtnClicked));
		n.Add(PATH_LOGIN_ACTIVITY_PVP_BT, new UIStaticEvent.EventHandler(LoginActivity.OnPvpBtnClicked));
		n.Add(PATH_LOGIN_ACTIVITY_PVE_BT, new UIStaticEvent.EventHandler(LoginActivity.OnPveBtnClicked));
		// The ChargeBtn in WelfareCenter maps to OnNomarlBtnClicked.
		n.Add(PATH_LOGIN_ACTIVITY_CHARGE_BT, new UIStaticEvent.EventHandler(LoginActivity.OnNomarlBtnClicked));
		n.Add(PATH_LOGIN_ACTIVITY_GOLDENG_BT, new UIStaticEvent.EventHandler(LoginActivity.OnGoldenCompassBtnClicked));
		n.Add(PATH_ACTIVITY_RESOURCE_SUPPLY_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnResourceSupplyBtnClicked));
		n.Add(PATH_ACTIVITY_WELFARE_GIFT_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnWelfareGiftBtnClicked));
		n.Add(PATH_ACTIVITY_RESEARCH_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnResearchBtnClicked));
		n.Add(PATH_ACTIVITY_MILITARY_TECH_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnMilitaryTechBtnClicked));
		n.Add(PATH_ACTIVITY_ALLIANCE_LIST_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnAllianceListBtnClicked));
		n.Add(PATH_ACTIVITY_RANK_UPGRADE_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnRankUpgradeBtnClicked));
		n.Add(PATH_LOGIN_ACTIVITY_DISCOUNT_SALE_BTN, new UIStaticEvent.EventHandler(LoginActivity.OnDiscountSaleBtnClicked));
		// Assigned only after all entries are in, so no reader sees a partly filled table.
		clickEventTable = n;
		
	}
	
	
	
}


/// <summary>
/// PVE battle result screen. A Button group has Win and Lost variants, and a Detail group has
/// matching Win and Lost parts.
/// </summary>
public class UIPveBattleResult : MonoBehaviour
{
	
	// PVE 战斗
	public const string ROOT_PVE_BATTLE_RESULT_PATH = "/UIRoot/Camera/Stretch/StretchPanel";
	
	public const string NAME_PVE_BATTLE_RESULT_PANEL = "PveBattleResult";
	public const string PATH_PVE_BATTLE_RESULT_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult";
	

	public const string NAME_PVE_BATTLE_RESULT_BUTTON = "Button";
	/// <summary>
	/// The Win and Lost button sets sit under this node. Both contain FightAgain, FightChoose and
	/// Home, so those NAME constants repeat and only the paths differ.
	/// </summary>
	public const string PATH_PVE_BATTLE_RESULT_BUTTON = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button";
	
	// 失败
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_LOST = "Lost";
	/// <summary>
	/// Lost set: FightAgain, WeaponSet, FightChoose, Home and Stronger.
	/// </summary>
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_LOST = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost";	

	// 再次战斗
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_LOST_FIGHTAGAIN = "FightAgain";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_LOST_FIGHTAGAIN = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/FightAgain";	
	
	// 武器设置
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_LOST_WEAPONSET = "WeaponSet";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_LOST_WEAPONSET = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/WeaponSet";	
	
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_LOST_FIGHTCHOOSE = "FightChoose";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_LOST_FIGHTCHOOSE = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/FightChoose";	
	// 回到家
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_LOST_HOME = "Home";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_LOST_HOME = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/Home";	

	// 前往提升
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_LOST_STRONGER = "Stronger";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_LOST_STRONGER = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Lost/Stronger";	

	
	// 胜利
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_WIN = "Win";
	/// <summary>
	/// Win set: FightAgain, Next, FightChoose and Home.
	/// </summary>
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_WIN = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win";	
	
	// 再次战斗
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_WIN_FIGHTAGAIN = "FightAgain";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_WIN_FIGHTAGAIN = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/FightAgain";	

	// 继续战斗
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_WIN_NEXT = "Next";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_WIN_NEXT = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/Next";	

	public const string NAME_PVE_BATTLE_RESULT_BUTTON_WIN_FIGHTCHOOSE = "FightChoose";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_WIN_FIGHTCHOOSE = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/FightChoose";	
	
	// 回到家
	public const string NAME_PVE_BATTLE_RESULT_BUTTON_WIN_HOME = "Home";
	public const string PATH_PVE_BATTLE_RESULT_BUTTON_WIN_HOME = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Button/Win/Home";	

	// 详细面板
	public const string NAME_PVE_BATTLE_RESULT_DETAIL = "Detail";
	/// <summary>
	/// The Detail groups have no click entries and are only located by these paths.
	/// </summary>
	public const string PATH_PVE_BATTLE_RESULT_DETAIL = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Detail";	
	
	// 胜利
	public const string NAME_PVE_BATTLE_RESULT_DETAIL_WIN = "Win";
	public const string PATH_PVE_BATTLE_RESULT_DETAIL_WIN = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Detail/Win";	

	// 失败
	public const string NAME_PVE_BATTLE_RESULT_DETAIL_LOST = "Lost";
	public const string PATH_PVE_BATTLE_RESULT_DETAIL_LOST = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/Detail/Lost";	
	
	/// <summary>
	/// This NAME spans two levels, "xiaohao" then "SoldierList", so it is a relative path below
	/// PveBattleResult. Appending it to PATH_PVE_BATTLE_RESULT_PANEL gives
	/// PATH_BATTLE_RESULT_SOLDIERLIST.
	/// </summary>
	public const string NAME_BATTLE_RESULT_SOLDIERLIST = "xiaohao/SoldierList";
	public const string PATH_BATTLE_RESULT_SOLDIERLIST = "/UIRoot/Camera/Stretch/StretchPanel/PveBattleResult/xiaohao/SoldierList";

	/// <summary>
	/// A name with no matching PATH constant.
	/// </summary>
	public const string NAME_BATTLE_RESULT_SOLDIERLIST_ITEM = "BattleUsedSoldierItem";


	/// <summary>
	/// The same Hashtable type as the fully qualified fields above, reached through the
	/// System.Collections import.
	/// </summary>
	public	static Hashtable clickEventTable;
	
	/// <summary>
	/// Same-named buttons in the two sets reach different methods. For example, Lost/FightAgain
	/// calls OnLostFightAgain, while Win/FightAgain calls OnWinFightAgain.
	/// </summary>
	static UIPveBattleResult()
	{
		Hashtable n = new Hashtable();
		
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_LOST_FIGHTAGAIN, new UIStaticEvent.EventHandler(PveBattleResult.OnLostFightAgain));		
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_LOST_WEAPONSET, new UIStaticEvent.EventHandler(PveBattleResult.OnLostWeaponSet));		
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_LOST_FIGHTCHOOSE, new UIStaticEvent.EventHandler(PveBattleResult.OnLostFightChoose));		

		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_LOST_HOME, new UIStaticEvent.EventHandler(PveBattleResult.OnLostHome));		
		// Stronger has a key only in the Lost set.
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_LOST_STRONGER, new UIStaticEvent.EventHandler(PveBattleResult.OnLostStronger));		

		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_WIN_FIGHTAGAIN, new UIStaticEvent.EventHandler(PveBattleResult.OnWinFightAgain));		
		// Next has a key only in the Win set.
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_WIN_NEXT, new UIStaticEvent.EventHandler(PveBattleResult.OnWinNext));		
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_WIN_FIGHTCHOOSE, new UIStaticEvent.EventHandler(PveBattleResult.OnWinFightChoose));		
		n.Add(PATH_PVE_BATTLE_RESULT_BUTTON_WIN_HOME, new UIStaticEvent.EventHandler(PveBattleResult.OnWinHome));		

		
		// Nine entries in all: five for the Lost set and four for the Win set.
		clickEventTable = n;
	}
	
}
