/*
 * Holds shared string constants for the city-building code: the building tag and build-area name,
 * Chinese prompt texts for dialogs and tips, the keys used to read building fields from data
 * records, and the type ids of each building kind. ResourceBuilding shows several of these tips as
 * identical literals, and NormalBuilding compares against the research institute id as a literal,
 * so editing a constant here does not change those copies.
 */
using UnityEngine;

public class BuildingConsts {
	public const string BUILDING_TAG = "Building";
	public const string BUILDING_AREA = "BuildArea";
	
	/// <summary>
	/// Dialog title and button captions for prompt, confirm and cancel.
	/// </summary>
	public const string TIPS = "提示";
	
	public const string CONFIRM = "确定";
	
	public const string CANCEL = "取消";
	
	/// <summary>
	/// Asks whether to cancel the upgrade and states that half the resources are returned; the 50%
	/// exists only in this text.
	/// </summary>
	public const string CANCEL_UPGRADE_CONFIRM = "是否取消升级，将返还50%资源";
	
	/// <summary>
	/// Format string whose {0} takes the military-fund cost, e.g. formatting with 120 asks whether
	/// to spend 120 to finish at once.
	/// </summary>
	public const string FINISH_IMMEDIATELY_CONFIRM = "是否花费{0}军费立即完成建造";
	
	/// <summary>
	/// {0} is the required main base level; the player variant below takes the required commander
	/// level.
	/// </summary>
	public const string HOME_LEVEL_IS_TOO_LOW = "需要主基地 {0} 级!";
	
	public const string PLAYER_LEVEL_IS_TOO_LOW = "需要指挥官 {0} 级!";
	
	/// <summary>
	/// Warehouse-full tips for crystal, gas and dark matter.
	/// </summary>
	public const string MINERAL_FULL = "晶体仓库已满!";
	
	public const string GAS_FULL = "天然气仓库已满!";
	
	public const string DARK_MATTER_FULL = "暗物质仓库已满!";
	
	/// <summary>
	/// Shown when collection is tried before the collect interval has passed.
	/// </summary>
	public const string NO_RESOURCE = "资源生产中...";

	/// <summary>
	/// Says only one building can be built at a time.
	/// </summary>
	public const string ONLY_ONE_BUILDING_CAN_BE_UPGRADED = "同时只能建造一个建筑";
	
	/// <summary>
	/// Uses NGUI label colour tags, where [RRGGBB] starts a colour and [-] restores the previous
	/// one; the CREATE and UPGRADE variants differ only in asking to build or to upgrade the
	/// warehouse.
	/// </summary>
	public const string MINERAL_EXCEED_LIMIT_CREATE = "[00FF00]晶体仓库[-]上限不足。请[FFFF00]建造[-][00FF00]晶体仓库[-]。";
	
	public const string MINERAL_EXCEED_LIMIT_UPGRADE = "[00FF00]晶体仓库[-]上限不足。请[FFFF00]升级[-][00FF00]晶体仓库[-]。";
	
	public const string GAS_EXCEED_LIMIT_CREATE = "[00FF00]气体储藏库[-]上限不足。请[FFFF00]建造[-][00FF00]气体储藏库[-]。";
	
	public const string GAS_EXCEED_LIMIT_UPGRADE = "[00FF00]气体储藏库[-]上限不足。请[FFFF00]升级[-][00FF00]气体储藏库[-]。";
	
	/// <summary>
	/// Field keys for building records; each must match the name under which the value is stored in
	/// the record being read.
	/// </summary>
	public const string BUILDING_ID = "id";

	public const string BUILDING_TYPE = "bldtype";
	
	public const string BUILDING_COOR = "bldcoor";
	
	public const string BUILDING_LEVEL = "bldlvl";
	
	public const string BUILDING_CREATE_TIME = "bld_cr_tm";
	
	public const string BUILDING_IS_UPGRADING = "is_upgrading";
	
	/// <summary>
	/// Upgrade start time and required duration, stored as separate fields.
	/// </summary>
	public const string BUILDING_UPGRADE_START_TIME = "bld_upgd_start_tm";
	
	public const string BUILDING_UPGRADE_REQUIRE_TIME = "bld_upgd_need_tm";
	
	public const string BUILDING_LAST_COLLECT_TIME = "bld_last_collect_tm";
	
	public const string BUILDING_BOOST_START_TIME = "bld_boost_start_tm";
	
	public const string BUILDING_BOOST_TOTAL_TIME = "bld_boost_total_tm";
	
	/// <summary>
	/// Key for the building's resource map.
	/// </summary>
	public const string BUILDING_RESOURCES = "bld_rc_map";
	
	/// <summary>
	/// Key for the nested research record, whose own keys follow.
	/// </summary>
	public const string BUILDING_RESEARCH = "bld_tech_research_info";
	
	//研究项
	public const string BUILDING_RESEARCH_TARGET = "research_target";
	
	//研究开始时间
	public const string BUILDING_RESEARCH_START_TIME = "research_start_tm";
	
	//研究需要时长
	public const string BUILDING_RESEARCH_DURATION = "research_need_tm";
	
	/// <summary>
	/// 基地
	/// </summary>
	public const string HOME = "b1001";
	
	/// <summary>
	/// 晶体矿
	/// 水晶
	/// </summary>
	public const string ASSIMILATOR = "b1002";
	
	/// <summary>
	/// 气体矿
	/// </summary>
	public const string SUPPLY_DEPOT = "b1003";
	
	/// <summary>
	/// 晶体仓库
	/// </summary>
	public const string MINERAL_WAREHOUSE = "b1004";
	
	/// <summary>
	/// 气矿仓库
	/// </summary>
	public const string GAS_WAREHOUSE = "b1005";
	
	/// <summary>
	/// 暗物质仓库
	/// </summary>
	public const string DARK_MATTER_WAREHOUSE = "b1006";
	
	/// <summary>
	/// 兵营
	/// </summary>
	public const string BARRACKS = "b1007";
	
	/// <summary>
	/// 防御装备
	/// </summary>
	public const string DEFENSE_EQUIP = "b1008";
	
	/// <summary>
	/// 碉堡
	/// </summary>
	public const string BUNKER = "b1009";
	
	/// <summary>
	/// 军械库
	/// </summary>
	public const string ARMORY = "b1010";
	
	/// <summary>
	/// 卫星
	/// </summary>
	public const string SATELLITE = "b1011";
	
	/// <summary>
	/// 空军基地
	/// </summary>
	public const string AIR_FORCE_BASE = "b1012";
	
	/// <summary>
	/// 机械工厂
	/// </summary>
	public const string WAR_FACTORY = "b1013";
	
	/// <summary>
	/// 研究所
	/// </summary>
	public const string FUSION_RESEARCHER = "b1014";
	
	/// <summary>
	/// 激光炮
	/// </summary>
	public const string LASER = "b1016";
	
	/// <summary>
	/// 反坦克导弹
	/// </summary>
	public const string ANTIAIRCRAFT_MISSILE = "b1017";
	
	/// <summary>
	/// 等离子炮（火焰炮）
	/// </summary>
	public const string PLSMA = "b1018";
	
	/// <summary>
	/// 龙炮
	/// </summary>
	public const string LON_CANNON = "b1019";
	
	/// <summary>
	/// 联盟
	/// </summary>
	public const string ALLIANCE = "b1020";
	
	/// <summary>
	/// 导弹打击
	/// </summary>
	public const string MISSILE = "b1021";
}
