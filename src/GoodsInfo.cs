/*
 * Exposes fields of goods entries held by AndroidGoodsData, reading each one by string id and
 * field name through GetCellValue. GetGoodIds returns every id sorted by its "order" field. The
 * numeric getters pass the raw value through Convert.ToInt32, which turns null into 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsInfo
{
    static object GetCellValue(string id, string key)
    {
        return AndroidGoodsData.GetValueByKey(id, key);
    }

    public static List<string> GetGoodIds()
    {
        List<string> outGoods = new List<string>();
        foreach (string key in AndroidGoodsData.GetData().Keys)
        {
            outGoods.Add(key);
        }

        //排序
        if (outGoods.Count > 1)
        {
            // Bubble sort: each pass moves the largest remaining order to index i. With orders 3,
            // 1, 2, the first pass swaps twice to give 1, 2, 3 and the second swaps nothing. Ties
            // are never swapped, so equal orders keep their key enumeration order.
            for (int i = outGoods.Count - 1; i > 0; i--)
            {
                for (int j = 0; j < i; j++)
                {
                    if (GetUIOrder(outGoods[j]) > GetUIOrder(outGoods[j + 1]))
                    {
                        string temp = outGoods[j];
                        outGoods[j] = outGoods[j + 1];
                        outGoods[j + 1] = temp;
                    }
                }
            }
        }

        return outGoods;
    }

    static int GetUIOrder(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "order"));
    }

    public static int GetPrice(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "price"));
    }

    public static int GetGoodNum(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "gold"));
    }

    public static string GetGoodIconName(string id)
    {
        return (string)GetCellValue(id, "good_icon");
    }

    public static string GetDesc(string id)
    {
        return (string)GetCellValue(id, "desc");
    }

    public static int GetGoodIconWidth(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "icon_width"));
    }

    public static int GetGoodIconHeight(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "icon_height"));
    }

    public static int GetGoodGift(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "gift"));
    }

    public static string GetGoodName(string id)
    {
        // This one id gets a fixed label. Every other id is named by its "gold" amount followed by
        // a fixed suffix, so gold 60 gives "60" plus that suffix.
        if (id == "a007")
        {
            return "优惠月卡";
        }
        return System.Convert.ToInt32(GetCellValue(id, "gold")) + "军费";
    }

    public static string GetSubject(string id)
    {
        return (string)GetCellValue(id, "subject");
    }

    public static int GetWareId(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "waresid"));
    }

    public static int GetCoolPadGoodId(string id)
    {
        return System.Convert.ToInt32(GetCellValue(id, "coolpadid"));
    }
}
