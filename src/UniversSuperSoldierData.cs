/*
 * Holds a fixed in-memory table of nine super soldier entries and serves lookups by entry key and
 * field name. The static constructor builds the table once. GetValueByKey turns a missing key, a
 * missing field or a wrong key type into null instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UniversSuperSoldierData : ScriptableObject {

    /// <summary>
    /// Shared by every caller; GetData returns this same dictionary, so edits made through it
    /// change later lookups.
    /// </summary>
    static Dictionary<object, object> data;

    static UniversSuperSoldierData() {
        // Keys are the strings "1" to "9". Read as inclusive bounds, the oneLottery pairs cover 1
        // to 100 with no gap or overlap (widths 10, 20, 30, 30, 3, 3, 2, 1, 1). The tenLottery
        // pairs also cover 1 to 100 (1-4 through 93-100), so changing one bound without its
        // neighbour breaks that coverage.
        data = new Dictionary<object, object>(){
                {
					"6",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier06"},
		{	"tenLottery",  new object[] { 33, 52 }},
		{	"name", "碎片6"},
		{	"oneLottery",  new object[] { 94, 96 }}				}
                
				},
{
					"3",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier03"},
		{	"tenLottery",  new object[] { 8, 10 }},
		{	"name", "碎片3"},
		{	"oneLottery",  new object[] { 31, 60 }}				}
                
				},
{
					"1",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier01"},
		{	"tenLottery",  new object[] { 1, 4 }},
		{	"name", "碎片1"},
		{	"oneLottery",  new object[] { 1, 10 }}				}
                
				},
{
					"7",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier07"},
		{	"tenLottery",  new object[] { 53, 72 }},
		{	"name", "碎片7"},
		{	"oneLottery",  new object[] { 97, 98 }}				}
                
				},
{
					"9",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier09"},
		{	"tenLottery",  new object[] { 93, 100 }},
		{	"name", "碎片9"},
		{	"oneLottery",  new object[] { 100, 100 }}				}
                
				},
{
					"4",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier04"},
		{	"tenLottery",  new object[] { 11, 12 }},
		{	"name", "碎片4"},
		{	"oneLottery",  new object[] { 61, 90 }}				}
                
				},
{
					"5",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier05"},
		{	"tenLottery",  new object[] { 13, 32 }},
		{	"name", "碎片5"},
		{	"oneLottery",  new object[] { 91, 93 }}				}
                
				},
{
					"8",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier08"},
		{	"tenLottery",  new object[] { 73, 92 }},
		{	"name", "碎片8"},
		{	"oneLottery",  new object[] { 99, 99 }}				}
                
				},
{
					"2",
					new Dictionary<object,object>(){ 
        			{	"icon", "supersoldier02"},
		{	"tenLottery",  new object[] { 5, 7 }},
		{	"name", "碎片2"},
		{	"oneLottery",  new object[] { 11, 30 }}				}
                
				},
            };
    }

    public static Dictionary<object, object> GetData() {
        return data;
    }

    /// <summary>
    /// Keys compare by object equality, so id must be the string "3", not the int 3.
    /// </summary>
    public static object GetValueByKey(object id, object key) {
        try {
            var col = (Dictionary<object, object>)data[id];
            return col[key];
        } catch (System.Exception) {
            return null;
        }
    }
}
