/*
 * Static helpers that parse attribute strings into display values and turn goods or JSON into
 * FashionData. An attribute string is a comma-separated list of "type|value" pairs. The growth
 * string is matched to it by position, and three attribute types have their base value divided by
 * 100.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class FashionDao : ControlBase {

	public FashionDao() {
	}

    /// <summary>
    /// Adds growth times level to each base value. For example, base "type|250" with growth
    /// "type|3" at level 2 gives 250/100+6=8 for BOUTS, JINGZHI or PARRY, and 250+6=256 otherwise.
    /// growattrs needs at least as many entries as attrs. More than seven entries throws, and fewer
    /// leave trailing nulls.
    /// </summary>
    public static string[] getGrowAttrByLevel(string attrs, string growattrs, int level)
    {
        string[] temp = attrs.Split(',');
        string[] temp1 = growattrs.Split(',');
        string[] result = new string[7];
        int attrType = 0;
        int value = 0;
        int growvalue = 0;

        for (int i = 0; i < temp.Length; i++)
        {
            attrType = System.Convert.ToInt32(temp[i].Split('|')[0]);
            value = System.Convert.ToInt32(temp[i].Split('|')[1]);
            growvalue = System.Convert.ToInt32(temp1[i].Split('|')[1]);
            if (attrType == (int)(KAPPGood.Attribute.BOUTS)
                || attrType == (int)(KAPPGood.Attribute.JINGZHI)
                || attrType == (int)(KAPPGood.Attribute.PARRY))
            {
                // Integer division: a base of 250 becomes 2 before the growth is added.
                result[i] = (value / 100 + growvalue * level).ToString();
            }
            else
            {
                result[i] = (value + growvalue * level).ToString();
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the raw values of up to seven pairs. Values for the three scaled types are
    /// integer-divided by 100, so 250 becomes "2". Unfilled slots stay null.
    /// </summary>
    public static string[] getSplitAttrs(string attrStr, int level)
    {
        string[] temp = attrStr.Split(',');

        string[] result = new string[7];
        int attrType = 0;

        for (int i = 0; i < temp.Length; i++)
        {
            attrType = System.Convert.ToInt32(temp[i].Split('|')[0]);
            if (attrType == (int)(KAPPGood.Attribute.BOUTS)
                || attrType == (int)(KAPPGood.Attribute.JINGZHI)
                || attrType == (int)(KAPPGood.Attribute.PARRY))
            {
                result[i] = (System.Convert.ToInt32(temp[i].Split('|')[1]) / 100).ToString();
            }
            else
            {
                result[i] = temp[i].Split('|')[1];
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the first four level-adjusted values from getGrowAttrByLevel, or null if either
    /// string is null.
    /// </summary>
    public static string[] getFourAttrs(string attrs, string growattrs, int level) 
    {
        string[] attrTemp = new string[7];
        string[] result = new string[4];
        if (attrs != null && growattrs != null) {
            attrTemp = getGrowAttrByLevel(attrs, growattrs, level);
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = attrTemp[i];
            }
            return result;
        }
        return null;
    }

    /// <summary>
    /// Returns only the value part of each pair. The input may hold at most four pairs.
    /// </summary>
    public static string[] getCollectAttr(string attr){
        string[] temp = attr.Split(',');
        string[] result = new string[4];
        for (int i = 0; i < temp.Length; i++)
        {
            result[i] = temp[i].Split('|')[1];
        }
        return result;
    }


    /// <summary>
    /// Returns one FashionData per goods entry, in the same order; a null entry maps to null.
    /// </summary>
    public static List<FashionData> getFashionDataByGoodsList(List<Goods> goods) {
        List<FashionData> list = new List<FashionData> ();
        for (int i = 0; i < goods.Count; i++) {
            list.Add (getFashionByGoods (goods [i]) );
        }
        return list;
    }
    
    /// <summary>
    /// A null goods gives null rather than an empty FashionData.
    /// </summary>
    public static FashionData getFashionByGoods(Goods good){
        FashionData fashionData = new FashionData();
        if(good != null){
            fashionData.initFashionDataByNewId(good);
            return fashionData;
        }
        return null;
    }

    /// <summary>
    /// A null JSON node gives null; otherwise the data is filled from the node.
    /// </summary>
    public static FashionData getFashionByJSON(JSONNode json)
    {
        FashionData fashionData = new FashionData();
        if (json != null)
        {
            fashionData.initFashionDataByJSON(json);
            return fashionData;
        }
        return null;
    }


}
