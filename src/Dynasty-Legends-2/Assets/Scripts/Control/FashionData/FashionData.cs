/*
 * Holds one fashion's sg_dress row plus its bag state, filled by one of two init methods before
 * use. Table getters read the row, with the name, icon and body picture picked for the player's
 * gender from UserInfo, and getBoundAttr joins the base attributes with FashionDao's values for
 * the current strength level. Equip state comes from the bag but can be overridden by
 * setIsEquinping.
 */
using System.Collections.Generic;
using SimpleJSON;

//一件时装: sg_dress 的一行 + 背包里的状态(背包id、强化等级、是否穿着)
public class FashionData
{
	private JSONNode data;
	/// <summary>
	/// Stays "0" while the fashion isn't in the bag.
	/// </summary>
	private string newItemId = "0";
	private int strengthLevel;
	private bool isEquiping;
	private string[] hasGrowAttr;

	private MainCore root
	{
		get { return SceneConfig.instance()._root; }
	}

	//背包里的时装
	public void initFashionDataByNewId(Goods good)
	{
		data = root.BagDataInc.getFashionInfoById(good.getItemId().ToString());
		if (data == null)
		{
			// An unknown item gets an empty row, so table getters read empty values.
			data = new JSONClass();
		}
		setGoods(good);
	}

	//时装表的一行, 已拥有时带上背包里的状态
	public void initFashionDataByJSON(JSONNode json)
	{
		data = json;
		List<Goods> goods = root.BagDataInc.getGoodsByItemId(json["id"].AsInt);
		if (0 < goods.Count)
		{
			// Only the first bag entry with this item id is used.
			setGoods(goods[0]);
		}
	}

	private void setGoods(Goods good)
	{
		newItemId = good.getBackId();
		strengthLevel = good.getStrengthlevel();
		// Equipped means the goods carry a hero id above 0.
		isEquiping = 0 < good.getHeroId();
	}

	public bool IsEquiping()
	{
		return isEquiping;
	}

	public void setIsEquinping(bool equiping)
	{
		isEquiping = equiping;
	}

	//本时装的背包id
	public string getNew_item_id()
	{
		return newItemId;
	}

	//主角身上正穿着的时装的背包id, 没有为 "0"
	public string getOld_item_id()
	{
		JSONNode dress = root.heroService.RoleHeroInfo.getDressdata();
		// Second field of the first dress entry, or "0" when there is no dress data.
		return dress != null && 0 < dress.Count ? dress[0][1].Value : "0";
	}

	public int getStrengthLevel()
	{
		return strengthLevel;
	}

	public void setStrengthLevel(int level)
	{
		strengthLevel = level;
	}

	public string[] getHasGrowAttr()
	{
		return hasGrowAttr;
	}

	public void setHasGrowAttr(string[] attrs)
	{
		hasGrowAttr = attrs;
	}

	public string getFashionName()
	{
		return byGender("name");
	}

	public string getSmallIcon()
	{
		return byGender("icon1");
	}

	public string getWholeBodyPic()
	{
		return byGender("quanjiangpic");
	}

	public int getStar()
	{
		return data["stars"].AsInt;
	}

	public int getStrengthLimit()
	{
		return data["strengthlimit"].AsInt;
	}

	//基础属性 "类型|值,..."
	public string getAttr()
	{
		return data["attr"].Value;
	}

	//每级成长 "类型|值,...", 与 attr 一一对应
	public string getGrowAttr()
	{
		return data["growattr"].Value;
	}

	//当前强化等级的属性文字
	public string getBoundAttr()
	{
		if (getAttr() == string.Empty)
		{
			return string.Empty;
		}
		string[][] attrs = StringUtil.str2Array(getAttr());
		string[] values = FashionDao.getGrowAttrByLevel(getAttr(), getGrowAttr(), strengthLevel);
		List<string> lines = new List<string>();
		for (int i = 0; i < attrs.Length; i++)
		{
			// Line i pairs the type name of attr entry i with value i from FashionDao.
			lines.Add(HeroUtil.getBounsNameByType(int.Parse(attrs[i][0])) + "+" + values[i]);
		}
		return string.Join("\n", lines);
	}

	//强化一次的消耗
	public string getCostCopper()
	{
		return number("costcopper");
	}

	public string getCostEssence()
	{
		return number("costessence");
	}

	public string getEssenceId()
	{
		return number("essence_id");
	}

	private string number(string key)
	{
		string value = data[key].Value;
		// Empty fields become "0" so callers can parse them.
		return value == string.Empty ? "0" : value;
	}

	private string byGender(string key)
	{
		return HeroIconUtil.getGenderValue(data[key].Value, root.UserInfo["gender"].AsInt);
	}
}
