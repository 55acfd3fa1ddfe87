/*
 * A fixed table of thirty building buttons, keyed "btn01" through "btn30", built once in the
 * static constructor. Each entry maps "Text" to a label string and "Icon" to an icon name string.
 * GetData exposes the whole table, and GetValueByKey reads one field of one entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuildingButtonData : ScriptableObject
{
	/// <summary>
	/// Keys and values are typed object, so lookups must pass string ids and field names to match.
	/// Each value is itself a Dictionary&lt;object, object&gt;.
	/// </summary>
	static Dictionary<object, object> data;

	static BuildingButtonData ()
	{
		// Labels and icons are not unique across entries. btn02 and btn30 share both Text and
		// Icon, btn27 and btn29 share the same Icon, and btn21 and btn22 share the same Text but
		// differ in Icon. Only the id identifies a button.
		data = new Dictionary<object, object> () { 
			{"btn04" , new Dictionary<object, object>() {
			{"Text", "立即完成"}, {"Icon", "lijiwancheng"}}
			}, 
			{"btn30" , new Dictionary<object, object>() {
			{"Text", "信息"}, {"Icon", "xinxi"}}
			}, 
			{"btn23" , new Dictionary<object, object>() {
			{"Text", "防御演习"}, {"Icon", "yanxi"}}
			}, 
			{"btn18" , new Dictionary<object, object>() {
			{"Text", "集结点"}, {"Icon", "point"}}
			}, 
			{"btn19" , new Dictionary<object, object>() {
			{"Text", "确认设置"}, {"Icon", "queren"}}
			}, 
			{"btn16" , new Dictionary<object, object>() {
			{"Text", "解散"}, {"Icon", "jiesan"}}
			}, 
			{"btn17" , new Dictionary<object, object>() {
			{"Text", "停止研究"}, {"Icon", "tingzhiyanjiu"}}
			}, 
			{"btn14" , new Dictionary<object, object>() {
			{"Text", "快速修复"}, {"Icon", "kuaisuxiufu"}}
			}, 
			{"btn15" , new Dictionary<object, object>() {
			{"Text", "驻兵"}, {"Icon", "zhubing"}}
			}, 
			{"btn12" , new Dictionary<object, object>() {
			{"Text", "求援"}, {"Icon", "qiuyuan"}}
			}, 
			{"btn07" , new Dictionary<object, object>() {
			{"Text", "解锁"}, {"Icon", "jiesup"}}
			}, 
			{"btn10" , new Dictionary<object, object>() {
			{"Text", "联盟列表"}, {"Icon", "lianmengliebiao"}}
			}, 
			{"btn11" , new Dictionary<object, object>() {
			{"Text", "联盟"}, {"Icon", "lianmeng"}}
			}, 
			{"btn06" , new Dictionary<object, object>() {
			{"Text", "收集"}, {"Icon", "shouji"}}
			}, 
			{"btn27" , new Dictionary<object, object>() {
			{"Text", "移动"}, {"Icon", "yidong"}}
			}, 
			{"btn13" , new Dictionary<object, object>() {
			{"Text", "普通修复"}, {"Icon", "putongxiufu"}}
			}, 
			{"btn25" , new Dictionary<object, object>() {
			{"Text", "聊天"}, {"Icon", "duihua"}}
			}, 
			{"btn24" , new Dictionary<object, object>() {
			{"Text", "搜索"}, {"Icon", "sousuo"}}
			}, 
			{"btn29" , new Dictionary<object, object>() {
			{"Text", "建造加速"}, {"Icon", "yidong"}}
			}, 
			{"btn28" , new Dictionary<object, object>() {
			{"Text", "签到奖励"}, {"Icon", "lianmengshijian"}}
			}, 
			{"btn09" , new Dictionary<object, object>() {
			{"Text", "创建联盟"}, {"Icon", "chuangjianlm"}}
			}, 
			{"btn08" , new Dictionary<object, object>() {
			{"Text", "研究"}, {"Icon", "yanjiu"}}
			}, 
			{"btn05" , new Dictionary<object, object>() {
			{"Text", "训练"}, {"Icon", "xunlian"}}
			}, 
			{"btn22" , new Dictionary<object, object>() {
			{"Text", "生产"}, {"Icon", "feijishengchan"}}
			}, 
			{"btn21" , new Dictionary<object, object>() {
			{"Text", "生产"}, {"Icon", "jixieshengchan"}}
			}, 
			{"btn20" , new Dictionary<object, object>() {
			{"Text", "取消设置"}, {"Icon", "quxiao"}}
			}, 
			{"btn01" , new Dictionary<object, object>() {
			{"Text", "升级"}, {"Icon", "shengji"}}
			}, 
			{"btn26" , new Dictionary<object, object>() {
			{"Text", "军械生产"}, {"Icon", "junxie"}}
			}, 
			{"btn03" , new Dictionary<object, object>() {
			{"Text", "取消升级"}, {"Icon", "qvxiaoshengji"}}
			}, 
			{"btn02" , new Dictionary<object, object>() {
			{"Text", "信息"}, {"Icon", "xinxi"}}
			}		};
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy, so any change a caller makes is seen by
	/// every later lookup.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		return data;
	}

	/// <summary>
	/// An unknown id or field, or a null argument, makes an indexer throw, and the catch returns
	/// null instead. For example, ("btn05", "Icon") gives "xunlian", while ("btn31", "Icon") gives
	/// null.
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		try {
			Dictionary<object, object> da = (Dictionary<object, object>)data [id];
			return da [key];
		} catch (Exception e) {

			// The exception is discarded, so callers cannot tell which lookup failed.
			return null;
		}
	}
}
