/*
 * Builds a fixed, in-memory table of guide entries once, in the static constructor, and exposes it
 * through two static accessors. Each entry is keyed by a four-digit string id whose first digit
 * equals that entry's "type" value, and holds a nested dictionary of eleven fields. The fields are
 * display text (title, desc, btn_hint, btn_func), icon placement (icon_atlas, icon_name,
 * icon_width, icon_height), the type, and an action_type string paired with an integer
 * action_args. Callers take the whole table from GetData or read one field with GetValueByKey,
 * which turns any failed lookup into null. Nothing in this class changes the table after
 * construction, but GetData hands out the live dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so the lookups need no instance and the ScriptableObject base adds
/// nothing to them.
/// </summary>
public class StrengthGuideData : ScriptableObject
{
    /// <summary>
    /// Shared table: outer keys are string ids and values are Dictionary&lt;object, object&gt;
    /// rows. Because the key type is object, lookups compare with the key's own Equals, so the
    /// string "2006" finds a row while the int 2006 does not. The field stays null only until the
    /// static constructor finishes, and the runtime runs that before any static member is used.
    /// </summary>
    private static Dictionary<object, object> data;

    /// <summary>
    /// The runtime runs this once, before the first call to GetData or GetValueByKey, and makes
    /// other threads wait for it. Dictionary.Add throws ArgumentException on a repeated id. Thrown
    /// from a static constructor, that error surfaces as TypeInitializationException and leaves the
    /// type unusable for the rest of the application domain. The 52 ids below are distinct:
    /// 1001–1007, 2001–2006 and 2008, 3001–3005 with 3007 and 3008, 4001–4016, and 5000–5014.
    /// </summary>
    static StrengthGuideData()
    {
        
        // The table is filled in a local and assigned to the field only at the end, so the field
        // never refers to a half-filled table.
        var Data = new Dictionary<object,object>();
        // Every row carries the same eleven keys. The numeric values (type, icon_width,
        // icon_height, action_args) are boxed int, so callers must unbox them with (int); casting
        // such an object straight to long or float throws InvalidCastException. Here id "2006"
        // starts with 2 and type is 2, and the same holds for every row.
        Data.Add("2006",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","fightsquare"}
            ,{"type",2}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","竞技场排名越高可获得的奖励越高。第一名还将获得全服关注的竞技场广告牌使用权。"}
            ,{"icon_name","paihengbang"}
            ,{"icon_height",75}
            ,{"title","排名提升"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到竞技场界面"}
            
        });
        Data.Add("2003",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","research"}
            ,{"type",2}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","提升兵种等级，提升兵种综合能力。"}
            ,{"icon_name","yanjiu"}
            ,{"icon_height",75}
            ,{"title","兵种升级"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到研究页"}
            
        });
        // These are the first of the teach_fight rows, which all share btn_hint and btn_func text
        // and a 90x90 icon from _IconAtlas01. action_args is not derived from the id: this row
        // "5004" holds 3, while "5003" holds 4. Read the number from the row rather than computing
        // it.
        Data.Add("5004",new Dictionary<object,object>(){
            {"action_args",3}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，没有攻击力，有强大的医疗技能，对受伤的友方步兵单位进行治疗，提升其他单位的持续作战能力。"}
            ,{"icon_name","s002"}
            ,{"icon_height",90}
            ,{"title","医务兵"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("5005",new Dictionary<object,object>(){
            {"action_args",5}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，克制地面轻甲单位，被地面重甲/飞行单位克制。"}
            ,{"icon_name","s005"}
            ,{"icon_height",90}
            ,{"title","狙击手"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("5010",new Dictionary<object,object>(){
            {"action_args",10}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，拥有强力的对地和对空攻击力，移动速度慢，克制地面轻甲和空中单位，被地面重甲克制。"}
            ,{"icon_name","s007"}
            ,{"icon_height",90}
            ,{"title","雷神"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("4002",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","pvp"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","通过“玩家对战”，掠夺其他玩家的资源。"}
            ,{"icon_name","sousuo"}
            ,{"icon_height",75}
            ,{"title","玩家对战掠夺"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳转到PVP搜索列表"}
            
        });
        // This is the first row with an empty action_type. In every such row, btn_hint and
        // btn_func are empty as well. Icon sizes need not be square: this row is 80 wide and 70
        // high.
        Data.Add("4012",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",4}
            ,{"icon_width",80}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","建造与升级气体采集厂可以提高天然气的生产效率。"}
            ,{"icon_name","qikuang"}
            ,{"icon_height",70}
            ,{"title","天然气生产"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("5008",new Dictionary<object,object>(){
            {"action_args",8}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，拥有极高的对地攻击力，克制地面轻甲单位，被飞行单位克制。"}
            ,{"icon_name","s011"}
            ,{"icon_height",90}
            ,{"title","围攻坦克"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("5011",new Dictionary<object,object>(){
            {"action_args",11}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","空中单位，可对地对空攻击，移动速度快，克制大型飞行单位。"}
            ,{"icon_name","s015"}
            ,{"icon_height",90}
            ,{"title","幽灵战机"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        // Many rows share action_type "huodong" and differ only in action_args. The values are 15
        // here, 8 in "4008", 9 in "4007", 5 in "4003", 18 in the junxie rows and 2 in the VIP
        // rows, so both fields together identify the action.
        Data.Add("4006",new Dictionary<object,object>(){
            {"action_args",15}
            ,{"action_type","huodong"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","是男人就要持久，就要坚持到底！坚持到底，大量暗物质免费送！"}
            ,{"icon_name","activity_2_16"}
            ,{"icon_height",75}
            ,{"title","太空堡垒"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳转到太空堡垒界面"}
            
        });
        Data.Add("4005",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",4}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","咳咳！超值，1000%的10倍返利，机会不多，错过不再来！你懂得！"}
            ,{"icon_name","activity_2_15"}
            ,{"icon_height",90}
            ,{"title","超值月卡"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("4015",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",4}
            ,{"icon_width",70}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","升级暗物质仓库可以提升暗物质的最大储存量。"}
            ,{"icon_name","anwuzhi"}
            ,{"icon_height",65}
            ,{"title","暗物质储存"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        // The two cashshop rows differ by action_args: 2 here and 1 in "4004". At 100x100, this
        // icon is the largest in the table.
        Data.Add("3008",new Dictionary<object,object>(){
            {"action_args",2}
            ,{"action_type","cashshop"}
            ,{"type",3}
            ,{"icon_width",100}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","购买护盾可以使主基地进入不能被攻击状态（护盾有冷却时间）"}
            ,{"icon_name","1zhou"}
            ,{"icon_height",100}
            ,{"title","购买护盾"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到商城护盾页"}
            
        });
        // Rows "1001", "2003" and "3003" carry identical research content and differ only in id
        // and type. Each guide type gets its own copy, so a text change has to be made in all
        // three.
        Data.Add("3003",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","research"}
            ,{"type",3}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","提升兵种等级，提升兵种综合能力。"}
            ,{"icon_name","yanjiu"}
            ,{"icon_height",75}
            ,{"title","兵种升级"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到研究页"}
            
        });
        Data.Add("5002",new Dictionary<object,object>(){
            {"action_args",2}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，克制地面重甲，被飞行单位克制。"}
            ,{"icon_name","s003"}
            ,{"icon_height",90}
            ,{"title","喷火兵"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("5006",new Dictionary<object,object>(){
            {"action_args",6}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","空中单位，没有攻击力，可维修地面和空中的重甲单位。"}
            ,{"icon_name","s006"}
            ,{"icon_height",90}
            ,{"title","医疗艇"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("4011",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",4}
            ,{"icon_width",80}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","升级主基地可以提高水晶矿的生产效率。"}
            ,{"icon_name","jingkuang"}
            ,{"icon_height",75}
            ,{"title","水晶矿生产"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        // The btn_func value contains a "\n" escape, so the stored string holds a real newline
        // character and spans two lines wherever it is shown as-is.
        Data.Add("4008",new Dictionary<object,object>(){
            {"action_args",8}
            ,{"action_type","huodong"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","只需要轻轻一点即可免费获取资源甚至军费奖励！"}
            ,{"icon_name","activity_2_1"}
            ,{"icon_height",75}
            ,{"title","免费抽奖"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到每日抽奖页\n（已抽奖的帐号，弹出相应提示）"}
            
        });
        // The VIP rows ("1002", "2002", "3004") take their icon from _BgAtlas02 at 75x40. They are
        // the only rows that do not use one of the _IconAtlas atlases.
        Data.Add("2002",new Dictionary<object,object>(){
            {"action_args",2}
            ,{"action_type","huodong"}
            ,{"type",2}
            ,{"icon_width",75}
            ,{"icon_atlas","_BgAtlas02"}
            ,{"desc","升级补给站可以提升人口上限。不同等级的VIP也可以提升人口上限。"}
            ,{"icon_name","VIP2"}
            ,{"icon_height",40}
            ,{"title","提升人口上限"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到VIP页"}
            
        });
        Data.Add("3001",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",3}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","建造与升级防御塔可以提高防守部队的战斗力。"}
            ,{"icon_name","b1017"}
            ,{"icon_height",75}
            ,{"title","修建防御塔"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("4009",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","fightsquare"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","每天根据竞技场排名，分别获得不同等级的奖励哦！"}
            ,{"icon_name","activity_2_17"}
            ,{"icon_height",75}
            ,{"title","竞技奖励"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳转到竞技场界面"}
            
        });
        Data.Add("4010",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","fuben"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","通关副本即可获得资源奖励（奖励只有一次）。"}
            ,{"icon_name","zhandou"}
            ,{"icon_height",75}
            ,{"title","剧情副本"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳转到副本关卡选择页"}
            
        });
        Data.Add("4001",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","huodong"}
            ,{"type",4}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","参加活动，加入联盟，每天有大量免费军费等你来拿哦！"}
            ,{"icon_name","lianmeng"}
            ,{"icon_height",90}
            ,{"title","免费军费"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func",""}
            
        });
        Data.Add("4013",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",4}
            ,{"icon_width",80}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","建造与升级晶体仓库可以提升水晶矿的最大储存量。"}
            ,{"icon_name","jingkuang"}
            ,{"icon_height",75}
            ,{"title","水晶矿储存"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        // The task rows ("1007", "2008", "3007") all use icon "renwu" and action_args 0. Only the
        // type-1 row has a different desc.
        Data.Add("3007",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","task"}
            ,{"type",3}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","完成任务能快速获得不占人口的兵种奖励。"}
            ,{"icon_name","renwu"}
            ,{"icon_height",75}
            ,{"title","任务奖励"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到任务界面"}
            
        });
        Data.Add("1007",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","task"}
            ,{"type",1}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","完成主线任务，可以获得各类资源奖励与士兵奖励。"}
            ,{"icon_name","renwu"}
            ,{"icon_height",75}
            ,{"title","任务奖励"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到任务界面"}
            
        });
        // A non-empty btn_hint does not imply a non-empty btn_func. This row, along with "4001",
        // "2001", "1003", "1004" and "1005", has a hint but an empty btn_func.
        Data.Add("4016",new Dictionary<object,object>(){
            {"action_args",13}
            ,{"action_type","huodong"}
            ,{"type",4}
            ,{"icon_width",70}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","无码无奖励！只要你有码，就可以获得对应奖励。"}
            ,{"icon_name","activity_2_20"}
            ,{"icon_height",70}
            ,{"title","邀请奖励"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func",""}
            
        });
        Data.Add("5003",new Dictionary<object,object>(){
            {"action_args",4}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，快速接近目标并对目标造成极高的伤害，克制地面轻甲单位。"}
            ,{"icon_name","s004"}
            ,{"icon_height",90}
            ,{"title","自爆机器人"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("1002",new Dictionary<object,object>(){
            {"action_args",2}
            ,{"action_type","huodong"}
            ,{"type",1}
            ,{"icon_width",75}
            ,{"icon_atlas","_BgAtlas02"}
            ,{"desc","升级补给站可以提升人口上限。不同等级的VIP也可以提升人口上限。"}
            ,{"icon_name","VIP2"}
            ,{"icon_height",40}
            ,{"title","提升人口上限"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到VIP页"}
            
        });
        Data.Add("5014",new Dictionary<object,object>(){
            {"action_args",14}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","空中单位，终极作战兵种，拥有强大的对空对地攻击力以及优秀的移动速度，能适应各种攻防战。"}
            ,{"icon_name","s019"}
            ,{"icon_height",90}
            ,{"title","战列舰"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("4007",new Dictionary<object,object>(){
            {"action_args",9}
            ,{"action_type","huodong"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","坚持每天上线签到，资源、军费、护盾、免费轻松到手！"}
            ,{"icon_name","activity_2_2"}
            ,{"icon_height",75}
            ,{"title","签到奖励"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到每日签到页"}
            
        });
        Data.Add("4014",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",4}
            ,{"icon_width",80}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","建造与升级气体储存库可以提升天然气的最大储存量。"}
            ,{"icon_name","qikuang"}
            ,{"icon_height",75}
            ,{"title","天然气储存"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("2001",new Dictionary<object,object>(){
            {"action_args",18}
            ,{"action_type","huodong"}
            ,{"type",2}
            ,{"icon_width",70}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","兵种装配军械装备，可以提升兵种特定的属性。"}
            ,{"icon_name","junxie"}
            ,{"icon_height",70}
            ,{"title","配置军械装备"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func",""}
            
        });
        Data.Add("2008",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","task"}
            ,{"type",2}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","完成任务能快速获得不占人口的兵种奖励。"}
            ,{"icon_name","renwu"}
            ,{"icon_height",75}
            ,{"title","任务奖励"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到任务界面"}
            
        });
        // Here action_args 1 matches the id's last digit, but as row "5004" shows, that match is
        // not a rule the table keeps.
        Data.Add("5001",new Dictionary<object,object>(){
            {"action_args",1}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，最基本最廉价的作战单位，克制飞行单位，被地面重甲克制。"}
            ,{"icon_name","s001"}
            ,{"icon_height",90}
            ,{"title","机枪兵"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("1003",new Dictionary<object,object>(){
            {"action_args",18}
            ,{"action_type","huodong"}
            ,{"type",1}
            ,{"icon_width",70}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","兵种装配军械装备，可以提升兵种特定的属性。"}
            ,{"icon_name","junxie"}
            ,{"icon_height",70}
            ,{"title","军械装备"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func",""}
            
        });
        Data.Add("1006",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",1}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","战斗中，点击右下角的“请求支援”按钮，即可随机获得援兵。可能援助出“战列舰”这种大家伙哦！"}
            ,{"icon_name","liaotian"}
            ,{"icon_height",75}
            ,{"title","援兵支援战斗"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("5007",new Dictionary<object,object>(){
            {"action_args",7}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，快速移动，克制地面轻甲单位，被飞行单位克制。"}
            ,{"icon_name","s010"}
            ,{"icon_height",90}
            ,{"title","秃鹰战车"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("1005",new Dictionary<object,object>(){
            {"action_args",17}
            ,{"action_type","huodong"}
            ,{"type",1}
            ,{"icon_width",60}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","只有在“玩家对战”中才能获得军功，从而提升军衔等级。"}
            ,{"icon_name","activity_2_8"}
            ,{"icon_height",60}
            ,{"title","获得军功"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func",""}
            
        });
        Data.Add("5009",new Dictionary<object,object>(){
            {"action_args",9}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","地面单位，拥有极高的对空攻击力，克制飞行单位，被地面重甲克制。"}
            ,{"icon_name","s012"}
            ,{"icon_height",90}
            ,{"title","防空机器人"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("1001",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","research"}
            ,{"type",1}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","提升兵种等级，提升兵种综合能力。"}
            ,{"icon_name","yanjiu"}
            ,{"icon_height",75}
            ,{"title","兵种升级"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到研究页"}
            
        });
        // The converse also fails: this row has action_type "huodong" and action_args 18 yet an
        // empty btn_hint and btn_func. An empty hint therefore cannot be used to detect a row
        // without an action.
        Data.Add("3002",new Dictionary<object,object>(){
            {"action_args",18}
            ,{"action_type","huodong"}
            ,{"type",3}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","升级军械装备，提高军械装备属性。等级最高时，作用最大哦！"}
            ,{"icon_name","junxie"}
            ,{"icon_height",75}
            ,{"title","升级军械装备"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("4003",new Dictionary<object,object>(){
            {"action_args",5}
            ,{"action_type","huodong"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","特惠售卖：天然气，随机赠送「暗物质」、「各品级军械设计图纸」！"}
            ,{"icon_name","activity_2_4"}
            ,{"icon_height",75}
            ,{"title","黄金罗盘"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳转至黄金罗盘界面"}
            
        });
        // This is the only row with action_type "teach_fuben", and it uses action_args 0, unlike
        // the numbered teach_fight rows around it.
        Data.Add("5000",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type","teach_fuben"}
            ,{"type",5}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","进入副本，展示最基本的战斗操作。"}
            ,{"icon_name","zhandou"}
            ,{"icon_height",75}
            ,{"title","战斗操作"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("5013",new Dictionary<object,object>(){
            {"action_args",13}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","空中单位，拥有极高的对空攻击力，克制飞行单位，被地面对空单位克制。"}
            ,{"icon_name","s018"}
            ,{"icon_height",90}
            ,{"title","护卫舰"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        Data.Add("3005",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",3}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","调整防御塔位置，调整士兵驻守位置，将需要保护的建筑放在基地内圈。防御塔及驻军布置在外圈。"}
            ,{"icon_name","point"}
            ,{"icon_height",75}
            ,{"title","驻军布局"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("3004",new Dictionary<object,object>(){
            {"action_args",2}
            ,{"action_type","huodong"}
            ,{"type",3}
            ,{"icon_width",75}
            ,{"icon_atlas","_BgAtlas02"}
            ,{"desc","升级补给站可以提升人口上限。不同等级的VIP也可以提升人口上限。"}
            ,{"icon_name","VIP2"}
            ,{"icon_height",40}
            ,{"title","提升人口上限"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到VIP页"}
            
        });
        Data.Add("2004",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",2}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","建造与升级防御塔可以提高基地防御能力，辅助防守部队防守基地。"}
            ,{"icon_name","b1017"}
            ,{"icon_height",75}
            ,{"title","修建防御塔"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        Data.Add("4004",new Dictionary<object,object>(){
            {"action_args",1}
            ,{"action_type","cashshop"}
            ,{"type",4}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas03"}
            ,{"desc","花费军费从商店购买资源，不限量，不限次数，想买多少买多少！"}
            ,{"icon_name","shangcheng"}
            ,{"icon_height",75}
            ,{"title","商店购买"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func","跳到商店资源购买页"}
            
        });
        Data.Add("1004",new Dictionary<object,object>(){
            {"action_args",21}
            ,{"action_type","huodong"}
            ,{"type",1}
            ,{"icon_width",70}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","提升军衔等级，可以提高掠夺敌人基地资源的加成比例，等级越高掠夺加成越大。"}
            ,{"icon_name","sousuo"}
            ,{"icon_height",70}
            ,{"title","提升军衔等级"}
            ,{"btn_hint","快速前往"}
            ,{"btn_func",""}
            
        });
        Data.Add("5012",new Dictionary<object,object>(){
            {"action_args",12}
            ,{"action_type","teach_fight"}
            ,{"type",5}
            ,{"icon_width",90}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","空中单位，拥有极远的射程及极高的对地攻击力，克制地面单位，被飞行单位克制。"}
            ,{"icon_name","s016"}
            ,{"icon_height",90}
            ,{"title","飓风战机"}
            ,{"btn_hint","快速教学"}
            ,{"btn_func","进入特定副本"}
            
        });
        // This is the last row. A new entry needs another Data.Add above the assignment below,
        // with an id not used above. Its type should equal the id's first digit to keep the
        // pattern every row follows.
        Data.Add("2005",new Dictionary<object,object>(){
            {"action_args",0}
            ,{"action_type",""}
            ,{"type",2}
            ,{"icon_width",75}
            ,{"icon_atlas","_IconAtlas01"}
            ,{"desc","调整防御塔位置，调整士兵驻守位置，将需要保护的建筑放在基地内圈。防御塔及驻军布置在外圈。"}
            ,{"icon_name","point"}
            ,{"icon_height",75}
            ,{"title","驻军布局"}
            ,{"btn_hint",""}
            ,{"btn_func",""}
            
        });
        // Publishing the finished table in a single assignment means readers see either nothing
        // (before the constructor runs) or all the rows.
        data = Data;
    }

    /// <summary>
    /// Returns the same dictionary instance the class holds, not a copy. Any Add, Remove or row
    /// edit made by a caller is seen by every later GetData or GetValueByKey call.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Two-level lookup: the id selects a row, then the key selects a field. For example,
    /// GetValueByKey("5004", "action_args") returns a boxed 3. GetValueByKey(5004, "action_args")
    /// returns null because the int key never equals the string "5004", and GetValueByKey("5004",
    /// "cost") returns null because the row has no such field.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        // The catch covers every exception, so a missing id, a missing field or a null argument
        // all end in the same null result instead of an error.
        try
        {
            // The indexer throws KeyNotFoundException for an unknown id and ArgumentNullException
            // for a null id. The cast to Dictionary<object, object> succeeds for every row the
            // constructor adds.
            var dict = (Dictionary<object, object>)data[id];
            // The same indexer rules apply to the field key. The value comes back boxed, so the
            // caller chooses the cast: int for numeric fields, string for the rest.
            return dict[key];
        }
        catch (Exception)
        {
            // No row stores a null value, so null here always means the lookup failed. Callers
            // cannot tell from the result whether the id or the field was missing.
            return null;
        }
    }
}
